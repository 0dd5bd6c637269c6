/*
 * Spins the object about its Y axis at 100 degrees per second of frame time.
 */
using UnityEngine;

public class Rotate : MonoBehaviour { 
	
	Vector3 angle;

	// Use this for initialization
	void Start () {
		angle = transform.eulerAngles;	
	}
	
	// Update is called once per frame
	void Update () {
		angle.y += Time.deltaTime * 100;
		transform.eulerAngles = angle;
	}
}
