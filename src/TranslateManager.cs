/*
 * Translates text IDs through a lazily loaded, cached translation sheet. When the sheet or an
 * entry is missing, the ID itself is returned. One language index selects from two parallel
 * arrays: language codes and font asset names. Changing the index reloads the sheet.
 */
using XLua;
using UnityEngine;


[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class TranslateManager : SimpleSingleton<TranslateManager>
{
    public static string[] Languages = new string[] { "EN" };
    public static string[] FontAssetNames = new string[] { "SansitaOne SDF", "Ubuntu SDF" };

    public static TranslateManager Instance
    {
        get
        {
            return SimpleSingleton<TranslateManager>.Instance;
        }
    }

    /// <summary>
    /// Must be a valid index into both Languages and FontAssetNames, or the properties below throw.
    /// </summary>
    public int CurrentLanguageIndex;

    public string CurrentLanguage
    {
        get
        {
            return Languages[CurrentLanguageIndex];
        }
    }

    public string CurrentFontAssetName
    {
        get
        {
            return FontAssetNames[CurrentLanguageIndex];
        }
    }

    /// <summary>
    /// Dropping the sheet makes the next Translate call load it again.
    /// </summary>
    public void ClearCache()
    {
        _transSheet = null;
    }

    private TextTranslateInfoSheet _transSheet;

    public string Translate(string textID)
    {
        string result = textID;

        if (_transSheet == null)
            _transSheet = ConfManager.Instance.LoadTextTranslateInfoSheet();

        if (_transSheet != null)
        {
            var data = _transSheet.GetTextTranslateInfoData(textID);
            if (data != null)
                result = data.Translation;
        }

        return result;
    }

    public string GetConfSuffix()
    {
        return CurrentLanguage;
    }

    public void ChangeLanguage(int newLangIndex)
    {
        // Reloads only on a real change, so choosing the current language costs nothing.
        if (CurrentLanguageIndex != newLangIndex)
        {
            CurrentLanguageIndex = newLangIndex;
            _transSheet = ConfManager.Instance.ReloadTextConf();
        }
        
    }
}
