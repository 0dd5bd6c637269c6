/*
 * Defines the level-inspector events and a UI singleton that raises them. OnPowerClick turns an
 * int from its caller into a ClickPowerEvent, and any pointer press on the object raises
 * ClickInvalidAreaEvent. The manager also holds scene transforms that other code reads for
 * effects, and it listens for UsePowerDoneEvent between Start and OnDestroy.
 */
using Garvora.Common;
using Garvora.Construct;
using Garvora.Lua;
using PelviRio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XLua;

/// <summary>
/// 关卡状态信息栏
/// </summary>
public class LevelInspectorEventDefine
{
    // 点击技能栏技能事件
    // 可支持协程
    public class ClickPowerEvent : CitrusGameEvent
    {
        public ClickPowerEvent(PuzzlePowerType type)
        {
            PowerType = type;
        }
        public PuzzlePowerType PowerType { get; private set; }
    }

    // 技能支持协程执行时，技能使用完后发该事件
    public class UsePowerDoneEvent : CitrusGameEvent
    {
        public UsePowerDoneEvent(PuzzlePowerType type)
        {
            PowerType = type;
        }
        public PuzzlePowerType PowerType { get; private set; }
    }

    public class ClickInvalidAreaEvent : CitrusGameEvent
    {
    }
}

// 用于处理UI输入的 Manager，有的用 Lua 实现了
// 比如 PanInputController 和 HomePanInputController
// 与 PanInputController 对应
// 为什么在 C# 中用 LuaCallCSharp ?：为了被 Lua 调用 OnPowerClick()
[LuaCallCSharp(GenFlag.No)]
public class LevelInspectorManager : RuntimeSingleton<LevelInspectorManager>, IPointerDownHandler, IPointerUpHandler
{
    public Transform[] LevelTargetsPos;
    public Transform StepLeftText;
    public Transform LastBonusCoinEndPos;
    public Transform PowerPos;

    void Start()
    {
        CitrusEventManager evtMgr = CitrusEventManager.instance;
        // The listener added here is removed in OnDestroy, so the subscription lasts exactly as
        // long as the object.
        evtMgr.AddListener<LevelInspectorEventDefine.UsePowerDoneEvent>(DoPowerUseDone);

        _instance = this;
    }

    void OnDestroy()
    {
        CitrusEventManager.instance.RemoveListener<LevelInspectorEventDefine.UsePowerDoneEvent>(DoPowerUseDone);
    }

    public void OnPowerClick(int type)
    {
        // The int is cast to PuzzlePowerType as it is, so listeners receive whatever value the
        // caller passed.
        CitrusEventManager.instance.Raise(new LevelInspectorEventDefine.ClickPowerEvent((PuzzlePowerType)type));
    }

    void DoPowerUseDone(LevelInspectorEventDefine.UsePowerDoneEvent evt)
    {
    }

#region interface for IPointerDownHandler
    public void OnPointerDown(PointerEventData eventData)
    {
        // Every press that reaches this object raises the event; the matching OnPointerUp does
        // nothing.
        CitrusEventManager.instance.Raise(new LevelInspectorEventDefine.ClickInvalidAreaEvent());
    }
    #endregion

#region interface for IPointerUpHandler
    public void OnPointerUp(PointerEventData eventData)
    {
    }
#endregion
}
