/*
 * Restores an Image's picture at runtime: LoadImageData takes the single-texture route when
 * AtlasPath is empty and the atlas route otherwise. IsLoading stays true from that call until the
 * OnLoaded callback passed to GameAssetManager runs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 记录 Image 用的图（图集名+图名，或单张贴图路径）和材质，运行时由 UIResLoader 加载回来。
/// </summary>
[RequireComponent(typeof(Image))]
public class ImageInfoRecord : MonoBehaviour
{
    public string AtlasPath;
    public string SpriteName;
    public string MatName;

    public bool IsLoading { get; private set; }

    public void LoadImageData()
    {
        Image image = GetComponent<Image>();
        IsLoading = true;
        if (string.IsNullOrEmpty(AtlasPath))
        {
            GameAssetManager.SetImageTexture(image, SpriteName, MatName, OnLoaded);
        }
        else
        {
            GameAssetManager.SetImageAtlas(image, AtlasPath, SpriteName, MatName, OnLoaded);
        }
    }

    private void OnLoaded(Image image)
    {
        IsLoading = false;
    }
}
