/*
 * Implements a coloured normal node that picks a new random colour at the end of each turn while
 * idle. Colours come from the board's drop list. A new colour may not equal the current one, nor
 * any of the six values 0–5 that would let PuzzlePopGroupChanger form a group at this block. If no
 * colour is left, the old one is kept; otherwise the scene node is told about the change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelviRio;

public class PuzzleNodeDiscolorBall : PuzzleNodeNormal
{
    public PuzzleNodeDiscolorBall(NodeKey key, PuzzleBlockInstance block) : base(key, block)
    {
        // A key with no value gets a random colour from the board's drop list, with nothing
        // excluded.
        if (key.Prop.Value == NodeValue.None)
        {
            Value = GetRandomValue(null, block.ParentBoard.InitProp.List);
        }
    }

    public override void OnEndTurn()
    {
        if (IsInState(PuzzleNodeFSM.StateUniqueId.Idle))
        {
            ChangeNodeValue();
        }
    }

    private void ChangeNodeValue()
    {
        NodeValue oldVal = Value;
        // This call overwrites Value while it probes, so the old value must be saved first.
        List<NodeInitProp> notAccept = GetNotAcceptInitProp(this.StayingBlock, true);
        if (notAccept == null)
        {
            notAccept = new List<NodeInitProp>();
        }
        // The current colour is always excluded, so any change really changes the colour.
        notAccept.Add(new NodeInitProp(NodeType.Normal, oldVal));
        Value = GetRandomValue(notAccept, StayingBlock.ParentBoard.InitProp.List);
        // None means NodeFactory found no allowed prop, so the colour saved before probing is
        // restored.
        if (Value == NodeValue.None)
        {
            Value = oldVal;
        }
        else
        {
            (this.SceneNode as GamePuzzleNodeDiscolorBall).OnColorChange(this.Value);
        }
    }

    /// <summary>
    /// Sets Value to each of the six values 0–5 in turn and asks MakeGroup whether a group forms.
    /// It records each value that does. It leaves Value at the last probe and returns null instead
    /// of an empty list.
    /// </summary>
    private List<NodeInitProp> GetNotAcceptInitProp(PuzzleBlockInstance current, bool needActive)
    {
        List<NodeInitProp> notAccept = new List<NodeInitProp>();
        List<PuzzleBlockInstance> blocks = new List<PuzzleBlockInstance>();
        for (int i = 0; i < 6; i++)
        {
            Value = (NodeValue)i;
            NodeType groupType;
            blocks = Singleton<PuzzlePopGroupChanger>.Instance.MakeGroup(current, out groupType, needActive);
            if (blocks != null && blocks.Count > 0)
            {
                NodeInitProp notAcc = new NodeInitProp();
                notAcc.Value = Value;
                notAccept.Add(notAcc);
            }
        }
        if (notAccept.Count < 1)
        {
            notAccept.Clear();
            notAccept = null;
        }
        return notAccept;
    }

    private NodeValue GetRandomValue(List<NodeInitProp> notAccept, List<LevelData.DropProp> dropPropList)
    {
        LevelData.DropProp prop = NodeFactory.GetRandomProp(dropPropList, notAccept);
        if (prop == null)
        {
            return NodeValue.None;
        }
        return prop.Prop.Value;
    }
}
