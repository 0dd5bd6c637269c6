/*
 * An empty MonoBehaviour; its Start and Update do nothing.
 */
using UnityEngine;

public class PuzzleTestMain : MonoBehaviour {

	void Start ()
    {

    }
	

	void Update ()
    {

    }
}
