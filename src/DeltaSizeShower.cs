/*
 * Component that only stores a serialized size vector.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DeltaSizeShower : MonoBehaviour
{
    public Vector2 sizeDelta;
}
