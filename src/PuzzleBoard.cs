/*
 * Holds the puzzle's logical grid. Blocks are stored row-major (index = y * Width + x) and grouped
 * into rectangular sub-levels, of which one at a time is active. Init builds everything from
 * GameLevelData in a fixed order, and a 0.05-second timer then runs PostInit for the parts that
 * need node views. At runtime the board forwards game and turn events to each block's staying
 * node. It also keeps a lock counter per block and sends drop and target queries to the current
 * sub-level's generator and target handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelviRio;
using Puzzle;
using DG.Tweening;

public class PuzzleBoard : IPuzzleTargetHandlerOwner
{

    //////////////////////////////////////////////////////////////////
    #region private members

    private readonly List<PuzzleBoardSubLevel> _subLevelList = new List<PuzzleBoardSubLevel>();
    /// <summary>
    /// Row-major grid. For example, with Width 9 the block at (2, 3) sits at index 3 * 9 + 2 = 29.
    /// </summary>
    private readonly List<PuzzleBlockInstance> _blocks = new List<PuzzleBlockInstance>();

    private PuzzleSceneInstance _parent;
    private readonly PanStateManager _panStateManager = new PanStateManager();
    private readonly PuzzleNodeHolder _nodeHolder = new PuzzleNodeHolder();
    private readonly PuzzleTargetHandler _target = new PuzzleTargetHandler();
    private readonly WallPaperManager _wallPaperManager = new WallPaperManager();

    private GameLevelData _data;
    /// <summary>
    /// One shared enumerator over _blocks. GetAllBlockEnumerator rewinds and returns this same
    /// object each time, so two loops over it at once would share one position.
    /// </summary>
    private PuzzleBoardAllBlockEnumerator _allBlockItor;

    /// <summary>
    /// Index into _subLevelList. It is set to 0 by CreateSubLevel, and only ChangeActiveRect moves
    /// it forward.
    /// </summary>
    private int _currentSubLevelIndex;

    /// <summary>
    /// Node values already handed out by GetRandNormalNodeValue and not yet released through
    /// RemoveFromNodeValueList. Later random picks exclude them.
    /// </summary>
    private List<NodeValue> _popGroupNodeValueList = new List<NodeValue>();

    #endregion

    //////////////////////////////////////////////////////////////////
    #region Public members

    /// <summary>
    /// 游戏面板的逻辑宽度
    /// </summary>
    public int Width;

    /// <summary>
    /// 游戏面版的逻辑高度
    /// </summary>
    public int Height;


    public LevelData.InitSet InitProp;
    public LevelData.DropSet DropProp;
    public LevelData.DropLimits Limits;
    public Vector2 Offset;


	public GamePuzzleBoard BoardView { get; private set; }

    public PuzzleNodeHolder NodeHolder
    {
        get
        {
            return _nodeHolder;
        }
    }

    public PuzzleTargetHandler TargetHandler
    {
        get
        {
            return _target;
        }
    }

    public PanStateManager PanStateManager
    {
        get { return _panStateManager; }
    }

    public WallPaperManager WallManager
    {
        get { return _wallPaperManager; }
    }

    public FastRectInt ActiveRect { get { return _currentSubLevel.Rect; } }
    /// <summary>
    /// Requires CreateSubLevel to have run and at least one sub-level to exist.
    /// </summary>
    private PuzzleBoardSubLevel _currentSubLevel { get { return _subLevelList[_currentSubLevelIndex]; } }

    //获取当前子关卡的 迭代器
    public PuzzleBoardActiveBlockEnumerator GetActiveBlockEnumerator()
    {
        return _currentSubLevel.GetBlockEnumrator();
    }

    //获取所有block 的迭代器
    public PuzzleBoardAllBlockEnumerator GetAllBlockEnumerator()
    {
        // Clear sets the position back to -1, so the first MoveNext lands on block 0.
        _allBlockItor.Clear();
        return _allBlockItor;
    }

    /// <summary>
    /// Builds a probability-type drop configuration with Id -1. Each entry of the init set becomes
    /// one Node-type drop item, and the result is set as the drop set's default.
    /// </summary>
    private void InitDefaultProp(LevelData.DropSet dropSet, LevelData.InitSet initSet)
    {
        LevelData.DropSetConfig defaultSet = new LevelData.DropSetConfig();
        defaultSet.Id = -1;
        defaultSet.DropType = LevelData.DropSetBaseType.Probability;
        ListUtility.ForEach(initSet.List, prop =>
        {
            LevelData.DropSetTypeData data = new LevelData.DropSetTypeData();
            data.ProbilityData = prop;
            data.Type = LevelData.DropSetSubType.Node;
            defaultSet.DropList.Add(data);
        });
        dropSet.DefaultDropSet = defaultSet;
    }

    /// <summary>
    /// The order of these steps matters. Sub-levels must exist before InitBlocks, which hands
    /// blocks to each sub-level and enables the first. Width must be set before InitBlocks converts
    /// indices to coordinates. The view must exist before blocks are registered with it. Teleport
    /// links are made before drop priorities are computed. Statuses and targets are set up before
    /// nodes are generated.
    /// </summary>
    public void Init(PuzzleSceneInstance scene, GameLevelData boardData)
    {
        _parent = scene;
        _data = boardData;

        InitDefaultProp(_data.DropSet, _data.InitSet);


        Width = _data.Width;
        Height = _data.Height;
        InitProp = DifficultyControler.GetControlInitSet(_data.InitSet, _data.DropControl);
        DropProp = _data.DropSet;
        Limits = _data.DropLimit;
        Offset = _data.Offset;

        // 初始化相机内部状态
        _panStateManager.Init(this);

        CreateSubLevel();
        CreateView(scene.SceneView, boardData);
        // init blocks
        InitBlocks();
        InitTeleport();
        // give teleport in priority
        InitBlockDropPriority();
        //初始化blockStatus
        InitBlockStatus();

        InitTarget();

        // init node data    
        InitNodeView(boardData);
        InitPlaneDifficult();

        //这里没有直接调用放在下一帧，是因为ExtraView倒计时与Node绑定
        //修复新手引导掉落面板运行slot load崩溃BUG
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(0.05f, new Callback(PostInit));
    }

    /// <summary>
    /// Drop generators are set up last, after block statuses have their game states and popsicles
    /// exist.
    /// </summary>
    public void PostInit()
    {
        InitPanView();
        InitNodeExtraView();
        PostInitBlockStatus();
        //初始化掉落管理器
        InitSubLevelGenerator();
    }

    public void ResetBoard()
    {
        BoardView.Reset();
    }

    #endregion

    //////////////////////////////////////////////////////////////////
    #region initiation

    private void CreateSubLevel()
    {
        // Clearing first keeps a repeated Init from adding sub-levels twice.
        _subLevelList.Clear();

        foreach (SubLevelData subLevel in _data.SubLevelDatas)
        {
            PuzzleBoardSubLevel subBoard = new PuzzleBoardSubLevel();
            subBoard.Init(_data, subLevel);
            _subLevelList.Add(subBoard);
        }

        _currentSubLevelIndex = 0;
    }

    private void CreateView(GamePuzzleScene scene, GameLevelData boardData)
    {
        BoardView = GamePuzzleBoard.CreateBoardView(scene);
        BoardView.Init(boardData);
    }

    private void InitBlocks()
    {
        List<LevelData.BlockData> blocks = _data.PuzzleBlocks;
        for (int i = 0; i < blocks.Count; i++)
        {
            LevelData.BlockData blockData = blocks[i];
            // Block data is row-major, so with Width 9, entry 29 becomes coordinate (2, 3).
            FastVector2Int coord = IndexToCoord(i);
            PuzzleBlockInstance block = new PuzzleBlockInstance(coord, blockData, this);
            _blocks.Add(block);
            // One lock counter per block, starting at 0 (unlocked). It shares the block's index.
            _LockStatus.Add(0);
        }

        _allBlockItor = new PuzzleBoardAllBlockEnumerator(_blocks);
        BoardView.InitBlocks(_blocks, Width, Height);

        foreach (PuzzleBoardSubLevel subBoard in _subLevelList)
        {
            subBoard.InitBlocks(this);
        }

        // Only the first sub-level's blocks are marked current at start.
        _currentSubLevel.OnEnable();
    }

    /// <summary>
    /// Every block's drop-out priority is initialised in a first pass before any block is sorted in
    /// a second. The view then receives the finished blocks.
    /// </summary>
    private void InitBlockDropPriority()
    {
        for (int index = 0; index < _blocks.Count; index++)
        {
            _blocks[index].InitDropOutPriority();
        }

        for (int index = 0; index < _blocks.Count; index++)
        {
            _blocks[index].SortPriority();
        }

        BoardView.InitDropCollect(_blocks);
        BoardView.InitTeleport(_blocks);
    }

    /// <summary>
    /// Maps each teleport entrance ID to its block. Each block with an exit ID is then linked both
    /// ways to the entrance with that ID: the exit block gets the entrance as its TeleportFrom
    /// neighbour, and the entrance gets the exit as TeleportTo. Entrance IDs must be unique and
    /// every exit ID must have an entrance, or Dictionary.Add or the indexer throws. An ID of -1
    /// means none.
    /// </summary>
    private void InitTeleport()
    {
        Dictionary<int, PuzzleBlockInstance> temp = new Dictionary<int, PuzzleBlockInstance>();
        ListUtility.ForEach(_blocks, block =>
        {
            if (block.TeleportInID != -1)
            {
                temp.Add(block.TeleportInID, block);
            }
        });

        ListUtility.ForEach(_blocks, block =>
        {
            if (block.TeleportOutID != -1)
            {
                block.AddLogicNeighbour(temp[block.TeleportOutID], PuzzleScene.PuzzleDir.TeleportFrom);
                temp[block.TeleportOutID].AddLogicNeighbour(block, PuzzleScene.PuzzleDir.TeleportTo);
            }
        });
    }


    private void InitPanView()
    {
        BoardView.InitPans(_blocks, Width, Height);
    }


    private void InitNodeView(GameLevelData data)
    {
        // init nodes
        InitNodes.GenerateNodes(this, DifficultyControler.GetControlItemType(data.ItemControl));
    }

    private void InitNodeExtraView()
    {
        NodeHolder.InitNodeView(this);
        GameNodeExtraView.InitCrackerLine(this);
    }

    private void InitBlockStatus()
    {
        for (int i = 0; i < _blocks.Count; i++)
        {
            for (int j = 0; j < _blocks[i].blockStatusList.Count; j++)
            {
                // The factory can return null, and such a status adds no poppable.
                IPoppable popstatus = PopableStatusFactory.CreatePopable(_blocks[i].blockStatusList[j], _blocks[i]);
                if (popstatus != null)
                    _blocks[i].PuzzleStatuses.Add(popstatus);
            }
        }

        PopsicleGenerator.GenerateExtraSubPopsicle(this, _data.RandomPopsicleSizeList);
    }

    private void InitPlaneDifficult()
    {
        // 初始化难度
        RuntimeSingleton<PlaneTargetConfiguration>.Instance.DifficultID = DifficultyControler.GetPlaneDifficultID(_data.PlaneControl);
    }

    /// <summary>
    /// Visits rows in index order from j = 0. Within each row it goes from x = Width - 1 down to 0,
    /// so with Width 3 the order is indices 2, 1, 0, 5, 4, 3. Only statuses that are PuzzleState
    /// get a game-side state created and attached.
    /// </summary>
    private void PostInitBlockStatus()
    {
        for (int j = 0; j < Height; j++)
        {
            for (int i = 0; i < Width; i++)
            {
                int index = CoordToIndex(Width - i - 1, j); //右上角开始
                foreach (IPoppable status in _blocks[index].PuzzleStatuses)
                {
                    if (!(status is PuzzleState))
                        continue;
                    PuzzleState puzzlestatus = status as PuzzleState;
                    GamePuzzleState gameStatus = PopableStatusFactory.CreateGamePopable(status.PopableType);
                    // The same index as on the line above, written out: j * Width + (Width - i -
                    // 1).
                    PuzzleBlockInstance blockInstance = _blocks[j * Width + Width - i - 1];
                    puzzlestatus.InitGameState(gameStatus, blockInstance);
                }
            }
        }

        PopsicleGenerator.GeneratePopsicle(GetAllBlockEnumerator());
    }
    #endregion

    //////////////////////////////////////////////////////////////////
    #region query blocks

    public bool IsCoordValid(int x, int y)
    {
        // Checks the whole board, unlike IsCoordActive, which checks only the current sub-level's
        // rectangle.
        return x >= 0 && x < Width && y >= 0 && y < Height;
    }

    /// <summary>
    /// 坐标是否在当前激活区域
    /// </summary>
    /// <param name="coord"></param>
    /// <returns></returns>
    public bool IsCoordActive(FastVector2Int coord)
    {
        return IsCoordActive(coord.x, coord.y);
    }

    /// <summary>
    /// 坐标是否在当前激活区域
    /// </summary>
    public bool IsCoordActive(int x, int y)
    {
        return _currentSubLevel.ContainsBlock(x, y);
    }

    /// <summary>
    /// 转换board坐标为对应的block索引
    /// </summary>
    /// <param name="coord"> board二维坐标</param>
    /// <returns> block索引</returns>
    public int CoordToIndex(FastVector2Int coord)
    {
        return CoordToIndex(coord.x, coord.y);
    }

    /// <summary>
    /// 转换二位坐标为对应的block索引
    /// </summary>
    public int CoordToIndex(int x, int y)
    {
        // No bounds check. Use IsCoordValid first, or go through GetBlock, which does.
        return y * Width + x;
    }

    public FastVector2Int IndexToCoord(int index)
    {
        // The inverse of CoordToIndex. With Width 9, index 29 gives (29 % 9, 29 / 9) = (2, 3).
        return new FastVector2Int(index % Width, index / Width);
    }


    public GamePuzzleBlock GetGameBlock(int x, int y)
    {
        PuzzleBlockInstance block = GetBlock(x, y);
        return block != null ? block.SceneBlock : null;
    }

    public PuzzleBlockInstance GetBlock(int index)
    {
        // Out-of-range indices return null instead of throwing.
        if (index >= _blocks.Count || index < 0)
        {
            return null;
        }

        return _blocks[index];
    }

    public PuzzleBlockInstance GetBlock(FastVector2Int coord)
    {
        return GetBlock(coord.x, coord.y);
    }

    public PuzzleBlockInstance GetBlock(int x, int y)
    {
        if (IsCoordValid(x, y))
        {
            // Uses _data.Width, which Init copies into Width, so this is the same row-major index.
            int index = y * _data.Width + x;
            return _blocks[index];
        }

        return null;
    }

    /// <summary>
    /// 取得板块中的节点
    /// </summary>
    /// <param name="index">索引</param>
    /// <returns>节点，如果没有找到则返回null</returns>
    public PuzzleNodeInstance GetNodeIn(int index)
    {
        PuzzleBlockInstance block = GetBlock(index);
        if (block == null)
            return null;

        return block.StayingNode;
    }

    /// <summary>
    /// 取得板块中的节点
    /// </summary>
    /// <param name="coord">坐标</param>
    /// <returns>节点，如果没有找到则返回null</returns>
    public PuzzleNodeInstance GetNodeIn(FastVector2Int coord)
    {
        PuzzleBlockInstance block = GetBlock(coord);
        if (block == null)
            return null;

        return block.StayingNode;
    }

    public List<PuzzleBlockInstance> GetActiveNormalBlocks()
    {
        return BlockListHelper.GetActiveNormalBlocks(_blocks);
    }

    public List<PuzzleBlockInstance> GetActiveItemBlocks(NodeType item = NodeType.None)
    {
        return BlockListHelper.GetActiveItemBlocks(_blocks, item);
    }

    /// <summary>
    /// 获取板块相对当前板块的邻居
    /// </summary>
    /// <param name="current"></param>
    /// <returns></returns>
    public PuzzleBlockInstance GetNeighbour(PuzzleBlockInstance current, int xOffset, int yOffset)
    {
        if (current == null)
            return null;

        int x = current.Coord.x + xOffset;
        int y = current.Coord.y + yOffset;
        return GetBlock(x, y);
    }

    /// <summary>
    /// 获取板块相对当前板块的邻居
    /// </summary>
    /// <param name="current"></param>
    /// <returns></returns>
    public PuzzleBlockInstance GetCoordNeighbour(PuzzleBlockInstance current, PuzzleScene.PuzzleDir dir)
    {
        // The direction's vector is cast to int for whole-cell offsets.
        Vector2 v = PuzzleDirUtility.ToVector2(dir);
        return GetNeighbour(current, (int)v.x, (int)v.y);
    }

    #endregion

    //////////////////////////////////////////////////////////////////
    #region board logic events

    /// <summary>
    ///   随机查找一个存在的普通块, 并返回其中内容物
    /// </summary>
    /// <returns></returns>
    public PuzzleNodeInstance GetRandNormalNode()
    {
        // Starts from a random cell in the active rectangle and visits width × height cells from
        // there. It returns the first cell holding a normal node, or null if none is found.
        int rectXMin = GarvoraRandom.Range(ActiveRect.xMin, ActiveRect.xMax);
        int rectYMin = GarvoraRandom.Range(ActiveRect.yMin, ActiveRect.yMax);

        for (int i = 0; i < ActiveRect.width; i++)
        {
            int coordX = MathUtility.Repeat(i + rectXMin, ActiveRect.xMin, ActiveRect.width);
            for (int j = 0; j < ActiveRect.height; j++)
            {
                int coordY = MathUtility.Repeat(j + rectYMin, ActiveRect.yMin, ActiveRect.height);
                PuzzleNodeInstance currentNode = GetNodeIn(new FastVector2Int(coordX, coordY));
                if (currentNode != null && currentNode.IsNormalNode())
                    return currentNode;
            }
        }

        return null;
    }

    /// <summary>
    /// 随机获取一个元素种类
    /// </summary>
    /// <returns></returns>
    public NodeValue GetRandNormalNodeValue()
    {
        // Removes the values already reserved in _popGroupNodeValueList, picks one of the rest at
        // random and reserves it. It returns NodeValue.None when nothing is left, and in that case
        // reserves nothing.
        NodeValue randValue = NodeValue.None;
        var list = NodeHolder.GetActiveNodeValues();

        for (int i = 0; i < _popGroupNodeValueList.Count; i++)
        {
            if (list.Contains(_popGroupNodeValueList[i]))
            {
                list.Remove(_popGroupNodeValueList[i]);
            }
        }

        if (list.Count > 0)
        {
            int index = GarvoraRandom.Range(0, list.Count);
            randValue = list[index];
            _popGroupNodeValueList.Add(randValue);
        }

        return randValue;
    }

    /// <summary>
    /// Releases a value reserved by GetRandNormalNodeValue. A value that is not reserved is
    /// ignored.
    /// </summary>
    public void RemoveFromNodeValueList(NodeValue nodeValue)
    {
        if (_popGroupNodeValueList.Contains(nodeValue))
        {
            _popGroupNodeValueList.Remove(nodeValue);
        }
    }

    /// <summary>
    /// 开始游戏回调
    /// </summary>
    public void OnStartGame()
    {
        for (int i = 0; i < _blocks.Count; i++)
        {
            PuzzleBlockInstance block = _blocks[i];
            PuzzleNodeInstance node = block.StayingNode;
            if (node != null)
                node.OnStartGame();
        }
    }

    /// <summary>
    /// 更新板块逻辑
    /// </summary>
    public void UpdateNewTurn()
    {
        for (int i = 0; i < _blocks.Count; i++)
        {
            PuzzleBlockInstance block = _blocks[i];
            PuzzleNodeInstance node = block.StayingNode;
            if (node != null)
                node.OnNewTurn();
        }
    }

    /// <summary>
    /// Every block updates before the node holder does in the same frame.
    /// </summary>
    public void UpdateBlocks(float deltaTime)
    {
        for (int i = 0; i < _blocks.Count; i++)
            _blocks[i].UpdateBlock(deltaTime);

        _nodeHolder.Update(deltaTime);
    }

    /// <summary>
    /// 通知游戏结束
    /// </summary>
    public void OnPuzzleEnd()
    {
        for (int i = 0; i < _blocks.Count; i++)
        {
            PuzzleBlockInstance block = _blocks[i];
            PuzzleNodeInstance node = block.StayingNode;
            if (node != null)
                node.OnPuzzleEnd();
        }
    }

    public void OnEndTurn()
    {
        for (int i = 0; i < _blocks.Count; i++)
        {
            PuzzleBlockInstance block = _blocks[i];
            PuzzleNodeInstance node = block.StayingNode;
            if (node != null)
                node.OnEndTurn();
        }
    }

    /// <summary>
    /// The board's own handler starts with no targets of its own and collects each sub-level's
    /// handler in list order. As a result, handler index i matches sub-level i, which
    /// ChangeActiveRect relies on.
    /// </summary>
    private void InitTarget()
    {
        _target.Init(new List<LevelData.LevelTarget>(), this);
        for (int i = 0; i < _subLevelList.Count; i++)
        {
            _subLevelList[i].InitTarget();
            _target.AddSubTargetHandler(_subLevelList[i].TargetHandler);
        }
    }
    /// <summary>
    /// The board claims no block directly. Each sub-level answers by whether the block belongs to
    /// it.
    /// </summary>
    public bool ResponseFor(PuzzleBlockInstance block)
    {
        return false;
    }

    #endregion

    //////////////////////////////////////////////////////////////////
    #region Drop

    private void InitSubLevelGenerator()
    {
        for (int i = 0; i < _subLevelList.Count; i++)
            _subLevelList[i].InitGenerator();
    }

    public bool IsBoardTargetFinish()
    {
        return _target.IsTargetsComplete();
    }

    public bool IsBoardTargetWillComplete()
    {
        return _target.IsTargetsWillComplete();
    }

    /// <summary>
    /// True once the current sub-level's targets are about to complete, which is when the active
    /// rectangle is due to move on.
    /// </summary>
    public bool IsBoardActiveRectChange()
    {
        return _currentSubLevel.TargetHandler.IsTargetsWillComplete();
    }

    /// <summary>
    /// The drop generator decides using the steps left in the running level.
    /// </summary>
    public bool CanDropCollect(int id)
    {
        return _currentSubLevel.DropGenerator.CanDropCollect(id,
            SimpleSingleton<PuzzleGameMain>.Instance.Level.LeftStep);
    }

    public void UesDrop(int id)
    {
        _currentSubLevel.DropGenerator.UseDrop(id, SimpleSingleton<PuzzleGameMain>.Instance.Level.LeftStep);
    }

    /// <summary>
    /// Only the DropCollect target type triggers a drop-out. Other types do nothing.
    /// </summary>
    public void DropOut(GameTargetType type)
    {
        if (type == GameTargetType.DropCollect)
            _currentSubLevel.DropGenerator.DropCollectDropOut(SimpleSingleton<PuzzleGameMain>.Instance.Level.LeftStep);
    }

    #endregion

    //////////////////////////////////////////////////////////////////
    #region Fix

    public bool CheckExpanding()
    {
        return NodeHolder.CheckExpand(this);
    }

    public void UpdateExpanding()
    {
        NodeHolder.UpdateExpanding(this);
    }

    /// <summary>
    /// Locks are counted, not flags. For example, after LockAll and LockBlock(2, 3), the cell (2,
    /// 3) holds 2, so a single UnLockAll leaves it still locked. Coordinates off the board are
    /// ignored.
    /// </summary>
    public void LockBlock(int x, int y)
    {
        if (!IsCoordValid(x, y))
            return;
        int index = CoordToIndex(x, y);
        _LockStatus[index]++;
    }

    public void UnLockBlock(int x, int y)
    {
        if (!IsCoordValid(x, y))
            return;
        int index = CoordToIndex(x, y);
        _LockStatus[index]--;
    }

    public void LockAll()
    {
        for (int index = 0; index < _LockStatus.Count; index++)
        {
            _LockStatus[index]++;
        }
    }

    public void UnLockAll()
    {
        for (int index = 0; index < _LockStatus.Count; index++)
        {
            _LockStatus[index]--;
        }
    }

    /// <summary>
    /// Filled in InitBlocks with one zero per block, indexed the same way as _blocks.
    /// </summary>
    List<int> _LockStatus = new List<int>();

    public bool IsLocked(int x, int y)
    {
        if (!IsCoordValid(x, y))
            return false;

        int index = CoordToIndex(x, y);
        return _LockStatus[index] > 0;
    }

    //这个函数用于生成不带障碍物的蛋
    public List<PuzzleBlockInstance> GetRandomBareBlock(int count)
    {
        List<PuzzleBlockInstance> randomBlocks = new List<PuzzleBlockInstance>();
        List<PuzzleBlockInstance> BareBlocks = BlockListHelper.GetBareBlocks(GetActiveNormalBlocks());
        // Asking for more blocks than exist returns all bare blocks, in random order.
        count = Mathf.Min(BareBlocks.Count, count);
        for (int index = 0; index < count; ++index)
        {
            int randIndex = GarvoraRandom.Range(0, BareBlocks.Count);
            randomBlocks.Add(BareBlocks[randIndex]);
            // Each pick is removed from the pool, so no block is returned twice.
            BareBlocks.RemoveAt(randIndex);
        }

        return randomBlocks;
    }

    #endregion

    /// <summary>
    /// Disables the current sub-level's blocks and moves to the next sub-level in list order. It
    /// points the board's target handler at that sub-level's handler and marks the new blocks
    /// current.
    /// </summary>
    public void ChangeActiveRect()
    {
        _currentSubLevel.OnDisable();
        _currentSubLevelIndex++;
        _target.ActiveSubHandler = _currentSubLevelIndex;
        _currentSubLevel.OnEnable();
    }

    public void PopBoardNormal()
    {
        // Only blocks in the active sub-level are checked.
        var itor = GetActiveBlockEnumerator();
        while (itor.MoveNext())
        {
            if (itor.Current.StayingNode != null)
                itor.Current.StayingNode.CheckPop();
        }
    }

    public void FinalPop()
    {
        PuzzlePopGroup popGroup = new PuzzlePopGroupFinal(this);
        popGroup.Pop();
    }

    public List<Vector2> GetPositions()
    {
        List<Vector2> list = new List<Vector2>();
        for (int i = 0; i < _subLevelList.Count; i++)
        {
            // Shifts each sub-level's centre so the board's centre is the origin. On an 8 × 8
            // board, a centre of (6, 2) becomes (2, -2) before the view converts it to a position.
            Vector2 center = _subLevelList[i].GetCenterPosition() - new Vector2(Width / 2f, Height / 2f);
            list.Add(BoardView.GetPosition(center));
        }

        return list;
    }

    public Vector2 GetPosition()
    {
        Vector2 center = _currentSubLevel.GetCenterPosition() - new Vector2(Width / 2f, Height / 2f);
        return BoardView.GetPosition(center);
    }

    /// <summary>
    /// Both paths unlock the scene. After a reshuffle, unlocking waits for the animation to finish
    /// through its callback. With no legal replacement, the game fails at once and moves to
    /// GameOver.
    /// </summary>
    public void MakeLegalBoard()
    {
        // lock scene
        _parent.LockScene();

        // replace nodes
        bool hasReplace = RePlaceNode.GetLegalReplace(this);
        if (hasReplace)
        {
            // replay animation
            BoardView.PlayReshuffle(_blocks, _parent.UnLockScene);
        }
        else
        {
            _parent.UnLockScene();
            CitrusEventManager.instance.Raise(GameEndEvent.FailEvent);
            SimpleSingleton<PuzzleGameMain>.Instance.TransitionTo(GameState.GameOver);
        }
    }
    //////////////////////////////////////////////////////////////////

}
