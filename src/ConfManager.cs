/*
 * Loads configuration sheets by path, deserializes their JSON into BaseJsonSheet subclasses and
 * caches each result under its path. When no config AssetBundle has been handed over, the text
 * comes from GameAssetManager: encrypted .bytes files outside the editor or when encryption is
 * switched on, plain .json files otherwise. Once a bundle is set, the text comes from that bundle
 * and is decrypted. Every new sheet gets InitDictionary and then Init before it is returned.
 * PreloadConfig loads most sheets on the main thread in batches spread over frames and
 * deserializes two of them on a worker thread; that worker writes to the cache, which is why every
 * cache access takes a lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Citrus;
using PelviRio;
using AssetBundles;

/**
 * 负责读取Resources/Confige中的文字
 */
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class ConfManager : SimpleSingleton<ConfManager>
{
    /// <summary>
    /// Keyed by path only; a sheet cached under a path and then requested as a different type comes
    /// back as null through the as T cast.
    /// </summary>
    private Dictionary<string, BaseJsonSheet> _sheetDict = new Dictionary<string, BaseJsonSheet>();
    private string _currentTextConfKey;
    /// <summary>
    /// Selects the source: null means GameAssetManager file paths; non-null means assets inside
    /// this bundle, which are addressed by the bare path.
    /// </summary>
    private AssetBundle _csvBundle;

    public bool IsLoading = false;

    /// <summary>
    /// After this callback, every load not already cached reads from the bundle; the Lua side is
    /// notified by event name.
    /// </summary>
    private void OnAssetBundleLoaded(AssetBundle ab, object userData)
    {
        _csvBundle = ab;
      
        IsLoading = false;

        Garvora.Lua.LuaManager.FireLuaEvent("OnConfAssetbundleLoaded", null);
    }


    public T LoadSheet<T>(string path) where T : BaseJsonSheet
    {
        lock (_sheetDict)
        {
            if (_sheetDict.ContainsKey(path))
            {
                return _sheetDict[path] as T;
            }
        }

        T sheet = null;
        byte[] bytes = null;
        string jsonStr = string.Empty;
        if (_csvBundle == null)
        {
            // 开发环境，直接加载json文件
            if (GameSetting.Instance.IsConfEncrypt || !Application.isEditor)
            {
                TextAsset textAsset = GameAssetManager.Instance.LoadAsset<TextAsset>(
                    "Assets/AssetConstruct/Resources/Configure/JsonEncrypt/" + path + ".bytes", false);
                bytes = LuaScriptCrypto.Decrypt(textAsset.bytes);
                jsonStr = System.Text.Encoding.UTF8.GetString(bytes);
            }
            else
            {
                var textAsset = GameAssetManager.Instance.LoadAsset<TextAsset>(
                    "Assets/AssetConstruct/Resources/Configure/Json/" + path + ".json", false);
                jsonStr = textAsset.text;
            }
        }
        else
        {
            // 发布环境，读取csv包
            if (_csvBundle == null)
            {
                Debug.LogError("还未加载Assetbundle" + path);
                return null;
            }

            TextAsset csvData = _csvBundle.LoadAsset<TextAsset>(path);
            bytes = LuaScriptCrypto.Decrypt(csvData.bytes);
            jsonStr = System.Text.Encoding.UTF8.GetString(bytes);
        }

        // Deserialization runs on the calling thread here, unlike in LoadSheetAsync.
        sheet = TalbeDex.JsonFX.Deserialize<T>(jsonStr);

        if (sheet != null)
        {

        }
        else
        {
            Debug.LogError("LoadSheet Failed : "+path);
        }

        lock (_sheetDict)
        {
            _sheetDict.Add(path, sheet);
        }
        // InitDictionary runs before Init, so Init can rely on whatever lookup tables
        // InitDictionary builds.
        sheet.InitDictionary();

        sheet.Init();

        return sheet;
    }

    /// <summary>
    /// A cache hit invokes the callback synchronously, before this method returns. On a miss, the
    /// asset is read and decrypted on the calling thread, and only parsing and initialization move
    /// to the worker.
    /// </summary>
    void LoadSheetAsync<T>(string path,Action<T> callback) where T : BaseJsonSheet
    {
        T cached = null;
        bool found = false;
        lock (_sheetDict)
        {
            if (_sheetDict.ContainsKey(path))
            {
                cached = _sheetDict[path] as T;
                found = true;
            }
        }
        if (found)
        {
            callback(cached);
            return;
        }

        T sheet = null;
        byte[] bytes = null;
        string jsonStr = string.Empty;
        if (_csvBundle == null)
        {
            // 开发环境，直接加载json文件
            if (GameSetting.Instance.IsConfEncrypt || !Application.isEditor)
            {
                TextAsset textAsset = GameAssetManager.Instance.LoadAsset<TextAsset>(
                    "Assets/AssetConstruct/Resources/Configure/JsonEncrypt/" + path + ".bytes", false);
                bytes = LuaScriptCrypto.Decrypt(textAsset.bytes);
                jsonStr = System.Text.Encoding.UTF8.GetString(bytes);
            }
            else
            {
                var textAsset = GameAssetManager.Instance.LoadAsset<TextAsset>(
                    "Assets/AssetConstruct/Resources/Configure/Json/" + path + ".json", false);
                jsonStr = textAsset.text;
            }
        }
        else
        {
            // 发布环境，读取csv包
            if (_csvBundle == null)
            {
                Debug.LogError("还未加载Assetbundle" + path);
                callback(null);
                return;
            }

            TextAsset csvData = _csvBundle.LoadAsset<TextAsset>(path);
           
            bytes = LuaScriptCrypto.Decrypt(csvData.bytes);
            jsonStr = System.Text.Encoding.UTF8.GetString(bytes);
        }

        // The work delegate assigns the captured sheet variable, and the completion delegate
        // passes that same variable to the callback.
        MultiThreadAsyncLoader.Instance.StartWork(() =>
            {
                
                sheet = TalbeDex.JsonFX.Deserialize<T>(jsonStr);
                lock (_sheetDict)
                {
                    _sheetDict.Add(path, sheet);
                }
                sheet.InitDictionary();
                
                sheet.Init();
            
            },

            () =>
            {
                callback(sheet);
            }
        );

    }

    public TextTranslateInfoSheet LoadTextTranslateInfoSheet()
    {
        var currentLanguage = TranslateManager.Instance.CurrentLanguage;
        // Remembered so that ReloadTextConf drops the entry for the language that was last loaded.
        _currentTextConfKey = "TextTranslateInfo_" + currentLanguage;
        return LoadSheet<TextTranslateInfoSheet>(_currentTextConfKey);
    }

    public TextTranslateInfoSheet LoadTextTranslateInfoSheet(string suffix)
    {
        // Does not update _currentTextConfKey, so ReloadTextConf does not reload sheets loaded
        // this way.
        return LoadSheet<TextTranslateInfoSheet>("TextTranslateInfo_" + suffix);

    }

    public TextTranslateInfoSheet ReloadTextConf()
    {
        lock (_sheetDict)
        {
            // Removing the entry forces the next load to read and parse the text again for the
            // current language.
            _sheetDict.Remove(_currentTextConfKey);
        }
        return LoadTextTranslateInfoSheet();
    }

    public void ClearCache()
    {
        lock (_sheetDict)
        {
            _sheetDict.Clear();
        }
        TranslateManager.Instance.ClearCache();
        // Once the bundle is gone, later loads fall back to the GameAssetManager paths.
        if (_csvBundle != null)
        {
            AssetBundleManager.Instance.Unload(_csvBundle, true);
            _csvBundle = null;
        }
        // Unused assets are only unloaded in edit mode outside play.
        if (Application.isEditor && !Application.isPlaying)
        {
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// A coroutine: each yield return null hands control back for a frame, so the synchronous loads
    /// are spread over several frames.
    /// </summary>
    public IEnumerator PreloadConfig()
    {
        IsLoading = true;
        bool LoadComicBaseInfoSheetDone = false;
        // The two comic sheets are parsed on a worker thread; these flags record when each
        // callback has fired.
        LoadSheetAsync<ComicBaseInfoSheet>("ComicBaseInfo", (sheet) => { LoadComicBaseInfoSheetDone = true; });
        yield return null;
        bool LoadComicContentInfoSheetDone = false;
        LoadSheetAsync<ComicContentInfoSheet>("ComicContentInfo", (sheet) => { LoadComicContentInfoSheetDone = true; });
        yield return null;
        LoadAnimationStateInfoSheet();
        LoadBonusInfoSheet();
        LoadBonusItemInfoSheet();
        LoadBuyStepsSheet();
        LoadChapterBaseInfoSheet();
        yield return null;
        LoadDayBaseInfoSheet();
        LoadDayQuestInfoSheet();
        LoadDrawableResInfoSheet();
        LoadDupAnimationInfoSheet();
        LoadFacilityBaseInfoSheet();
        yield return null;
        LoadItemBaseInfoSheet();
        LoadKeyValueInfoSheet();
        LoadMailSenderBaseInfoSheet();
        LoadMemoryBaseInfoSheet();
        LoadPersonBaseInfoSheet();
        yield return null;
        LoadPersonClickReactionSheet();
        LoadPersonDoubleClickReactionSheet();
        LoadPersonHighFreqClickReactionSheet();
        LoadPersonLinkObjectInfoSheet();
        LoadPurchaseInfoSheet();
        LoadQuestBaseInfoSheet();
        yield return null;
        // This is the sheet that AnimationKeyObserver reads its frame events from.
        LoadAnimationKeyFrameSheet();
        yield return null;
        LoadReactionBaseInfoSheet();
        LoadRepairBaseInfoSheet();
        LoadShopInfoSheet();
        LoadSuperItemInfoSheet();
        // IsLoading stays true until both worker-parsed sheets have reported back.
        while (!LoadComicBaseInfoSheetDone || !LoadComicContentInfoSheetDone) { yield return null; }
        IsLoading = false;
    }

    public AnimationKeyFrameSheet LoadAnimationKeyFrameSheet()
    {
        return LoadSheet<AnimationKeyFrameSheet>("AnimationKeyFrame");
    }

    public AnimationStateInfoSheet LoadAnimationStateInfoSheet()
    {
        return LoadSheet<AnimationStateInfoSheet>("AnimationStateInfo");
 
    }

    public BonusInfoSheet LoadBonusInfoSheet()
    {
        return LoadSheet<BonusInfoSheet>("BonusInfo");
    }

    public BonusItemInfoSheet LoadBonusItemInfoSheet()
    {
        return LoadSheet<BonusItemInfoSheet>("BonusItemInfo");
    }

    public BuyStepsSheet LoadBuyStepsSheet()
    {
        return LoadSheet<BuyStepsSheet>("BuySteps");
    }

    public ChapterBaseInfoSheet LoadChapterBaseInfoSheet()
    {
        return LoadSheet<ChapterBaseInfoSheet>("ChapterBaseInfo");
    }

    public ComicBaseInfoSheet LoadComicBaseInfoSheet()
    {
        return LoadSheet<ComicBaseInfoSheet>("ComicBaseInfo");
    }

    public ComicContentInfoSheet LoadComicContentInfoSheet()
    {
        return LoadSheet<ComicContentInfoSheet>("ComicContentInfo");
    }

    public DayBaseInfoSheet LoadDayBaseInfoSheet()
    {
        return LoadSheet<DayBaseInfoSheet>("DayBaseInfo");
    }

    public DayQuestInfoSheet LoadDayQuestInfoSheet()
    {
        return LoadSheet<DayQuestInfoSheet>("DayQuestInfo");
    }

    public DrawableResInfoSheet LoadDrawableResInfoSheet()
    {
        return LoadSheet<DrawableResInfoSheet>("DrawableResInfo");
    }

    public DupAnimationInfoSheet LoadDupAnimationInfoSheet()
    {
        return LoadSheet<DupAnimationInfoSheet>("DupAnimationInfo");
    }

    public FacilityBaseInfoSheet LoadFacilityBaseInfoSheet()
    {
        return LoadSheet<FacilityBaseInfoSheet>("FacilityBaseInfo");
    }

    public ItemBaseInfoSheet LoadItemBaseInfoSheet()
    {
        return LoadSheet<ItemBaseInfoSheet>("ItemBaseInfo");
    }

    public KeyValueInfoSheet LoadKeyValueInfoSheet()
    {
        return LoadSheet<KeyValueInfoSheet>("KeyValueInfo");
    }

    public MailSenderBaseInfoSheet LoadMailSenderBaseInfoSheet()
    {
        return LoadSheet<MailSenderBaseInfoSheet>("MailSenderBaseInfo");
    }

    public MemoryBaseInfoSheet LoadMemoryBaseInfoSheet()
    {
        return LoadSheet<MemoryBaseInfoSheet>("MemoryBaseInfo");
    }

    public PersonBaseInfoSheet LoadPersonBaseInfoSheet()
    {
        return LoadSheet<PersonBaseInfoSheet>("PersonBaseInfo");
    }

    public PersonClickReactionSheet LoadPersonClickReactionSheet()
    {
        return LoadSheet<PersonClickReactionSheet>("PersonClickReaction");
    }

    public PersonDoubleClickReactionSheet LoadPersonDoubleClickReactionSheet()
    {
        return LoadSheet<PersonDoubleClickReactionSheet>("PersonDoubleClickReaction");
    }

    public PersonHighFreqClickReactionSheet LoadPersonHighFreqClickReactionSheet()
    {
        return LoadSheet<PersonHighFreqClickReactionSheet>("PersonHighFreqClickReaction");
    }

    public PersonLinkObjectInfoSheet LoadPersonLinkObjectInfoSheet()
    {
        return LoadSheet<PersonLinkObjectInfoSheet>("PersonLinkObjectInfo");
    }

    public PurchaseInfoSheet LoadPurchaseInfoSheet()
    {
        return LoadSheet<PurchaseInfoSheet>("PurchaseInfo");
    }

    public QuestBaseInfoSheet LoadQuestBaseInfoSheet()
    {
        return LoadSheet<QuestBaseInfoSheet>("QuestBaseInfo");
    }

    public ReactionBaseInfoSheet LoadReactionBaseInfoSheet()
    {
        return LoadSheet<ReactionBaseInfoSheet>("ReactionBaseInfo");
    }

    public RepairBaseInfoSheet LoadRepairBaseInfoSheet()
    {
        return LoadSheet<RepairBaseInfoSheet>("RepairBaseInfo");
    }

    public ShopInfoSheet LoadShopInfoSheet()
    {
        return LoadSheet<ShopInfoSheet>("ShopInfo");
    }

    public SuperItemInfoSheet LoadSuperItemInfoSheet()
    {
        return LoadSheet<SuperItemInfoSheet>("SuperItemInfo");
    }
    
}
