/*
 * Serializable row of four animation-name strings, keyed by AnimationName in
 * AnimationStateInfoSheet.
 */
using System;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class AnimationStateInfoData
{
    //string
    public string AnimationName;
    //string
    public string RequireAnimation;
    //string
    public string LoopAnimationName;
    //string
    public string ReverseAnimationName;
}
