/*
 * Loads every tutorial config at Init, drops those already in the user's finished list, and queues
 * the rest as pending main or sub tutorials. Each GameTutorialEvent first drives the one running
 * main tutorial, or starts the first pending main whose conditions pass. The same event then feeds
 * the running sub tutorials and starts every pending sub that matches. Finishing appends the ID to
 * the user's finished list and saves it. Start and finish notices are themselves raised as
 * GameTutorialEvents, so they come back through the same handler.
 */
using XLua;
using System;
using System.Collections.Generic;
using PelviRio;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Garvora.Construct;
using TalbeDex;

[LuaCallCSharp]
public class TutorialManager : SimpleSingleton<TutorialManager>
{
	/// <summary>
	/// Set true by Init and false by Destroy; IsTutorialRunning reads it before touching Instance.
	/// </summary>
	private static volatile bool _isTutorialRunning = false;

	private TutorialItem _runningMainTutorial = null;
	private readonly List<TutorialItem> _runningSubTutorial = new List<TutorialItem>();

    private readonly List<TutorialItem> _pendingMainTutorials = new List<TutorialItem>();
    private readonly List<TutorialItem> _pendingSubTutorials = new List<TutorialItem>();
	
    #region tmp variables
    /// <summary>
    /// Snapshot buffer, because the start and finish calls remove items from the running and
    /// pending lists during the loops.
    /// </summary>
    private readonly List<TutorialItem> _tmpList = new List<TutorialItem>();
	#endregion

	protected override void Init() {
		_isTutorialRunning = true;
        
        TextAsset textAsset = GameAssetManager.Instance.LoadAsset<TextAsset>("Config/Tutorial");
        
        TutorialConfigData[] allData = TalbeDex.JsonFX.Deserialize<TutorialConfigData[]>(textAsset.text);
        foreach (TutorialConfigData data in allData)
        {
            // A null finished list means nothing is finished yet.
            if (UserInfoManager.Instance.Info.FinishedTutorial != null &&
                UserInfoManager.Instance.Info.FinishedTutorial.Contains(data.ID))
            {
                continue;
            }
            TutorialItem item = new TutorialItem();
            item.Init(data);
            if (data.IsMainTutorial)
            {
                _pendingMainTutorials.Add(item);
            }
            else
            {
                _pendingSubTutorials.Add(item);
            }
        }

		CitrusEventManager.instance.AddListener<GameTutorialEvent>(OnGameEvent);
	}

	public static void Reset() {
		if (_instance == null) {
			return;
		}
        // Empties every queue before Init reloads them, so the config and saved progress are read
        // afresh.
        Instance._runningMainTutorial = null;
        Instance._runningSubTutorial.Clear();
        Instance._pendingMainTutorials.Clear();
        Instance._pendingSubTutorials.Clear();
        Instance._tmpList.Clear();
		
		Instance.Init();
	}

	public override void Destroy() {
		_isTutorialRunning = false;
		CitrusEventManager.instance.RemoveListener<GameTutorialEvent>(OnGameEvent);
        base.Destroy();
	}

	private void OnGameEvent(GameTutorialEvent e) {
		// At most one main tutorial runs at a time. Pending mains are checked only when none is
		// running, and only the first one in config order that passes starts.
		if (_runningMainTutorial != null) {
            if (_runningMainTutorial.OnGameEvent(e)) {
                OnMainTutorialFinish(_runningMainTutorial);
            }
        } else {
            for (int j = 0; j < _pendingMainTutorials.Count; ++j) {
                TutorialItem tutorial = _pendingMainTutorials[j];
                if (tutorial.CheckCondition(e)) {
                    OnMainTutorialStart(tutorial);
                    break;
                }
            }
        }
        
        _tmpList.Clear();
        // Iterate a copy, since OnSubTutorialFinish removes the item from _runningSubTutorial.
        _tmpList.AddRange(_runningSubTutorial);
        for (int j = 0; j < _tmpList.Count; ++j) {
            TutorialItem tutorial = _tmpList[j];
            if (tutorial.OnGameEvent(e)) {
                OnSubTutorialFinish(tutorial);
            }
        }
        _tmpList.Clear();
        
        // Unlike mains, several sub tutorials can start from the same event.
        _tmpList.AddRange(_pendingSubTutorials);
        for (int j = 0; j < _tmpList.Count; ++j) {
            TutorialItem tutorial = _tmpList[j];
            if (tutorial.CheckCondition(e)) {
                OnSubTutorialStart(tutorial);
            }
        }
        _tmpList.Clear();
	}

    private void OnMainTutorialFinish(TutorialItem tutorial)
    {
        tutorial.Exit();
        
        _runningMainTutorial = null;
        AddFinishTutorial(tutorial.Data.ID);
        // The notice is a GameTutorialEvent, so it reaches OnGameEvent and can meet other
        // tutorials' start conditions.
        Singleton<UnityTimer>.Instance.StartTimer(0f, delegate {
            CitrusEventManager.instance.Raise<GameTutorialEvent>(new GameTutorialFinishEvent(tutorial.Data.ID));
        });
    }

    private void OnSubTutorialFinish(TutorialItem tutorial)
    {
        tutorial.Exit();

        _runningSubTutorial.Remove(tutorial);
        AddFinishTutorial(tutorial.Data.ID);
        Singleton<UnityTimer>.Instance.StartTimer(0f, delegate {
            CitrusEventManager.instance.Raise<GameTutorialEvent>(new GameTutorialFinishEvent(tutorial.Data.ID));
        });
    }

    private void OnMainTutorialStart(TutorialItem tutorial)
    {
        // Set before Start, so the next event is routed to this tutorial instead of the pending
        // list.
        _runningMainTutorial = tutorial;
        tutorial.Start();

        _pendingMainTutorials.Remove(tutorial);
        Singleton<UnityTimer>.Instance.StartTimer(0f, delegate {
            CitrusEventManager.instance.Raise<GameTutorialEvent>(new GameTutorialStartEvent(tutorial.Data.ID, true));
        });
    }

    private void OnSubTutorialStart(TutorialItem tutorial)
    {
        tutorial.Start();
        _runningSubTutorial.Add(tutorial);
        _pendingSubTutorials.Remove(tutorial);

        Singleton<UnityTimer>.Instance.StartTimer(0f, delegate {
            CitrusEventManager.instance.Raise<GameTutorialEvent>(new GameTutorialStartEvent(tutorial.Data.ID, false));
        });
    }

    private void AddFinishTutorial(int id)
    {
        if (UserInfoManager.Instance.Info.FinishedTutorial == null)
        {
            UserInfoManager.Instance.Info.FinishedTutorial = new int[] { id };
        }
        else
        {
            // Grows the array by one slot and appends the ID; for example, [3, 5] plus 7 gives [3,
            // 5, 7], which is then saved.
            int[] copy = new int[UserInfoManager.Instance.Info.FinishedTutorial.Length + 1];
            Array.Copy(UserInfoManager.Instance.Info.FinishedTutorial, copy, UserInfoManager.Instance.Info.FinishedTutorial.Length);
            copy[copy.Length - 1] = id;
            UserInfoManager.Instance.Info.FinishedTutorial = copy;
        }
        UserInfoManager.Instance.Info.SaveFinishedTutorial();
    }

    /// <summary>
    /// <para>可否进行强制操作后的动作（例如轮子,和与新手教程无关的操作等）</para>
    /// true 就会阻塞住
    /// </summary>
    public static bool IsTutorialRunning() {
        // Sub tutorials don't count; this is true only between Init and Destroy while a main
        // tutorial is active.
        return _isTutorialRunning && Instance._runningMainTutorial != null;
    }

    public bool IsTutorialFinished(int tutorialID)
    {
        return UserInfoManager.Instance.Info.FinishedTutorial != null &&
            UserInfoManager.Instance.Info.FinishedTutorial.Contains(tutorialID);
    }
}
