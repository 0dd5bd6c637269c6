/*
 * Plays the directional spread animation of the foam effect on a Spine skeleton. The name is
 * chosen when PlayEffect is called, set on the next timer tick, and cleared when the object is
 * disabled.
 */
using UnityEngine;

public class GamePuzzleNodeFoamFX : MonoBehaviour
{
    string _targetEffectName;

    public Spine.Unity.SkeletonAnimation skeletonAni;

    /// <summary>
    /// Left and right map to the opposite animation names, while up and down keep their own.
    /// </summary>
    readonly System.Collections.Generic.Dictionary<PuzzleScene.PuzzleDir, string> EFFECT_CONFIG = 
        new System.Collections.Generic.Dictionary<PuzzleScene.PuzzleDir, string>() {
            {PuzzleScene.PuzzleDir.Left, "right"},
            {PuzzleScene.PuzzleDir.Right, "left"},
            {PuzzleScene.PuzzleDir.Up, "up"},
            {PuzzleScene.PuzzleDir.Down, "down"},
        };

    public void PlayEffect(PuzzleScene.PuzzleDir dir)
    {
        _targetEffectName = EFFECT_CONFIG[dir];
        // A zero delay defers setting the animation to the timer's next run instead of setting it
        // during the call.
        SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(0, PlayEffectInternal);
    }

    void PlayEffectInternal()
    {
        skeletonAni.AnimationName = _targetEffectName;
    }

    void OnDisable()
    {
        // Clearing the name means the next PlayEffect sets a name that differs from the current
        // one.
        skeletonAni.AnimationName = null;
    }
}
