using System;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class AnimationKeyFrameData
{
    //string
    //动画名
    public string AnimationName;
    //string
    //关键帧名
    public string KeyName;
    //int
    //第几帧
    public int FrameIndex;
    //string[]
    //具体数据
    public string[] ParamArray;
}
