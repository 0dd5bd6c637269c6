/*
 * Holds named string values. The names appear as dropdown options, and the value at the chosen
 * index is stored.
 */
using UnityEngine;

public class GFStringList : MonoBehaviour {

    public Pair[] StringList;

    // Use this for initialization
    void Awake () {
		
	}

    [System.Serializable]
    public class Pair
    {
        public string name;
        public string value;
    }
}
