/*
 * Builds predicates over PuzzleBlockInstance and applies them to lists of blocks. Each BlockFilter
 * subclass decides Accept for one block by asking the block or its StayingNode. The static fields
 * are shared instances that hold no state, while the factory methods create parameterised filters
 * on each call. GetBlocks is the one filtering loop; the other extension methods only pick a set
 * of filters and pass it in. NeighbourBlockFilter is the only filter with state, and it captures
 * that state once in its constructor.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 对列表对象(<see cref="PuzzleBlockInstance"/>>)进行筛选的专用类
/// </summary>
public static class BlockListHelper
{
    #region 内置静态实例

    /// <summary>
    /// 应该是在屏幕里面(可操作的)的元素
    /// </summary>
    public static readonly BlockFilter FilterActiveSceneBlock = new ActiveSceneBlockFilter();
    /// <summary>
    /// 是 PS.CurrentBlock 的元素
    /// </summary>
    public static readonly BlockFilter FilterCurrentSceneBlock = new CurrentSceneBlockFilter();
    /// <summary>
    /// 挂载节点并可使用的元素
    /// </summary>
    public static readonly BlockFilter FilterIdleNodeBlock = new IdleNodeBlockFilter();
    /// <summary>
    /// 是 Item 类型的元素
    /// </summary>
    public static readonly BlockFilter FilterItemBlock = new ItemBlockFilter();
    /// <summary>
    /// 是 Normal 类型的元素
    /// </summary>
    public static readonly BlockFilter FilterNormalBlock = new SpecificTypeNodeTypeBlockFilter() { AcceptEmptyBlock = false, NodeType = NodeType.Normal, NodeValue = NodeValue.None };
    /// <summary>
    /// 节点为空的元素
    /// </summary>
    public static readonly BlockFilter FilterBareBlock = new BareBlockFilter();
    /// <summary>
    /// 节点可以弹出的元素
    /// </summary>
    public static readonly BlockFilter FilterCanPopLockNode = new CanPopNodeFilter();
    /// <summary>
    /// 元素上的状态允许匹配的元素
    /// </summary>
    public static readonly BlockFilter FilterCanMatchBlock = new CanMatchBlockFilter();

    /// <summary>
    /// 节点类型方法,必须的节点类型 <see cref="NodeType"/> 和节点值 <see cref="NodeValue"/> 
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static BlockFilter GetSpecificTypeNodeTypeBlock(NodeType type, NodeValue value, bool AcceptEmptyBlock)
    {
        // A new instance is returned on each call because the fields differ per caller; empty
        // blocks are accepted only when AcceptEmptyBlock is true.
        return new SpecificTypeNodeTypeBlockFilter()
        {
            AcceptEmptyBlock = AcceptEmptyBlock,
            NodeType = type,
            NodeValue = value
        };
    }

    /// <summary>
    /// 相邻元素方法,用来获取手指在移动(拖拽)过程中经过的所有元素(在Scene上)
    /// </summary>
    /// <param name="blocks"></param>
    /// <returns></returns>
    public static BlockListHelper.BlockFilter GetNeighbourBlockFilter(List<PuzzleBlockInstance> blocks)
    {
        // The neighbour set is computed from the given blocks here, so blocks added to that list
        // afterwards are not reflected.
        return new NeighbourBlockFilter(blocks);
    }

    #endregion 内置静态实例

    /// <summary>
    /// 使用传入的 <see cref="BlockFilter"/> 列表对传入的 <see cref="List{T}"/> 进行筛选.
    /// 返回一个新的 <see cref="List{T}"/> 对象
    /// </summary>
    /// <param name="blockList"></param>
    /// <param name="filters"></param>
    /// <returns></returns>
    public static List<PuzzleBlockInstance> GetBlocks(this List<PuzzleBlockInstance> blockList, params BlockFilter[] filters)
    {
        // The result is always a new list, and blockList is left untouched; blockList must not be
        // null.
        var newList = new List<PuzzleBlockInstance>();
        for(int i = 0; i < blockList.Count; i++)
        {
            var block = blockList[i];
            var pass = true;
            // Filters are ANDed and checked in order, stopping at the first rejection, so cheaper
            // filters placed first save work; with no filters every block passes.
            for(int j = 0; j < filters.Length; j++)
            {
                if(filters[j].Accept(block) == false)
                {
                    pass = false;
                    break;
                }
            }
            if(pass == true)
            {
                // Accepted blocks keep their original relative order.
                newList.Add(block);
            }
        }
        return newList;
    }

    public static List<PuzzleBlockInstance> GetActiveBlocks(this List<PuzzleBlockInstance> blockList, NodeType type, NodeValue value)
    {
        // Passing false rejects blocks with no StayingNode; NodeValue.None matches any value.
        return GetBlocks(blockList, FilterActiveSceneBlock, GetSpecificTypeNodeTypeBlock(type, value, false));
    }

    /// <summary>
    /// Active(可操作的) Block 中, 节点为空(非 Type=1, Value=1)的元素
    /// </summary>
    /// <param name="blockList"></param>
    /// <returns></returns>
    public static List<PuzzleBlockInstance> GetBareBlocks(this List<PuzzleBlockInstance> blockList)
    {
        // Applies BareBlockFilter alone, which accepts a block when CanAllStatuesSwitch returns
        // true.
        return GetBlocks(blockList, FilterBareBlock);
    }

    /// <summary>
    /// 在处在 active(可操作) 中, 并且 元素为 Normal
    /// </summary>
    /// <param name="blockList"></param>
    /// <returns></returns>
    public static List<PuzzleBlockInstance> GetActiveNormalBlocks(this List<PuzzleBlockInstance> blockList)
    {
        return GetActiveBlocks(blockList, NodeType.Normal, NodeValue.None);
    }

    /// <summary>
    /// 在处在 active(可操作) 的Block 中 NodeState 为 IdleNode 并且 元素为是参数指定的 <see cref="NodeType"/> 类型的元素
    /// </summary>
    /// <param name="blockList"></param>
    /// <param name="item">元素的类型</param>
    /// <returns></returns>
    public static List<PuzzleBlockInstance> GetActiveItemBlocks(this List<PuzzleBlockInstance> blockList, NodeType item)
    {
        // ItemBlockFilter already rejects blocks with no StayingNode, so the null branch of the
        // idle filter never accepts anything here; the item type must match exactly and any value
        // is allowed.
        return GetBlocks(blockList, FilterActiveSceneBlock, FilterItemBlock, GetSpecificTypeNodeTypeBlock(item, NodeValue.None, false), FilterIdleNodeBlock);
    }

    #region help class for building BlockFilter

    /// <summary>
    /// A predicate on a single block; subclasses must not change the block.
    /// </summary>
    public abstract class BlockFilter
    {
        public abstract bool Accept(PuzzleBlockInstance block);
    }

    private class ActiveSceneBlockFilter : BlockFilter
    {
        public override bool Accept(PuzzleBlockInstance block)
        {
            return block.IsActiveSceneBlock();
        }
    }

    private class CurrentSceneBlockFilter : BlockFilter
    {
        public override bool Accept(PuzzleBlockInstance block)
        {
            return block.IsCurrentBlock();
        }
    }

    private class CanMatchBlockFilter : BlockFilter
    {
        public override bool Accept(PuzzleBlockInstance block)
        {
            return block.CanAllStatusCanMatch();
        }
    }

    private class IdleNodeBlockFilter : BlockFilter
    {
        public override bool Accept(PuzzleBlockInstance block)
        {
            // A block with no node counts as idle; otherwise its node must be in the Idle state.
            return block.StayingNode == null || block.StayingNode.IsInState(PuzzleNodeFSM.StateUniqueId.Idle);
        }
    }

    private class ItemBlockFilter : BlockFilter
    {
        public override bool Accept(PuzzleBlockInstance block)
        {
            return block.StayingNode != null && block.StayingNode.IsItemNode();
        }
    }

    private class SpecificTypeNodeTypeBlockFilter : BlockFilter
    {
        public bool AcceptEmptyBlock;
        public NodeType NodeType;
        public NodeValue NodeValue;

        /// <summary>
        /// NodeType.None matches any node type, NodeType.HV1 matches H1 or V1, and NodeValue.None
        /// matches any value. Example: filter (HV1, None) on a node of type V1 with value Red skips
        /// the first type check, passes the HV1 check because the type is V1, skips the value
        /// check, and returns true.
        /// </summary>
        public override bool Accept(PuzzleBlockInstance block)
        {
            if(block.StayingNode == null)
            {
                return AcceptEmptyBlock;
            }
            if(NodeType != NodeType.None && NodeType != NodeType.HV1 && block.StayingNode.Type != NodeType)
            {
                return false;
            }
            if(NodeType == NodeType.HV1 && block.StayingNode.Type != NodeType.H1 && block.StayingNode.Type != NodeType.V1)
            {
                return false;
            }
            if(NodeValue != NodeValue.None && block.StayingNode.Value != NodeValue)
            {
                return false;
            }
            return true;
        }
    }

    private class NeighbourBlockFilter : BlockFilter
    {
        private HashSet<int> _neighbours = new HashSet<int>();

        /// <summary>
        /// Stores the Index of every active neighbour of every given block; duplicates collapse in
        /// the set, and a listed block passes only if it is itself a neighbour of another listed
        /// block.
        /// </summary>
        public NeighbourBlockFilter(List<PuzzleBlockInstance> blocks)
        {
            for(int i = 0; i < blocks.Count; i++)
            {
                var neighbours = blocks[i].GetActiveNeighbours();
                for(int k = 0; k < neighbours.Count; k++)
                {
                    _neighbours.Add(neighbours[k].Index);
                }
            }
        }

        public override bool Accept(PuzzleBlockInstance block)
        {
            // Matching is by Index only, so any block object carrying a stored index is accepted.
            return _neighbours.Contains(block.Index);
        }
    }

    private class BareBlockFilter : BlockFilter
    {
        public override bool Accept(PuzzleBlockInstance block)
        {
            return block.CanAllStatuesSwitch();
        }
    }

    private class CanPopNodeFilter : BlockFilter
    {
        public override bool Accept(PuzzleBlockInstance block)
        {
            // Blocks with no node are rejected before CanLockInPop is called.
            return block.StayingNode != null && block.StayingNode.CanLockInPop();
        }
    }
    #endregion help class for building BlockFilter
}
