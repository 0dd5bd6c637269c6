/*
 * Builds message objects describing the current puzzle game for end-of-game statistics.
 * DumpMainInfo records the user name, level name and start seed. DumpSubLevel snapshots board
 * size, every active block (each via DumpBlock), the scene's remaining targets and the level's
 * limit counter. DumpBlock packs a block's node type and value into one int and records each
 * popable status on the block in its own field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 游戏结束统计时，收集信息
/// </summary>
public static class PuzzleDumpCollector
{
    public static Puzzle.PuzzleGameMainInfo DumpMainInfo()
    {
        Puzzle.PuzzleGameMainInfo gameMainInfo = new Puzzle.PuzzleGameMainInfo();
        gameMainInfo.Uuid = SimpleSingleton<Garvora.Construct.UserInfoManager>.Instance.Info.UserName;
        gameMainInfo.LevelID = SimpleSingleton<PuzzleGameMain>.Instance.Level.Data.name;
        UnityEngine.Debug.LogError(gameMainInfo.LevelID);
        gameMainInfo.StartSeed = (int)(PuzzleGameMain.GameStatistics.GameMainInfo.StartSeed);
 
        return gameMainInfo;
    }


    public static Puzzle.PuzzleGameInfo DumpSubLevel(PuzzleBoard board, Puzzle.PuzzleGameInfo reuseInfo = null)
    {
        // A passed-in message is refilled in place; both lists are cleared below so earlier
        // content is not appended to.
        Puzzle.PuzzleGameInfo gameInfo = reuseInfo ?? new Puzzle.PuzzleGameInfo();
        gameInfo.Width = board.Width;
        gameInfo.Height = board.Height;

        gameInfo.ActiveBlocks.Clear();
        PuzzleBoardActiveBlockEnumerator iter = board.GetActiveBlockEnumerator();
        while (iter.MoveNext())
        {
            PuzzleBlockInstance block = iter.Current;
            Puzzle.BlockInfo blockInfo = DumpBlock(block);
            gameInfo.ActiveBlocks.Add(blockInfo);
        }

        gameInfo.LeftTargets.Clear();
        // Targets come from the scene, not from the board argument.
        List<LevelData.LevelTarget> targets = PuzzleGameMain.PuzzleScene.GetTargets();
        for (int i = 0; i < targets.Count; ++i)
        {
            Puzzle.TargetInfo targetInfo = new Puzzle.TargetInfo();
            targetInfo.TargetType = (int)targets[i].Type;
            targetInfo.TargetCount = targets[i].Count;
            gameInfo.LeftTargets.Add(targetInfo);
        }

        gameInfo.LeftMoveStep = SimpleSingleton<PuzzleGameMain>.Instance.Level.GetLimitCounter();
        
        return gameInfo;
    }


    public static Puzzle.BlockInfo DumpBlock(PuzzleBlockInstance block)
    {
        Puzzle.BlockInfo blockInfo = new Puzzle.BlockInfo();
        blockInfo.Index = block.Index;

        // A block with no staying node is written as type and value None, hit point 0 and idle
        // state.
        NodeType type = block.StayingNode == null ? NodeType.None : block.StayingNode.Type;
        NodeValue value = block.StayingNode == null ? NodeValue.None : block.StayingNode.Value;
        // Type goes in bits 4 and up and value+1 in the low four bits, e.g. type 2, value 3 gives
        // (2<<4)|4 = 36; value+1 must fit in 0..15 or it spills into the type bits.
        blockInfo.NodeTypeValue = ParseToProtoInt(type, value);
        blockInfo.NodeHitPoint = block.StayingNode == null ? 0 : block.StayingNode.HitPoint;
        bool isIdle = block.StayingNode == null || block.StayingNode.IsInState(PuzzleNodeFSM.StateUniqueId.Idle);
        // 0 means idle or empty, 1 means the node is in any other state.
        blockInfo.NodeState = isIdle ? 0 : 1;
        // Each status writes its own field; if two statuses share a type, the later one wins.
        var iter = block.PuzzleStatuses.GetEnumerator();
        while (iter.MoveNext())
        {
            switch (iter.Current.PopableType)
            {
                case PopableElementType.Grass:
                    blockInfo.GrassState = 1;
                    break;
                case PopableElementType.Chain:
                    blockInfo.ChainState = (iter.Current as Chain).Life; 
                    break;
                case PopableElementType.Hidden:
                    // Stores the group ID plus one, so group 0 is written as 1.
                    blockInfo.HiddenIceState = block.BlockGroupID + 1;
                    break;
                case PopableElementType.Ice:
                    blockInfo.IceState = (iter.Current as Ice).Life;
                    break;
                case PopableElementType.WallPaper:
                    blockInfo.WallPaperState = 1;
                    break;
                case PopableElementType.None:
                default:
                    break;    
            }
        }

        blockInfo.IsValid = !block.InvalidBlock;

        return blockInfo;
    }

    private static int ParseToProtoInt(NodeType type, NodeValue value)
    {
        return ((int)type << 4) | ((int)value + 1);
    }

    private static void ParseToNodeValueType(int protoValue, out NodeType type, out NodeValue value)
    {
        // Reverses the packing: bits 4–15 give the type and the low four bits minus one give the
        // value, so 36 gives type 2, value 3; type bits above 15 are dropped by the mask.
        type = (NodeType)((protoValue & 0x0FFF0) >> 4);
        value = (NodeValue)((protoValue & 0x00000F) - 1);
    }
}
