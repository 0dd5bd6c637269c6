/*
 * Anchors on the parent's corners plus zero position and size offsets make a RectTransform's rect
 * equal its parent's.
 */
using UnityEngine;

public static class TransformUtility
{
    /// <summary>
    /// 铺满父节点（格子或网格层）：锚点拉伸到四角，无偏移。
    /// </summary>
    public static void FullInGridCell(this RectTransform rectTransform)
    {
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
        rectTransform.anchoredPosition = Vector2.zero;
        rectTransform.sizeDelta = Vector2.zero;
    }
}
