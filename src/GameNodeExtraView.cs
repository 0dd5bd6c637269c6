/*
 * Draws connector effects between adjacent cracker nodes on a board. InitCrackerLine visits every
 * cell and checks only the Down and Right neighbours of each cracker, so each adjacent pair is
 * linked once. A link needs a matching preset group and node type. One line object is created per
 * pair, handed to both crackers' scene nodes, centred between the blocks, and laid flat for
 * horizontal pairs or turned 90 degrees for vertical ones.
 */
using UnityEngine;

public class GameNodeExtraView
{
    /// <summary>
    /// 鼹鼠炸弹要去默认NodeType.Cracker为裂痕特效的，现改为固定格子两边NodeType.Cracker
    /// </summary>
    public static void InitCrackerLine(PuzzleBoard board)
    {
        for (int i = 0; i < board.Width; i++)
        {
            for (int j = 0; j < board.Height; j++)
            {
                PuzzleBlockInstance block = board.GetBlock(i, j);
                if (block.StayingNode!=null
                    &&block.StayingNode.Type == NodeType.Cracker)
                {
                    LineNeighbour(block, PuzzleScene.PuzzleDir.Down);
                    LineNeighbour(block, PuzzleScene.PuzzleDir.Right);
                }
            }
        }
    }

    private static readonly string CRACKER_LINE_NAME = "CrackerLine";

    private static void LineNeighbour(PuzzleBlockInstance block, PuzzleScene.PuzzleDir dir)
    {
        PuzzleBlockInstance neighbour = block.GetCoordNeighbour(dir);
        if (neighbour != null
            && neighbour.PresetGroupID == block.PresetGroupID
            && neighbour.StayingNode != null
            && neighbour.StayingNode.Type == block.StayingNode.Type)
        {
            CreateCrackerLine(block, neighbour);
        }
    }

    private static void CreateCrackerLine(PuzzleBlockInstance b1, PuzzleBlockInstance b2)
    {
        GameObject go = GameMain.Instance.LoadObject(CRACKER_LINE_NAME);
        go.transform.localPosition = Vector3.zero;
        (b1.StayingNode.SceneNode as GamePuzzleNodeCracker).AddCrackerLine(go);
        (b2.StayingNode.SceneNode as GamePuzzleNodeCracker).AddCrackerLine(go);
        SetCrackerLinePosition(go, b1.SceneBlock, b2.SceneBlock);
    }

    private static void SetCrackerLinePosition(GameObject crackerLine, GamePuzzleBlock b1, GamePuzzleBlock b2)
    {
        Vector3 position = (b1.transform.position + b2.transform.position) / 2;
        crackerLine.transform.position = position;

       Quaternion rotation;
        PuzzleScene.PuzzleDir dir = PuzzleDirUtility.GetDir(b1.BlockInstance, b2.BlockInstance);
        if (dir == PuzzleScene.PuzzleDir.Right || dir == PuzzleScene.PuzzleDir.Left)
        {
            rotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            rotation = Quaternion.Euler(0, 0, 90);
        }
        crackerLine.transform.rotation = rotation; 
        // SetParent keeps world position and rotation by default, so the placement above survives;
        // scale is then reset to one in the layer's space.
        crackerLine.transform.SetParent(GameMain.GamePuzzleScene.GetGridLayer("NodeBelowLayer"));
        crackerLine.transform.localScale = Vector3.one;
    }
}
