/*
 * ScriptableObject listing level entries in the main list Datas and in ExtraLevels, each naming a
 * GameData asset under LEVEL_FOLDER. Entries load their asset lazily through Init. Lookups match
 * by level name and scan Datas before ExtraLevels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class LevelArrangeData : ScriptableObject
{
    public const string DATA_PATH = "Puzzle/Config/LevelArrangeData";
    public const string LEVEL_FOLDER = "PuzzleLevels";

    [Serializable]
    public class LevelArrangeItem
    {
        public string LevelName;
        /// <summary>
        /// Not serialized, so after deserialization it is null until Init loads it.
        /// </summary>
        [NonSerialized]
        public GameData LevelAsset;
        public int MoveStep;
        public int HardLevel;
        public int Coin;

        /// <summary>
        /// Clears the name, asset and move count; HardLevel and Coin keep their values.
        /// </summary>
        public void Reset()
        {
            LevelName = string.Empty;
            LevelAsset = null;
            MoveStep = 0;
        }

        public void Init()
        {
            if(LevelAsset == null)
            {
                // Loads synchronously, and only when nothing is cached yet; the path is
                // LEVEL_FOLDER joined with LevelName.
                LevelAsset = GameAssetManager.LoadAssetSync<GameData>(Path.Combine(LEVEL_FOLDER, LevelName));
            }
        }
    }

    public List<LevelArrangeItem> Datas = new List<LevelArrangeItem>();

    public List<LevelArrangeItem> ExtraLevels = new List<LevelArrangeItem>();

    /// <summary>
    /// Searches Datas only, matching the asset's object name to LevelName; index is the first match
    /// or -1 when none is found.
    /// </summary>
    public bool ContainsGameData(GameData gameData, out int index)
    {
        bool res = false;
        index = -1;
        for(int i = 0; i < Datas.Count; i++)
        {
            if(Datas[i].LevelName == gameData.name)
            {
                res = true;
                index = i;
                break;
            }
        }
        return res;
    }


    public LevelArrangeItem GetGameData(string levelName)
    {
        // Datas is searched first, so a name present in both lists resolves to the Datas entry;
        // the result is null when neither list has it.
        var gameData = Datas.Find(var =>
        {
            return var.LevelName == levelName;
        });

        if(gameData != null)
            return gameData;

        gameData= ExtraLevels.Find(var =>
        {
            return var.LevelName == levelName;
        });
        return gameData;
    }
}
