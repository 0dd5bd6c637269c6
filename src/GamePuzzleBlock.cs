/*
 * Scene view of one puzzle block. Reset defers a refresh that the next Update performs, which
 * shows the shadow on alternating cells of scene blocks only. CreateGameNode spawns a pooled node,
 * links it with its instance both ways and parents it here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Timeline;

public class GamePuzzleBlock : MonoBehaviourEx
{    
    public Image Shadow;
    /// <summary>
    /// 引用的实例
    /// </summary>
    public PuzzleBlockInstance BlockInstance;

    public GamePuzzlePanBlock PanBlock;

    protected bool mReseted = false;

    protected virtual void Start()
    {
    }

    public virtual void Reset()
    {
        mReseted = false;
    }

    protected virtual void DoReset()
    {
        mReseted = true;

        bool enabled = true;

        enabled = ShouldEnabledShadow(BlockInstance.Coord.x, BlockInstance.Coord.y);

        Shadow.enabled = BlockInstance.IsSceneBlock() ? enabled : false;
    }

    protected virtual void Update()
    {

        if (mReseted == false)
        {
            DoReset();
            // The flag is set again in case a subclass's DoReset skips the base call, so the
            // refresh runs once per Reset.
            mReseted = true;
        }
    }

    public virtual void OnNewTurn()
    {
    }

    private bool ShouldEnabledShadow(int x, int y)
    {
        // True when x and y differ in parity: (1,2) gives 3&1 = 1, while (2,2) gives 0.
        return ((x ^ y) & 0x01) == 1;
    }

    public GamePuzzleNode CreateGameNode(PuzzleNodeInstance nodeInstance, NodeKey nodeKey)
    {
            var path = NodeFactory.LoadNode(nodeKey.Prop);
            var node = CreateGameNodeInternal(path);

        GamePuzzleNode gameNode = node.GetComponent<GamePuzzleNode>();
        nodeInstance.BindSceneNode(gameNode);
        gameNode.BindNodeInstance(nodeInstance);
        node.SetParent(this.transform);
        gameNode.Reset();

        return gameNode;
    }

    private Transform CreateGameNodeInternal(string path)
    {
        GameObject node = PoolManager.Spawn(path, Vector3.zero, Quaternion.identity).gameObject;

        return node.transform;
    }
}
