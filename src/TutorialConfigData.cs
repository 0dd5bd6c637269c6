using System;

/// <summary>
/// config/tutorial 中的一条引导：条件和行为都是 "Name(a, b(c,d))" 形式的字符串
/// </summary>
[Serializable]
public class TutorialConfigData
{
    public int ID;
    public bool IsMainTutorial;
    public string[] Conditions;
    public string[] Actions;
}
