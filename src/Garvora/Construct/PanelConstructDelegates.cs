/*
 * Declares typed delegate signatures for functions of the Lua construct panel, so C# can hold and
 * invoke them with fixed argument types. Each signature takes the panel's Lua table as its first
 * argument, followed by that function's own parameters; the talk and delayed-effect variants also
 * carry an Action callback parameter.
 */
using System;
using UnityEngine;
using XLua;

namespace Garvora.Construct
{
    // Lua面板PanelConstruct的函数，第一个参数为面板的Lua实例
    public delegate void PanelConstruct_ShowTalk(LuaTable self, string[] textArray, Transform transTalker, Action onTalkComplete, bool isAutoDestroy);

    /// <summary>
    /// Differs from ShowTalk only in naming the talker by a Person rather than a Transform.
    /// </summary>
    public delegate void PanelConstruct_ShowPersonTalk(LuaTable self, string[] textArray, Person person, Action onTalkComplete, bool isAutoDestroy);

    public delegate void PanelConstruct_HideTalk(LuaTable self, Transform transTalker);

    public delegate void PanelConstruct_ShowWarning(LuaTable self, string content, Vector3 worldPos);

    public delegate void PanelConstruct_SetArrowVisible(LuaTable self, bool isVisible, Vector3 worldPos);

    public delegate void PanelConstruct_SetScreenplayBlock(LuaTable self, bool isBlock);

    public delegate void PanelConstruct_ShowNewQuestNotification(LuaTable self, string questID, int index, bool isLeft);

    public delegate void PanelConstruct_SetRenderTexture(LuaTable self, RenderTexture gameTexture, RenderTexture uiTexture);

    public delegate void PanelConstruct_SetLaterEffectVisible(LuaTable self, bool isVisible, Vector3 worldPos, string content, Action onComplete);

    public delegate void PanelConstruct_SetPanelRenderTexture(LuaTable self, LuaTable panel);

    public delegate void PanelConstruct_SetRtImageVisible(LuaTable self, bool isVisible);
}
