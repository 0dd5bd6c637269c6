/*
 * Asset holding a list of screenplay entries, each with actor names and move targets.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ScreenplayInfoList : ScriptableObject
{
    [SerializeField] public List<ScreenplayInfo> InfoList = new List<ScreenplayInfo>();
}
	
	
[System.Serializable]
public class ScreenplayInfo
{
    [SerializeField] public string ScreenplayName;
    /// <summary>
    /// Has no initializer, so a ScreenplayInfo made with new starts with null lists.
    /// </summary>
    [SerializeField] public List<string> ActorNameList;
    [SerializeField] public List<string> MoveTargetList;
}
