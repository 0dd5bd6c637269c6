using Garvora.Athena;
using Garvora.Construct;
using Garvora.Lua;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    // The app's first scenes as the editor would have saved them. "SplashTemp" is scene 0, the one Unity loads at
    // launch: the Athena SDK's callback object and the splash with its InitFailed dialog. "LoginScene" (and
    // "LoginSceneRestart", where ApplicationRestarter returns) holds what the code keeps from there on: the
    // LuaManager, the construct manager whose loading runs from the login scene, and the UI canvas. The login
    // scene's Lua (main) is hidden script; the construct and puzzle scenes come from their builders.
    public static class SplashSceneBuilder
    {
        public const string SceneName = "SplashTemp";
        public const string LoginScene = "LoginScene";
        public const string LoginSceneRestart = "LoginSceneRestart";

        public static void Register()
        {
            SceneManager.RegisterScene(SceneName, Build);
            SceneManager.RegisterScene(LoginScene, BuildLogin);
            SceneManager.RegisterScene(LoginSceneRestart, BuildLogin);
            ConstructSceneBuilder.Register();
        }

        // Unity's launch: a fresh app (the SDK has not answered, nobody signed in) loads scene 0.
        public static void Start()
        {
            HostEngine.Reset();
            ConstructPlay.FreshApp();
            InitHelper.isInited = InitHelper.isInitedSuccess = false;
            AthenaVariable.osdk_user_id = string.Empty;
            Register();
            SceneManager.LoadScene(0);
            EngineLoop.Step();
        }

        public static bool InScene(string name) => SceneManager.GetActiveScene().name == name;

        public static GameObject Dialog => GameObject.FindObjectOfType<SplashTemp>()?.InitFailed;

        // Runs until the login scene is loaded or the InitFailed dialog has scaled in.
        public static bool RunSplash() => HostEngine.RunUntil(() => InScene(LoginScene)
            || Dialog != null && Dialog.activeSelf && Dialog.transform.localScale.x >= 1f, 10f);

        public static void Build()
        {
            var sdk = PrefabKit.NewObject("AthenaSDKGObject", null, false);
            sdk.AddComponent<AthenaBindCallBack>();

            var canvas = PrefabKit.NewObject("Canvas", null);
            canvas.AddComponent<Canvas>();
            var splash = PrefabKit.NewObject("SplashTemp", canvas.transform).AddComponent<SplashTemp>();
            var dialog = PrefabKit.NewImage("InitFailed", canvas.transform).gameObject;
            dialog.SetActive(false);
            PrefabKit.NewObject("Message", dialog.transform).AddComponent<Text>().text = "Initialization failed.";
            var button = PrefabKit.NewImage("Button", dialog.transform).gameObject.AddComponent<Button>();
            button.onClick.AddListener(splash.InitFailedCallback);
            splash.InitFailed = dialog;

            sdk.SetActive(true);
            canvas.SetActive(true);
        }

        public static void BuildLogin()
        {
            var canvas = PrefabKit.NewObject("SingleUICanvas", null);
            var camera = PrefabKit.NewObject("UICamera", canvas.transform, false).AddComponent<Camera>();
            canvas.AddComponent<Canvas>().worldCamera = camera;
            canvas.AddComponent<CanvasScaler>();
            canvas.AddComponent<SingleUICanvas>();
            ConstructSceneBuilder.NewManager().SetActive(true);
            canvas.SetActive(true);
            // The scene's starter (hidden with its Lua) brings up Lua through LuaManager.Instance, which instantiates
            // Prefabs/LuaManagerInstance; its Awake runs the hidden main script.
            var _ = LuaManager.Instance;
        }
    }
}
