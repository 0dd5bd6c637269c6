/*
 * Sweeps a line of blocks from an item in one direction, step by step. CreatPopGroupLine builds
 * two opposite-direction groups that share one ID and attaches line effects only when both can
 * pop. Each step either moves the effect on to the popped block or hides it and plays a hit effect
 * at the obstruction. Each step also divides the step delay by the configured acceleration, so the
 * sweep speeds up.
 */
using System.Collections.Generic;
using UnityEngine; 
using PelviRio; 

public class PuzzlePopGroupLine : PuzzlePopGroupItem
{
    /// <summary>
    /// Maps each line pattern to the direction the effect flies. Only these four patterns have
    /// entries, and looking up any other pattern in PopNextGroupIn throws.
    /// </summary>
    private static Dictionary<PuzzlePatternGroup.Pattern, Vector3> FLY_DIRECTIONS 
        = new Dictionary<PuzzlePatternGroup.Pattern, Vector3>()
    {
        {PuzzlePatternGroup.Pattern.LineUp, Vector3.up},
        {PuzzlePatternGroup.Pattern.LineDown, Vector3.down},
        {PuzzlePatternGroup.Pattern.LineLeft, Vector3.left},
        {PuzzlePatternGroup.Pattern.LineRight, Vector3.right},
    };

    private float _acceledStepInterval;
    private GamePuzzleLineFX _gamePuzzleLineFX;

    /// <summary>
    /// When set, the effect is not moved onto the cell at the trigger block's coordinate.
    /// </summary>
    public bool StrangeSpawnPoint;

    public PuzzlePopGroupLine( string paraName,
        PuzzleBlockInstance triggerBlock,
        PuzzlePatternGroup.Pattern pat,
        int[] offset,
        int[] range ) : base( paraName,
        triggerBlock, pat, offset, range )
    {
    }

    public static List<PuzzlePopGroupLine> CreatPopGroupLine(bool isVertical,
        PuzzleBlockInstance block)
    {
        PuzzlePopGroupLine groupLine1 = null;
        PuzzlePopGroupLine groupLine2 = null;
        string paraName = "ItemLine";
        if (isVertical)
        {
            groupLine1 = new PuzzlePopGroupLine( paraName,
                block, PuzzlePatternGroup.Pattern.LineDown,
                PuzzlePatternGroup.Offset1, PuzzlePatternGroup.RangeUnimitedLine1 );
            // The second group takes the first group's ID, so the two directions share one
            // identity.
            int lineID = groupLine1.ID;
            groupLine2 = new PuzzlePopGroupLine( paraName,
                block, PuzzlePatternGroup.Pattern.LineUp,
                PuzzlePatternGroup.Offset1, PuzzlePatternGroup.RangeUnimitedLine1 );
            groupLine2.SetID( lineID );
        }
        else // horizontal
        {
            groupLine1 = new PuzzlePopGroupLine( paraName,
                block, PuzzlePatternGroup.Pattern.LineRight,
                PuzzlePatternGroup.Offset1, PuzzlePatternGroup.RangeUnimitedLine1 );
            int lineID = groupLine1.ID;
            groupLine2 = new PuzzlePopGroupLine( paraName,
                block, PuzzlePatternGroup.Pattern.LineLeft,
                PuzzlePatternGroup.Offset1, PuzzlePatternGroup.RangeUnimitedLine1 );
            groupLine2.SetID( lineID );
        }

        // If either direction cannot pop, neither group gets an effect, and the visibility and
        // move calls then do nothing because _gamePuzzleLineFX stays null.
        if (groupLine1.CanPop() && groupLine2.CanPop())
        {
            if( isVertical )
            {
                // Each effect's direction matches its group's pattern: groupLine2 goes up or left,
                // and groupLine1 goes down or right.
                groupLine2.SetGameScene( GamePuzzleEffect.PlayLineEffect(block.SceneBlock.gameObject.transform, FastVector2Int.Up, Vector2.zero, true ) );
                groupLine1.SetGameScene( GamePuzzleEffect.PlayLineEffect( block.SceneBlock.gameObject.transform, FastVector2Int.Down, Vector2.zero, true ) );
            }
            else
            {
                groupLine2.SetGameScene( GamePuzzleEffect.PlayLineEffect( block.SceneBlock.gameObject.transform, FastVector2Int.Left, Vector2.zero, true ) );
                groupLine1.SetGameScene( GamePuzzleEffect.PlayLineEffect( block.SceneBlock.gameObject.transform, FastVector2Int.Right, Vector2.zero, true ) );
            }
        }

        List<PuzzlePopGroupLine> result = new List<PuzzlePopGroupLine>() {groupLine1,groupLine2};
        return result;
    }       

    public void SetGameScene( GamePuzzleLineFX gamePuzzleLineFX)
    {
        _gamePuzzleLineFX = gamePuzzleLineFX;
        // The effect is reset as soon as it is attached, and it is shown only when the pop starts.
        _gamePuzzleLineFX.Reset();
    }

    public void SetGameSceneVisible( bool visible )
    {
        if (_gamePuzzleLineFX != null)
        {
            _gamePuzzleLineFX.gameObject.SetActive( visible );
        }
    }

    protected override void StartPop()
    {
        // The sweep starts from the base step delay, which every later step shortens.
        _acceledStepInterval = mStepDelay;
        SetGameSceneVisible( true );

        base.StartPop();
    }

    protected override bool PopOneStep(
        PopBlockList list,
        out PuzzleBlockInstance lastBlock)
    {
        // A step also passes when the last block is the trigger, so the starting cell never counts
        // as an obstruction.
        bool result = base.PopOneStep( list, out lastBlock) || lastBlock == TriggerBlock;

        // if result is true, means we can pass through
        if (result)
        {
            PopNextGroupIn( lastBlock, mStepDelay );
        }
        else
        {
            ObstructIn( lastBlock );
        }

        // The move above uses the delay before it is divided. For example, a delay of 0.1 with an
        // acceleration of 1.25 becomes 0.08, then 0.064.
        _acceledStepInterval = mStepDelay / RuntimeSingleton<EliminateConfiguration>.Instance.LineSpeedAccelerate;

        mStepDelay = _acceledStepInterval;
        return result;
    }

    private void PopNextGroupIn(PuzzleBlockInstance blockInstance, float time)
    {
        if (StrangeSpawnPoint && 
            blockInstance.Coord == mPoppingMethod.TriggerBlock.Coord)
        {
            return;
        }

        if( _gamePuzzleLineFX != null )
        {
            _gamePuzzleLineFX.MoveTo(blockInstance.SceneBlock.transform,
                FLY_DIRECTIONS[pattern],
                time);
        }
    }

    private void ObstructIn( PuzzleBlockInstance blockInstance)
    {
        if( _gamePuzzleLineFX != null )
        {
            // Hides the effect so the line stops visibly at the obstructing block.
            _gamePuzzleLineFX.gameObject.SetActive( false );
        }
        GamePuzzleEffect.PlayLineHitEffect( blockInstance.SceneBlock );
    }
}
