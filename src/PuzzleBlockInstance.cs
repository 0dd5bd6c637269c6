/*
 * Models one board cell: level-data flags, the single node staying in it, teleport group ids, and
 * a set of poppable statuses that includes the cell itself and gates dropping, switching, key
 * changes and matching. The constructor initialises the node generator and drop finder from the
 * same BlockData before copying the flags. SceneBlock must be bound with BindBlockView before any
 * node is created. Drop neighbours come from explicit logic links first and the grid second, and
 * teleport directions are resolved by following those links until a block with an ordinary
 * direction is reached. UpdateBlock runs the drop finder each frame and folds its busy result into
 * a global idle flag.
 */
using System;
using System.Collections.Generic;
using PelviRio;

public class PuzzleBlockInstance : IPoppable
{
    private LevelData.BlockData _Data = null;
    public readonly PuzzleBlockDropNodeFinder DropNodeFinder = new PuzzleBlockDropNodeFinder();
    /// <summary>
    /// Neighbour reference paired with its direction and whether it came from a logic link.
    /// </summary>
    public class DropNeighbourBlock
    {
        public PuzzleBlockInstance Block;
        public bool IsTelePot = false;
        public PuzzleScene.PuzzleDir Dir = PuzzleScene.PuzzleDir.None;

        public DropNeighbourBlock(PuzzleScene.PuzzleDir d, PuzzleBlockInstance b, bool isTelePot)
        {
            Dir = d;
            Block = b;
            IsTelePot = isTelePot;
        }
    }
    /// <summary>
    /// Explicit links added through AddLogicNeighbour; for a direction they override the grid
    /// neighbour, and with several links in one direction the first added wins.
    /// </summary>
    private List<DropNeighbourBlock> mDropLogicNeighbourBlocks = new List<DropNeighbourBlock>();
    public FastVector2Int Coord;
    public readonly int Index = 0;
    /// <summary>
    /// Starts true and is overwritten from BlockData in the constructor.
    /// </summary>
    public bool InvalidBlock = true;
    public bool Generating = false;
    public bool CanDropCollect = false;
    public int PresetGroupID = -1;
    protected PuzzleBoard _ParentBoard;
    public int BlockGroupID = -1;
    public int EffectState = -1;
    public int WindGroupID = -1;
    public int TeleportInID = -1;
    public int TeleportOutID = -1;
    public List<PopableElementConfig> blockStatusList;

    public GamePuzzleBlock SceneBlock;
    public PuzzleNodeInstance StayingNode;

    public GamePuzzleTelepotBlock TeleportBlock;

    public LevelData.TeleportType TeleType = LevelData.TeleportType.None;
    public readonly PuzzleBlockNodeGenerator NodeGenerator = new PuzzleBlockNodeGenerator();
    /// <summary>
    /// Every status check runs over this set, which also contains the block itself.
    /// </summary>
    public PendingSortedSet<IPoppable> PuzzleStatuses = new PendingSortedSet<IPoppable>(new PoppableComparer());
    public PuzzleBlockInstance(FastVector2Int coord, LevelData.BlockData blockData, PuzzleBoard parentBoard)
    {
        Coord = coord;
        // Index is fixed here from the board's coordinate mapping and, being readonly, never
        // changes afterwards.
        Index = parentBoard.CoordToIndex(coord);
        _ParentBoard = parentBoard;
        NodeGenerator.Init(this, parentBoard.DropProp, parentBoard.InitProp, blockData);
        DropNodeFinder.Init(this, blockData);
        _Data = blockData;
        ResetWithData(_Data);
        InvalidBlock = blockData.InvalidBlock;

        // The block's own IPoppable answers are all true, so its presence never vetoes a status
        // check.
        PuzzleStatuses.Add(this);
    }

    /// <summary>
    /// TeleGroup fills the id matching TeleType, then the dedicated group fields override it when
    /// not -1. Example: TeleType TeleportIn, TeleGroup 3 and TeleportInGroup 5 give TeleportInID 5;
    /// a block can hold both an in and an out id.
    /// </summary>
    private void InitTeleport(LevelData.BlockData data)
    {
        if (data.TeleType == LevelData.TeleportType.TeleportIn)
        {
            TeleportInID = data.TeleGroup;
        }
        if (data.TeleType == LevelData.TeleportType.TeleportOut)
        {
            TeleportOutID = data.TeleGroup;
        }

        if (data.TeleportInGroup != -1)
        {
            TeleportInID = data.TeleportInGroup;
        }
        if (data.TeleportOutGroup != -1)
        {
            TeleportOutID = data.TeleportOutGroup;
        }
    }

    private void ResetWithData(LevelData.BlockData data)
    {
        InvalidBlock = data.InvalidBlock;
        Generating = data.Generating;
        CanDropCollect = data.CanDropCollect;
        PresetGroupID = data.PreSetGroupID;
        BlockGroupID = data.BlockGroupID;
        EffectState = data.EffectState;
        WindGroupID = data.WindGroupId;
        InitTeleport(data);
        if (data.BlockStatus != null)
        {
            // Copied into a new list so later edits do not touch the level data; a null status
            // array yields an empty list.
            blockStatusList = new List<PopableElementConfig>(data.BlockStatus);
        }
        else
        {
            blockStatusList = new List<PopableElementConfig>();
        }
    }

    public void BindBlockView(GamePuzzleBlock block)
    {
        block.BlockInstance = this;
        SceneBlock = block;
    }

    /// <summary>
    /// Returns the staying node, or null for a non-generating block. A generating block creates at
    /// most one pending node, starts its fall with NodeStartVel, and returns that same node on
    /// later calls while it is still pending. The pending node points at this block but is not set
    /// as StayingNode.
    /// </summary>
    public PuzzleNodeInstance GetNodeInOrGenerate()
    {
        if (StayingNode != null)
        {
            return StayingNode;
        }
        if (!Generating)
        {
            return null;
        }
        if (!NodeGenerator.HavePendingNode())
        {
            PuzzleNodeInstance node = GenerateNewNode();
            NodeGenerator.PushPendingNode(node);
            node.SceneNode.BeginDrop(RuntimeSingleton<DroppingConfiguration>.Instance.NodeStartVel);
        }
        return NodeGenerator.GetPendingNode();
    }

    public PuzzleNodeInstance ExecuteKey(NodeKey key, bool disappearSilencely = false)
    {
        // Sets Force on the caller's key, so an existing node is always removed first.
        key.Force = true;
        TryGenerateNode(key, disappearSilencely);
        return StayingNode;
    }

    protected void TryGenerateNode(NodeKey key, bool disappearSilently)
    {
        if (StayingNode != null && key.Force)
        {
            if (disappearSilently)
            {
                StayingNode.Die();
            }
            else
            {
                StayingNode.Disappear();
            }
        }
        // A new node is only placed when StayingNode is null after the removal step, so
        // replacement depends on what Die and Disappear do to it.
        if (StayingNode == null)
        {
            PuzzleNodeInstance node = GenerateSpecificNode(key);
            if (node != null)
            {
                Stay(node);
                node.DoIdle();
            }
            else
            {
                GameDebug.Assert(false, "Cannot generate " + key.Prop.Type + " " + key.Prop.Value);
            }
        }
    }

    public PuzzleNodeInstance GenerateStartUpNode(List<NodeInitProp> notAcceptablePropList)
    {
        NodeKey key = NodeGenerator.GenerateStartUpNodeKey(notAcceptablePropList, true);
        // Null when the init type is None or the specified init prop is in the excluded list.
        if (key == null) return null;
        return GenerateSpecificNode(key);
    }

    public PuzzleNodeInstance GenerateNewNode(List<NodeInitProp> nodeProp = null)
    {
        NodeKey key = NodeGenerator.GenerateNodeKey(nodeProp);
        return GenerateSpecificNode(key);
    }

    public PuzzleNodeInstance GenerateSpecificNode(NodeKey key)
    {
        if (key == null) return null;
        // The view is created through SceneBlock, which BindBlockView must have set.
        PuzzleNodeInstance node = NodeFactory.CreateNodeInstance(key, this, null);
        if (node != null)
        {
            SceneBlock.CreateGameNode(node, key);
        }
        return node;
    }

    public PopedResult PopSelf(PuzzlePoppingMethod popMethod, PuzzleNodeInstance source, bool forcePop = false)
    {
        // Blocks never pop themselves; the result always reports NotPop.
        return new PopedResult(PopResult.NotPop, false);
    }

    public void PopTarget(PuzzlePoppingMethod popMethod, PuzzleBlockInstance target)
    {
    }

    public bool IsNeighbourBlock(PuzzleBlockInstance block)
    {
        int dx = block.Coord.x - Coord.x;
        int dy = block.Coord.y - Coord.y;
        // Four-way adjacency: (2,3) and (2,4) are neighbours, while (2,3) and (3,4) are not,
        // because both deltas are 1.
        return (dx == 0 && Math.Abs(dy) == 1) || (dy == 0 && Math.Abs(dx) == 1);
    }

    public PuzzleBlockInstance GetCoordNeighbour(PuzzleScene.PuzzleDir dir)
    {
        return _ParentBoard.GetCoordNeighbour(this, dir);
    }

    public List<PuzzleBlockInstance> GetNeighbourSameTypeBlocks(Func<PuzzleBlockInstance, bool> isSame)
    {
        List<PuzzleBlockInstance> blocks = new List<PuzzleBlockInstance>();
        // Walks the direction enum from Down to Right inclusive, treating that range as the grid
        // directions.
        for (int i = (int)PuzzleScene.PuzzleDir.Down; i <= (int)PuzzleScene.PuzzleDir.Right; i++)
        {
            PuzzleBlockInstance block = GetCoordNeighbour((PuzzleScene.PuzzleDir)i);
            if (block != null && isSame(block))
                blocks.Add(block);
        }
        return blocks;
    }

    public List<PuzzleBlockInstance> GetActiveNeighbours()
    {
        List<PuzzleBlockInstance> ret = new List<PuzzleBlockInstance>();
        for (int i = (int)PuzzleScene.PuzzleDir.Down; i <= (int)PuzzleScene.PuzzleDir.Right; i++)
        {
            PuzzleBlockInstance block = GetCoordNeighbour((PuzzleScene.PuzzleDir)i);
            // Only neighbours marked current through MarkAsCurrentBlock count.
            if (block != null && block.IsCurrentBlock())
                ret.Add(block);
        }
        return ret;
    }

    public void Stay(PuzzleNodeInstance node)
    {
        // Links both sides: the block holds the node and the node points back at the block.
        GameDebug.Assert(StayingNode == null || StayingNode == node, "Want to stay a stayed block " + Coord.ToString());
        StayingNode = node;
        node.StayingBlock = this;
    }

    public void Leave()
    {
        Leave(StayingNode);
    }

    public void Leave(PuzzleNodeInstance checkNode)
    {
        // Only the node actually staying can clear the slot; any other node leaves it unchanged.
        if (checkNode == StayingNode)
        {
            StayingNode = null;
        }
        else
        {
            GameDebug.Assert(false, "Want to leave a not staying block" + Coord.ToString());
        }
    }

    public void UpdateBlock(float deltaTime)
    {
        var draging = DropNodeFinder.UpdateDropLogic(deltaTime);
        // One busy block turns the shared idle flag false; an idle block never sets it true here.
        PuzzleGameMain.GameStatistics.AllBlocksIdle &= !draging;
    }

    public bool IsLocked()
    {
        return _ParentBoard.IsLocked(Coord.x, Coord.y);
    }

    public void Lock(bool bLock)
    {
        if (bLock)
        {
            _ParentBoard.LockBlock(Coord.x, Coord.y);
        }
        else
        {
            _ParentBoard.UnLockBlock(Coord.x, Coord.y);
        }
    }

    public List<DroppingPriority> DropOutPriority => DropNodeFinder.DropOutPriority;

    public void InitDropOutPriority()
    {
        DropNodeFinder.InitDropOutPriority();
    }

    public void SortPriority()
    {
        DropNodeFinder.SortPriority();
    }

    public bool CanAllStatuesDrop()
    {
        return PuzzleStatuses.IsAllElementsSatisfied(poppable => poppable.CanDrop());
    }

    public bool CanDropFrom(PuzzleBlockInstance block, DropPriorityType priority)
    {
        return DropNodeFinder.CanDropFrom(block, priority);
    }

    public bool CanBeDroppedInto(PuzzleNodeInstance node, PuzzleScene.PuzzleDir from = PuzzleScene.PuzzleDir.None)
    {
        return DropNodeFinder.CanBeDroppedInto(node, from);
    }

    public bool CanPassBlock(PuzzleNodeInstance node, PuzzleScene.PuzzleDir from = PuzzleScene.PuzzleDir.None)
    {
        return DropNodeFinder.CanPassBlock(node, from);
    }

    public void AddLogicNeighbour(PuzzleBlockInstance neighbour, PuzzleScene.PuzzleDir dir)
    {
        // Links added here are always flagged as teleport links.
        mDropLogicNeighbourBlocks.Add(new DropNeighbourBlock(dir, neighbour, true));
    }

    public PuzzleBlockInstance GetDropLogicNeighbour(PuzzleScene.PuzzleDir dir)
    {
        DropNeighbourBlock block = mDropLogicNeighbourBlocks.Find(e => e.Dir == dir);
        // Unlike GetDropNeighbourBlock, this drops the teleport flag and returns only the block.
        PuzzleBlockInstance neighbour = block != null ? block.Block : GetCoordNeighbour(dir);
        return neighbour;
    }

    public DropNeighbourBlock GetDropNeighbourBlock(PuzzleScene.PuzzleDir dir)
    {
        // A fresh wrapper each call. Block is null when there is neither a link nor a grid
        // neighbour, and IsTelePot is true only for a logic link.
        var neighbourBlock = new DropNeighbourBlock(dir, null, false);
        var block = mDropLogicNeighbourBlocks.Find(e => e.Dir == dir);
        neighbourBlock.Block = block != null ? block.Block : GetCoordNeighbour(dir);
        neighbourBlock.IsTelePot = block != null ? block.IsTelePot : false;
        return neighbourBlock;
    }

    /// <summary>
    /// Returns null for an empty list. While every entry is a teleport pseudo-direction, it steps
    /// through the logic link in puzzleDir and continues with that block's drop-out list for
    /// TeleportTo or drop-in list for TeleportFrom. It stops at the first list that holds an
    /// ordinary direction.
    /// </summary>
    private List<DroppingPriority> GetFinder(List<DroppingPriority> dropPrioritys, PuzzleScene.PuzzleDir puzzleDir)
    {
        var current = this;
        if (dropPrioritys.Count == 0)
        {
            return null;
        }
        while (ListUtility.IsAllElementsSatisfied(dropPrioritys,
            priority => priority.Dir == PuzzleScene.PuzzleDir.TeleportTo || priority.Dir == PuzzleScene.PuzzleDir.TeleportFrom))
        {
            current = current.GetDropLogicNeighbour(puzzleDir);
            if (puzzleDir == PuzzleScene.PuzzleDir.TeleportTo)
            {
                dropPrioritys = current.DropNodeFinder.DropOutPriority; 
            }
            else
            {
                dropPrioritys = current.DropNodeFinder.DropInPriority;
            }
        }
        return dropPrioritys;
    }

    private PuzzleScene.PuzzleDir GetTeleDir(List<DroppingPriority> droppingPriorities)
    {
        // Takes the first ordinary direction in list order and reverses it.
        PuzzleScene.PuzzleDir teleporTo = ListUtility.FindFirstOrDefault(droppingPriorities, priority =>
            priority.Dir != PuzzleScene.PuzzleDir.TeleportFrom && priority.Dir != PuzzleScene.PuzzleDir.TeleportTo).Dir;
        return PuzzleDirUtility.GetOppositeDir(teleporTo);
    }

    public PuzzleScene.PuzzleDir GetTeleportOutDir()
    {
        // Prefers the drop-out chain; when this block has no drop-out entries, the drop-in chain
        // is used and its result reversed a second time. Example: a drop-out list whose first
        // ordinary entry is Up returns the opposite of Up. An empty drop-out list with drop-in
        // entry Down returns the opposite of the opposite of Down.
        var dropPrioritys = GetFinder(DropNodeFinder.DropOutPriority, PuzzleScene.PuzzleDir.TeleportTo);
        if (dropPrioritys == null)
        {
            dropPrioritys = GetFinder(DropNodeFinder.DropInPriority, PuzzleScene.PuzzleDir.TeleportFrom);
            return PuzzleDirUtility.GetOppositeDir(GetTeleDir(dropPrioritys));
        }
        
        PuzzleScene.PuzzleDir teleportTo = GetTeleDir(dropPrioritys);
        return teleportTo;
    }

    public PuzzleScene.PuzzleDir GetTeleportInDir()
    {
        // Mirror of GetTeleportOutDir, with the drop-in chain preferred and the drop-out chain as
        // fallback.
        var dropPrioritys = GetFinder(DropNodeFinder.DropInPriority, PuzzleScene.PuzzleDir.TeleportFrom);
        if (dropPrioritys == null)
        {
            dropPrioritys = GetFinder(DropNodeFinder.DropOutPriority, PuzzleScene.PuzzleDir.TeleportTo);
            return PuzzleDirUtility.GetOppositeDir(GetTeleDir(dropPrioritys));
        }
        PuzzleScene.PuzzleDir teleportFrom = GetTeleDir(dropPrioritys);
        return teleportFrom;
    }

    public PopableElementType PopableType
    {
        get { return PopableElementType.Block; }
    }

    public PuzzleBoard ParentBoard => _ParentBoard;

    public bool IsSceneBlock()
    {
        // Generator cells and invalid cells are excluded from the playable field.
        return !InvalidBlock && !Generating;
    }
    public bool IsEmtpyBlock()
    {
        return StayingNode == null && IsSceneBlock();
    }

    public bool IsActiveSceneBlock()
    {
        return IsSceneBlock() && IsCurrentBlock();
    }

    /// <summary>
    /// False until MarkAsCurrentBlock sets it, so unmarked blocks are neither active nor reported
    /// by GetActiveNeighbours.
    /// </summary>
    private bool _isCurrentBlock = false;
    public void MarkAsCurrentBlock(bool isCurrent)
    {
        _isCurrentBlock = isCurrent;
    }

    public bool IsCurrentBlock()
    {
        return _isCurrentBlock;
    }

    public bool IsInitSpecified()
    {
        return NodeGenerator.IsInitSpecified();
    }
    public bool IsPresetGroup()
    {
        return NodeGenerator.IsPresetGroup();
    }

    public bool CanColloctNow()
    {
        // True only when the block allows drop-collect and currently holds a DropCollect node.
        return CanDropCollect && StayingNode != null && StayingNode.Type == NodeType.DropCollect;
    }

    /// <summary>
    /// These permissive IPoppable answers let the block sit in its own status set without blocking
    /// anything.
    /// </summary>
    public bool CanSwitch()
    {
        return true;
    }

    public bool CanDrop()
    {
        return true;
    }

    public bool CanChangeKey()
    {
        return true;
    }

    public bool CanMatch()
    {
        return true;
    }

    public InfluenceParam Influence(InfluenceParam influPara)
    {
        // Blocks exert no influence and return a default parameter.
        return new InfluenceParam();
    }

    /// <summary>
    /// False for a non-switchable direction or a missing neighbour. An empty neighbour needs this
    /// block switchable, and an occupied switchable neighbour needs this block switchable or empty.
    /// Example: this block empty but not switchable, with an occupied switchable neighbour, gives
    /// true.
    /// </summary>
    public bool CanAllStatuesSwitch(PuzzleScene.PuzzleDir dir)
    {
        bool ret = false;
        bool bDirCanSwitch = PuzzleSwitchHelper.IsCanSwitchDir(dir);
        if (bDirCanSwitch)
        {
            PuzzleBlockInstance block = GetCoordNeighbour(dir);
            if (block == null)
            {
                ret = false;
            }
            else if (block.IsEmtpyBlock())
            {
                if (CanAllStatuesSwitch())
                {
                    ret = true;
                }
            }
            else if (block.CanAllStatuesSwitch())
            {
                if (CanAllStatuesSwitch() || IsEmtpyBlock())
                {
                    ret = true;
                }
            }
        }
        return ret;
    }
    public bool CanAllStatuesSwitch()
    {
        // Requires a scene block that is marked current and every status allowing a switch.
        return IsActiveSceneBlock() && CanAllPopableSwitch();
    }

    public bool CanAllPopableSwitch()
    {
        return PuzzleStatuses.IsAllElementsSatisfied(popable => popable.CanSwitch());
    }

    public bool CanAllStatesPopNeighbour(PuzzlePoppingMethod popMethod)
    {
        // Only PuzzleState entries are asked; other members, the block included, are skipped, and
        // an empty set gives true.
        bool ret = true;
        foreach (var block in PuzzleStatuses)
        {
            if (block is PuzzleState && !(block as PuzzleState).CanPopNeighbour(popMethod))
            {
                ret = false;
                break;
            }
        }
        return ret;
    }
    public bool CanAllStatusChangeKey()
    {
        return PuzzleStatuses.IsAllElementsSatisfied(popable => popable.CanChangeKey());
    }
    public bool CanAllStatusCanMatch()
    {
        return PuzzleStatuses.IsAllElementsSatisfied(popable => popable.CanMatch());
    }
}
