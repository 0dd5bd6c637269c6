/*
 * Keeps the board's live node list and updates each node once per Update call. Registrations and
 * removals are only queued, and Update applies them before iterating. A node can therefore
 * register or unregister itself during an update without changing the list being walked. The
 * holder also drives foam expansion through its ActiveFoamNodeManager and builds snowmen when
 * views are set up. It answers queries over the live list only, so nodes still pending are not
 * counted.
 */
using System.Collections.Generic;

public class PuzzleNodeHolder
{
    private List<PuzzleNodeInstance> _pendingAddList = new List<PuzzleNodeInstance>();
    private List<PuzzleNodeInstance> _pendingRemoveList = new List<PuzzleNodeInstance>();

    private List<PuzzleNodeInstance> _nodes = new List<PuzzleNodeInstance>();
    private ActiveFoamNodeManager _foamManager = new ActiveFoamNodeManager();

    public PuzzleNodeHolder()
    {
    }

    public void RegisterNode(PuzzleNodeInstance node)
    {
        _pendingAddList.Add(node);
    }

    public void UnRegisterNode(PuzzleNodeInstance node)
    {
        _pendingRemoveList.Add(node);
    }

    public void Update(float deltaTime)
    {
        // Additions are applied before removals, so a node registered and unregistered in the same
        // frame ends up removed.
        _nodes.AddRange(_pendingAddList);
        _pendingAddList.Clear();

        for (int i = 0; i < _pendingRemoveList.Count; i++)
        {
            // List.Remove drops only the first matching entry.
            _nodes.Remove(_pendingRemoveList[i]);
        }
        _pendingRemoveList.Clear();

        for (int i = 0; i < _nodes.Count; i++)
        {
            _nodes[i].Update();
        }
    }

    public void InitNodeView(PuzzleBoard board)
    {
        foreach (var node in _nodes)
        {
            board.BoardView.SetNodeToNodeLayer(node.SceneNode);
        }
        // Pending nodes are placed too, since this can run before the first Update has moved them
        // into _nodes.
        foreach (var node in _pendingAddList)
        {
            board.BoardView.SetNodeToNodeLayer(node.SceneNode);
        }
        _foamManager.Init(board.GetAllBlockEnumerator());
        PuzzleSnowManGenerator.GenerateSnowMan(board.GetAllBlockEnumerator());
    }

    public bool CheckExpand(PuzzleBoard board)
    {
        return _foamManager.UpdateInfo(board.GetAllBlockEnumerator());
    }

    public void UpdateExpanding(PuzzleBoard board)
    {
        // A null choice means no foam expands this time.
        PuzzleBlockInstance chosenBlock = _foamManager.ChooseExpandPos(board.GetAllBlockEnumerator());
        if (chosenBlock != null)
        {
            _foamManager.ExpandFoam(chosenBlock);
        }
    }

    public List<NodeValue> GetActiveNodeValues()
    {
        List<NodeValue> values = new List<NodeValue>();
        for (int i = 0; i < _nodes.Count; i++)
        {
            // Each normal-node colour is listed once, in first-seen order.
            if (!values.Contains(_nodes[i].Value) && _nodes[i].IsNormalNode())
            {
                values.Add(_nodes[i].Value);
            }
        }
        return values;
    }

    public List<GamePuzzleNodeItemAll> GetActiveNodeItemAll()
    {
        List<GamePuzzleNodeItemAll> nodeItemAllList = new List<GamePuzzleNodeItemAll>();
        for (int i = 0; i < _nodes.Count; i++)
        {
            if (_nodes[i].Type == NodeType.All)
            {
                // The as-cast gives null if an All node's scene node is of another type.
                nodeItemAllList.Add(_nodes[i].SceneNode as GamePuzzleNodeItemAll);
            }
        }
        return nodeItemAllList;
    }
}
