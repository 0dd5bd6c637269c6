/*
 * Extension helpers that change a RectTransform's pivot and shift localPosition to compensate, so
 * the rect keeps its place in its parent. The DoTween variants change the pivot only while it sits
 * at the centre, and ResetPivotInDoTween sets it back to the centre.
 */
using UnityEngine;

public static class RectTransformPivotUtility
{
    public static readonly Vector2 PivotCenter = new Vector2(0.5f, 0.5f);

    public static readonly Vector2 PivotUpCenter = new Vector2(0.5f, 1);

    public static readonly Vector2 PivotDownCenter = new Vector2(0.5f, 0);

    public static readonly Vector2 PivotLeftCenter = new Vector2(0, 0.5f);

    public static readonly Vector2 PivotRightCenter = new Vector2(1, 0.5f);

    public static void ResetPivotInDoTween(this RectTransform rectTrans)
    {
        SetPivot(rectTrans, PivotCenter);
    }

    /// <summary>
    /// DoTween操作容器時設定pivot點, 
    /// 不會重設pivot點, 表示只有在pivot為中心下才可以設定
    /// </summary>
    public static void SetPivotInDoTween(this RectTransform rectTrans, Vector2 pivot)
    {
        if (!CanSetPivot(rectTrans)) { return; }

        SetPivot(rectTrans, pivot);
    }

    private static bool CanSetPivot(RectTransform rectTrans)
    {
        return rectTrans != null && CheckIsReset(rectTrans.pivot);
    }

    private static bool CheckIsReset(Vector2 pivot)
    {
        return Mathf.Abs(pivot.x - PivotCenter.x) < float.Epsilon && 
            Mathf.Abs(pivot.y - PivotCenter.y) < float.Epsilon;
    }

    /// <summary>
    /// Refer to https://forum.unity.com/threads/how-to-change-pivot-of-recttransform.685326/
    /// </summary>
    public static void SetPivot(this RectTransform rectTrans, Vector2 pivot)
    {
        if (rectTrans == null) { return; }

        var oriPosition = rectTrans.localPosition;

        Vector2 size;
        size = rectTrans.rect.size;

        var deltaPivot = rectTrans.pivot - pivot;

        // The offset is the pivot change in local units, scaled and then rotated into parent
        // space. Example: size 100x50, scale 1, no rotation, pivot (0.5,0.5) to (0.5,1) gives
        // deltaPivot (0,-0.5) and offset (0,-25). localPosition rises by 25, to where the top edge
        // sat.
        var newOffset = rectTrans.localRotation * new Vector3(deltaPivot.x * size.x * rectTrans.localScale.x, deltaPivot.y * size.y * rectTrans.localScale.y);
        rectTrans.pivot = pivot;

        rectTrans.localPosition = oriPosition - newOffset;
    }
}
