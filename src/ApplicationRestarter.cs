/*
 * Restarts the game in two stages. RestartGame destroys three manager objects, and entering the
 * reset scene destroys every root object except whitelisted ones and this one. Either path sets a
 * half-second countdown, after which Update disposes Lua and switches to the restart login scene.
 * One instance persists across loads as a scene listener.
 */
using System.Collections.Generic;
using UnityEngine;
using PelviRio;
using Garvora.Construct;
using Garvora.Lua;
using SoundManager;

public class ApplicationRestarter : Singleton<ApplicationRestarter>, ISceneSwitchListener
{
    float _time;

    const float TimeForReturn = 0.5f;

    /// <summary>
    /// Root objects with exactly these names survive the reset; the match is by name only.
    /// </summary>
    static string[] WhiteList = new string[] { "WwiseGlobal", "BuglyInit", "CrashlyticsInit", "FabricInit", "AthenaSDKGObject" };

    void Awake()
    {
        base.Awake();
        // A duplicate returns here, so it neither persists nor registers a second listener.
        if (IsDuplicate) return;
        DontDestroyOnLoad(gameObject);
        SceneSwitcher.Instance.AddListener(this);
    }

    void Start()
    {

    }

    void Update()
    {
        if (_time > 0)
        {
            _time -= Time.deltaTime;
            // Fires once per countdown: 0.5 minus frames of 0.3 and 0.3 reaches -0.1, and _time
            // then stays non-positive.
            if (_time <= 0)
            {
                LuaManager.Dispose();

                SceneSwitcher.Instance.SwitchScene("LoginSceneRestart", null);
            }
        }
    }

    public void OnSceneExit(string sceneName, string nextScene)
    {
        if (nextScene == "LoginSceneRestart")
        {
        }
    }

    public void OnSceneEnter(string sceneName, string prevScene)
    {
        if (sceneName == "ResetGameScene")
        {
            var goFind = GameObject.FindObjectsOfType<Transform>();
            List<GameObject> goList = new List<GameObject>();
            for (int i = 0; i < goFind.Length; i++)
            {
                var go = goFind[i];
                if (go == null || !go.gameObject)
                    continue;

                bool whitePass = false;
                for (int j = 0; j < WhiteList.Length; j++)
                {
                    if (go.gameObject.name == WhiteList[j])
                    {
                        whitePass = true;
                        break;
                    }
                }
                if (whitePass) continue;

                // Only roots are collected, because destroying a root also removes its children;
                // this object is skipped so the countdown survives.
                if (go.parent == null && go != base.transform)
                {
                    goList.Add(go.gameObject);

                }
            }

            for (int i = 0; i < goList.Count; i++)
            {
                Destroy(goList[i]);
            }
            _time = TimeForReturn;
            Reporter.created = false;
        }
    }

    public void RestartGame()
    {
        Destroy(ConstructManager.Instance.gameObject);
        Destroy(SingleUICanvas.Instance.gameObject);
        Destroy(LuaManager.Instance.gameObject);
        _time = TimeForReturn;
    }
}
