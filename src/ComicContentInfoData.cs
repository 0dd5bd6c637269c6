using System;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class ComicContentInfoData
{
    //string
    public string Content;
    //string
    public string Person;
    //bool
    public bool Active;
    //int
    public int Position;
    //string
    public string Emotion;
    //string
    public string Effect;
    //string
    public string TexName;
    //string
    public string TalkPopContent;
    //string[]
    public string[] AnimationName;
    //string
    public string TexBackground;
}
