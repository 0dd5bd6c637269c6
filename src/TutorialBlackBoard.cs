/*
 * Holds shared tutorial state as a singleton: named flags that Lua sets and tests, and a set of
 * block indices that restricts which blocks may be clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using XLua;
#region TutorialBlackBoard
[LuaCallCSharp]
public class TutorialBlackBoard : SimpleSingleton<TutorialBlackBoard>
{
    /// <summary>
    /// A set, so setting a flag twice is harmless and resetting an absent flag does nothing.
    /// </summary>
    private HashSet<string> _currentFlags = new HashSet<string>();
    private List<int> _limitedBlocks = new List<int>();

    #region public static methods


    public static void SetFlag(string flagName)
    {
        Instance._currentFlags.Add(flagName);
    }

    public static bool HasFlag(string flagName)
    {
        return Instance._currentFlags.Contains(flagName);
    }

    public static void ResetFlag(string flagName)
    {
        Instance._currentFlags.Remove(flagName);
    }

    public static void AddLimitedBlocks(List<int> blocks)
    {
        Instance._limitedBlocks.Clear();
        Instance._limitedBlocks.AddRange(blocks);
    }

    public static void ClearLimitedBlocks()
    {
        Instance._limitedBlocks.Clear();
    }

    public static bool IsBlockCanClick(PuzzleBlockInstance block)
    {
        // An empty limit list means no restriction, so every block is clickable.
        if (Instance._limitedBlocks.Count == 0)
        {
            return true;
        }

        return Instance._limitedBlocks.Contains(block.Index);
    }


    #endregion
}
#endregion
