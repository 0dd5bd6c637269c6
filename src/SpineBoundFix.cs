/*
 * Holds one Inspector-set Renderer reference and adds no behaviour of its own.
 */
using UnityEngine;

public class SpineBoundFix : MonoBehaviour
{
    public Renderer TargetRenderer;

}
