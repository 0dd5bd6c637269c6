using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 只接收射线（点击区域）、不画任何东西的 UI 元素。
/// </summary>
public class RaycastEx : MaskableGraphic
{
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
