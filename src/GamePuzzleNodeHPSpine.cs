/*
 * Runs a hit-point node drawn with a Spine skeleton. Idle, click and pop animations are each
 * chosen from their own array by hit point minus one, and any hit point outside an array's range
 * plays nothing. The skeleton's alpha follows the puzzle pan's canvas group every frame. The
 * display object's z depth is set from the block index.
 */
using System;
using PelviRio;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class GamePuzzleNodeHPSpine : GamePuzzleHPNode
{
    public GameObject ShowObj;
    public string[] IdleAniName;
    public string[] PopAniName;
    public string[] ClickAniName;

    public SkeletonAnimation _skeletonAni;

    /// <summary>
    /// Starts at -1 so the first SetHPScene always chooses an idle animation.
    /// </summary>
    protected int mLastHP = -1;

    public override void SetHPScene()
    {
        if (this.mLastHP != this.NodeInstance.HitPoint)
        {
            // Example: 2 hit points selects IdleAniName[1], and 0 hit points selects nothing.
            var aniName = this.NodeInstance.HitPoint - 1;
            if(aniName >= 0 && aniName < IdleAniName.Length)
            {
                _skeletonAni.AnimationState.SetAnimation(0, IdleAniName[aniName] , true);
            }

            this.mLastHP = this.NodeInstance.HitPoint;
        }
    }

    public override void DoInfluenceAni(InfluenceParam influPara)
    {
        if (influPara.InfluType == InfluenceType.Click || influPara.InfluType == InfluenceType.Wind)
        {
            Singleton<WwiseAudioManager>.Instance.PostEvent(ClickEvent);
            
            var aniName = this.NodeInstance.HitPoint - 1;
            if (aniName >= 0 && aniName < ClickAniName.Length)
            {
                _skeletonAni.AnimationState.SetAnimation(0, ClickAniName[aniName], false);
            }
        }
    }

    public override void Reset()
    {
        base.Reset();
        if (_skeletonAni != null)
        {
            // Alpha is copied right away so a reused node does not show one frame at an old alpha
            // before Update runs.
            _skeletonAni.skeleton.a = GameMain.GamePuzzleScene.PanCanvsGroup.alpha;
        }
    }

    private void Update()
    {
        if (_skeletonAni != null)
        {
            _skeletonAni.skeleton.a = GameMain.GamePuzzleScene.PanCanvsGroup.alpha;
        }
    }

    protected override void OnHPDown()
    {
        // The base runs first, so HitPoint below already holds the lowered value: dropping from 3
        // to 2 plays PopAniName[1].
        base.OnHPDown();
        var aniName = this.NodeInstance.HitPoint - 1;
        if (aniName >= 0 && aniName < PopAniName.Length)
        {
            _skeletonAni.AnimationState.SetAnimation(0, PopAniName[aniName], false);
        }
    }

    public override void SetPositionZ()
    {
        // This holds the board's cell count, width times height, not a width.
        float width = NodeInstance.StayingBlock.ParentBoard.Width *
                     NodeInstance.StayingBlock.ParentBoard.Height;
        // Example: on an 8 by 8 board, the block at index 10 gets z = 64 - 10 = 54, so higher
        // indexes get smaller z.
        float z = width - NodeInstance.StayingBlock.Index;

        this.ShowObj.transform.localPosition = new Vector3(0f, 0f, z);
    }

   
}
