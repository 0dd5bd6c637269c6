/*
 * Copies the parent's local scale onto this object every frame while it has a parent.
 */
using UnityEngine;

public class ScaleWithParent : MonoBehaviour
{
    void Update()
    {
        if (transform.parent != null)
        {
            transform.localScale = transform.parent.localScale;
        }
    }
}
