/*
 * Level asset that holds the boards plus level settings. GetTargets gathers targets from the
 * sub-levels of every board rather than reading the Targets field.
 */
using System.Collections.Generic;
using LevelData;
using UnityEngine;

public class GameData : ScriptableObject
{
    /// <summary>
    /// 只是迎合设计优化的 ScriptableObject . 
    /// 这里的关卡数据并不是完全完整的数据.
    /// </summary>
    public GameLevelData[] Boards;

    public string AssetName;

    public int LevelId;

    public int MoveStep;

    public List<LevelData.LevelTarget> Targets = new List<LevelData.LevelTarget>();

    public string BackGroundPath;

    public bool IsNormalDropLevel = true;

    public List<LevelTarget> GetTargets()
    {
        List<LevelTarget> targets = new List<LevelTarget>();

        // Boards and every SubLevelDatas array must be non-null; targets are appended board by
        // board, then sub-level by sub-level.
        for(int i = 0; i < Boards.Length; i++)
        {
            for(int j = 0; j < Boards[i].SubLevelDatas.Length; j++)
            {
                targets.AddRange(Boards[i].SubLevelDatas[j].Targets);
            }
        }

        // The gathered list is handed to PuzzleTargetHelper.Combine, and the list it returns
        // replaces the raw one.
        targets = PuzzleTargetHelper.Combine(targets);

        return targets;
    }
}
