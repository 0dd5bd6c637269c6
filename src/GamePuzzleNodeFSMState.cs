/// <summary>
/// Base node state with empty virtual hooks for entering, leaving, acting and reasoning, which
/// subclasses override as needed.
/// </summary>
public class GamePuzzleNodeFSMState
{
    public virtual void Reset()
    {
    }

    public virtual void DoBeforeEntering(GamePuzzleNode node)
    {
    }

    public virtual void DoBeforeLeaving(GamePuzzleNode node)
    {
    }

    public virtual void Act(GamePuzzleNode node)
    {
    }

    public virtual void Reason(GamePuzzleNode node)
    {
    }
}
