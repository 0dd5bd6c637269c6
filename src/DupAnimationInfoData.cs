/*
 * Serializable row mapping DupAnimationId to an array of animation names.
 */
using System;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class DupAnimationInfoData
{
    //string
    public string DupAnimationId;
    //string[]
    public string[] Animations;
}
