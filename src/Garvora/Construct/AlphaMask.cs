/*
 * Keeps a world-space alpha mask lined up with this object. Reset gathers the SpriteRenderers
 * under the enclosing FxObject, moves any without the masked shader onto one shared mask material,
 * and records each distinct material. ApplyMask then sets every recorded material's _AlphaTex
 * scale and offset from this transform, and LateUpdate repeats this every frame so the mask
 * follows this object.
 */
using System.Collections.Generic;
using Garvora.Construct;
using UnityEngine;

/// <summary>
/// 世界坐标透明遮罩：特效中的遮罩节点，把特效下的Sprite换成遮罩材质，并按自身位置缩放刷新遮罩贴图的偏移
/// </summary>
public class AlphaMask : MonoBehaviour
{
    private const string MaskedShaderName = "Alpha Masked/FacilitySprites Alpha Masked - World Coords";
    private const string MaskTextureName = "_AlphaTex";

    /// <summary>
    /// 为true时在下一帧重新收集被遮罩的Sprite
    /// </summary>
    public bool IsReset;

    private readonly List<Material> _maskedMaterials = new List<Material>();
    private Material _maskMaterial;

    public void Reset()
    {
        IsReset = false;
        _maskedMaterials.Clear();

        // Without an FxObject above, the parent's subtree is used; with neither, nothing is
        // masked.
        FxObject fx = GetComponentInParent<FxObject>();
        Transform root = fx != null ? fx.transform : transform.parent;
        if (root == null)
        {
            return;
        }

        SpriteRenderer[] renderers = root.GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            Material mat = renderers[i].sharedMaterial;
            // Renderers already using the masked shader keep their own material. All the others
            // share one material, which is created the first time it is needed.
            if (mat == null || mat.shader == null || mat.shader.name != MaskedShaderName)
            {
                if (_maskMaterial == null)
                {
                    _maskMaterial = new Material(Shader.Find(MaskedShaderName));
                }
                mat = _maskMaterial;
                renderers[i].sharedMaterial = mat;
            }
            // Several renderers can share a material, so each material is listed only once and
            // updated once.
            if (!_maskedMaterials.Contains(mat))
            {
                _maskedMaterials.Add(mat);
            }
        }
        ApplyMask();
    }

    private void LateUpdate()
    {
        // Setting IsReset from outside rebuilds the list here, before this frame's mask update.
        if (IsReset)
        {
            Reset();
        }
        ApplyMask();
    }

    private void ApplyMask()
    {
        Vector3 scale = transform.lossyScale;
        // A zero scale on an axis gives 0 instead of dividing by zero.
        Vector2 maskScale = new Vector2(scale.x != 0f ? 1f / scale.x : 0f, scale.y != 0f ? 1f / scale.y : 0f);
        Vector3 pos = transform.position;
        // For example, position x = 2 with lossy scale 4 gives scale 0.25 and offset 0.5 − 0.5 =
        // 0, and 2 × 0.25 + 0 = 0.5, the texture's centre.
        Vector2 maskOffset = new Vector2(0.5f - pos.x * maskScale.x, 0.5f - pos.y * maskScale.y);
        for (int i = 0; i < _maskedMaterials.Count; i++)
        {
            _maskedMaterials[i].SetTextureScale(MaskTextureName, maskScale);
            _maskedMaterials[i].SetTextureOffset(MaskTextureName, maskOffset);
        }
    }
}
