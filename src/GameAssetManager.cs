/*
 * Resolves asset paths to Unity objects, loading from Resources or from downloaded AssetBundles,
 * and assigns sprites, mask textures and materials to UI images and sprite renderers. Callers pass
 * project-style paths; TrimPathString reduces them to a lowercase key, IsLoadFromAssetbundle
 * decides the source and may redirect the path into an A/B test folder, and the bundle is then
 * loaded through AssetBundleManager with a callback that pulls assets out by name. Every loaded
 * object goes into the shared static _objCache, keyed by trimmed path plus an asset or sprite
 * name. Init should run before the first lookup, because each bundle-or-not decision is cached
 * once and never recomputed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Collections.Generic;
using DG.Tweening.Core;
using PelviRio;

/// <summary>
/// XLua generates bindings for this class, so its public members can be called from Lua scripts.
/// </summary>
[XLua.LuaCallCSharp]
public class GameAssetManager : Singleton<GameAssetManager>
{
    /// <summary>
    /// Which A/B variant folder of the hot-fix bundles is checked first; None means only the base
    /// folder is used.
    /// </summary>
    public enum ABTestType
    {
        None = 0,
        ATest = 1,
        BTest = 2
    }

    /// <summary>
    /// Set by Init and read by IsLoadFromAssetbundle to choose the variant folder name, which is
    /// the lowercased enum name, such as "atest".
    /// </summary>
    public static ABTestType abTestType;

    /// <summary>
    /// Returns "iOS" only when running as an iPhone player; every other platform, the editor
    /// included, gets "Android" as the bundle subfolder.
    /// </summary>
    public static string PlatformStr
    {
        get
        {
            string platformStr = "Android";
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                platformStr = "iOS";
            }
            return platformStr;
        }
    }

    /// <summary>
    /// Root used to build bundle load paths; outside local-bundle mode it is a file URL under
    /// persistentDataPath/HotFix, unlike AssetBundleRootFileSystem, which gives the plain path for
    /// File.Exists checks.
    /// </summary>
    public static string AssetBundleRoot
    {
        get
        {
            if (Singleton<GameSetting>.Instance.IsUseLocalAssetbundle)
            {
                // In the editor, dataPath ends in "/Assets", so dropping its last seven characters
                // gives the project folder, beside which the local AssetBundle/<platform> folder
                // sits.
                return Application.dataPath.Substring(0, Application.dataPath.Length - 7) + "/AssetBundle/" + PlatformStr;
            }

            String rootStr = Application.persistentDataPath + "/HotFix";
            if (Application.isEditor)
            {
                rootStr = "file:///" + rootStr;
            }
            else
            {
                rootStr = "file://" + rootStr;
            }
            return rootStr;
        }
    }

    /// <summary>
    /// Same root as AssetBundleRoot but with no file scheme, so System.IO calls such as File.Exists
    /// can use it directly.
    /// </summary>
    public static string AssetBundleRootFileSystem
    {
        get
        {
            if (Singleton<GameSetting>.Instance.IsUseLocalAssetbundle)
            {
                return Application.dataPath.Substring(0, Application.dataPath.Length - 7) + "/AssetBundle/" + PlatformStr;
            }
                
            String rootStr = Application.persistentDataPath + "/HotFix";
            return rootStr;
        }
    }

    /// <summary>
    /// Shared by all asset types. Keys are trimmed paths, or a path joined by "_" to a sprite,
    /// asset or mask name; null objects are never stored.
    /// </summary>
    public static Dictionary<string, UnityEngine.Object> _objCache = new Dictionary<string, UnityEngine.Object>();
    /// <summary>
    /// Remembers, per path exactly as first passed in, whether that path loads from a bundle;
    /// entries are never removed, so the first answer sticks for the whole session.
    /// </summary>
    private static Dictionary<string, bool> _needABDic = new Dictionary<string, bool>();
    /// <summary>
    /// Maps an original path to its rewritten "atest/..." or "btest/..." form, so cached lookups
    /// can redirect the caller's path again.
    /// </summary>
    private static Dictionary<string, string> _abTestPathDic = new Dictionary<string, string>();
    /// <summary>
    /// Textures with these names get a material of their own name under Material/ instead of the
    /// default sprite material.
    /// </summary>
    private static readonly string[] WHITE_LIST_MATERIAL = new string[] { "en_livingroom_stairs_handrail", "en_bedroom", "en_front", "en_ground", "en_light", "en_livingroom" };

    /// <summary>
    /// Returns true when the asset should come from a bundle, rewriting subPath to the
    /// bundle-relative path when needed. For example, with abTestType ATest and "ui/icon", it first
    /// checks &lt;root&gt;/atest/ui/icon.ab; if that exists, subPath becomes "atest/ui/icon".
    /// Otherwise it checks &lt;root&gt;/ui/icon.ab and leaves subPath unprefixed.
    /// </summary>
    public static bool IsLoadFromAssetbundle(ref string subPath)
    {
        string key = subPath;
        // Cached answer. Only an A/B redirect is reapplied to subPath here; the "assets/" strip
        // below is not, and the bundle loaders strip that prefix again themselves.
        if (_needABDic.ContainsKey(key))
        {
            string testPath;
            if (_abTestPathDic.TryGetValue(key, out testPath)) subPath = testPath;
            return _needABDic[key];
        }
        // Bundles are used only while playing, and then only on a device or in the editor with
        // mobile simulation on; otherwise every path is answered false and cached.
        bool isNeedAssetBundle = (Singleton<GameSetting>.Instance.IsMobileSimulate || !Application.isEditor) && Application.isPlaying ? true : false;
        if (!isNeedAssetBundle)
        {
            _needABDic.Add(key, false);
            return false;
        }
        // Bundles are stored without the leading "assets/" (seven characters), so the file check
        // must drop it too.
        if (subPath.StartsWith("assets/"))
        {
            subPath = subPath.Substring(7);
        }
        string fullPath = AssetBundleRootFileSystem + "/" + subPath + ".ab";
        // A variant bundle, when present, wins over the base bundle for the same path.
        if (abTestType != ABTestType.None)
        {
            string abTestFullPath = AssetBundleRootFileSystem + "/" + abTestType.ToString().ToLower() + "/" + subPath + ".ab";
            if (File.Exists(abTestFullPath))
            {
                subPath = abTestType.ToString().ToLower() + "/" + subPath;
                _abTestPathDic[key] = subPath;
                _needABDic.Add(key, true);
                return true;
            }
        }

        // If no bundle file exists, false is cached and the caller falls back to Resources.
        bool isExists =  File.Exists(fullPath);
        _needABDic.Add(key, isExists);
        return isExists;
    }

    /// <summary>
    /// Sets abTestType from the editor setting, or from the server's id when the setting is
    /// ServerDecide. Because IsLoadFromAssetbundle caches its results, a change made after paths
    /// have been looked up does not affect those paths.
    /// </summary>
    public static void Init(int userAbTestId)
    {
        if (Singleton<GameSetting>.Instance.EditorABTestType == GameSetting.ABTestType.ATest)
        {
            abTestType = ABTestType.ATest;
        }
        if (Singleton<GameSetting>.Instance.EditorABTestType == GameSetting.ABTestType.BTest)
        {
            abTestType = ABTestType.BTest;
        }
        if (Singleton<GameSetting>.Instance.EditorABTestType == GameSetting.ABTestType.None)
        {
            abTestType = ABTestType.None;   
        }

        // Ids 0, 1 and 2 map to None, ATest and BTest; any other id leaves abTestType as it was.
        if (Singleton<GameSetting>.Instance.EditorABTestType == GameSetting.ABTestType.ServerDecide)
        {
            switch (userAbTestId)
            {
                case 0:
                    abTestType = ABTestType.None;
                    break;
                case 1:
                    abTestType = ABTestType.ATest;
                    break;
                case 2:
                    abTestType = ABTestType.BTest;
                    break;
            }
        }
    }

    /// <summary>
    /// Empties only the object cache; the bundle-or-not decisions and A/B redirects are kept.
    /// </summary>
    public void Unload()
    {
        _objCache.Clear();
    }

    /// <summary>
    /// Skips null so a failed load is retried on the next request instead of being cached.
    /// </summary>
    private static void AddCache(string path, UnityEngine.Object obj)
    {
        if (obj != null)
        {
            _objCache[path] = obj;
        }
    }

    /// <summary>
    /// Returns null both when the key is absent and when the stored object is not a T, because of
    /// the "as" cast; a following AddCache then overwrites the entry.
    /// </summary>
    private static T GetCache<T>(string path) where T : UnityEngine.Object
    {
        if (_objCache.ContainsKey(path))
        {
            return _objCache[path] as T;
        }
        return null;
    }

    /// <summary>
    /// Loads a material from Resources through the cache and logs an error when it is missing; the
    /// null is still returned.
    /// </summary>
    public static Material GetMaterial(string path)
    {
        Material mat = ResourcesLoad<Material>(path);
        if (mat == null)
        {
            Debug.LogError("Can NOT Load Material By Path : " + path);
        }
        return mat;
    }

    /// <summary>
    /// Gives each key suffix its own copy of the template material, cached under
    /// "&lt;path&gt;_&lt;suffix&gt;", so changes to one copy do not affect the shared template or
    /// other copies.
    /// </summary>
    private static Material CustomMaterial(string keySuffix, string path)
    {
        string catchKey = path + "_" + keySuffix;
        Material customMat = GetCache<Material>(catchKey);
        if (customMat == null)
        {
            Material templateMat = GetMaterial(path);
            customMat = new Material(templateMat);
            AddCache(catchKey, customMat);
        }
        return customMat;
    }

    /// <summary>
    /// Cache first, then Resources.Load; the cache key is the Resources-relative path itself.
    /// </summary>
    private static T ResourcesLoad<T>(string path) where T : UnityEngine.Object
    {
        T obj = GetCache<T>(path);
        if (obj != null)
            return obj;
        obj = Resources.Load<T>(path);
        AddCache(path, obj);
        return obj;
    }

    /// <summary>
    /// Caches under the trimmed path but hands the raw path to LoadAsset, which does its own
    /// trimming.
    /// </summary>
    public T LoadAssetOrCache<T>(string path) where T : UnityEngine.Object
    {
        string key = TrimPathString(path);
        T asset = GetCache<T>(key);
        if (asset == null)
        {
            asset = LoadAsset<T>(path);
            AddCache(key, asset);
        }
        return asset;
    }

    /// <summary>
    /// Lowercases the path and then picks one of three cases. A path containing "resources/" is cut
    /// to what follows it, minus any extension, and loaded from Resources. A path starting with
    /// "assets/" outside Resources gives null. Anything else is treated as already
    /// Resources-relative.
    /// </summary>
    public T LoadAsset<T>(string path, bool fromBundle=false) where T : UnityEngine.Object
    {
        path = path.ToLower();

        // Example: "Assets/Resources/UI/Bg.png" becomes "assets/resources/ui/bg.png", then
        // "ui/bg.png", then "ui/bg".
        if (path.IndexOf("resources/") != -1)
        {
            path = path.Substring(path.IndexOf("resources/") + "resources/".Length);
            if (path.IndexOf(".") != -1)
            {
                path = path.Substring(0, path.IndexOf("."));
            }
            T obj = ResourcesLoad<T>(path);
            return obj;
        }

        if (path.StartsWith("assets/"))
        {
            //如果是从HotFix取出的，直接略过
            return null;
        }

        // A path that was already trimmed, such as "ui/bg", arrives here unchanged and is loaded
        // as is.
        return ResourcesLoad<T>(path);
    }

    /// <summary>
    /// Always goes through Resources via LoadAsset; it never consults bundles.
    /// </summary>
    public static Sprite LoadSprite(string path, bool fromBundle=false)
    {
        return Singleton<GameAssetManager>.Instance.LoadAsset<Sprite>(path, fromBundle);
    }

    /// <summary>
    /// Loads every sub-asset of a Resources atlas and caches each sprite under
    /// "&lt;path&gt;_&lt;spriteName&gt;", so a later request for any sprite in the same atlas is a
    /// cache hit. Returns null when no sprite matches; in that case LoadAll runs again on every
    /// call.
    /// </summary>
    public static Sprite ResourcesLoadAtlas(string path, string spriteName)
    {
        path = TrimPathString(path);
        string key = path + "_" + spriteName;
        Sprite result = GetCache<Sprite>(key);
        if (result == null)
        {
            UnityEngine.Object[] objs = Resources.LoadAll(path);
            for (int i = 0; i < objs.Length; i++)
            {
                Sprite sprite = objs[i] as Sprite;
                if (sprite == null) continue;
                if (sprite.name == spriteName)
                {
                    result = sprite;
                }

                // Caches every sprite, not just the requested one; when names repeat, the last
                // sprite with that name wins.
                key = path + "_" + sprite.name;
                AddCache(key, sprite);
            }
        }
        return result;
    }

    /// <summary>
    /// Shows a single-sprite texture on a UI Image. The sprite is named after the last path segment
    /// and has an optional "&lt;name&gt;_mask" texture beside it. onFinish fires once the sprite is
    /// set, which is immediate for cache and Resources loads and after the bundle arrives
    /// otherwise.
    /// </summary>
    public static void SetImageTexture(Image image, string path, string matName=null, Action<Image> onFinish=null)
    {
        path = TrimPathString(path);
        string fileName = path.Substring(path.LastIndexOf("/") + 1);
        string fileNameMask = fileName + "_mask";


        // This key is only filled by bundle loads; Resources loads are cached under the plain path
        // by ResourcesLoad, so they miss here but hit ResourcesLoad's own cache.
        Sprite sprite = GetCache<Sprite>(path + "_" + fileName);
        if (sprite != null)
        {
            Texture tex = GetCache<Texture>(path + "_" + fileNameMask);
            SetImageInfo(image, sprite, tex, matName);
            if (onFinish != null) onFinish.Invoke(image);
            return;
        }

        bool isLoadFromAssetbundle = IsLoadFromAssetbundle(ref path);
        if (isLoadFromAssetbundle)
        {
            // Clears the old sprite while the bundle loads, so the image does not keep showing its
            // previous picture; it gets the default material in the meantime.
            SetImageInfo(image, null, null, matName);
            LoadAssetbundle(path, null, true, (AssetBundle ab, object userData) =>
            {
                Sprite ab_sprite = LoadFromAssetbundle<Sprite>(ab, fileName, path + "_" + fileName);
                Texture ab_tex = LoadFromAssetbundle<Texture>(ab, fileNameMask, path + "_" + fileNameMask);
                
                SetImageInfo(image, ab_sprite, ab_tex, matName);
                if (onFinish != null) onFinish.Invoke(image);
            }, true);
        }
        else
        {
            // Resources fallback: the mask is looked up as "<path>_mask" and cached under the same
            // key the bundle branch uses.
            Sprite sp = LoadSprite(path);
            Texture alphaTex = Singleton<GameAssetManager>.Instance.LoadAsset<Texture>(path + "_mask");
            if (alphaTex != null)
            {
                AddCache(path + "_" + fileNameMask, alphaTex);
            }
            SetImageInfo(image, sp, alphaTex, matName);
            if (onFinish != null) onFinish.Invoke(image);
        }
    }

    /// <summary>
    /// Shows one named sprite out of an atlas on a UI Image, taking it from the cache, a bundle or
    /// a Resources atlas. A missing sprite is logged in the bundle branch and ends with a null
    /// sprite on the image.
    /// </summary>
    public static void SetImageAtlas(Image image, string atlasPath, string spriteName, string matName=null, Action<Image> onFinish=null)
    {
        atlasPath = TrimPathString(atlasPath);
        string key = atlasPath + "_" + spriteName;
        string fileName = atlasPath.Substring(atlasPath.LastIndexOf("/") + 1);
        string fileNameMask = fileName + "_mask";

        // Unlike SetImageTexture, the cache is checked only after the source is chosen, and only
        // in the bundle branch; the Resources branch relies on ResourcesLoadAtlas's cache.
        bool isLoadFromAssetbundle = IsLoadFromAssetbundle(ref atlasPath);
        if (isLoadFromAssetbundle)
        {
            Sprite spriteCache = GetCache<Sprite>(key);
            if (spriteCache != null)
            {
                Texture tex = GetCache<Texture>(atlasPath + "_" + fileNameMask);
                SetImageInfo(image, spriteCache, tex, matName);
                if (onFinish != null) onFinish.Invoke(image);
                return;
            }

            // Placeholder state until the bundle callback runs.
            SetImageInfo(image, null, null, matName);
            LoadAssetbundle(atlasPath, null, true, (AssetBundle ab, object userData) =>
            {
                // The cache is checked again because another request for the same atlas may have
                // finished first and cached its sprites; the bundle is then not read a second
                // time.
                spriteCache = GetCache<Sprite>(key);
                if (spriteCache != null)
                {
                    Texture cacheTex =  GetCache<Texture>(atlasPath + "_" + fileNameMask);
                    SetImageInfo(image, spriteCache, cacheTex, matName);
                    if (onFinish != null) onFinish.Invoke(image);
                    return;
                }

                Sprite sprite = null;
                // Every sprite in the atlas bundle is cached, so sibling requests become cache
                // hits.
                Sprite[] sprites = ab.LoadAllAssets<Sprite>();
                for (int i = 0; i < sprites.Length; i++)
                {
                    AddCache(atlasPath + "_" + sprites[i].name, sprites[i]);
                    if (sprites[i].name == spriteName)
                    {
                        sprite = sprites[i];
                    }
                }

                if (sprite == null)
                {
                    Debug.LogError("Load " + spriteName + " From Atlas : " + atlasPath + "  FAILED!!!!!");
                }

                Texture abTex = ab.LoadAsset<Texture>(fileNameMask);
                if (abTex != null)
                {
                    AddCache(atlasPath + "_" + fileNameMask, abTex);
                }

                SetImageInfo(image, sprite, abTex, matName);
                if (onFinish != null) onFinish.Invoke(image);
            }, true);
        }
        else
        {
            
            // Resources atlas path; AddCache ignores a null mask, so atlases without one store
            // nothing.
            Sprite sprite = ResourcesLoadAtlas(atlasPath, spriteName);
            Texture alphaTex = Singleton<GameAssetManager>.Instance.LoadAsset<Texture>(atlasPath + "_mask");
            AddCache(atlasPath + "_" + fileNameMask, alphaTex);

            SetImageInfo(image, sprite, alphaTex, matName);
            if (onFinish != null) onFinish.Invoke(image);
        }
    }

    /// <summary>
    /// Same flow as the Image overload, for ImageEx components, with an ImageEx callback.
    /// </summary>
    public static void SetImageTexture(ImageEx image, string path, string matName = null, Action<ImageEx> onFinish = null)
    {
        path = TrimPathString(path);
        string fileName = path.Substring(path.LastIndexOf("/") + 1);
        string fileNameMask = fileName + "_mask";


        Sprite sprite = GetCache<Sprite>(path + "_" + fileName);
        if (sprite != null)
        {
            Texture tex = GetCache<Texture>(path + "_" + fileNameMask);
            SetImageInfo(image, sprite, tex, matName);
            if (onFinish != null) onFinish.Invoke(image);
            return;
        }

        bool isLoadFromAssetbundle = IsLoadFromAssetbundle(ref path);
        if (isLoadFromAssetbundle)
        {
            SetImageInfo(image, null, null, matName);
            LoadAssetbundle(path, null, true, (AssetBundle ab, object userData) =>
            {
                Sprite ab_sprite = LoadFromAssetbundle<Sprite>(ab, fileName, path + "_" + fileName);
                Texture ab_tex = LoadFromAssetbundle<Texture>(ab, fileNameMask, path + "_" + fileNameMask);

                SetImageInfo(image, ab_sprite, ab_tex, matName);
                if (onFinish != null) onFinish.Invoke(image);
            }, true);
        }
        else
        {
            Sprite sp = LoadSprite(path);
            Texture alphaTex = Singleton<GameAssetManager>.Instance.LoadAsset<Texture>(path + "_mask");
            if (alphaTex != null)
            {
                AddCache(path + "_" + fileNameMask, alphaTex);
            }
            SetImageInfo(image, sp, alphaTex, matName);
            if (onFinish != null) onFinish.Invoke(image);
        }
    }

    /// <summary>
    /// Same flow as the Image atlas overload, except that a sprite missing from the bundle is not
    /// logged; the image simply gets a null sprite.
    /// </summary>
    public static void SetImageAtlas(ImageEx image, string atlasPath, string spriteName, string matName = null, Action<ImageEx> onFinish = null)
    {
        atlasPath = TrimPathString(atlasPath);
        string key = atlasPath + "_" + spriteName;
        string fileName = atlasPath.Substring(atlasPath.LastIndexOf("/") + 1);
        string fileNameMask = fileName + "_mask";

        bool isLoadFromAssetbundle = IsLoadFromAssetbundle(ref atlasPath);
        if (isLoadFromAssetbundle)
        {
            Sprite spriteCache = GetCache<Sprite>(key);
            if (spriteCache != null)
            {
                Texture tex = GetCache<Texture>(atlasPath + "_" + fileNameMask);
                SetImageInfo(image, spriteCache, tex, matName);
                if (onFinish != null) onFinish.Invoke(image);
                return;
            }

            SetImageInfo(image, null, null, matName);
            LoadAssetbundle(atlasPath, null, true, (AssetBundle ab, object userData) =>
            {
                spriteCache = GetCache<Sprite>(key);
                if (spriteCache != null)
                {
                    Texture cacheTex = GetCache<Texture>(atlasPath + "_" + fileNameMask);
                    SetImageInfo(image, spriteCache, cacheTex, matName);
                    if (onFinish != null) onFinish.Invoke(image);
                    return;
                }

                Sprite sprite = null;
                Sprite[] sprites = ab.LoadAllAssets<Sprite>();
                for (int i = 0; i < sprites.Length; i++)
                {
                    AddCache(atlasPath + "_" + sprites[i].name, sprites[i]);
                    if (sprites[i].name == spriteName)
                    {
                        sprite = sprites[i];
                    }
                }

                Texture abTex = ab.LoadAsset<Texture>(fileNameMask);
                if (abTex != null)
                {
                    AddCache(atlasPath + "_" + fileNameMask, abTex);
                }

                SetImageInfo(image, sprite, abTex, matName);
                if (onFinish != null) onFinish.Invoke(image);
            }, true);
        }
        else
        {
            Sprite sprite = ResourcesLoadAtlas(atlasPath, spriteName);
            Texture alphaTex = Singleton<GameAssetManager>.Instance.LoadAsset<Texture>(atlasPath + "_mask");
            AddCache(atlasPath + "_" + fileNameMask, alphaTex);

            SetImageInfo(image, sprite, alphaTex, matName);
            if (onFinish != null) onFinish.Invoke(image);
        }
    }

    /// <summary>
    /// Sprite renderer version of SetImageTexture. Here the cache is consulted only in the bundle
    /// branch, and the Resources branch never loads a mask texture.
    /// </summary>
    public static void SetSpriteRendererTexture(SpriteRenderer spriteRenderer, string path, string matName = null, Action<SpriteRenderer> onFinish = null)
    {
        path = TrimPathString(path);
        string fileName = path.Substring(path.LastIndexOf("/") + 1);
        string fileNameMask = fileName + "_mask";

        bool isLoadFromAssetbundle = IsLoadFromAssetbundle(ref path);
        if (isLoadFromAssetbundle)
        {
            //先查询缓存
            Sprite spriteCache = GetCache<Sprite>(path + "_" + fileName);
            if (spriteCache != null)
            {
                Texture tex = GetCache<Texture>(path + "_" + fileNameMask);
                SetSpriteRendererInfo(spriteRenderer, spriteCache, tex, fileNameMask, matName);
                if (onFinish != null) onFinish.Invoke(spriteRenderer);
                return;
            }

            SetSpriteRendererInfo(spriteRenderer, null, null, fileNameMask, matName);
            LoadAssetbundle(path, null, true, (AssetBundle ab, object userData) =>
            {
                spriteCache = GetCache<Sprite>(path + "_" + fileName);
                if (spriteCache != null)
                {
                    Texture cacheTex = GetCache<Texture>(path + "_" + fileNameMask);
                    SetSpriteRendererInfo(spriteRenderer, spriteCache, cacheTex, fileNameMask, matName);
                    if (onFinish != null) onFinish.Invoke(spriteRenderer);
                    return;
                }

                // A sprite missing from the bundle is not logged here, unlike LoadFromAssetbundle,
                // and AddCache drops the null.
                Sprite sprite = ab.LoadAsset<Sprite>(fileName);
                AddCache(path + "_" + fileName, sprite);

                Texture fileNameMaskTexture = ab.LoadAsset<Texture>(fileNameMask);
                if (fileNameMaskTexture != null)
                {
                    AddCache(path + "_" + fileNameMask, fileNameMaskTexture);
                }

                SetSpriteRendererInfo(spriteRenderer, sprite, fileNameMaskTexture, fileNameMask, matName);
                if (onFinish != null) onFinish.Invoke(spriteRenderer);
            }, true);
        }
        else
        {
            // Resources path: only the sprite is loaded and alphaTex stays null.
            Sprite sp = LoadSprite(path);
            Texture alphaTex = null;
            SetSpriteRendererInfo(spriteRenderer, sp, alphaTex, fileNameMask, matName);
            if (onFinish != null) onFinish.Invoke(spriteRenderer);
        }
    }

    /// <summary>
    /// Sprite renderer version of SetImageAtlas. The Resources branch uses ResourcesLoadAtlas and
    /// passes no mask texture.
    /// </summary>
    public static void SetSpriteRendererAtlas(SpriteRenderer spriteRenderer, string atlasPath, string spriteName, string matName = null, Action<SpriteRenderer> onFinish = null)
    {
        atlasPath = TrimPathString(atlasPath);
        string key = atlasPath + "_" + spriteName;
        string fileName = atlasPath.Substring(atlasPath.LastIndexOf("/") + 1);
        string fileNameMask = fileName + "_mask";

        bool isLoadFromAssetbundle = IsLoadFromAssetbundle(ref atlasPath);
        if (isLoadFromAssetbundle)
        {
            Sprite spriteCache = GetCache<Sprite>(key);
            if (spriteCache != null)
            {
                Texture tex = GetCache<Texture>(atlasPath + "_" + fileNameMask);
                SetSpriteRendererInfo(spriteRenderer, spriteCache, tex, fileNameMask, matName);
                if (onFinish != null) onFinish.Invoke(spriteRenderer);
                return;
            }

            SetSpriteRendererInfo(spriteRenderer, null, null, fileNameMask, matName);
            LoadAssetbundle(atlasPath, null, true, (AssetBundle ab, object userData) =>
            {
                spriteCache = GetCache<Sprite>(key);
                if (spriteCache != null)
                {
                    Texture cacheTex = GetCache<Texture>(atlasPath + "_" + fileNameMask);
                    SetSpriteRendererInfo(spriteRenderer, spriteCache, cacheTex, fileNameMask, matName);
                    if (onFinish != null) onFinish.Invoke(spriteRenderer);
                    return;
                }

                Sprite[] sprites = ab.LoadAllAssets<Sprite>();
                for (int i = 0; i < sprites.Length; i++)
                {
                    AddCache(atlasPath + "_" + sprites[i].name, sprites[i]);
                    if (sprites[i].name == spriteName)
                    {
                        spriteCache = sprites[i];
                    }
                }

                // AddCache drops a null mask, so an atlas without one adds no entry.
                Texture abTex = ab.LoadAsset<Texture>(fileNameMask);
                AddCache(atlasPath + "_" + fileNameMask, abTex);

                SetSpriteRendererInfo(spriteRenderer, spriteCache, abTex, fileNameMask, matName);
                if (onFinish != null) onFinish.Invoke(spriteRenderer);
            }, true);
        }
        else
        {
            Sprite sprite = ResourcesLoadAtlas(atlasPath, spriteName);
            Texture alphaTex = null;
            SetSpriteRendererInfo(spriteRenderer, sprite, alphaTex, fileNameMask, matName);
            if (onFinish != null) onFinish.Invoke(spriteRenderer);
        }
    }

    /// <summary>
    /// Derives the asset name from the last path segment. Example: "Prefabs/UI/ShopPanel.prefab"
    /// trims to "prefabs/ui/shoppanel", so the asset name is "shoppanel".
    /// </summary>
    public static void LoadAssetAsync<T>(string path, Action<T> callback) where T : UnityEngine.Object
    {
        path = TrimPathString(path);
        string assetName = path.Substring(path.LastIndexOf("/") + 1);
        LoadAssetAsync<T>(path, assetName, callback);
    }

    /// <summary>
    /// Delivers the asset through callback, either at once from the cache or Resources, or later
    /// from an asynchronously loaded bundle that is auto-unloaded. A missing asset is passed as
    /// null.
    /// </summary>
    public static void LoadAssetAsync<T>(string path, string assetName, Action<T> callback) where T : UnityEngine.Object
    {
        path = TrimPathString(path);
        string cacheKey = path + "_" + assetName;
        T obj = GetCache<T>(cacheKey);
        if (obj != null)
        {
            if (callback != null)
            {
                callback(obj);
            }
            return;
        }

        bool isLoadFromAssetbundle = IsLoadFromAssetbundle(ref path);
        if (isLoadFromAssetbundle)
        {
            Debug.LogWarning("LoadAssetAsync = " + path);
            LoadAssetbundle(path, null, true, (AssetBundle ab, object userData) =>
            {
                T asset = LoadFromAssetbundle<T>(ab, assetName, cacheKey);
                if (callback != null)
                {
                    callback(asset);
                }
            }, true);
        }
        else
        {
            // The Resources fallback is synchronous, so the callback runs before this method
            // returns.
            T asset = Singleton<GameAssetManager>.Instance.LoadAssetOrCache<T>(path);
            if (callback != null)
            {
                callback(asset);
            }
        }
    }

    /// <summary>
    /// Turns the callback API into a return value. This works because every branch of the callback
    /// overload calls back before returning, the bundle branch included, since it loads
    /// synchronously. _assetRet is reset first, so a bundle that fails to open returns null instead
    /// of a stale object.
    /// </summary>
    public static T LoadAssetSync<T>(string path) where T : UnityEngine.Object
    {
        _assetRet = null;

        path = TrimPathString(path);
        string assetName = path.Substring(path.LastIndexOf("/") + 1);
        LoadAssetSync<T>(path, assetName, OnAssetLoaded);
        return (T)_assetRet;
    }

    /// <summary>
    /// Static slot filled by OnAssetLoaded during a LoadAssetSync call; it holds the last result
    /// between calls.
    /// </summary>
    static UnityEngine.Object _assetRet;
    private static void OnAssetLoaded<T> (T obj) where T : UnityEngine.Object
    {
        _assetRet = obj;
    }

    /// <summary>
    /// Same as LoadAssetAsync except that the bundle is loaded synchronously, so the callback
    /// always runs, when it runs at all, before this method returns.
    /// </summary>
    public static void LoadAssetSync<T>(string path, string assetName, Action<T> callback) where T : UnityEngine.Object
    {
        path = TrimPathString(path);
        string cacheKey = path + "_" + assetName;
        T obj = GetCache<T>(cacheKey);
        if (obj != null)
        {
            if (callback != null)
            {
                callback(obj);
            }
            return;
        }

        bool isLoadFromAssetbundle = IsLoadFromAssetbundle(ref path);
        if (isLoadFromAssetbundle)
        {
            Debug.LogWarning("LoadAssetSync = " + path);
            // isAsync false routes to LoadAssetbundleSync, which invokes the callback inline and
            // then unloads the bundle.
            LoadAssetbundle(path, null, true, (AssetBundle ab, object userData) =>
            {
                T asset = LoadFromAssetbundle<T>(ab, assetName, cacheKey);
                if (callback != null)
                {
                    callback(asset);
                }
            }, false);
        }
        else
        {
            T asset = Singleton<GameAssetManager>.Instance.LoadAssetOrCache<T>(path);
            if (callback != null)
            {
                callback(asset);
            }
        }
    }

    /// <summary>
    /// Prefab form of LoadAssetAsync; the prefab is found in its bundle by the last path segment.
    /// </summary>
    public static void LoadPrefabAsync(string path, Action<GameObject> callback)
    {
        path = TrimPathString(path);
        string assetName = path.Substring(path.LastIndexOf("/") + 1);
        LoadAssetAsync<GameObject>(path, assetName, callback);
    }

    /// <summary>
    /// Prefab form of LoadAssetSync&lt;T&gt;(path); _goRet is reset first for the same reason as
    /// _assetRet.
    /// </summary>
    public static GameObject LoadPrefabSync(string path)
    {
        _goRet = null;

        path = TrimPathString(path);
        string assetName = path.Substring(path.LastIndexOf("/") + 1);
        LoadAssetSync<GameObject>(path, assetName, (GameObject obj)=>
        {
            _goRet = obj;
        });
        return _goRet;
    }

    /// <summary>
    /// Resources only; unlike the two prefab loaders above, this never checks for a bundle.
    /// </summary>
    public static GameObject LoadPrefab(string path)
    {
        return Singleton<GameAssetManager>.Instance.LoadAssetOrCache<GameObject>(path);
    }

    /// <summary>
    /// Result slot for LoadPrefabSync, written by its inline callback.
    /// </summary>
    static GameObject _goRet;

    /// <summary>
    /// Chooses the material for a sprite: matName, else "Material/SpriteDefault", except that a
    /// sprite whose texture is whitelisted always gets "Material/&lt;texture name&gt;". Example:
    /// texture "en_bedroom" loads "Material/en_bedroom" even if matName was given.
    /// </summary>
    public static Material GetMaterial(Sprite sprite, string matName)
    {
        string materialStr = matName;
        if (string.IsNullOrEmpty(materialStr))
        {
            materialStr = "Material/SpriteDefault";
        }

        if (sprite != null)
        {
            // A null sprite, such as the placeholder set while a bundle loads, skips this check
            // and keeps the default or given material.
            bool contains = ArrayExtend.Contains(WHITE_LIST_MATERIAL, sprite.texture.name);
            if (contains)
            {
                materialStr = "Material/" + sprite.texture.name;
            }
        }

        return GetMaterial(materialStr);
    }

    /// <summary>
    /// Assigns the sprite and the material picked by GetMaterial; the sprite is set first because
    /// the material choice depends on its texture.
    /// </summary>
    public static void SetImageInfo(Image image, Sprite sprite, Texture alphaTex, string matName)
    {
        image.sprite = sprite;
        image.material = GetMaterial(sprite, matName);
    }

    public static void SetImageInfo(ImageEx image, Sprite sprite, Texture alphaTex, string matName)
    {
        image.sprite = sprite;
        image.material = GetMaterial(sprite, matName);
    }

    /// <summary>
    /// sharedMaterial takes the cached Material instance directly, so every renderer using that
    /// material shares one object and edits to it show on all of them.
    /// </summary>
    public static void SetSpriteRendererInfo(SpriteRenderer renderer, Sprite sprite, Texture alphaTex, string matKey, string matName)
    {
        renderer.sprite = sprite;
        renderer.sharedMaterial = GetMaterial(sprite, matName);
    }


    /// <summary>
    /// Cache first, otherwise loads by name from the open bundle, logging when the name is absent.
    /// The null result is returned but not cached, so the next call tries the bundle again.
    /// </summary>
    private static T LoadFromAssetbundle<T>(AssetBundle assetbundle, string assetName, string cacheKey) where T : UnityEngine.Object
    {
        T asset = GetCache<T>(cacheKey);
        if (asset == null)
        {
            asset = assetbundle.LoadAsset<T>(assetName);
            if (asset == null)
            {
                Debug.LogError("Can NOT LoadAsset :" + assetName);
            }

            AddCache(cacheKey, asset);
        }
        return asset;
    }

    /// <summary>
    /// Normalises a path into a cache or Resources key: lowercases it, turns backslashes into
    /// slashes, drops everything up to and including "resources/", and cuts at the first dot.
    /// Example: "Assets\\Resources\\UI/Icon.png" becomes "ui/icon".
    /// </summary>
    public static string TrimPathString(string path)
    {
        path = path.ToLower();
        path = path.Replace("\\", "/");

        int index = path.IndexOf("resources/");
        if (index != -1)
        {
            path = path.Substring(index + "resources/".Length);            
        }

        // Cuts at the first dot anywhere in the path, so "ui/icon.v2.png" becomes "ui/icon", and a
        // dot in a folder name drops the rest of the path.
        if (path.IndexOf(".") != -1)
        {
            path = path.Substring(0, path.IndexOf("."));
        }
        return path;
    }

    /// <summary>
    /// Chooses the asynchronous path, which hands loading and unloading to AssetBundleManager, or
    /// the synchronous one, which calls back inline.
    /// </summary>
    public static void LoadAssetbundle(string subPath, object userData, bool isAutoUnload, Action<AssetBundle, object> assetbundleCallback, bool isAsync)
    {
        if (isAsync)
        {
            LoadAssetbundleAsync(subPath, userData, isAutoUnload, assetbundleCallback);
        }
        else
        {
            LoadAssetbundleSync(subPath, userData, isAutoUnload, assetbundleCallback);
        }
    }

    /// <summary>
    /// The callback, userData and auto-unload flag are passed to AssetBundleManager, which decides
    /// when the callback runs and when the bundle is unloaded.
    /// </summary>
    private static void LoadAssetbundleAsync(string subPath, object userData, bool isAutoUnload, Action<AssetBundle, object> assetbundleCallback)
    {
        if (subPath.StartsWith("assets/"))
        {
            subPath = subPath.Substring(7);
        }
        // Example: subPath "atest/ui/icon" becomes AssetBundleRoot + "/atest/ui/icon.ab".
        string fullPath = AssetBundleRoot + "/" + subPath + ".ab";

        Singleton<AssetBundleManager>.Instance.LoadAssetBundle(fullPath, assetbundleCallback, userData, isAutoUnload);
    }

    /// <summary>
    /// Builds the same path as the async loader, loads the bundle at once and runs the callback
    /// before returning.
    /// </summary>
    private static void LoadAssetbundleSync(string subPath, object userData, bool isAutoUnload, Action<AssetBundle, object> assetbundleCallback)
    {
        if (subPath.StartsWith("assets/"))
        {
            subPath = subPath.Substring(7);
        }
        string fullPath = AssetBundleRoot + "/" + subPath + ".ab";

        AssetBundle assetbundle = Singleton<AssetBundleManager>.Instance.LoadAssetBundleSync(fullPath);
        // If the bundle fails to open, the callback is never called; LoadAssetSync and
        // LoadPrefabSync then return null.
        if (assetbundle == null)
        {
            return;
        }

        assetbundleCallback(assetbundle, userData);
        // Unloading comes after the callback because the callback still reads assets out of the
        // bundle.
        if (isAutoUnload)
        {
            Singleton<AssetBundleManager>.Instance.Unload(assetbundle, false);
        }
    }
}
