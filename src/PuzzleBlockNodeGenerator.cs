/*
 * Chooses the keys for nodes a block creates and holds at most one generated node waiting to fall
 * out. Startup keys come from the block's init prop. Drop keys come from a generator built from
 * the block's drop set, falling back to a random pick from the default init set. Init must run
 * before any key is requested.
 */
using System;
using System.Collections.Generic;

public class PuzzleBlockNodeGenerator
{
    private int _dropSetID = 0;

    private LevelData.DropSetConfig _dropConfig;
    private IGenerator generator;
    private LevelData.InitSet _defaultDropConfig = null;
    private NodeInitProp _InitProp = null;

    private PuzzleBlockInstance _ownerBlock = null;
    private PuzzleNodeInstance _pendingNode = null;

    public void Init(PuzzleBlockInstance ownerBlock, LevelData.DropSet dropSet, LevelData.InitSet initSet, LevelData.BlockData blockData)
    {
        _ownerBlock = ownerBlock;
        _dropSetID = blockData.DropSetId;
        _defaultDropConfig = initSet;
        _InitProp = new NodeInitProp(blockData.InitProp);
        _dropConfig = dropSet.GetDropConfig(_dropSetID);
        if (_dropConfig != null)
        {
            generator = GeneratorCreater.Create(_dropConfig, this, dropSet);
        }
    }

    private NodeKey GenerateDefaultNodeKey(List<NodeInitProp> notAcceptablePropList)
    {
        LevelData.DropProp prop;

        // During LastBonus the pick ignores the level's init set and uses the all-normal list.
        if (SimpleSingleton<PuzzleGameMain>.Instance.State == GameState.LastBonus)
        {
            prop = NodeFactory.GetRandomProp(LevelData.InitSet.sAllNormalNodeList, notAcceptablePropList);
        }
        else
        {
            prop = NodeFactory.GetRandomProp(_defaultDropConfig.List, notAcceptablePropList);
        }
        return prop != null ? prop.GenerateKey() : null;
    }

    /// <summary>
    /// Type None yields no node, and a specified prop is copied as is unless excluded, which also
    /// yields null. Otherwise a random prop is drawn; with derive on a non-preset prop, its type is
    /// replaced by the init type while the random value is kept.
    /// </summary>
    public NodeKey GenerateStartUpNodeKey(List<NodeInitProp> notAcceptablePropList, bool derive)
    {
        if (_InitProp.Type == NodeType.None) return null;
        
        NodeKey key;
		if (_InitProp.IsSpecified())
		{
			if (notAcceptablePropList.Find(prop => prop.Equals(_InitProp)) != null) return null;
            key = new NodeKey();
			key.Prop.Copy(_InitProp);
			return key;
		}
        key = GenerateDefaultNodeKey(notAcceptablePropList);
        if (derive && !_InitProp.IsPreset() && key != null)
        {
            key.Prop.Type = _InitProp.Type;
        }
        return key;
    }

    /// <summary>
    /// Forwards to the parent board; this object is handed to the generator when it is created.
    /// </summary>
    public bool ShouldGenerateDropCollect(int id)
    {
        return _ownerBlock.ParentBoard.CanDropCollect(id);
    }

    public void UseDrop(int id)
    {
        _ownerBlock.ParentBoard.UesDrop(id);
    }

    public NodeKey GenerateNodeKey(List<NodeInitProp> notAcceptablePropList)
    {
        // Random fallback when the block has no drop set or its config was missing; the generator
        // path ignores the exclusion list.
        if (_dropSetID == -1 || generator == null)
        {
            return GenerateDefaultNodeKey(notAcceptablePropList);
        }
        return generator.GenerateNodeKey();
    }

    public bool HavePendingNode()
    {
        return _pendingNode != null;
    }

    /// <summary>
    /// Replaces any earlier pending node and points it at the owner without making it the owner's
    /// staying node.
    /// </summary>
    public void PushPendingNode(PuzzleNodeInstance node)
    {
        _pendingNode = node;
        _pendingNode.StayingBlock = _ownerBlock;
    }

    public PuzzleNodeInstance GetPendingNode()
    {
        return _pendingNode;
    }

    public PuzzleNodeInstance PopPendingNode()
    {
        PuzzleNodeInstance ret = _pendingNode;
        _pendingNode = null;
        return ret;
    }

    public bool IsInitSpecified()
    {
        return _InitProp.IsSpecified();
    }
    public bool IsPresetGroup()
    {
        return _InitProp.IsPreset();
    }
}
