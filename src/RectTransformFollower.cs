/*
 * Mirrors a target RectTransform every frame, even in edit mode, by copying its position, size,
 * anchors and pivot onto this object's own RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class RectTransformFollower : MonoBehaviour
{
    public RectTransform Target;
    private RectTransform _myRectTransform;

    void Start()
    {
        _myRectTransform = GetComponent<RectTransform>();
        if (_myRectTransform == null || Target == null)
        {
            // A disabled component gets no Update, so assigning Target later also needs the
            // component re-enabled.
            this.enabled = false;
        }
    }

    void Update()
    {
        if (_myRectTransform == null)
        {
            _myRectTransform = GetComponent<RectTransform>();
        }

        // Returns quietly while either reference is missing, for example while Target is still
        // unset in the Inspector.
        if (_myRectTransform == null || Target == null)
        {
            return;
        }

        _myRectTransform.anchoredPosition3D = Target.anchoredPosition3D;
        _myRectTransform.sizeDelta = Target.sizeDelta;
        _myRectTransform.anchorMax = Target.anchorMax;
        _myRectTransform.anchorMin = Target.anchorMin;
        _myRectTransform.pivot = Target.pivot;
    }
}
