using UnityEngine;

public class GFLongRange : MonoBehaviour {

    public long minValue;
    public long maxValue;

    // Use this for initialization
    void Awake () {
		
	}
}
