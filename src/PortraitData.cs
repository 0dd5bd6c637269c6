/*
 * A serializable portrait entry made of a texture name and a face offset vector.
 */
using System;
using UnityEngine;

/// <summary>
/// 立绘数据：贴图名与脸部偏移
/// </summary>
[Serializable]
public class PortraitData
{
    public string TexName;
    public Vector3 FaceOffset;
}
