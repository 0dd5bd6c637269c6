/*
 * Holds every loaded cutscene controller as a child of a singleton object and routes each
 * controller's finish back to the caller that started it. StartScreenplay refuses at once when
 * blocked, queues the request while paused, or otherwise loads the prefab and registers the
 * caller's callback against the new controller. Each controller reports to
 * OnScreenplayCompleteSelf, which runs the caller's callback, forgets and destroys the controller
 * and raises a finished event. DoResume plays everything queued during the pause, and IsConflict
 * uses the configured actor lists so that only the latest of any clashing queued requests
 * survives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PelviRio;
using UnityEngine;
using XLua;
using Object = UnityEngine.Object;

namespace Garvora.Construct
{
/// <summary>
///     剧情线程
/// </summary>
public class ScreenplayThread
{
    public string ScreenplayName;
    public Action<bool, string> OnScreenplayComplete;
}

[LuaCallCSharp(GenFlag.No)]
[ExecuteInEditMode]
public class ScreenplayManager : Singleton<ScreenplayManager>
{
    /// <summary>
    /// Set in Awake; ActorController.Awake reads it to decide whether a new controller starts
    /// marked as playing.
    /// </summary>
    public static bool sIsAwaked;
    public const string PrefabPath = "Assets/AssetConstruct/Resources/Screenplay";

    public const string ControllerPrefabPath =
            "Assets/AssetConstruct/Resources/Prefab/ActorControllerTemplate.prefab";

    public const string ConfAssetPath = "Assets/AssetConstruct/Resources/Configure/screenplay_conf.asset";

    public List<ActorController> ActorControllerList = new List<ActorController>();

    public bool IsBlockScreenplay { get; set; }
    private bool _isPaused;
    /// <summary>
    /// Static and filled once on the first lookup, so later changes to the config asset are not
    /// seen.
    /// </summary>
    private static Dictionary<string, ScreenplayInfo> _screenplayInfoDict;

    //列表
    private readonly Dictionary<ActorController, Action<bool, string>> _onScreenplayCompleteDict =
            new Dictionary<ActorController, Action<bool, string>>();

    /// <summary>
    /// Requests made while paused, in arrival order; DoResume loads them and then clears the list.
    /// </summary>
    private readonly List<ScreenplayThread> _currentWaitScreenplayList = new List<ScreenplayThread>();
    private static GameObject ControllerPrefab;

    protected override void Awake()
    {
        base.Awake();
        // Clearing first removes any controllers left as children before the first request.
        ClearScreenplay();
        IsBlockScreenplay = false;
        sIsAwaked = true;
    }

    /// <summary>
    ///     开始剧情
    /// </summary>
    /// <param name="name">剧情名</param>
    public void StartScreenplay(string name)
    {
        StartScreenplay(name, null);
    }

    /// <summary>
    /// Cutscene names matching this pattern also send quest begin and end events when they start
    /// and finish.
    /// </summary>
    private readonly Regex _regex = new Regex(@"\B_d._\B");
    /// <summary>
    ///     开始剧情
    /// </summary>
    /// <param name="name">剧情名</param>
    /// <param name="onScreenplayOver">剧情结束后调用的委托 bool:是否被打断</param>
    public void StartScreenplay(string name, Action<bool, string> onScreenplayOver)
    {
        if (_regex.IsMatch(name))
        {
            GarvoraBAHelper.SendEventQuestMissionBegin(name);
        }
        // When blocked, the callback gets false (not interrupted) at once and nothing loads.
        if (IsBlockScreenplay)
        {
            if (onScreenplayOver == null) return;
            onScreenplayOver(false, name);
            return;
        }
        if (_isPaused)
        {
            //所有冲突的都会被移除
            for (var i = 0; i < _currentWaitScreenplayList.Count; i++)
            {
                // Every queued request sharing an actor with the new one is dropped and its
                // callback is never called; e.g. with A (actors X, Y) queued, starting B (actors
                // Y, Z) removes A and queues B. The i-- keeps the index on the element that slid
                // into the removed slot.
                if (IsConflict(_currentWaitScreenplayList[i].ScreenplayName, name))
                {
                    _currentWaitScreenplayList.RemoveAt(i);
                    i--;
                }
            }
            var singleThread = new ScreenplayThread();
            singleThread.ScreenplayName = name;
            singleThread.OnScreenplayComplete = onScreenplayOver;
            _currentWaitScreenplayList.Add(singleThread);
        }
        else
        {
            LoadScreenplay(name, onScreenplayOver);
        }
    }

    /// <summary>
    ///     广播事件
    /// </summary>
    /// <param name="eventName"></param>
    public void BroadcastEvent(string eventName)
    {
        for (var i = 0; i < ActorControllerList.Count; i++)
        {
            ActorControllerList[i].BroadcastEvent(eventName);
        }
    }

    /// <summary>
    /// Bound as each controller's completion callback, so this runs from ActorController.EndFsm.
    /// </summary>
    private void OnScreenplayCompleteSelf(ActorController actorController, bool isInterrupt)
    {
        if (_regex.IsMatch(actorController.gameObject.name))
        {
            GarvoraBAHelper.SendEventQuestMissionEnd(actorController.gameObject.name);
        }
        // Controllers not registered here are ignored, so a second report for the same controller
        // does nothing.
        if (_onScreenplayCompleteDict.ContainsKey(actorController))
        {
            if (_onScreenplayCompleteDict[actorController] != null)
            {
                Debug.LogWarning("Call Complete : " + actorController.gameObject.name);
                // The caller receives PrefabName rather than the object's name.
                _onScreenplayCompleteDict[actorController](isInterrupt, actorController.PrefabName);
            }
            _onScreenplayCompleteDict.Remove(actorController);
            ActorControllerList.Remove(actorController);
            if (Application.isPlaying)
            {
                ConstructUtility.SafeDestroy(actorController.gameObject);
            }

            CitrusEventManager.instance.Raise<GameTutorialEvent>(
                    new GameScreenPlayFinishedEvent(actorController.gameObject.name));
        }
    }

    /// <summary>
    /// Logs and returns null when the name is not in the config.
    /// </summary>
    public ScreenplayInfo GetScreenplayInfo(string name)
    {
        LoadScreenplayInfo();
        if (_screenplayInfoDict.ContainsKey(name))
        {
            return _screenplayInfoDict[name];
        }
        else
        {
            Debug.LogError("Can NOT GetScreenplayInfo : " + name);
            return null;
        }
    }

    public void LoadScreenplayInfo()
    {
        if (_screenplayInfoDict != null) return;
        _screenplayInfoDict = new Dictionary<string, ScreenplayInfo>();
        var list = GameAssetManager.LoadAssetSync<ScreenplayInfoList>(ConfAssetPath);
        for (var i = 0; i < list.InfoList.Count; i++)
        {
            _screenplayInfoDict[list.InfoList[i].ScreenplayName] = list.InfoList[i];
        }
    }

    /// <summary>
    ///     冲突的定义是 两部剧情存在相同的演员
    /// </summary>
    /// <returns></returns>
    public bool IsConflict(string play1, string play2)
    {
        var _play1 = GetScreenplayInfo(play1);
        var _play2 = GetScreenplayInfo(play2);
        // A cutscene missing from the config never conflicts with anything.
        if (_play1 == null || _play2 == null) return false;
        for (var i = 0; i < _play1.ActorNameList.Count; i++)
        {
            if (_play2.ActorNameList.Contains(_play1.ActorNameList[i]))
                return true;
        }
        return false;
    }

    public void DoPause()
    {
        if (_isPaused) return;
        _isPaused = true;
    }

    public void DoResume()
    {
        // Resuming without a pause does nothing, so the queue is played only once.
        if (!_isPaused) return;
        _isPaused = false;

        for (var i = 0; i < _currentWaitScreenplayList.Count; i++)
        {
            LoadScreenplay(_currentWaitScreenplayList[i].ScreenplayName,
                    _currentWaitScreenplayList[i].OnScreenplayComplete);
        }
        _currentWaitScreenplayList.Clear();
    }

    private ActorController LoadScreenplay(string screenplayName, Action<bool, string> onScreenplayComplete)
    {
        // 查找是否已存在
        for (var i = 0; i < ActorControllerList.Count; i++)
        {
            // An already loaded controller with the same object name is reused, not instantiated
            // again: in play mode it restarts and its caller callback is replaced; in edit mode it
            // is only returned.
            if (ActorControllerList[i].gameObject.name == screenplayName)
            {
                if (Application.isPlaying)
                {
                    ActorControllerList[i].StartFsm(OnScreenplayCompleteSelf);
                    _onScreenplayCompleteDict[ActorControllerList[i]] = onScreenplayComplete;
                }
                return ActorControllerList[i];
            }
        }

        var prefabPath = PrefabPath + "/" + screenplayName + ".prefab";
        GameObject prefab = null;
        if (Application.isPlaying) //编辑器情况下，除了创建剧情用，都不需要加载
        {
            prefab = GameAssetManager.LoadPrefabSync(prefabPath);
        }

        // A missing prefab, which is always the case outside play mode, is reported to the
        // callback as interrupted (true) and returns null.
        if (prefab == null)
        {
            Debug.LogError("Prefab NOT Found!!!!");
            if (onScreenplayComplete == null) return null;
            onScreenplayComplete(true, screenplayName);
            return null;
        }

        var go = Object.Instantiate(prefab) as GameObject;
        // The new controller is not started through StartFsm here; setting OnComplete below only
        // wires its finish to OnScreenplayCompleteSelf.
        go.gameObject.SetActive(true);

        //result
        var p = go.GetComponent<ActorController>();
        // 编辑器创建情况下才绑定消息，否则应该交给脚本主动调用
        if (p != null)
        {
            p.transform.SetParent(transform, false);
            // Renaming to the prefab name drops Unity's clone suffix so the reuse check above can
            // find this controller by name.
            p.gameObject.name = prefab.name;
            ActorControllerList.Add(p);
            p.OnComplete = OnScreenplayCompleteSelf;
            p.PrefabName = prefab.name;
        }
        _onScreenplayCompleteDict[p] = onScreenplayComplete;

        p = go.GetComponent<ActorController>();
        if (p != null)
        {
            p.PrefabName = prefab.name;
        }

        return p;
    }

    public void ClearScreenplay()
    {
        var childCount = transform.childCount;
        // Index 0 is taken each time because, when removal is immediate, each destroyed child
        // shifts the rest down.
        for (var i = 0; i < childCount; i++)
        {
            if (Application.isPlaying)
            {
                ConstructUtility.SafeDestroy(transform.GetChild(0).gameObject);
            }
            else
            {
                DestroyImmediate(transform.GetChild(0).gameObject);
            }
        }

        var controllers = ActorControllerList.ToArray();
        for (var i = 0; i < controllers.Length; i++)
        {
            controllers[i].EndFsm(true);
        }
        ActorControllerList.Clear();
    }

    public void NewScreenplay()
    {
    }

    public ActorController LoadScreenplay(string screenplayName)
    {
        return LoadScreenplay(screenplayName, null);
    }

    public void SaveAllScreenplay()
    {
        for (var i = 0; i < ActorControllerList.Count; i++)
        {
            //专属保存（由于查找名字的时候是遍历field，所以需要保存的时候将名字存好了）
            ActorControllerList[i].SaveScreenplay();
        }
    }
}
}
