/*
 * Drives how one block reacts to a pattern blast nearby. Init must run first: it stores the
 * pattern and elimination type and reads this blast's force values, by name, from the
 * EliminateConfiguration singleton. GetBlastType then chooses the reaction, and DoBlast turns it
 * into a DOTween sequence on the block's scene node and reports the end through the callback.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public partial class BlastEffect
{
    private float _externalForceDis;
    private float _externalForceReduceRate;

    /// <summary>
    /// Patterns that count as blasting; None is absent, so HaveBlast is false for None even though
    /// IsPullBlast is true for it.
    /// </summary>
    public static HashSet<PuzzlePatternGroup.Pattern> HaveBlastSet=new HashSet<PuzzlePatternGroup.Pattern>()
    {
        PuzzlePatternGroup.Pattern.LineUp,
        PuzzlePatternGroup.Pattern.LineDown,
        PuzzlePatternGroup.Pattern.LineLeft,
        PuzzlePatternGroup.Pattern.LineRight,
        PuzzlePatternGroup.Pattern.Cross,
        PuzzlePatternGroup.Pattern.Area,
    };
    
    private EliminateType _eliminateType;
    private PuzzlePatternGroup.Pattern _pattern;
    public BlastEffect()
    {
    }


    public void Init(string name,PuzzlePatternGroup.Pattern patttern,EliminateType eliminateType)
    {
        _pattern = patttern;
        _eliminateType = eliminateType;
        RuntimeSingleton<EliminateConfiguration>.Instance.GetBlastProperty(name, out _externalForceDis,
            out _externalForceReduceRate);
    }

    //通过性质来判断方块的爆炸类型
    public BlastType GetBlastType(PuzzleBlockInstance block, BlastType pullBlastType)
    {
        // Priority order: a Power elimination gives None before the block is checked, then a block
        // that cannot switch all statuses gets Slight, and only then does the pattern choose
        // between the caller's pull type and Normal.
        if (_eliminateType == EliminateType.Power)
        {
            return BlastType.None;
        }

        //UnPopable或者其它不能切换状态
        if (!block.CanAllStatuesSwitch())
        {
            return BlastType.Slight;
        }

        return IsPullBlast()
            ? pullBlastType
            : BlastType.Normal;
    }

    public void DoBlast(
        PuzzleBlockInstance bi,PuzzleBlockInstance TriggerBlock, 
        bool shouldPop, BlastType blastType,
        TweenCallback finishCallback)
    {
        // The block that set off the blast is not animated; its callback fires at once.
        if (TriggerBlock == bi)
        {
            if (finishCallback != null)
            {
                finishCallback();
            }
            
            return;
        }

        EliminateConfiguration eliminateConfiguration = RuntimeSingleton<EliminateConfiguration>.Instance;
        PuzzleNodeInstance npi = bi.StayingNode;
        //播放爆破动画
        Transform blockTransform = npi.SceneNode.transform;

        float time;
        Vector3 pos, rotate;
        AnimationCurve curve;
        GetBlastAniParameter(bi, TriggerBlock, blastType, shouldPop, out time, out pos, out rotate, out curve);
        
        Sequence seq = GameMain.GamePuzzleScene.AniSeqManager
            .GetAnimationSequence(npi.SceneNode.gameObject, GameNodeAniSeqManager.SeqAniType.Blast);
        
        seq.Append(blockTransform.DOBlendableLocalMoveBy(pos, time)
            .SetEase(curve));

        if (shouldPop)
        {
            GamePuzzleEffect.PlayHighlightEffect(npi);
            // Scale and fade are inserted so they overlap the move; the fade starts after
            // DelayBeforeBlastFade and fills the rest of the blast, e.g. time 0.3 with the default
            // 0.27 leaves 0.03 s of fading.
            seq.Insert(0, blockTransform.DOScale(0, time).SetEase(eliminateConfiguration.BlastScaleCurve));
            seq.Insert(eliminateConfiguration.DelayBeforeBlastFade,
                npi.SceneNode.ImageForAni?.DOFade(0, time - eliminateConfiguration.DelayBeforeBlastFade));
            // The callback is only attached on the popping path, so with shouldPop false DoBlast
            // does not call finishCallback.
            seq.OnComplete(() =>
            {
                if (finishCallback != null)
                {
                    finishCallback();
                }
                    
            });
        }

        // Rotation runs in both cases, starting at zero alongside the move.
        seq.Insert(0, blockTransform.DOBlendableLocalRotateBy(rotate, time).SetEase(curve));
    }

    public bool HaveBlast()
    {
        return HaveBlastSet.Contains(_pattern);
    }


    public bool IsPullBlast()
    {
        // LineUp, Cross and Area are not pull blasts, while None is.
        return _pattern == PuzzlePatternGroup.Pattern.LineDown || _pattern == PuzzlePatternGroup.Pattern.None ||
               _pattern == PuzzlePatternGroup.Pattern.LineRight || _pattern == PuzzlePatternGroup.Pattern.LineLeft;
    }
}
