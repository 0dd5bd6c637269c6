/*
 * Applies the font for the current language to a TextMeshProUGUI. The font asset comes from
 * TranslateManager's CurrentFontAssetName, and an optional material variant is loaded beside it as
 * "<font> <suffix>.mat". LoadData takes the suffix from FontMaterial, while the static ReplaceData
 * recovers it from the material already on the text, so a language switch can re-font any text
 * without this component.
 */
using UnityEngine;
using TMPro;
using System;

[RequireComponent(typeof(TextMeshProUGUI))]
public class TextMeshInfoRecord : MonoBehaviour
{
    public string FontAssetName;
    public string FontMaterial;
    public TextMeshProUGUI TextMeshRecord;

    public bool IsLoading { get; private set; }

    private void Awake()
    {
        TextMeshRecord = GetComponent<TextMeshProUGUI>();
    }

    public void LoadData()
    {
        TextMeshRecord = GetComponent<TextMeshProUGUI>();

        TMP_FontAsset fontAsset = null;

        
        fontAsset = GameAssetManager.Instance.LoadAssetOrCache<TMP_FontAsset>("Assets/Resources/Font/" + TranslateManager.Instance.CurrentFontAssetName + ".asset");

        if (fontAsset == null)
        {
            Debug.LogError("Can NOT Load Font Asset : Assets/Resources/Font/SansitaOne SDF.asset");
        }

        TextMeshRecord.font = fontAsset;

        // The value "Material" means no variant, so the font asset's own material stays in place.
        if (FontMaterial != "Material")
        {
            Material mat = GameAssetManager.Instance.LoadAssetOrCache<Material>("Assets/Resources/Font/" + TranslateManager.Instance.CurrentFontAssetName + " " + FontMaterial + ".mat");
            if (mat == null)
            {
                Debug.LogError("Can NOT Load Font Material : " + FontMaterial);
            }
            if (mat != null)
            {
                TextMeshRecord.fontSharedMaterial = mat;
            }
        }
    }

    //语言改变时调用
    public static void ReplaceData(TextMeshProUGUI textMesh)
    {
        TMP_FontAsset fontAsset = GameAssetManager.Instance.LoadAssetOrCache<TMP_FontAsset>("Assets/Resources/Font/" + TranslateManager.Instance.CurrentFontAssetName + ".asset");
        
        //旧记录
        string materialName = string.Empty;
        if (textMesh.fontSharedMaterial != null)
        {
            materialName = textMesh.fontSharedMaterial.name;
            // Keeps the text after "SDF" plus one separator character. E.g. "Foo SDF Outline"
            // yields "Outline", which matches the suffix format LoadData loads.
            materialName = materialName.Substring(materialName.IndexOf("SDF") + 4);
        }

        if (fontAsset == null)
        {
            Debug.LogError("Can NOT Load Font Asset : Assets/Resources/Font/SansitaOne SDF.asset");
        }

        textMesh.font = fontAsset;

        // Text with no shared material, or with a plain "Material" suffix, keeps the new font's
        // default material.
        if (!string.IsNullOrEmpty(materialName) && materialName != "Material")
        {
            Material mat = GameAssetManager.Instance.LoadAssetOrCache<Material>("Assets/Resources/Font/" + TranslateManager.Instance.CurrentFontAssetName + " " + materialName + ".mat");
            if (mat == null)
            {
                Debug.LogError("Can NOT Load Font Material : " + materialName);
            }
            if (mat != null)
            {
                textMesh.fontSharedMaterial = mat;
            }
        }
    }
}
