/*
 * Decides which level the puzzle loads and advances the player's saved level. CurrentLevel checks
 * three cases in order: a forced test level, level-string mode (reported as 0), then the saved
 * level, raised to at least 1. LoadCurrentLevel sends 0 to the lookup by name and any other value
 * to the lookup by index. SetLevelFromExtern enters the named hidden-level mode and
 * ResetHiddenParam leaves it. All of this state is static, and every lookup loads the same
 * LevelArrangeData asset.
 */
using Garvora.Construct;
using PelviRio;
using UnityEngine;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class GameLevelManager : SimpleSingleton<GameLevelManager>
{
    public static bool UseForceTestLevel = false;
    public static int ForceTestLevel = -1;

    public static bool IsHiddenLevel = false;
    public static bool UseLevelString	 = false;
    public static string DefinedInGameMainLevelString = string.Empty;

    /// <summary>
    /// Example: with no forced level and no level string, a saved Level of 0 gives 1 and a saved 7
    /// gives 7; a forced level is returned even when it is -1.
    /// </summary>
    public static int CurrentLevel
    {
        get
        {
            if (UseForceTestLevel)
            {
                return ForceTestLevel;
            }
            if (UseLevelString)
            {
                return 0;
            }
            if (SimpleSingleton<UserInfoManager>.Instance.Info.Level <= 0)
            {
                return 1;
            }
            else
            {
                return SimpleSingleton<UserInfoManager>.Instance.Info.Level;
            }
        }
    }

    public static int FixedCurrentLevel
    {
        get
        {
            return SimpleSingleton<UserInfoManager>.Instance.Info.Level;
        }
    }

    private static int _levelCount = 0;
    /// <summary>
    /// Reloads the arrangement asset on every read; the count is 0 when the asset cannot be loaded.
    /// </summary>
    public static int LevelCount
    {
        get
        {
			LevelArrangeData levelArrangeData = GameAssetManager.LoadAssetSync<LevelArrangeData>("Puzzle/Config/LevelArrangeData");
			_levelCount = levelArrangeData != null ? levelArrangeData.Datas.Count : 0;
            return _levelCount;
        }
    }

    public static void IncreaseLevel(bool save)
    {
        // A forced level above 0, level-string mode or an unset saved level never advances; such
        // calls only clear hidden-level state.
        if ((UseForceTestLevel && ForceTestLevel > 0) || UseLevelString || SimpleSingleton<UserInfoManager>.Instance.Info.Level <= 0)
        {
            ResetHiddenParam();
            return;
        }
        // Stops at the last level: with 50 levels, a saved 50 stays 50. GameDataManager is sent
        // the data even when save is false.
        if (SimpleSingleton<UserInfoManager>.Instance.Info.Level < LevelCount)
        {
            ++SimpleSingleton<UserInfoManager>.Instance.Info.Level;
            if (save)
            {
                SimpleSingleton<UserInfoManager>.Instance.SaveData();
            }
            
            SimpleSingleton<GameDataManager>.Instance.SendData();
        }
    }

    public static bool SetFixedCurrentLevel(int level, bool save)
    {
        // Only values from 1 to LevelCount are accepted; any other value returns false and changes
        // nothing.
        if (level > 0 && level <= LevelCount)
        {
            SimpleSingleton<UserInfoManager>.Instance.Info.Level = level;
            if (save)
            {
                SimpleSingleton<UserInfoManager>.Instance.SaveData();
            }
            return true;
        }
        else
        {
            return false;
        }
    }	
	
    public LevelArrangeData.LevelArrangeItem LoadCurrentLevel()
    {
        int id = CurrentLevel;
        LevelArrangeData.LevelArrangeItem item = null;
        // An id of 0 means string mode, so the level is looked up by name instead of by index.
        if (id == 0)
        {
            item = LoadLevel(DefinedInGameMainLevelString);
        }
        else
        {
            item = LoadLevel(id);
        }
        return item;
    }

    public void SetLevelFromExtern(string name)
    {
        UseLevelString = true;
        IsHiddenLevel = true;
        DefinedInGameMainLevelString = name;
    }

    public static void ResetHiddenParam(bool resetBonus = true,bool retry = false)
    {
        if (IsHiddenLevel)
        {
            // resetBonus reports the named level to QuestManager as finished; only a call without
            // retry leaves string mode.
            if (resetBonus)
            {
                SimpleSingleton<QuestManager>.Instance.FinishBonusLevel(DefinedInGameMainLevelString);
            }

            if (!retry)
            {
                IsHiddenLevel = false;
                UseLevelString = false;
                DefinedInGameMainLevelString = string.Empty;
            }
            //------隐藏关重试的时候不置为null, 否则会导致一些问题
        }
    }
	
    public LevelArrangeData.LevelArrangeItem LoadLevel(int id)
    {
		LevelArrangeData levelArrangeData = GameAssetManager.LoadAssetSync<LevelArrangeData>("Puzzle/Config/LevelArrangeData");
        if (levelArrangeData == null || levelArrangeData.Datas.Count < id)
        {
			string errorInfo = levelArrangeData != null ? "LevelID超出现有关卡数量" : "没有排布编辑器数据";
            Debug.LogError(errorInfo);
        }
		// Ids are 1-based, so id 1 reads the first entry; the item's LevelAsset.LevelId is
		// overwritten with the id.
		LevelArrangeData.LevelArrangeItem data = levelArrangeData.Datas[id - 1];
		data.Init();
        data.LevelAsset.LevelId = id;        
		return data;
    }

    public LevelArrangeData.LevelArrangeItem LoadLevel(string levelName)
    {
		LevelArrangeData levelArrangeData = GameAssetManager.LoadAssetSync<LevelArrangeData>("Puzzle/Config/LevelArrangeData");
		// The item is found by name through GetGameData and initialized; its LevelId is left as
		// stored.
		LevelArrangeData.LevelArrangeItem data = levelArrangeData.GetGameData(levelName);
		data.Init();
		return data;
    }	
}
