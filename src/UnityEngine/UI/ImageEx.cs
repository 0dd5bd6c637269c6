/*
 * The project's own Image kind for sprites whose alpha is kept in a separate "<name>_mask"
 * texture; GameAssetManager.SetImageTexture/SetImageAtlas fill its sprite and material, and Lua
 * panels get them injected through LuaBehaviour.ImageExInjection.
 */
namespace UnityEngine.UI
{
    public class ImageEx : Image
    {
    }
}
