/// <summary>
/// Foam node that caches its block and, after BindSceneNode, its scene node as GamePuzzleNodeFoam.
/// InitWithoutAnim and PlayInitAnim need that binding first.
/// </summary>
public class PuzzleNodeFoam : PuzzleNodeInstance
{
    private PuzzleBlockInstance _ownerBlock;
    private GamePuzzleNodeFoam _gameFoamNode;

    public PuzzleNodeFoam(NodeKey key, PuzzleBlockInstance block) : base(key, block)
    {
        _ownerBlock = block;
    }

    public override void BindSceneNode(GamePuzzleNode sceneNode)
    {
        base.BindSceneNode(sceneNode);
        _gameFoamNode = sceneNode as GamePuzzleNodeFoam;
    }

    public void InitWithoutAnim()
    {
        _gameFoamNode.InitWithoutAnim();
    }

    public void PlayInitAnim(PuzzleScene.PuzzleDir dir)
    {
        _gameFoamNode.PlayInitAnim(dir);
    }
}
