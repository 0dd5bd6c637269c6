/*
 * Runs one cutscene as a set of PlayMaker state machines on a single GameObject and tracks which
 * persons it currently owns. StartFsm resets and restarts every machine, BroadcastEvent forwards
 * events to them and then to one-shot listeners, and EndFsm stops them, releases the persons and
 * reports to the completion callbacks. A person belongs to at most one controller, so AddPerson
 * interrupts whichever controller held it before. The Fill and IsInitialized helpers scan the
 * actions of every state to list actor ids and move targets and to check readiness.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace Garvora.Construct
{
 /// <summary>
 ///     主控制器
 /// </summary>
 public class ActorController : MonoBehaviour
  {
    public static readonly string PrefabPath = "Assets/AssetConstruct/Resources/Screenplay";

    /// <summary>
    /// Kept as the cutscene's name; SaveScreenplay copies it onto the GameObject name, which the
    /// manager matches when it reuses a loaded controller.
    /// </summary>
    public string PrefabName;

    public List<PlayMakerFSM> ActorFsmList;

    /// <summary>
    /// Gates EndFsm and BroadcastEvent: while false, both return at once, so ending twice never
    /// fires the callbacks twice.
    /// </summary>
    [NonSerialized] public bool IsFsmPlaying;

    /// <summary>
    /// Persons claimed through AddPerson; EndFsm resets their owner to null and empties the list.
    /// </summary>
    private readonly List<Person> _personList = new List<Person>();
    /// <summary>
    /// Single completion callback, replaced by each StartFsm or OnComplete assignment and dropped
    /// after it fires once in EndFsm.
    /// </summary>
    private Action<ActorController, bool> _onComplete;

    /// <summary>
    /// 最新的回调
    /// </summary>
    public Action<bool, ActorController> OnActionComplete;

    /// <summary>
    /// 事件追踪字典
    /// </summary>
    private readonly Dictionary<string, List<Action>> _eventListenerDict = new Dictionary<string, List<Action>>();

    /// <summary>
    ///     该剧情是否可以被打断
    /// </summary>
    [NonSerialized] public bool IsInterruptAvailable;

    public Action<ActorController, bool> OnComplete
    {
      set { _onComplete = value; }
    }

    /// <summary>
    ///     重新完整的播放当前剧情
    /// </summary>
    public void RestartFsm()
    {
      // EndFsm(false) reports a normal finish to any pending callbacks before StartFsm replaces
      // them.
      EndFsm(false);
      StartFsm();
    }

    public void StartFsm()
    {
      StartFsm(null);
    }

    /// <summary>
    ///     播放当前剧情
    /// </summary>
    public void StartFsm(Action<ActorController, bool> onComplete)
    {
      // A null onComplete clears any earlier callback.
      _onComplete = onComplete;
      IsFsmPlaying = true;
      IsInterruptAvailable = true;

      // The machines are stopped while the object is inactive; because RestartOnEnable is set,
      // reactivating the object makes every machine start again from its start state.
      gameObject.SetActive(false);
      if (ActorFsmList != null)
      {
        for (var i = 0; i < ActorFsmList.Count; i++)
        {
          var actorFsm = ActorFsmList[i];
          actorFsm.Fsm.Reinitialize();
          actorFsm.Fsm.RestartOnEnable = true;
          actorFsm.Fsm.Stop();
        }
      }
      gameObject.SetActive(true);
    }

    /// <summary>
    /// 结束当前剧情
    /// </summary>
    /// <param name="isInterrupt">true 表示该剧情被打断，false表示剧情播放完毕</param>
    public void EndFsm(bool isInterrupt)
    {
      if (!IsFsmPlaying)
      {
        return;
      }
      if (ActorFsmList != null)
      {
        for (var i = 0; i < ActorFsmList.Count; i++)
        {
          var actorFsm = ActorFsmList[i];
          actorFsm.Fsm.Stop();
        }
      }

      for (var i = 0; i < _personList.Count; i++)
      {
        _personList[i].CurrentActorController = null;
      }
      _personList.Clear();

      if (_onComplete != null)
      {
        // The reported flag is true only when both hold, e.g. EndFsm(true) while
        // IsInterruptAvailable is false reports a normal finish; each callback is cleared after it
        // runs.
        _onComplete(this, isInterrupt && IsInterruptAvailable);
        _onComplete = null;
      }
      if (OnActionComplete != null)
      {
        OnActionComplete(isInterrupt && IsInterruptAvailable, this);
        OnActionComplete = null;
      }

      IsFsmPlaying = false;

      // Listeners registered during this run are dropped so they never fire in a later run.
      _eventListenerDict.Clear();

      gameObject.SetActive(false);
    }

    /// <summary>
    ///     广播事件
    /// </summary>
    /// <param name="eventName"></param>
    public void BroadcastEvent(string eventName)
    {
      if (!IsFsmPlaying) return;
      // Events reach the machines first, then any listeners waiting on the same name.
      for (var i = 0; i < ActorFsmList.Count; i++)
      {
        var actorFsm = ActorFsmList[i];
        actorFsm.SendEvent(eventName);
      }
      EventTrigger(eventName);
    }

    /// <summary>
    ///     当前剧情中是否包含
    /// </summary>
    /// <returns></returns>
    public bool IsPersonContain(string personId)
    {
      for (var i = 0; i < ActorFsmList.Count; i++)
      {
        var actorFsm = ActorFsmList[i];
        // A machine's FsmName serves as the person id.
        if (actorFsm.FsmName == personId)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// 添加演员
    /// </summary>
    /// <param name="personId"></param>
    /// <returns></returns>
    public Person AddPerson(string personId)
    {
      var p = PersonManager.Instance.AddPerson(personId);
      if (p != null)
      {
        // 如果p被其他剧情占有则中断其他剧情
        if (p.CurrentActorController != null && p.CurrentActorController != this)
        {
          p.CurrentActorController.EndFsm(true);
        }

        // Ownership is set even when p already belonged to this controller; the Contains check
        // keeps the list free of duplicates.
        p.CurrentActorController = this;
        if (!_personList.Contains(p))
        {
          _personList.Add(p);
        }
      }

      return p;
    }

    /// <summary>
    ///     删除演员
    /// </summary>
    /// <param name="personId"></param>
    public void RemovePerson(string personId)
    {
      for (var i = 0; i < ActorFsmList.Count; i++)
      {
        var actorFsm = ActorFsmList[i];
        if (actorFsm.FsmName == personId)
        {
          // The break stops at the first machine with this name, so only one is removed.
          DestroyImmediate(actorFsm);
          ActorFsmList.RemoveAt(i);
          break;
        }
      }
    }

    public void AddEventListener(string key, Action onEventTrigger)
    {
      if (onEventTrigger == null) return;

      List<Action> list = null;
      if (_eventListenerDict.ContainsKey(key))
      {
        list = _eventListenerDict[key];
      }
      else
      {
        list = new List<Action>();
        _eventListenerDict[key] = list;
      }

      // The same delegate is stored once per key.
      if (!list.Contains(onEventTrigger))
      {
        list.Add(onEventTrigger);
      }
    }

    private void EventTrigger(string key)
    {
      if (_eventListenerDict.ContainsKey(key))
      {
        var list = _eventListenerDict[key];
        for (int i = 0; i < list.Count; i++)
        {
          list[i]();
        }

        // Listeners are one-shot: the whole list for the key is removed after it runs.
        _eventListenerDict.Remove(key);
      }
    }

    private void Awake()
    {
      // Controllers created after the manager's Awake start out marked as playing, so EndFsm on
      // them runs fully even if StartFsm was never called.
      if (!ScreenplayManager.sIsAwaked) return;

      IsFsmPlaying = true;
      IsInterruptAvailable = true;
    }

    // Use this for initialization
    private void Start()
    {
    }

    /// <summary>
    /// 专属保存（由于查找名字的时候是遍历field，所以需要保存的时候将名字存好了）
    /// </summary>
    public void SaveScreenplay()
    {
      // An empty PrefabName leaves the object's name unchanged.
      if (string.IsNullOrEmpty(PrefabName)) return;
      name = PrefabName;
    }

    public void FillActorName(List<string> list, string defaultName)
    {
      // 查找包含的actor
      for (var i = 0; i < ActorFsmList.Count; i++)
      {
        var actorFsm = ActorFsmList[i];
        foreach (var fsmState in actorFsm.FsmStates)
        {
          foreach (var action in fsmState.Actions)
          {
            string name1 = null;
            string name2 = null;
            bool hasName = false;

            if (action is ActorSetPosition)
            {
              var actorSetPosition = action as ActorSetPosition;
              name1 = actorSetPosition.PersonId;
              hasName = true;
            }
            if (action is ActorPlayAnimation)
            {
              var actorPlayAnimation = action as ActorPlayAnimation;
              name1 = actorPlayAnimation.PersonId;
              hasName = true;
            }
            if (action is ActorLookAtDegree)
            {
              var actorLookAtDegree = action as ActorLookAtDegree;
              name1 = actorLookAtDegree.PersonId;
              hasName = true;
            }
            if (action is ActorPassLinkObject)
            {
              var actorPassLinkObject = action as ActorPassLinkObject;
              name1 = actorPassLinkObject.PersonId;
              name2 = actorPassLinkObject.PersonId2;
              hasName = true;
            }

            if (hasName)
            {
              // An action with no person id stands for the default actor, e.g. an empty PersonId
              // with defaultName "A" adds "A"; only ActorPassLinkObject supplies a second id, and
              // that one gets no default.
              if (string.IsNullOrEmpty(name1))
              {
                name1 = defaultName;
              }
              if (!string.IsNullOrEmpty(name1) && !list.Contains(name1))
              {
                list.Add(name1);
              }
              if (!string.IsNullOrEmpty(name2) && !list.Contains(name2))
              {
                list.Add(name2);
              }
            }
          }
        }
      }
    }

    public void FillMoveTarget(List<string> list)
    {
      // 查找所有可用目标点
      for (var i = 0; i < ActorFsmList.Count; i++)
      {
        var actorFsm = ActorFsmList[i];
        foreach (var fsmState in actorFsm.FsmStates)
        {
          foreach (var action in fsmState.Actions)
          {
            if (action is ActorSetPosition)
            {
              var actorSetPosition = action as ActorSetPosition;
              var targetPosStrArray = actorSetPosition.TargetPosStrArray;
              // Targets are appended without a duplicate check, so the same point can appear more
              // than once.
              for (var j = 0; j < targetPosStrArray.Length; j++)
              {
                list.Add(targetPosStrArray[j]);
              }
            }
          }
        }
      }
    }

    public bool IsInitialized()
    {
      // Returns false at the first state of any machine that is not initialized; an empty
      // ActorFsmList counts as initialized.
      bool isInitalized = true;
      for (var i = 0; i < ActorFsmList.Count; i++)
      {
        var actorFsm = ActorFsmList[i];
        foreach (var fsmState in actorFsm.FsmStates)
        {
          if(!fsmState.IsInitialized)
          {
            isInitalized = false;
            break;
          }
        }
        if(!isInitalized)
          break;
      }
      return isInitalized;
    }
  }
}
