using UnityEngine;

public class GFDoubleRange : MonoBehaviour {
    public double minValue;
    public double maxValue;

    // Use this for initialization
    void Awake () {
		
	}
}
