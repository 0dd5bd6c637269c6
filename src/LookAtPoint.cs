/*
 * Turns the object every frame, including in the editor, so its forward axis faces a world-space
 * point.
 */
using UnityEngine;

//Runs in edit mode.
[ExecuteInEditMode]
public class LookAtPoint : MonoBehaviour
{
    //Public variable to set from inspector.
    public Vector3 lookAtPoint = Vector3.zero;

    // Update is called once per frame.
    public void Update()
    {
        transform.LookAt(lookAtPoint);
    }
}
