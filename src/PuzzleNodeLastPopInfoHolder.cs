/*
 * Records when, and by which popping group, the owner node was last popped. CanPop refuses a new
 * pop inside the owner's PopInterval or from the same group ID.
 */
using PelviRio;
using UnityEngine;

public class PuzzleNodeLastPopInfoHolder
{
    private PuzzleNodeInstance _ownerNode;

    /// <summary>
    /// The float.MinValue start means a node that has never been popped passes the time check.
    /// </summary>
    private float _lastPopTime = float.MinValue;
    private float _lastPopGroupID = float.MinValue;

    public PuzzleNodeLastPopInfoHolder(PuzzleNodeInstance ownerNode)
    {
        _ownerNode = ownerNode;
    }

    public void RecordPopInfo(PuzzlePoppingMethod popMethod)
    {
        _lastPopTime = PuzzleTimer.time;
        _lastPopGroupID = popMethod.PoppingGroup.ID;
    }

    public bool CanPop(PuzzlePoppingMethod popMethod)
    {
        if (PuzzleTimer.time < _lastPopTime + _ownerNode.BasicProp.PopInterval)
        {
            return false;
        }

        // Rejects a second hit from one group whatever time has passed.
        if (_lastPopGroupID == popMethod.PoppingGroup.ID)
        {
            return false;
        }

        return true;
    }
}
