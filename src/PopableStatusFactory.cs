/*
 * Maps a popable element type to two things: a logic state object for a block (CreatePopable) and
 * a view component for it (CreateGamePopable).
 */
using SameGame;
using UnityEngine;
public static class PopableStatusFactory
{
    public static PuzzleState CreatePopable(PopableElementConfig config, PuzzleBlockInstance blockInstance)
    {
        // Only Chain and Ice take config.Param, and every other state starts at 0. Any type not
        // listed, such as Block, gives null.
        switch (config.Type)
        {
            case PopableElementType.Grass:
                return new Grass(NodeState.None, 0, blockInstance);
            case PopableElementType.Chain:
                return new Chain(NodeState.None, config.Param, blockInstance);
            case PopableElementType.WallPaper:
                return new PuzzleStateWallPaper(NodeState.None, 0, blockInstance);
            case PopableElementType.Ice:
                return new Ice(NodeState.None, config.Param, blockInstance);
            case PopableElementType.Hidden:
                return new SubPopsicle(NodeState.None, 0, blockInstance);
            case PopableElementType.NoHidden:
                return new NoHidden(NodeState.None, 0, blockInstance);
            default:
                return null;
        }
    }

    /// <summary>
    /// Only Chain, WallPaper, Ice and Hidden have a view. Every other type, including Grass and
    /// NoHidden, returns null before anything is loaded.
    /// </summary>
    public static GamePuzzleState CreateGamePopable(PopableElementType type)
    {
        string name = string.Empty;
        switch (type)
        {
            case PopableElementType.Chain:
                name += "Chain";
                break;
            case PopableElementType.WallPaper:
                name += "WallPaperFX";
                break;
            case PopableElementType.Ice:
                name += "Ice";
                break;
            case PopableElementType.Hidden:
                name += "SubPopsicle";
                break;
            default:
                break;
        }
        if (name == string.Empty)
        {
            return null;
        }
        // At play time the object is spawned from the pool under the bare name. In the editor the
        // prefab is loaded from Resources with a "Puzzle/" prefix instead, and is not
        // instantiated.
        if (Application.isPlaying)
        {
            Transform pt = PoolManager.Spawn(name, Vector3.zero, Quaternion.identity);
            return pt.gameObject.GetComponent<GamePuzzleState>();
        }
        else
        {
            name = "Puzzle/" + name;
            return Resources.Load<GameObject>(name).GetComponent<GamePuzzleState>();
        }
    }
}
