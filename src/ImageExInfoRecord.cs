/*
 * Reloads the sprite of the sibling ImageEx from stored atlas, sprite and material names through
 * GameAssetManager. IsLoading turns true on each call and false when the load callback arrives.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ImageEx 版本的 ImageInfoRecord（带透明通道贴图的图）。
/// </summary>
[RequireComponent(typeof(ImageEx))]
public class ImageExInfoRecord : MonoBehaviour
{
    public string AtlasPath;
    public string SpriteName;
    public string MatName;

    public bool IsLoading { get; private set; }

    public void LoadImageData()
    {
        ImageEx image = GetComponent<ImageEx>();
        IsLoading = true;
        // An empty atlas path loads the sprite as a standalone texture instead of from an atlas.
        if (string.IsNullOrEmpty(AtlasPath))
        {
            GameAssetManager.SetImageTexture(image, SpriteName, MatName, OnLoaded);
        }
        else
        {
            GameAssetManager.SetImageAtlas(image, AtlasPath, SpriteName, MatName, OnLoaded);
        }
    }

    private void OnLoaded(ImageEx image)
    {
        IsLoading = false;
    }
}
