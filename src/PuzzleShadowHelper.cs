using UnityEngine;

/// <summary>
/// Static helpers that move an object and its descendants between the "PuzzleShadow" and "UI"
/// layers, so layer-based cameras or culling can pick them out. The nut node's Reset calls
/// ResetPuzzleLayer.
/// </summary>
public class PuzzleShadowHelper
{
    public static readonly string SHADOW_LAYER_TAG = "PuzzleShadow";
    public static readonly string PUZZLE_LAYER = "UI";
    public static void SetPuzzleShadowLayer(GameObject obj)
    {
        var layer = LayerMask.NameToLayer(SHADOW_LAYER_TAG);
        obj.layer = layer;

        // GetComponentsInChildren includes the root itself but, without includeInactive, skips
        // inactive children, so those keep their old layer.
        Transform[] transforms = obj.transform.GetComponentsInChildren<Transform>();
        foreach (var t in transforms)
        {
            t.gameObject.layer = layer;
        }
    }

    public static void ResetPuzzleLayer(GameObject obj)
    {
        var layer = LayerMask.NameToLayer(PUZZLE_LAYER);
        obj.layer = layer;

        // Same walk as above, so inactive children also keep their layer here.
        Transform[] transforms = obj.transform.GetComponentsInChildren<Transform>();
        foreach (var t in transforms)
        {
            t.gameObject.layer = layer;
        }
    }
}
