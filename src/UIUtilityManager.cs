/*
 * Resolves the icon for a game goal type: the type maps to a picture name, the name to a Resources
 * prefab path, and the prefab's Image supplies the sprite. GetTargetMaterial then returns a
 * matching material, but only for textures named in a fixed list, loading it through the asset
 * manager.
 */
using UnityEngine;
using PelviRio;
using XLua;
using UnityEngine.UI;

[LuaCallCSharp]
public class UIUtilityManager
{
    /// <summary>
    /// Entries must equal texture names exactly; a sprite whose texture is not listed gets no
    /// material.
    /// </summary>
    private static readonly string[] WHITE_LIST_MATERIAL =
    {
        "Discolor_compress", "Edge_compress", "Foam_compress", "Grass_compress", "Ice_compress", "NormalNode_compress", "PhotoEffectMask_compress",
        "Pizza_compress", "WallPaper_compress", "ch_comic_betty_chijing", "ch_comic_betty_dianhua", "ch_comic_betty_weixiao", "ch_comic_charlotte_dianhua",
        "ch_comic_charlotte_kaixin", "ch_comic_charlotte_pingjing", "ch_comic_dawson_buman", "ch_comic_dawson_buxie", "ch_comic_dawson_chijing", "ch_comic_dawson_dajing",
        "ch_comic_dawson_dawu", "ch_comic_dawson_daxiao", "ch_comic_dawson_dianhua", "ch_comic_dawson_haixiu", "ch_comic_dawson_huangrandawu", "ch_comic_dawson_jingxi",
        "ch_comic_dawson_jusang", "ch_comic_dawson_kuxiaobude", "ch_comic_dawson_pingjing", "ch_comic_dawson_shangxin", "ch_comic_dawson_sikao", "ch_comic_dawson_weixiao",
        "ch_comic_dawson_wunai", "ch_comic_dog_normal", "ch_comic_dog_waitou", "ch_comic_jenney_chijing", "ch_comic_jenney_dadianhua", "ch_comic_jenney_kaixin",
        "ch_comic_jenney_pingjing", "ch_comic_jenney_shangxin", "ch_comic_jenney_weixiao", "ch_comic_mia_dianhua", "ch_comic_mia_pingjing", "ch_comic_mia_sorry",
        "ch_comic_mia_telsorry", "ch_comic_mia_weixiao", "ch_comic_oliver_buxie", "ch_comic_oliver_chijing", "ch_comic_oliver_daxiao", "ch_comic_oliver_jingxi",
        "ch_comic_oliver_jusang", "ch_comic_oliver_pingjing", "ch_comic_oliver_shangxin", "ch_comic_oliver_sikao", "ch_comic_oliver_weixiao", "ch_comic_oliver_wunai",
        "ch_comic_ralph_chijing", "ch_comic_ralph_pingjing", "ch_comic_ralph_weixiao"
    };

    /// <summary>
    /// Returns null when the type has no picture name; otherwise returns the name under the Puzzle
    /// folder.
    /// </summary>
    public static string GetTargetPicPath(GameTargetType type)
    {
        string picPathOrg;

        var picOrg = TargetToNodeTypeConfiguration.TargetToPicName(type);
        if (string.IsNullOrEmpty(picOrg))
        {
            return null;
        }

        picPathOrg = "Puzzle/" + picOrg;
        return picPathOrg;
    }

    public static Sprite GetTargetSprite(GameTargetType type)
    {
        string picPathOrg = GetTargetPicPath(type);
        if (picPathOrg == null)
        {
            return null;
        }
        // Loads a prefab, not a sprite asset, and reads the sprite from its Image component.
        Sprite origon = Resources.Load<GameObject>(picPathOrg).GetComponent<Image>().sprite;
        return origon;
    }

    public static Material GetTargetMaterial(Sprite sprite)
    {
        // A null sprite returns null before its texture is read.
        if (sprite == null || !WHITE_LIST_MATERIAL.Contains(sprite.texture.name))
        {
            return null;
        }

        // The material has the same name as its texture, under the Material folder.
        string materialPath = "Material/" + sprite.texture.name;
        Material material = Singleton<GameAssetManager>.Instance.LoadAsset<Material>(materialPath, false);
        return material;
    }
}
