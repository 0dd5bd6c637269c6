using System.Linq;
using Garvora.Athena;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Host
{
    // The default start: scene 0 (SplashTemp) as Unity loads it at launch, the Athena SDK's init and sign-in, then
    // the login scene; from there the construct commands (`scene ConstructGame`, `scene PuzzleGame <level>`) go on
    // as the login scene's hidden scripts would. When init fails, the InitFailed dialog waits for `press`.
    public static class SplashStart
    {
        public static void Begin(HostConsole console, string[] args)
        {
            var o = console.Out;
            SplashSceneBuilder.Start();
            SplashSceneBuilder.RunSplash();
            console.FlushLog();
            if (SplashSceneBuilder.InScene(SplashSceneBuilder.LoginScene))
            {
                o.WriteLine("Athena SDK init succeeded; " + (AthenaVariable.osdk_user_id != ""
                    ? "signed in as " + AthenaVariable.osdk_user_id : "sign-in failed (the test user is the setting " + AthenaSDKV4.AthenaSDK.UserIdSetting + ")"));
                EnterLogin(console);
            }
            else if (SplashSceneBuilder.Dialog != null && SplashSceneBuilder.Dialog.activeSelf)
            {
                o.WriteLine("Athena SDK init failed: the InitFailed dialog is shown (scale " + SplashSceneBuilder.Dialog.transform.localScale.x + "); `press` presses its button");
                console.AddCommand("press", "press: the InitFailed dialog's button", a => Press(console));
            }
            else o.WriteLine("the splash did not finish (see the log above)");
        }

        // A tap on the dialog's button (the pointer click the EventSystem sends).
        public static void Press(HostConsole console)
        {
            SplashSceneBuilder.Dialog.GetComponentInChildren<IPointerClickHandler>().OnPointerClick(new PointerEventData(null));
            if (Application.quitRequested) console.Out.WriteLine("the game called Application.Quit: the app exits");
        }

        static void EnterLogin(HostConsole console)
        {
            var o = console.Out;
            o.WriteLine("scene " + SceneManager.GetActiveScene().name + ": " + string.Join(", ", Object.FindObjectsOfType<Transform>()
                .Where(t => t.parent == null).Select(t => t.name).OrderBy(n => n)));
            o.WriteLine("(its Lua, main, is hidden script; go on with `scene ConstructGame` or `scene PuzzleGame <level>`)");
            Attach();
            ConstructStart.AddCommands(console);
            var printEvents = console.AfterCommand;
            string scene = SceneManager.GetActiveScene().name;
            console.AfterCommand = c =>
            {
                printEvents(c);
                if (SceneManager.GetActiveScene().name == scene) return;
                scene = SceneManager.GetActiveScene().name;
                o.WriteLine("now in scene " + scene);
                // back in a login scene after a restart: its fresh managers and Lua are listened to again
                if (scene == SplashSceneBuilder.LoginSceneRestart) Attach();
            };
        }

        static void Attach()
        {
            ConstructStart.Play = new ConstructPlay();
            ConstructStart.Play.Listen();
        }
    }
}
