/*
 * Destroys its whole GameObject in Awake, so it never lives on in play.
 */
using UnityEngine;

public class DestroyOnPlay : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		Destroy(this.gameObject);
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
