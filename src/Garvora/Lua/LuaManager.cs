/*
 * Hosts the single Lua runtime and bridges C# code to Lua scripts. The `Instance` getter builds
 * the component from a prefab, and `Awake` then prepares the environment in a fixed order: extend
 * `package.path`, register one root loader chosen by the script mode, then run the entry script
 * "main". `DoFile` and `require` both get script bytes through that loader. The loader resolves a
 * module name to a hotfix, editor or streaming-assets path, decrypts the bytes when needed and
 * caches them by path. Static wrappers fetch Lua-side UI, event and loading functions from the
 * global table on first use and keep them in static fields until `Dispose` clears them with the
 * environment.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using XLua;
using PelviRio;
using System.IO;
using System;
using Garvora.Construct;
using Garvora.Athena;
using CustomLoader = XLua.LuaEnv.CustomLoader;

/// <summary> 
/// Lua脚本管理器 
/// 1. 接收/下发事件
/// 2. 执行脚本/加载脚本
/// 3. 读取脚本(streamingassets/custome resouce)
/// 4. update回收机制
/// </summary>
namespace Garvora.Lua
{
    /// <summary>
    /// Unity component that owns the Lua startup sequence and ticks the Lua GC from `Update`; its
    /// members are reached through the lazily created `Instance`.
    /// </summary>
    [AddComponentMenu("Lua/LuaManager")]
    public class LuaManager : MonoBehaviour
    {
        /// <summary>
        /// The `CSharpCallLua` attribute lets xLua turn Lua functions into these delegate types, so
        /// `Global.GetInPath` can return them for the static wrappers below.
        /// </summary>
        [CSharpCallLua]
        public delegate void DispatchLuaEvent(string eventName, LuaTable data);
        [CSharpCallLua]
        public delegate Transform UIManagerShowPanel(string panelType, LuaTable data);
        [CSharpCallLua]
        public delegate void UIManagerShowPanelAsync(string panelType, LuaTable data, Action<Transform> onFinish);
         [CSharpCallLua]
        public delegate bool UIManagerIsPanelExist(string panelType);  
         [CSharpCallLua]
        public delegate void UIManagerClosePanel(string panelType);  
         [CSharpCallLua]
        public delegate void DelSetLoadingCallBack(string fromScene, string toScene, System.Action OnLoadingStart);
     
        const string PUBLIC_KEY = "BgIAAACkAABSU0ExAAQAAAEAAQD5AswkSezqiiPD+/AmNW5t3B03u3Pw/UiuvFW+70u+YzVZCk71T773/+36L+ye1fAH+VQmIUNEPx3caAprvWaSZ9NHH5sOCFLvndfdWn6v9yoJLcKJKBmoHBO1V/YJmHgssN2SVRJecpNSko3rhpkmHtmghJJyZoruTczeAYGmwA==";

        /// <summary>
        /// Chooses which root loader `InitEnv` registers and whether `GenCustomLoader` decrypts the
        /// bytes it reads; in the editor with mobile simulation on, it is forced to `DESCrypto`.
        /// </summary>
        private LuaScriptMode luaScriptMode = LuaScriptMode.DESCrypto;
        const string LUA_FILE_EXTENSION_OFFICIAL = ".lua";
        const string LUA_FILE_EXTENSION_TXT = ".lua.txt";
        const string LUA_FILE_EXTENSION_BYTES = ".lua.bytes";
        /// <summary>
        /// Suffix `GetRealPath` appends when a loader passes a null extension: ".lua.txt" in
        /// `PlainText` mode, otherwise ".lua.bytes".
        /// </summary>
        public string LuaFileExtension { get; private set; }

        //当前GC帧间隔
        internal static float lastGCTime = 0;
        //GC频率
        internal const float GC_INTERNAL = 1;

        static LuaManager _instance;
        /// <summary>
        /// Lazy singleton: the first access loads the "Prefabs/LuaManagerInstance" prefab and
        /// instantiates it, which runs `Awake` and so starts the Lua environment.
        /// `DontDestroyOnLoad` keeps the instance across scene changes.
        /// </summary>
        public static LuaManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = GameAssetManager.LoadPrefab("Prefabs/LuaManagerInstance");
                    _instance = GameObject.Instantiate(go).GetComponent<LuaManager>();
                    DontDestroyOnLoad(_instance);
                }
                return _instance;
            }
        }

        /// <summary>
        /// 全局环境
        /// </summary>
        private static LuaEnv _envInstance;
        /// <summary>
        /// Creates the shared `LuaEnv` on first access and again after `Dispose` has nulled it.
        /// Every static and instance member in this class goes through this property.
        /// </summary>
        public static LuaEnv EnvInstance
        {
            get
            {
                _envInstance = _envInstance ?? new LuaEnv();
                return _envInstance;
            }
        }

        // 定义用于向lua环境分发事件的委托
        public static DispatchLuaEvent fireLuaEvent;
        private static UIManagerShowPanel sUIManagerShowPanel;
        private static UIManagerShowPanelAsync sUIManagerShowPanelAsync;
        private static UIManagerIsPanelExist sUIManagerIsPanelExist;
        private static UIManagerClosePanel sUIManagerClosePanel;
        private static DelSetLoadingCallBack sSetLoadingCallBack;

        /// <summary>
        /// Drops the environment reference and every cached Lua delegate. The next access therefore
        /// builds a fresh `LuaEnv`, and each wrapper looks its Lua function up again instead of
        /// keeping one bound to the old environment.
        /// </summary>
        public static void Dispose()
        {
            _envInstance = null;
            fireLuaEvent = null;
            sUIManagerShowPanel = null;
            sUIManagerIsPanelExist = null;
            sUIManagerClosePanel = null;
            sSetLoadingCallBack = null;
            sUIManagerShowPanelAsync = null;
        }

        /// <summary>
        /// 在Lua环境抛出事件
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="data">事件数据</param>
        public static void FireLuaEvent(string eventName, LuaTable data = null)
        {
            // The dispatcher is fetched from the Lua global `EventManager.DispatchEventWithData`
            // only while the cached field is null. If Lua has not defined it yet, the event is
            // dropped silently and the lookup is tried again on the next call.
            if (fireLuaEvent == null)
            {
                fireLuaEvent = Global.GetInPath<DispatchLuaEvent>("EventManager.DispatchEventWithData");
            }
            if (fireLuaEvent == null)
            {
                return;
            }
            fireLuaEvent(eventName, data);
        }

        public static Transform OpenLuaPanel(string panelType, LuaTable panelData = null)
        {
            // Same lazy lookup as `FireLuaEvent`; returns null when `UIManager.ShowPanelStatic` is
            // not defined in Lua, otherwise returns the Transform the Lua function gives back.
            if (sUIManagerShowPanel == null)
            {
                sUIManagerShowPanel = Global.GetInPath<UIManagerShowPanel>("UIManager.ShowPanelStatic");
            }
            return sUIManagerShowPanel == null ? null : sUIManagerShowPanel(panelType, panelData);
        }

        /// <summary>
        /// 异步打开UI
        /// </summary>
        public static void OpenLuaPanelAsync(string panelType, LuaTable panelData, Action<Transform> onFinish)
        {
            Debug.LogWarning("OpenLuaPanelAsync =" + panelType);
            // When the Lua function is missing, an error is logged and the method returns without
            // invoking `onFinish`, so callers waiting on that callback get nothing.
            if (sUIManagerShowPanelAsync == null)
            {
                sUIManagerShowPanelAsync = Global.GetInPath<UIManagerShowPanelAsync>("UIManager.ShowPanelAsyncStatic");
            }
            if (sUIManagerShowPanelAsync == null)
            {
                Debug.LogError("UIManager.ShowPanelAsyncStatic NOT Exist");
            }
            if (sUIManagerShowPanelAsync == null)
            {
                return;
            }
            sUIManagerShowPanelAsync(panelType, panelData, onFinish);
        }

        /// <summary>
        /// 判断某个UI界面是否存在
        /// </summary>
        public static bool IsPanelExist(string panelType)
        {
            // Reports false when the Lua-side check is not defined, the same answer as for a panel
            // that does not exist.
            if (sUIManagerIsPanelExist == null)
            {
                sUIManagerIsPanelExist = Global.GetInPath<UIManagerIsPanelExist>("UIManager.IsPanelExistStatic");
            }
            if (sUIManagerIsPanelExist == null)
            {
                return false;
            }

            return sUIManagerIsPanelExist(panelType);
        }

        /// <summary>
        /// 关闭某个UI界面
        /// </summary>
        public static void ClosePanel(string panelType)
        {
            if (sUIManagerClosePanel == null)
            {
                sUIManagerClosePanel = Global.GetInPath<UIManagerClosePanel>("UIManager.ClosePanelStatic");
            }
            if (sUIManagerClosePanel == null)
            {
                return;
            }
            sUIManagerClosePanel(panelType);
        }

        public static void SetLoadingCallBack(string fromScene, string toScene, System.Action onLoadingStart)
        {
            // Forwards to the Lua global `LoadingScene.RegisterLoadingCallback` and does nothing
            // when that function is not defined.
            if (sSetLoadingCallBack == null)
            {
                sSetLoadingCallBack = Global.GetInPath<DelSetLoadingCallBack>("LoadingScene.RegisterLoadingCallback");
            }
            if (sSetLoadingCallBack == null)
            {
                return;
            }
            sSetLoadingCallBack(fromScene, toScene, onLoadingStart);
        }
        /// <summary>
        /// Lua全局环境
        /// </summary>
        public static LuaTable Global
        {
            // Read through `EnvInstance`, so touching `Global` also creates the environment if
            // needed. The private setter is empty, so assignments to `Global` have no effect.
            get { return EnvInstance.Global; }

            private set
            {

            }
        }

        /// <summary>
        /// Releases the C# reference to a Lua table and nulls the caller's variable through `ref`,
        /// so calling it twice, or on null, does nothing.
        /// </summary>
        public static void SafeDisposeLuaTable(ref LuaTable table)
        {
            if (table != null)
            {
                table.Dispose();
                table = null;
            }
        }

        /// <summary>
        /// 脚本路径
        /// </summary>
        private string EnvPath
        {
            // Root for the streaming-assets script lookups and for the `package.path` entries
            // added in `InitPackagePath`.
            get { return Application.streamingAssetsPath + "/LuaScripts"; }
        }

        /// <summary>
        /// 热更补丁脚本路径
        /// </summary>
        private string HotFixPath
        {
            // Location under the persistent data folder that `GenCustomLoader` checks first when
            // hotfixes are enabled.
            get { return Application.persistentDataPath + "/HotFix/LuaScripts"; }
        }

        /// <summary>
        /// Script bytes keyed by the fully resolved path the loader read them from, already
        /// decrypted when decryption applies. Only non-null reads are stored, so a missing file is
        /// looked up again on every request.
        /// </summary>
        private Dictionary<string, byte[]> _scriptCache = new Dictionary<string, byte[]>();

        /// <summary>
        /// 初始化Lua环境
        /// </summary>
        private void InitEnv()
        {
            // `package.path` is extended before any loader is added or any script runs, so
            // `require` calls inside "main" can already see the extra search paths.
            InitPackagePath();
            //依次访问加载器的列表,每个加载器采用多种方式进行查找,相同路径查找的文件会被缓存.
            //引擎首先进入判断的是否为热更目录,
            List<CustomLoader> loaders = new List<CustomLoader>();


            // Editor runs that simulate a mobile device switch to the encrypted-bytes loader.
            if (GameSetting.Instance.IsMobileSimulate && Application.isEditor)
            {
                luaScriptMode = LuaScriptMode.DESCrypto;
            }

            //获取根 Loader
            switch (luaScriptMode)
            {
                //明文运行
                case LuaScriptMode.PlainText:
                    // Reads ".lua" text assets through `Resources`; the extension argument is not
                    // used by this loader.
                    loaders.Add(GenPlainTextLuaLoader(string.Empty, LUA_FILE_EXTENSION_TXT));
                    break;

                //热更或加密脚本运行
                case LuaScriptMode.DESCrypto:
                    // `forcePlainText` is false, so bytes read by this loader are decrypted
                    // whenever the mode is `DESCrypto`.
                    loaders.Add(GenCustomLoader(string.Empty, LUA_FILE_EXTENSION_BYTES, false));
                    break;

                //签名模式
                case LuaScriptMode.XLuaSign:
                    // Signed mode: bytes are read from streaming assets and checked against
                    // `PUBLIC_KEY` by xLua's `SignatureLoader`.
                    loaders.Add(GetSignatureLoader(string.Empty, LUA_FILE_EXTENSION_BYTES));
                    break;
            }

            // Loaders must be registered before `StartUp`, because `DoFile("main")` only searches
            // `EnvInstance.customLoaders`.
            ListUtility.MapList<CustomLoader>(loaders, loader => { EnvInstance.AddLoader(loader); });


            InitThirdPartyLibs();
            StartUp();
        }

        void Awake()
        {
            // Derived from the mode before `InitEnv` runs.
            LuaFileExtension = (luaScriptMode == LuaScriptMode.PlainText) ? LUA_FILE_EXTENSION_TXT : LUA_FILE_EXTENSION_BYTES;
            InitEnv();
        }

        void Start()
        {
            Debug.Log(this.name + ": Start");
        }

        void Update()
        {
            // Ticks the Lua GC at most about once per `GC_INTERNAL` second. For example, with
            // `lastGCTime` at 3.0 and `Time.time` at 4.05, the difference is 1.05, which is more
            // than 1, so `Tick` runs and `lastGCTime` becomes 4.05. The field is static, so the
            // timing is shared by any instance.
            if (Time.time - lastGCTime > GC_INTERNAL)
            {
                EnvInstance.Tick();
                lastGCTime = Time.time;
            }
        }

        void OnDestroy()
        {
            Debug.Log(this.name + ": Destroy");
        }

        // Use this for initialization

        public void StartUp()
        {
            // Entry script; it resolves through the registered loader, for example to
            // "main.lua.bytes" in the encrypted mode.
            DoFile("main");
        }

        /// <summary>
        /// 执行Lua脚本语句
        /// </summary>
        /// <param name="script">Lua脚本</param>
        /// <param name="env">Lua环境</param>
        public object[] DoString(string script, string chunk = "chunk", LuaTable env = null)
        {
            // `chunk` is the name Lua reports in errors and tracebacks; `env`, such as a table
            // from `NewTable`, scopes the globals the script sees.
            return EnvInstance.DoString(script, chunk, env);
        }

        /// <summary>
        /// 读取执行磁盘上lua脚本文件
        /// </summary>
        public object[] DoFile(string fileName, LuaTable env = null)
        {
            byte[] scriptBytes = null;
            List<CustomLoader> loaders = EnvInstance.customLoaders;
            for (int i = 0; i < loaders.Count; i++)
            {
                // Each loader rewrites `fileName` through `ref` into a full path. Restoring the
                // saved value gives the next loader the bare module name, and keeps the chunk name
                // passed to `DoString` short, for example "main" instead of a full file path.
                var fileNameCopy = fileName.Clone() as string;
                scriptBytes = loaders[i](ref fileName);
                fileName = fileNameCopy;
                if (scriptBytes != null)
                {
                    break;
                }
            }
            // Bytes are decoded as UTF-8 and run as source text, so the chunk loaded here is text,
            // not precompiled bytecode.
            string script = Encoding.UTF8.GetString(scriptBytes);
            return EnvInstance.DoString(script, fileName, env);
        }

        /// <summary>
        /// 根据函数全路径名调用Lua方法
        /// </summary>
        /// <param name="funcName">在Global环境下的方法全路径</param>
        /// <param name="args">参数集合</param>
        public object[] CallFunction(string funcName, params object[] args)
        {
            // `funcName` is a dotted path from the global table, for example
            // "UIManager.ShowPanelStatic". The `LuaFunction` reference is disposed right after the
            // call, so each call repeats the lookup.
            LuaFunction func = Global.GetInPath<LuaFunction>(funcName);
            var ret = func.Call(args);
            func.Dispose();
            func = null;
            return ret;
        }

        public LuaTable NewTable(bool setGlobalEnv = false)
        {
            // Builds a sandbox table: reads that miss fall through `__index` to the globals, while
            // writes stay in the new table.
            LuaTable table = EnvInstance.NewTable();
            LuaTable meta = EnvInstance.NewTable();
            meta.Set("__index", Global);
            table.SetMetaTable(meta);
            // Only the C# handle to the metatable is released here; the metatable stays attached
            // to `table` inside Lua.
            SafeDisposeLuaTable(ref meta);

            return table;
        }

        public void ClearScriptCache()
        {
            // Empties the path-to-bytes cache so the next load of each script reads from disk
            // again, for example after new hotfix files arrive.
            _scriptCache.Clear();
        }

        private void InitThirdPartyLibs()
        {
        }

        /// <summary>
        /// 配置package.path，添加流媒体目录下的两条路径
        /// </summary>
        private void InitPackagePath()
        {
            // Appends search patterns so `require "x"` also tries EnvPath/LuaScript/PLoop/x.lua
            // and then EnvPath/LuaScript/x/init.lua.
            EnvInstance.DoString("package.path=package.path..';" + EnvPath + "/LuaScript/PLoop/?.lua'");
            EnvInstance.DoString("package.path=package.path..';" + EnvPath + "/LuaScript/?/init.lua'");
        }


        /// <summary>
        /// 实际文件名后缀
        /// </summary>
        void GetRealPath(ref string fileName, string fileExtension)
        {
            // Turns a module name into a relative file path. For example, "ui.main.lua" drops the
            // ".lua" suffix to give "ui.main", the dots become slashes to give "ui/main", and the
            // extension is appended to give "ui/main.lua.bytes". A name with no known suffix
            // removes nothing.
            int removeLength = 0;
            if (fileName.EndsWith(LUA_FILE_EXTENSION_OFFICIAL))
            {
                removeLength = LUA_FILE_EXTENSION_OFFICIAL.Length;
            }
            else if (fileName.EndsWith(LUA_FILE_EXTENSION_BYTES))
            {
                removeLength = LUA_FILE_EXTENSION_BYTES.Length;
            }
            else if (fileName.EndsWith(LUA_FILE_EXTENSION_TXT))
            {
                removeLength = LUA_FILE_EXTENSION_TXT.Length;
            }
            fileName = fileName.Substring(0, fileName.Length - removeLength);
            // Every remaining dot becomes a directory separator, so module names cannot contain a
            // literal dot in a file name.
            fileName = fileName.Replace('.', '/');
            // A null `fileExtension` falls back to the mode-derived `LuaFileExtension`.
            fileName = fileName + ((fileExtension != null) ? fileExtension : LuaFileExtension);
        }

        XLua.LuaEnv.CustomLoader GetSignatureLoader(string path, string fileExtension)
        {
            CustomLoader customLoader = (ref string fileName) =>
            {
                GetRealPath(ref fileName, fileExtension);
                // With the empty `path` used in `InitEnv`, no separator is added and the result is
                // EnvPath + "/" + relative file.
                if (path.Length != 0 && !path.EndsWith("/"))
                {
                    path += "/";
                }

                fileName = EnvPath + "/" + path + fileName;
                byte[] scriptBuffer = FileHelper.ReadFromStreamingAsset(fileName);
                return scriptBuffer;
            };

            return new SignatureLoader(PUBLIC_KEY, customLoader);
        }

        XLua.LuaEnv.CustomLoader GenPlainTextLuaLoader(string path, string fileExtension)
        {
            CustomLoader customLoader = delegate (ref string fileName)
            {
                byte[] scriptBuffer = null;
                // A module "a.b" becomes "LuaScripts/a/b.lua". `Resources.Load` takes paths
                // without the asset's own file extension, and a null result means the script was
                // not found.
                fileName = "LuaScripts/" + fileName.Replace('.', '/') + LUA_FILE_EXTENSION_OFFICIAL;
                TextAsset textAsset = Resources.Load<TextAsset>(fileName);
                if (textAsset != null)
                {
                    scriptBuffer = textAsset.bytes;
                }
                return scriptBuffer;
            };

            return customLoader;
        }

        /// <summary>
        /// 生成自定义Lua脚本加载器，用于加载磁盘上lua文件
        /// XLua引擎在加载lua脚本文件时，不会在后面加上 .lua后缀名
        /// 需要自己添加
        /// </summary>
        XLua.LuaEnv.CustomLoader GenCustomLoader(string path, string fileExtension, bool forcePlainText)
        {
            CustomLoader customLoader = (ref string fileName) =>
            {
                // Runs on every lookup and must come before the `abTestType` switch below, which
                // selects the variant folder.
                GameAssetManager.Init(UserInfoManager.Instance.Info.ABTestId);
                byte[] scriptBuffer = null;
                // `fileName` is now relative, such as "ui/main.lua.bytes", and is used to build
                // each candidate path below.
                GetRealPath(ref fileName, fileExtension);
                if (path.Length != 0 && !path.EndsWith("/"))
                {
                    path += "/";
                }
                string filePath = HotFixPath + "/" + path + fileName;
                bool hotfixLocalVersionAvailable = false;

                // Hotfix lookup, skipped when local asset bundles are in use. An A/B variant
                // folder ("LuaScripts_ATest" or "LuaScripts_BTest") wins only if it holds this
                // file; otherwise the plain "LuaScripts" folder is checked.
                if (GameSetting.Instance.IsHotFixAvailable && !GameSetting.Instance.IsUseLocalAssetbundle)
                {
                    string luaAssetDir = "LuaScripts";
                    switch (GameAssetManager.abTestType)
                    {
                        case GameAssetManager.ABTestType.None:
                        break;
                        case GameAssetManager.ABTestType.ATest:
                        //检查ATest目录下是否有lua
                        string luaAssetDir_ATest = luaAssetDir + "_ATest";
                        string luaPath_ATest = Application.persistentDataPath + "/HotFix/" + luaAssetDir_ATest + "/" + path + fileName;
                        if (File.Exists(luaPath_ATest))
                        {
                            luaAssetDir = luaAssetDir_ATest;
                        }
                        break;
                        case GameAssetManager.ABTestType.BTest:
                        string luaAssetDir_BTest = luaAssetDir + "_BTest";
                        string luaPath_BTest = Application.persistentDataPath + "/HotFix/" + luaAssetDir_BTest + "/" + path + fileName;
                        if (File.Exists(luaPath_BTest))
                        {
                            luaAssetDir = luaAssetDir_BTest;
                        }
                        break;
                    }

                    string hotfixFilePath = Application.persistentDataPath + "/HotFix/" + luaAssetDir + "/" + path + fileName;
                    hotfixLocalVersionAvailable = File.Exists(hotfixFilePath);
                    if (hotfixLocalVersionAvailable)
                    {
                        fileName = hotfixFilePath;
                    }
                }

                // Fallback when no hotfix file exists. Editor builds that use local asset bundles
                // read from the project's AssetBundle folder, and everything else reads from
                // streaming assets.
                if (!hotfixLocalVersionAvailable)
                {
                    if (Application.isEditor && GameSetting.Instance.IsUseLocalAssetbundle)
                    {
                        string luaAssetDir = "LuaScripts";
                        switch (GameAssetManager.abTestType)
                        {
                            case GameAssetManager.ABTestType.None:
                            break;
                            case GameAssetManager.ABTestType.ATest:
                            //检查ATest目录下是否有lua
                            string luaAssetDir_ATest = luaAssetDir + "_ATest";
                            // In the editor, `Application.dataPath` ends in "/Assets", which is 7
                            // characters; cutting them leaves the project root that holds the
                            // AssetBundle folder.
                            string luaPath_ATest = Application.dataPath.Substring(0, Application.dataPath.Length - 7) + "/AssetBundle/" + luaAssetDir_ATest + "/" + path + fileName;
                            if (File.Exists(luaPath_ATest))
                            {
                                luaAssetDir = luaAssetDir_ATest;
                            }
                            break;
                            case GameAssetManager.ABTestType.BTest:
                            string luaAssetDir_BTest = luaAssetDir + "_BTest";
                            string luaPath_BTest = Application.dataPath.Substring(0, Application.dataPath.Length - 7) + "/AssetBundle/" + luaAssetDir_BTest + "/" + path + fileName;
                            if (File.Exists(luaPath_BTest))
                            {
                                luaAssetDir = luaAssetDir_BTest;
                            }
                            break;
                        }

                        fileName = Application.dataPath.Substring(0, Application.dataPath.Length - 7) + "/AssetBundle/" + luaAssetDir + "/" + path + fileName;
                    }
                    else
                    {
                        fileName = EnvPath + "/" + path + fileName;
                    }
                }
                else
                {
                    fileName = "file://" + fileName;
                }

                // The cache key is the final path, so a hotfix copy and a streaming-assets copy of
                // the same module are cached separately.
                if (_scriptCache.ContainsKey(fileName))
                {
                    scriptBuffer = _scriptCache[fileName];
                }
                else
                {
                    scriptBuffer = FileHelper.ReadFromStreamingAsset(fileName);
                    if (scriptBuffer != null)
                    {
                        // Decryption is applied once, before caching, so cached entries hold the
                        // bytes ready to run.
                        if (luaScriptMode == LuaScriptMode.DESCrypto && !forcePlainText)
                        {
                            DecryptScriptBuffer(ref scriptBuffer);
                        }

                        _scriptCache.Add(fileName, scriptBuffer);
                    }
                }
                return scriptBuffer;
            };
            return customLoader;
        }

        static void DecryptScriptBuffer(ref byte[] buffer)
        {
            // Replaces the caller's array with the output of `LuaScriptCrypto.Decrypt`.
            buffer = LuaScriptCrypto.Decrypt(buffer);
        }
    }
}
