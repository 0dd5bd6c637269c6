/*
 * Animates and resolves a swap between two puzzle blocks, acting as a reusable ring-buffer item
 * whose isUsed flag is cleared once all its tweens have finished. InitPairNodes stores the two
 * blocks, and DoSwitch moves their nodes toward each other while counting running animations in
 * _switchAniCount. When the last animation completes, CheckPop swaps the block data and looks for
 * pop groups. It then either pops them and counts a move, plays the swap back through
 * DoSwitchNodesFail and DoAfterSwitchFail, or, with free switching on, keeps the swap. ResetState
 * frees the item only once the counter is back at zero.
 */
using System;
using System.Collections.Generic;
using PelviRio;
using DG.Tweening;
using UnityEngine;

public class GameSwitchPairNodes : IRingBufferItem
{
    public bool isUsed { get; set; }

    /// <summary>
    /// Set by InitPairNodes and cleared by ResetState.
    /// </summary>
    private bool _isInitialized;

    private PuzzleBlockInstance _srcBlock;
    private PuzzleBlockInstance _dstBlock;

    /// <summary>
    /// Number of swap animations still running; each completion handler decrements it, and only the
    /// handler that reaches zero continues.
    /// </summary>
    private int _switchAniCount;

    public void InitPairNodes(PuzzleBlockInstance src, PuzzleBlockInstance dst)
    {
        _srcBlock = src;
        _dstBlock = dst;
        _isInitialized = true;
    }

    public void DoSwitch()
    {
        // World-space offset from the source block to the destination; by default the source node
        // moves by dis and the destination node by disOpose, so the two trade places.
        Vector3 dis = _dstBlock.SceneBlock.transform.position - _srcBlock.SceneBlock.transform.position;
        Vector3 disOpose = -dis;

        PuzzleBlockInstance src = _srcBlock;
        PuzzleBlockInstance dst = _dstBlock;
        // 道具之间的交换跟普通矩阵不一样，道具的图标效果不是交换，而是交换完成再删除掉原来的道具图标
        if (_srcBlock.StayingNode != null && _srcBlock.StayingNode.IsItemNode() && _dstBlock.StayingNode != null && _dstBlock.StayingNode.IsItemNode())
        {
            // When one item absorbs the other in a single move, disOpose becomes zero: the node on
            // _dstBlock stays put and only the _srcBlock node travels the full distance. The
            // swapped locals src and dst change only the reparenting order below.
            if (IsOneGoSwitch(_srcBlock.StayingNode, _dstBlock.StayingNode))
            {
                disOpose = Vector3.zero;
            }
            else if (IsOneGoSwitch(_dstBlock.StayingNode, _srcBlock.StayingNode))
            {
                disOpose = Vector3.zero;
                src = _dstBlock;
                dst = _srcBlock;
            }
            else // 两个道具只有当两个道具不冲突是一方会跨两格
            {
                // Both items travel half the distance and meet in the middle; for example, blocks
                // 2 units apart each move 1 unit.
                dis = dis / 2.0f;
                disOpose = -dis;
            }
        }

        // Both nodes are moved into the grid's NodeUpperLayer while keeping their world position.
        // src is reparented last, so it ends up after dst among that layer's children.
        if (dst.StayingNode != null)
        {
            dst.StayingNode.SceneNode.transform.SetParent(GameMain.GamePuzzleScene.GetGridLayer("NodeUpperLayer"), true);
        }
        if (src.StayingNode != null)
        {
            src.StayingNode.SceneNode.transform.SetParent(GameMain.GamePuzzleScene.GetGridLayer("NodeUpperLayer"), true);
        }

        // all 加 all 的交换处理
        if ((_srcBlock.StayingNode != null && _srcBlock.StayingNode.Type == NodeType.All) &&
            (_dstBlock.StayingNode != null && _dstBlock.StayingNode.Type == NodeType.All))
        {
            // This path counts one animation, not two, so a single CheckPop call brings the
            // counter to zero. Both nodes are set to popping and hidden before the combined
            // animation plays.
            _switchAniCount++;
            ((PuzzleItemNodeAll) _srcBlock.StayingNode).ChangeToPopingState();
            _srcBlock.StayingNode.SceneNode.PresentationObj.SetActive(false);
            ((PuzzleItemNodeAll)_dstBlock.StayingNode).ChangeToPopingState();
            _dstBlock.StayingNode.SceneNode.PresentationObj.SetActive(false);
            GamePuzzleEffect.PlayItemALLALLSwitchAnimation( _srcBlock, _dstBlock, CheckPop);
            GamePuzzleEffect.PlayItemAllAllPopEffect(_dstBlock.SceneBlock.transform);
        }
        else
        {
            // Each call adds to the counter only if its block holds a node; if neither block has
            // one, no animation starts and CheckPop is never reached from DoSwitch.
            PlaySwitchAnimation(_srcBlock, dis, RuntimeSingleton<SwitchConfiguration>.Instance.SwitchGoAniDuration,
             RuntimeSingleton<SwitchConfiguration>.Instance.SwitchScaleSrc, RuntimeSingleton<SwitchConfiguration>.Instance.SpeedCurveSrc, CheckPop);
            PlaySwitchAnimation(_dstBlock, disOpose, RuntimeSingleton<SwitchConfiguration>.Instance.SwitchBackAniDuration,
                RuntimeSingleton<SwitchConfiguration>.Instance.SwitchScaleDst, RuntimeSingleton<SwitchConfiguration>.Instance.SpeedCurveDst, CheckPop);
        }
    }

    /// <summary>
    /// in 道具一定能匹配到组进行消除，eg: small + allinone;
    /// out 道具必须位于矩阵位置，才能进行匹配消除，eg: small + horv
    /// </summary>
    private bool IsOneGoSwitch(PuzzleNodeInstance src, PuzzleNodeInstance dst)
    {
        // Order matters only for the one-sided rules: All over any non-All, and Cross over
        // anything but All or Cross, hold only with src as the stronger item. Area3 with Area3,
        // and two types NodeTypeEqual matches to HV1, hold either way, so DoSwitch's first check
        // wins for them.
        if (src.Type == NodeType.All && dst.Type != NodeType.All)
        {
            return true;
        }
        if ((src.Type == NodeType.Cross)
            && (dst.Type != NodeType.All && dst.Type != NodeType.Cross))
        {
            return true;
        }
        if (src.Type == NodeType.Area3 && dst.Type == NodeType.Area3)
        {
            return true;
        }
        if (src.Type.NodeTypeEqual(NodeType.HV1) && dst.Type.NodeTypeEqual(NodeType.HV1))
        {
            return true;
        }
        return false;
    }

    private void PlaySwitchAnimation(PuzzleBlockInstance block, Vector3 dis, float duration, float scale, 
        AnimationCurve curve, Callback callback)
    {
        if (block.StayingNode != null)
        {
            _switchAniCount++;
            var blockGo = block.StayingNode.SceneNode.transform;
            var srcScale = blockGo.localScale;
            DG.Tweening.Sequence squence = DG.Tweening.DOTween.Sequence();
            // DOBlendableMoveBy moves relative to the current position, so the node ends at its
            // start plus dis. Scale grows on x and y over the first half and returns to the
            // original over the second, with z unchanged; for example, scale 1.2 on (1,1,1) peaks
            // at (1.2,1.2,1) at duration/2.
            squence.Append(blockGo.DOBlendableMoveBy(dis, duration).SetEase(curve));
            squence.Insert(0, blockGo.DOScale(new Vector3(scale * srcScale.x, scale * srcScale.y, srcScale.z), duration / 2.0f));
            squence.Insert(duration / 2.0f, blockGo.DOScale(srcScale, duration / 2.0f));
            squence.OnComplete(() =>
            {
                // With a callback, the callback handles the counter decrement; without one, this
                // handler decrements the counter and resets the pair itself.
                if (callback != null)
                {
                    callback();
                }
                else
                {
                    if (--_switchAniCount == 0)
                    {
                        ResetState();
                    }
                }
            });
        }
    }

    private void CheckPop()
    {
        if (--_switchAniCount == 0)
        {
            bool executableSwitch = true;
            // This runs once, after the last animation. SwitchRelation is used below as a toggle
            // between the original and swapped data; after this first call the blocks hold the
            // swapped nodes, which are unlocked together with the blocks.
            PuzzleSwitchHelper.SwitchRelation(_srcBlock, _dstBlock);
            if (_srcBlock.StayingNode != null)
            {
                _srcBlock.StayingNode.UnLock();
            }
            _srcBlock.Lock(false);
            if (_dstBlock.StayingNode != null)
            {
                _dstBlock.StayingNode.UnLock();
            }
            _dstBlock.Lock(false);

            // 交换两个道具的情况，交换完成立即执行，是否能消除得再执行逻辑
            if (_srcBlock.StayingNode != null && _srcBlock.StayingNode.IsItemNode() &&
                _dstBlock.StayingNode != null && _dstBlock.StayingNode.IsItemNode())
            {
                // 两个道具其中一个是 full one 能直接进入状态
                if (_srcBlock.StayingNode.Type == NodeType.All || _dstBlock.StayingNode.Type == NodeType.All)
                {
                    // executableSwitch being false means pop groups are looked for on the
                    // unswapped layout and the toggles around the event below are skipped.
                    executableSwitch = false;
                    PuzzleSwitchHelper.SwitchRelation(_srcBlock, _dstBlock);//把数据再交换回来
                }
            }
            List<PuzzlePopGroup> groups = PuzzlePopGroupFactory.GetPopGroupForSwitchPair(_srcBlock, _dstBlock);
            bool canPop = false;
            if (groups != null)
            {
                for (int i = 0; i < groups.Count; ++i)
                {
                    // canPop is true when at least one group can pop; groups that cannot pop are
                    // skipped in the loop below.
                    canPop |= groups[i].CanPop();
                }
            }

            // 能否消除
            if (canPop)
            {
                if (executableSwitch)
                {
                    // The data is toggled back for the event and forward again afterwards, so
                    // GameClickGarvoraEvent listeners see the blocks in their pre-swap
                    // arrangement.
                    PuzzleSwitchHelper.SwitchRelation(_srcBlock, _dstBlock);
                }
                CitrusEventManager.instance.Raise(new GameClickGarvoraEvent() { switchFrom = _srcBlock.Index, switchTo = _dstBlock.Index });

                if (executableSwitch)
                {
                    PuzzleSwitchHelper.SwitchRelation(_srcBlock, _dstBlock);
                }
                for (int i = 0; i < groups.Count; ++i)
                {
                    if (groups[i].CanPop())
                    {
                        groups[i].Pop();
                    }
                }

                if (_srcBlock.StayingNode != null && _srcBlock.StayingNode.IsInState(PuzzleNodeFSM.StateUniqueId.Unlocked))
                {
                    _srcBlock.StayingNode.DoIdle();
                }
                if (_dstBlock.StayingNode != null && _dstBlock.StayingNode.IsInState(PuzzleNodeFSM.StateUniqueId.Unlocked))
                {
                    _dstBlock.StayingNode.DoIdle();
                }

                // A successful swap records a puzzle click and adds one through AddMoveStep before
                // freeing the pair.
                PuzzleGameMain.PuzzleScene.PlayerClicked = PuzzleSceneInstance.PlayerClickType.Puzzle;
                PuzzleGameMain.Instance.AddMoveStep(1);
                ResetState();
            }
            else if(RuntimeSingleton<SwitchConfiguration>.Instance.FreeSwitch == false && 
                UserSetting.FreeSwitch == false)
            {
                // Without free switching, nodes whose CanLock holds get SetRow and Lock, both
                // blocks are locked, and the swap is played back.
                if (_srcBlock.StayingNode != null)
                {
                    if (_srcBlock.StayingNode.CanLock())
                    {
                        _srcBlock.StayingNode.SceneNode.SetRow();
                        _srcBlock.StayingNode.Lock();
                    }
                }
                _srcBlock.Lock(true);
                if (_dstBlock.StayingNode != null)
                {
                    if (_dstBlock.StayingNode.CanLock())
                    {
                        _dstBlock.StayingNode.SceneNode.SetRow();
                        _dstBlock.StayingNode.Lock();
                    }
                }
                _dstBlock.Lock(true);
                DoSwitchNodesFail();
            }
            else
            {
                // Free switching keeps the swapped data: indicators are reset and the nodes go
                // idle without AddMoveStep being called.
                PuzzleGameMain.PuzzleScene.ResetIndicates(true);
                if (_srcBlock.StayingNode != null)
                {
                    _srcBlock.StayingNode.DoIdle();
                }
                _dstBlock.StayingNode.DoIdle();
                ResetState();
            }
        }
    }

    public void DoSwitchNodesFail()
    {
        // The data is put back first, so after a full swap each block again holds its original
        // node while that node is still drawn at the other block. Moving _dstBlock's node by +dis
        // and _srcBlock's by -dis carries each one home.
        PuzzleSwitchHelper.SwitchRelation(_srcBlock, _dstBlock);
        if (_srcBlock.StayingNode != null)
        {
            _srcBlock.StayingNode.SceneNode.transform.SetParent(GameMain.GamePuzzleScene.GetGridLayer("NodeUpperLayer"), true);
        }
        if (_dstBlock.StayingNode != null)
        {
            _dstBlock.StayingNode.SceneNode.transform.SetParent(GameMain.GamePuzzleScene.GetGridLayer("NodeUpperLayer"), true);
        }
        
        WwiseAudioManager.Instance.PostEvent(WwiseAudioManager.EventType.ElementNoMatch);

        Vector3 dis = _dstBlock.SceneBlock.transform.position - _srcBlock.SceneBlock.transform.position;
        // Both animations report to DoAfterSwitchFail. When reached from CheckPop the counter
        // starts at zero, so it rises by one for each block holding a node.
        PlaySwitchAnimation(_dstBlock, dis, RuntimeSingleton<SwitchConfiguration>.Instance.SwitchGoAniDuration,
                    RuntimeSingleton<SwitchConfiguration>.Instance.SwitchScaleSrc, RuntimeSingleton<SwitchConfiguration>.Instance.SpeedCurveSrc, DoAfterSwitchFail);
        PlaySwitchAnimation(_srcBlock, -dis, RuntimeSingleton<SwitchConfiguration>.Instance.SwitchBackAniDuration,
                RuntimeSingleton<SwitchConfiguration>.Instance.SwitchScaleDst, RuntimeSingleton<SwitchConfiguration>.Instance.SpeedCurveDst, DoAfterSwitchFail);
    }

    private void DoAfterSwitchFail()
    {
        // Only the last return animation gets past this check; the fail event is raised after the
        // pair has been freed.
        if (--_switchAniCount == 0)
        {
            if (_srcBlock.StayingNode != null)
            {
                _srcBlock.StayingNode.UnLock();
                _srcBlock.StayingNode.DoIdle();
            }
            _srcBlock.Lock(false);
            
            if (_dstBlock.StayingNode != null)
            {
                _dstBlock.StayingNode.UnLock();
                _dstBlock.StayingNode.DoIdle();
            }
            _dstBlock.Lock(false);
            ResetState();
            CitrusEventManager.instance.Raise(GameSwitchFailEvent.Event);
        }
    }
    private void ResetState()
    {
        // Only a zero counter frees the item; while animations remain, the pair stays in use.
        if (_switchAniCount == 0)
        {
            isUsed = false;
            _isInitialized = false;
        }
    }
}
