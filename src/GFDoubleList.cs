/*
 * Holds named double values that the parameter editor offers as dropdown options and maps back by
 * index.
 */
using UnityEngine;

public class GFDoubleList : MonoBehaviour
{

    public Pair[] DoubleList;
    // Use this for initialization
    void Awake()
    {

    }

    [System.Serializable]
    public class Pair
    {
        public string name;
        public double value;
    }

}
