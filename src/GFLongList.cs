/*
 * Holds named long values that are offered as dropdown options and mapped back by index.
 */
using UnityEngine;

public class GFLongList : MonoBehaviour
{

    public Pair[] LongList;
    // Use this for initialization
    void Awake()
    {

    }

    [System.Serializable]
    public class Pair
    {
        public string name;
        public long value;
    }

}
