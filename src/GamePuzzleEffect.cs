/*
 * Plays the puzzle board's visual effects and tweens. Most methods build a pooled effect name,
 * often a constant prefix plus a node value, node type or direction name. They then work out a
 * world position and rotation from the nodes or blocks involved and call a PlayEffect overload.
 * Every PlayEffect overload ends in GameUtility.PlayPooledAuto, and the overloads without a parent
 * place the effect under GameMain's pop-effect layer for that path. GetBlockWorldSize shifts
 * effects by whole blocks, and DOTween sequences drive the merge, drop-out and item-all node
 * animations, passing completion callbacks back to callers.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class GamePuzzleEffect
{
    private const string EFFECT_NODE_SWITCH = "FX_NodeSwitch";
    /// <summary>
    /// Prefix only: PlayHighlightEffect appends the node's Value name to get the full effect name.
    /// </summary>
    private const string EFFECT_NODE_HIGHLIGHT_NAME = "FX_Node_Highlight_";
    private const string EFFECT_MERGE = "FX_NodeCombine";
    private const string EFFECT_MERGE_LINE = "FX_NodeCombine_xian";

    private const string EFFECT_BOXONE = "FX_Box_Animation_01";
    private const string EFFECT_BOXTWO = "FX_Box_Animation_02";
    private const string EFFECT_BOXTHREE = "FX_Box_Animation_03";
    private const string EFFECT_GRASS_H = "FX_Grass_Animation_H";
    private const string EFFECT_GRASS_V = "FX_Grass_Animation_V";
    private const string EFFECT_CHAIN_ONE = "FX_chain_Animation_01";
    private const string EFFECT_CHAIN_TWO = "FX_chain_Animation_02";

    private const string EFFECT_NODE_AREA = "FX_Area_Pop";
    private const string EFFECT_AREA_AREA = "FX_AreaArea_Pop";

    private const string EFFECT_LINE_ANIMATION = "FX_Line_daodan";
    private const string EFFECT_LINE_MERGE_ANIMATION = "FX_LineMerge_daodan";
    private const string EFFECT_LINE_LINE_LIGHT = "FX_LineLine_guang";
    private const string EFFECT_LINE_LIGHT = "FX_LinePop_guang";
    private const string EFFECT_LINE_HIT = "FX_Line_daodan_hit";
    private const string EFFECT_LINE_AREA_BOM = "FX_BomLine_guangxiao";
    private const string EFFECT_LINE_AREA_LIGHT_V = "FX_BomLine_jiaohuan_sx";
    private const string EFFECT_LINE_AREA_LIGHT_H = "FX_BomLine_jiaohuan_zy";
    
    
    private const string EFFECT_CROSS_START = "FX_PlaneLaunch";
    private const string EFFECT_CROSS_CROSS_START = "FX_PlaneLaunch_zuhe";
    private const string EFFECT_CROSS_TRAIL = "FX_Planeweuowei";
    private const string EFFECT_CROSS_HIT_TARGET = "FX_PlaneHit";

    private const string EFFECT_ALL_ROTATE = "FX_FivePop_qiu_Start";
    private const string EFFECT_ALL_ROTATE_END = "FX_FivePop_qiu_End";
    private const string EFFECT_ALL_LINE_EFFECT = "FX_FivePop_sx_guangbo";
    /// <summary>
    /// Prefix completed with the source node's Value name in PlayItemAllLineBoltEffect.
    /// </summary>
    private const string EFFECT_FIVE_LIGHT_BOLT_NAME = "FX_LightingBolt_";
    /// <summary>
    /// Prefix completed with the node's Value name in PlayItemAllNodeReadyToPopEffect.
    /// </summary>
    private const string EFFECT_ALL_TRIGGER_POP_READY_NAME = "FX_AllTriggeredPop_";
    /// <summary>
    /// Prefix completed with the node's Type name (not its Value) in PlayItemAllItemPopEffect.
    /// </summary>
    private const string EFFECT_FIVE_AND_ITEM_GUANG_QUAN_NAME = "FX_FiveAndItem_GuangQuan_";
    private const string EFFECT_ALL_AND_OTHER_ITEM_POP_READY_LIGHT_NAME = "FX_FivePOP_Item_Pop";
    /// <summary>
    /// Prefix completed with the PuzzleDir name of the swap in PlayItemALLALLSwitchAnimation.
    /// </summary>
    private const string EFFECT_FIVE_FIVE_SWITCH_ANIMATION_NAME= "FX_FiveFive_SwitchAnim_";
    private const string EFFECT_ALL_ALL_POP_EFFECT = "FX_FivePOP_FivePOP_guangxiao";
    private const string EFFECT_BOOST_EFFECT = "FX_Boost_Glow";
    
    /// <summary>
    /// Prefix completed with the node's Value name in lower case in PlayIndicateNodeEffect.
    /// </summary>
    private const string INDICAT_EFFECT = "FX_tuan_";
    
    
    /// <summary>
    /// Converts a block-sized offset from uiRoot's local space to world space. It scales the size
    /// of block 0 by the given factors, so xScale -1 and yScale 0 on a 100x100 block gives local
    /// (-100, 0, 0). TransformVector applies uiRoot's rotation and scale but not its position, so
    /// the result is an offset to add to a position.
    /// </summary>
    private static Vector3 GetBlockWorldSize(Transform uiRoot, float xScale, float yScale)
    {
        return uiRoot.TransformVector(new Vector3(GameMain.Instance.GetBlockSize(0).x * xScale, GameMain.Instance.GetBlockSize(0).y * yScale, 0f));
    }
    
    /// <summary>
    /// Parentless overloads take the parent from GetPopEffLayer(path), so each effect name decides
    /// its own layer.
    /// </summary>
    public static GameObject PlayEffect(string path, Vector3 pos, float time, float scale = 1f)
    {
        return PlayEffect(path, GameMain.Instance.GetPopEffLayer(path), pos, Quaternion.identity, time, scale);
    }

    public static GameObject PlayEffect(string path, Vector3 pos, Quaternion rotation, float time, float scale = 1f)
    {
        return PlayEffect(path, GameMain.Instance.GetPopEffLayer(path), pos, rotation, time, scale);
    }
    
    public static GameObject PlayEffect(string path, Transform parent, Vector3 pos, float time, float scale = 1f)
    {
        return PlayEffect(path, parent, pos, Quaternion.identity, time, scale);
    }
    
    /// <summary>
    /// Only public overload that forwards a completion callback; its time argument comes before
    /// rotation, unlike the other overloads.
    /// </summary>
    public static GameObject PlayEffect(string path, Transform parent, Vector3 pos, float time, Quaternion rotation, float scale, PelviRio.Callback callback)
    {
        return GameUtility.PlayPooledAuto(path, parent, pos, Vector3.one * scale, rotation, callback, time);
    }

    /// <summary>
    /// Scale is applied uniformly on all three axes; no callback is passed.
    /// </summary>
    private static GameObject PlayEffect(string path, Transform parent, Vector3 pos, Quaternion rotation, float time, float scale = 1f)
    {
        return GameUtility.PlayPooledAuto(path, parent, pos, Vector3.one * scale,  rotation, null, time);
    }
    
    
    public static void PlayGrassEffect(GamePuzzleBlock block)
    {
        // Random.Range with int bounds excludes the upper bound, so this yields 0 or 1 and each
        // grass variant plays half the time.
        if(UnityEngine.Random.Range(0, 2) == 0)
        {
            PlayEffect(EFFECT_GRASS_H, GameMain.GamePuzzleScene.GetGridLayer("BlockStatusLayer"), block.transform.position ,Quaternion.identity, 1f, 1f);
        }
        else
        {
            PlayEffect(EFFECT_GRASS_V, GameMain.GamePuzzleScene.GetGridLayer("BlockStatusLayer"), block.transform.position ,Quaternion.identity, 1f, 1f);
        }
    }

    public static void PlayChainEffect(GamePuzzleState gamePuzzleState, int state)
    {
        GameObject go = null;
        // State 1 plays the first chain effect, zero or below plays the second, and any state
        // above 1 plays nothing.
        if(state == 1)
        {
            go = PlayEffect(EFFECT_CHAIN_ONE, GameMain.Instance.ShadowLayer, gamePuzzleState.transform.position ,Quaternion.identity, 5f, 1f);
        }
        else if(state <= 0)
        {
            go = PlayEffect(EFFECT_CHAIN_TWO, GameMain.Instance.ShadowLayer, gamePuzzleState.transform.position ,Quaternion.identity, 5f, 1f);
        }
        
        if(go != null)
        {
            // The layer is set first, then the effect is pushed 30 units along z from the chain's
            // position.
            PuzzleShadowHelper.SetPuzzleShadowLayer(go);
            go.transform.position += new Vector3(0, 0, 30);
        }
    }

    public static void PlayHPDownEffcet(GamePuzzleNode gamePuzzleNode, string effectName, float time)
    {
        // A null or empty name means this node has no HP-down effect, so nothing plays.
        if(string.IsNullOrEmpty(effectName))
            return;
        
        PlayEffect(effectName, gamePuzzleNode.transform.position ,Quaternion.identity, time, 1f);
    }

    public static void PlaySwapEffect(GamePuzzleBlock src, GamePuzzleBlock dst)
    {
        // The effect sits at the midpoint of the two blocks.
        Vector3 pos = (src.transform.position + dst.transform.position) / 2f;
        // Blocks with different x coordinates are side by side and keep the default rotation.
        // Blocks sharing an x lie in one column, and the effect is turned 90 degrees.
        Quaternion rotation = src.BlockInstance.Coord.x != dst.BlockInstance.Coord.x ? Quaternion.identity : Quaternion.Euler(0, 0, 90);
        PlayEffect(EFFECT_NODE_SWITCH, pos , rotation, 1f, 0.5f);
    }

    public static void PlayHighlightEffect(PuzzleNodeInstance node)
    {
        // Only normal nodes with a value get a highlight, because the effect name is built from
        // that value.
        if(node.Type == NodeType.Normal && node.Value != NodeValue.None)
        {
            string path = EFFECT_NODE_HIGHLIGHT_NAME +  node.Value.ToString();
            Vector3 pos = node.SceneNode.transform.position;
            // The effect is parented to the node's scene object and recentred there, so it follows
            // the node and is tracked through AddHightlightEffect.
            GameObject go = PlayEffect(path, node.SceneNode.transform, pos , 0f, 1f);
            go.transform.localPosition = Vector3.zero;
            node.SceneNode.AddHightlightEffect(go);
        }
    }
    
    public static void PlayMergeEffect(GamePuzzleNode mergeToNode, List<GamePuzzleNode> mergeNodes, Action finishCallback)
    {
        PlayEffect(EFFECT_MERGE, mergeToNode.transform.position, 2f, 1f);
        
        Sequence sequence = DOTween.Sequence();

        // Every move tween is inserted at time 0, so all merging nodes fly to the target in
        // parallel and the sequence lasts as long as one move.
        for(int i = 0; i < mergeNodes.Count; i++)
        {
            var gameMergeNode = mergeNodes[i];
            Tweener tweener = gameMergeNode.transform.DOMove(mergeToNode.transform.position, GameMain.Instance.MergingItemDuration).SetEase(GameMain.Instance.MergingItem);
            sequence.Insert(0f, tweener);
            gameMergeNode.AddMergingEff(mergeToNode.NodeInstance);
            
            gameMergeNode.StayingBlock.PanBlock.DoHighlight();
        }
        // The target block is highlighted too, alongside each source block highlighted in the
        // loop.
        mergeToNode.StayingBlock.PanBlock.DoHighlight();
        // The caller's finishCallback runs only when the whole parallel move sequence completes.
        sequence.OnComplete(new TweenCallback(finishCallback));
    }

    public static GameObject PlayMergeLineEffect(Transform mergeTrans, Transform triggerTrans)
    {
        Vector3 dir = (triggerTrans.position - mergeTrans.position).normalized;
        // Vector3.Angle is unsigned (0 to 180), so the sign of dir.y turns it into a signed z
        // rotation; a direction of (0, -1) gives 90 * -1 = -90 degrees.
        int rotationAngle = (dir.y < 0 ? -1 : 1);
        Quaternion rotation = Quaternion.Euler(0, 0, Vector3.Angle(Vector3.right, dir) * rotationAngle);
        // Parented to mergeTrans and recentred, so the line starts at the merging node and points
        // toward the trigger.
        GameObject go = PlayEffect(EFFECT_MERGE_LINE, mergeTrans, Vector3.zero,rotation, 0f, 1f);
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    public static void PlayNodeDropOutAnimation(Vector3 target, Transform host, PelviRio.Callback onComplete, float delay = 0f)
    {
        SwitchConfiguration sc = RuntimeSingleton<SwitchConfiguration>.Instance;
        
        // The end point takes the host's depth so the curve itself stays flat; depth changes come
        // only from the separate z tween below.
        target.z = host.position.z;
        // Reparenting keeps the world position, and the node is moved to the shadow layer for the
        // fly-out.
        host.SetParent(GameMain.Instance.ShadowLayer);
        Vector3 src = host.transform.localPosition;
        PuzzleShadowHelper.SetPuzzleShadowLayer(host.transform.gameObject);
        
        List<Vector3> ctlPoints = new List<Vector3>();

        // The host is compared with the target to pick which way the curve bows.
        float distance = host.position.y - target.y;
        // When the host is above the target (distance > 0), the control point is placed below the
        // host; otherwise it goes above.
        float dir = (distance > 0) ? -1f : 1f;
        
        Vector3 ctl = new Vector3(host.position.x + sc.BezierControlDisX, 
            host.position.y + dir * sc.BezierControlDisY, target.z);
        
        ctlPoints.Add(host.position);
        ctlPoints.Add(ctl);
        ctlPoints.Add(target);

        // Samples a three-point Bezier: start at the host, a bend point offset by the configured
        // X/Y distances, and end at the target.
        Vector3[] points = CurveUtility.GetBezierPoints(ctlPoints.ToArray(), sc.CurvePointCount);

        //scale 变化
        host.transform.DOScale(2*host.localScale, sc.CollectTargetTime).SetEase(sc.CollectTargetScaleCurve);
        
        //move 变化
        Sequence sequence = DOTween.Sequence();
        // Each step between sampled points gets an equal slice of CollectTargetTime. With a time
        // of 1 and 5 points, four segments start at 0, 0.2, 0.4 and 0.6, each lasting 0.2.
        // Blendable moves add together, so these moves and the z tween combine instead of
        // overriding each other.
        for(int i = 0; i < points.Length - 1; i++)
        {
            sequence.Insert((sc.CollectTargetTime / points.Length) * i, 
                host.transform.DOBlendableMoveBy(points[i+1] - points[i], sc.CollectTargetTime / points.Length));
        }
        
        //z变化
        sequence.Insert(0, host.transform.DOBlendableMoveBy(new Vector3(0,0,100), sc.CollectTargetTime).SetEase(sc.CollectTargetZCurve));

        // The sequence includes the full-length z tween, so onComplete fires after
        // CollectTargetTime. The scale tween runs separately with the same duration.
        sequence.OnComplete(()=>
        {
            if (onComplete != null) onComplete();
        });
    }

    public static void PlayAreaEffect(Transform transform)
    {
        
        Vector3 pos = transform.position;
        Vector3 posTargetScale = pos;
        string path = EFFECT_NODE_AREA;
        PlayEffect(path, pos, 3f);
 
    }

    /// <summary>
    /// Shifts the merged-area effect by one block depending on which side the merge came from.
    /// </summary>
    public static void PlayMergedAreaEffect(PuzzleNodeInstance node)
    {
        string path = EFFECT_AREA_AREA;
        
        PuzzleScene.PuzzleDir dir = PuzzleScene.PuzzleDir.None;
        PuzzleItemNodeInstance item = node as PuzzleItemNodeInstance;
        PuzzleBlockInstance triggerBlock = node.StayingBlock;
        // Uses the first source node that still sits on a block other than the trigger block. With
        // no such node, dir stays None and no shift is applied.
        if(item != null && item.SourceNodes.Count > 0 && triggerBlock != null)
        {
            List<PuzzleNodeInstance> instances = item.SourceNodes;
            PuzzleNodeInstance priorityNode = ListUtility.FindFirstOrDefault(instances, (ni) =>
            {
                return ni != null && ni.StayingBlock != null && ni.StayingBlock.Coord != triggerBlock.Coord;
            });
            if(priorityNode != null)
            {
                dir = PuzzleDirUtility.GetDir(priorityNode.StayingBlock, triggerBlock);   
            }
        }
        
        Vector3 pos = node.SceneNode.transform.position;
        
        // Right shifts one block toward local -x and Down shifts one block toward local +y; every
        // other direction leaves that axis unshifted.
        float xscale = dir == PuzzleScene.PuzzleDir.Right ? -1 : 0;
        float yscale = dir == PuzzleScene.PuzzleDir.Down ? 1 : 0;
        
        Vector3 posTargetScale = pos + GetBlockWorldSize(node.SceneNode.transform.parent, xscale, yscale);
        
        PlayEffect(path, posTargetScale, 3f);
    }

    public static GamePuzzleLineFX PlayLineEffect(Transform transform, FastVector2Int dir, Vector2 blockOffset, bool isNormalItem)
    {
        Vector3 srcPos = transform.position;
        // isHor is true when the direction has no x component, and it selects the vertical
        // rotation pair below.
        bool isHor = (dir.x == 0);
        Vector3 offset = GetBlockWorldSize(transform.parent, blockOffset.x, blockOffset.y);
            
        // Worked rotations: (0,1) gives 270, (0,-1) gives 90, (1,0) gives 180 and (-1,0) gives 0
        // degrees.
        float angle = isHor ? (dir.y != -1 ? 270f : 90f) : (dir.x != -1 ? 180f : 0f);
        Quaternion rotation = Quaternion.Euler(0f, 0f, angle);
        
        // Items that are not normal use the merge variant of the line effect.
        string path = !isNormalItem ? EFFECT_LINE_MERGE_ANIMATION : EFFECT_LINE_ANIMATION;
        GameObject go = PlayEffect(path, srcPos + offset , rotation, 1.2f, 1f);
        // The effect prefab is expected to carry a GamePuzzleLineFX, which is told the orientation
        // and returned for the caller to drive.
        GamePuzzleLineFX f = go.GetComponent<GamePuzzleLineFX>();
        f.SetDirection(isHor);
        return f;
    }

    public static void PlayLineHitEffect(GamePuzzleBlock gameNode)
    {
        PlayEffect(EFFECT_LINE_HIT, gameNode.transform.position, 3f, 1f);
    }

    public static void PlayLineLightEffect(GamePuzzleNode gameNode)
    {
        Vector3 pos = gameNode.transform.position;
        Vector3 offset = Vector3.zero;
        Quaternion rotation = Quaternion.identity;

        PuzzleScene.PuzzleDir priortyDir = PuzzleScene.PuzzleDir.None;
        PuzzleItemNodeInstance item = gameNode.NodeInstance as PuzzleItemNodeInstance;
        PuzzleBlockInstance triggerBlock = gameNode.NodeInstance.StayingBlock;
        // Same source-node search as PlayMergedAreaEffect; priortyDir stays None when no source
        // node sits on another block.
        if(item != null && item.SourceNodes.Count > 0 && triggerBlock != null)
        {
            List<PuzzleNodeInstance> instances = item.SourceNodes;
            PuzzleNodeInstance priorityNode = ListUtility.FindFirstOrDefault(instances, (ni) =>
            {
                return ni != null && ni.StayingBlock != null && ni.StayingBlock.Coord != triggerBlock.Coord;
            });
            if(priorityNode != null)
            {
                priortyDir = PuzzleDirUtility.GetDir(priorityNode.StayingBlock, triggerBlock);   
            }
        }

        string path;
        if(gameNode.NodeInstance.Type == NodeType.Merged_HV3)
        {
            // Up and Down choose the vertical variant; Left, Right and None choose the horizontal
            // one.
            path = (priortyDir == PuzzleScene.PuzzleDir.Up || priortyDir == PuzzleScene.PuzzleDir.Down) ? EFFECT_LINE_AREA_LIGHT_V : EFFECT_LINE_AREA_LIGHT_H; 
            
            // Offsets the effect one block opposite the priority direction. Up and Left
            // additionally flip it 180 degrees, so each pair of opposite directions shares one
            // prefab.
            Vector2 off = PuzzleDirUtility.ToVector2(priortyDir) * -1;
            offset = GetBlockWorldSize(gameNode.transform.parent, off.x, off.y);
            if(priortyDir == PuzzleScene.PuzzleDir.Up || priortyDir == PuzzleScene.PuzzleDir.Left)
            {
                rotation = Quaternion.Euler(0, 0, 180);
            }
        }
        else if(gameNode.NodeInstance.Type == NodeType.Merged_HV1)
        {
            path = EFFECT_LINE_LINE_LIGHT;
        }
        else
        {
            path = EFFECT_LINE_LIGHT;
        }
        PlayEffect(path, pos + offset, rotation , 3f, 1f);
    }

    public static void PlayLineBomEffect(Transform bomTrans)
    {
        Vector3 pos = bomTrans.position;
        GameUtility.PlayPooledAuto(EFFECT_LINE_AREA_BOM, GameMain.Instance.GetPopEffLayer(EFFECT_LINE_AREA_BOM), pos, Vector3.one, Quaternion.identity, null, 3f);
    }

    #region All 棋子

    public static GameObject PlayItemAllRotateEffect(Transform allTrans)
    {
        Vector3 pos = allTrans.position;
        // The effect is parented to the item's own transform so it moves with the node; it is
        // passed -1 for time rather than a fixed lifetime.
        return PlayEffect(EFFECT_ALL_ROTATE, allTrans, pos, -1f, 1f);
    }

    public static GameObject PlayItemAllRotateEndEffect(Transform allTrans)
    {
        Vector3 pos = allTrans.position;
        return PlayEffect(EFFECT_ALL_ROTATE_END, GameMain.Instance.GetPopEffLayer("ItemAll"), pos, 2f, 1f);
    }

    public static LightningBoltEx PlayItemAllLineBoltEffect(GamePuzzleNode srcNode, GamePuzzleNode targetNode)
    {
        Vector3 srcPos = srcNode.transform.position;
        string path = EFFECT_FIVE_LIGHT_BOLT_NAME + srcNode.NodeInstance.Value.ToString();
        // The bolt prefab name includes the source node's value.
        GameObject go = PlayEffect(path, GameMain.Instance.GetPopEffLayer("ItemAll"), srcPos, 0f, 1f);
        LightningBoltEx bolt = go.GetComponent<LightningBoltEx>();
        
        bolt.Range = 0;
        // Angle of the source-to-target line in radians, used to extend the bolt past the target.
        float angle = Mathf.Atan2(targetNode.transform.position.y - srcPos.y, targetNode.transform.position.x - srcNode.transform.position.x);
        float disX = RuntimeSingleton<EliminateConfiguration>.Instance.ItemAllEffectProperty.RayBeyondTargetDis * Mathf.Cos(angle);
        float disY = RuntimeSingleton<EliminateConfiguration>.Instance.ItemAllEffectProperty.RayBeyondTargetDis * Mathf.Sin(angle);
        
        // The end point is pushed RayBeyondTargetDis further along that line. A target directly to
        // the right with a distance of 50 gives an angle of 0 and an end point 50 units to the
        // right of the target.
        bolt.SetTarget(targetNode.transform.position + new Vector3(disX, disY, 0), srcNode.transform.position);
        return bolt;
    }

    public static void PlayItemAllLineBoltStartEffect(Transform nodeItemAllTrans, Vector3 direction)
    {
        // Same signed-angle conversion as PlayMergeLineEffect.
        int rotationAngle = (direction.y < 0 ? -1 : 1);
        Quaternion rotation = Quaternion.Euler(0, 0, Vector3.Angle(Vector3.right, direction) * rotationAngle);
        Vector3 targetPos = nodeItemAllTrans.position;
        PlayEffect(EFFECT_ALL_LINE_EFFECT, targetPos, rotation, 1f, 1f);
    }

    public static void PlayItemAllNodeReadyToPopEffect(GamePuzzleNode node, PelviRio.Callback completeCallbck)
    {
        EliminateConfiguration.ItemAllEffectPropery config = RuntimeSingleton<EliminateConfiguration>.Instance.ItemAllEffectProperty;
        // The node first moves by NodeOffset relative to where it is; the effect and wobble start
        // only after that move completes.
        node.transform.DOLocalMove(config.NodeOffset, config.NodeOffsetTime).SetRelative().OnComplete(() =>
        {
            // If the animation image is inactive by then, the node has been hidden, so neither the
            // effect nor the wobble starts.
            if(!node.ImageForAni.isActiveAndEnabled)
                return;
            string path = EFFECT_ALL_TRIGGER_POP_READY_NAME + node.NodeInstance.Value.ToString();
            GameObject go = PlayEffect(path, node.ImageForAni.transform, 
                node.ImageForAni.transform.position, 0f, 1f);
            node.AttachItemAllreadyEffect(go);
            
            // The node is tilted instantly by NodeOffsetRotate in world space. The yoyo tween then
            // swings its local rotation toward -NodeOffsetRotate and back with infinite loops
            // (-1), so it does not stop on its own.
            node.transform.Rotate(config.NodeOffsetRotate, Space.World);
            node.transform.DOLocalRotate(-config.NodeOffsetRotate, config.NodeOffsetRotateTime).SetLoops(-1, LoopType.Yoyo);
        });
    }

    public static void PlayItemAllNodePopEffect(GamePuzzleNode node)
    {
        string path = EFFECT_ALL_AND_OTHER_ITEM_POP_READY_LIGHT_NAME;
        GameObject go = PlayEffect(path, node.transform.parent, 
            node.transform.position, 0f, 1f);
        // The pop effect prefab carries FivePopItemPopEffect, which is told the node's value.
        FivePopItemPopEffect fivePopItemPopEffect = go.GetComponent<FivePopItemPopEffect>();
        fivePopItemPopEffect.SetPopType(node.NodeInstance.Value);
    }

    public static void PlayItemALLALLSwitchAnimation(PuzzleBlockInstance srcB, PuzzleBlockInstance dstB, PelviRio.Callback cb)
    {
        PelviRio.Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.LightningLightningCombo);
        PuzzleScene.PuzzleDir dir = PuzzleDirUtility.GetDir(srcB,dstB);
        // The effect is anchored on the destination block when the direction is Up or Left, and on
        // the source block otherwise.
        PuzzleBlockInstance onTopBlock = (dir == PuzzleScene.PuzzleDir.Up || dir == PuzzleScene.PuzzleDir.Left) ? dstB : srcB;
        Vector3 pos = onTopBlock.SceneBlock.transform.position;
        // The effect name and its layer both include the direction name; cb is handed to the
        // pooled player together with the configured switch time.
        GameUtility.PlayPooledAuto(EFFECT_FIVE_FIVE_SWITCH_ANIMATION_NAME + dir.ToString(), GameMain.Instance.GetPopEffLayer(EFFECT_FIVE_FIVE_SWITCH_ANIMATION_NAME + dir.ToString()),
            pos, Vector3.one, Quaternion.identity, cb, RuntimeSingleton<EliminateConfiguration>.Instance.ItemAllEffectProperty.ALLALLSwitchTime);
    }

    public static void PlayItemAllAllPopEffect(Transform effectTrans)
    {
        // Shifted one block toward uiRoot's local -x.
        Vector3 pos = effectTrans.position + GetBlockWorldSize(effectTrans.parent, -1, 0);
        PlayEffect(EFFECT_ALL_ALL_POP_EFFECT, pos, 5f);
    }
    #endregion

    public static void PlayItemAllItemPopEffect(GamePuzzleNode node)
    {
        EliminateConfiguration.ItemAllEffectPropery config = RuntimeSingleton<EliminateConfiguration>.Instance.ItemAllEffectProperty;
        // The node scales up along the configured curve, then its visual object is deactivated
        // once the scale finishes.
        node.transform.DOScale(config.AllOtherItemMaxScale, config.AllOtherItemScaleTime).SetEase(config.AllOtherItemScaleCurve).OnComplete(() =>
        {
            node.PresentationObj.SetActive(false);
        });
        
        // Unlike the other item-all effects, this prefab is chosen by node Type rather than Value.
        string path = EFFECT_FIVE_AND_ITEM_GUANG_QUAN_NAME + node.NodeInstance.Type.ToString();
        GameObject go = PlayEffect(path, node.transform.parent, 
            node.transform.position, 0f, 1f);
        node.AttachItemAllreadyEffect(go);
    }

    public static void PlayItemAllItemReadyToPopEffect(GamePuzzleNode node)
    {
        string path = EFFECT_ALL_AND_OTHER_ITEM_POP_READY_LIGHT_NAME;
        GameObject go = PlayEffect(path, node.transform.parent, 
            node.transform.position, 3f, 1f);
        FivePopItemPopEffect fivePopItemPopEffect = go.GetComponent<FivePopItemPopEffect>();
        fivePopItemPopEffect.SetPopType(node.NodeInstance.Value);
    }


    #region 飞机
    /// <summary>
    /// 飞机发射
    /// </summary>
    public static GameObject PlayFlightStartEffect(Transform itemFlightTrans, Transform uiRoot, PuzzleNodeInstance node)
    {
        string path;
        // Cross-cross merged nodes get the combined launch effect; any other type gets the single
        // launch effect.
        if (node.Type == NodeType.Merged_Cross_Cross)
        {
            path = EFFECT_CROSS_CROSS_START;
        }
        else
        {
            path = EFFECT_CROSS_START;
        }
        return PlayEffect(path, itemFlightTrans.position, 3f); //飞机
    }

    /// <summary>
    /// 发射点缩放
    /// </summary>
    public static void PlayFlightLaunchScaleEffect(Image imageForAnim, float angle)
    {
        EliminateConfiguration config = RuntimeSingleton<EliminateConfiguration>.Instance;
        imageForAnim.enabled = true;
        imageForAnim.transform.localRotation = Quaternion.Euler(0f, 0f, angle);
        
        // Appended steps run one after another: scale out to PlanePoppingScale, then back to one.
        Sequence sequence = DOTween.Sequence();
        sequence.Append(imageForAnim.transform.DOScale(config.PlanePoppingScale, config.PlanePoppingScaleDuration));
        sequence.Append(imageForAnim.transform.DOScale(Vector3.one, config.PlanePoppingScaleBackDuration));
    }

    /// <summary>
    /// 飞机拖尾
    /// </summary>
    public static GameObject PlayFlightTrailEffect(Transform itemFlightTrans, Transform uiRoot)
    {
        // Parented to the flying item so the trail follows it.
        return PlayEffect(EFFECT_CROSS_TRAIL, itemFlightTrans, itemFlightTrans.position,  0f); 
    }

    /// <summary>
    /// 飞机落到目标消除点
    /// </summary>
    public static GameObject PlayFlightHitTargetEffect(Transform itemFlightTrans, Transform uiRoot)
    {
        Vector3 pos = itemFlightTrans.position;
        return PlayEffect(EFFECT_CROSS_HIT_TARGET, pos, 1.5f);
    }

    #endregion

    public static void PlayBoostEffect(Transform trans)
    {
        PlayEffect(EFFECT_BOOST_EFFECT, trans.position, 1.5f);
    }
    
    public static void PlayDoublePlaneBoostEffect()
    {
        GameObject planeft =  PlayEffect("FX_Plane_Animation" , Vector3.zero,  3f);
        // Played at world zero, then recentred on its layer parent so it sits at that layer's
        // origin.
        planeft.transform.localPosition = Vector3.zero;
    }
    
    // 节点提示 - 所有提示
    public static GameObject PlayIndicateNodeEffect(PuzzleNodeInstance node)
    {
        GameObject go = null;
        // Only normal nodes get an indicator; any other type returns null, so callers must handle
        // a null result.
        if (node.Type == NodeType.Normal)
        {
            string path = INDICAT_EFFECT + node.Value.ToString().ToLower();
            Vector3 pos = node.SceneNode.transform.position;
            
            go = PlayEffect(path, node.SceneNode.transform, pos , 0f, 1f);
        }
        return go;
    }
}
