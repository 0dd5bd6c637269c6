/*
 * Pops the blocks of a shaped pattern around a trigger block in timed waves. The constructor
 * builds the pattern's block lists and records every covered block as locked. It also reads the
 * step, pre-pop and unlock delays by parameter name. StartPop then chains PreparePop, ExecutePop
 * and OnPopFinish: the blocks are locked, each wave is popped one step delay after the previous
 * one, and blocks still in the locked set are unlocked at the end. Line patterns stop early when a
 * pop reports an obstruction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public abstract class PuzzlePopGroupPattern : PuzzlePopGroup
{
	/// <summary>
	/// Filled from the pattern's block list during construction. PopOneStep removes each current
	/// block as it pops, so OnPopFinish unlocks only blocks that were never reached.
	/// </summary>
	private HashSet<PuzzleBlockInstance> _lockedBlocks = new HashSet<PuzzleBlockInstance>();

	/// <summary>
	/// Holds the four line patterns, built in the static constructor. Only these patterns let an
	/// obstructing pop end the whole sequence.
	/// </summary>
	private static HashSet<PuzzlePatternGroup.Pattern> CanBeObstruct;

	private BlastEffect _BlastEffect;

	public PuzzlePatternGroup.Pattern pattern { get; protected set; }

	protected int[] patOffset;

	protected int[] patRange;

	protected float mStepDelay;

	protected float _delayBeforePop;

	protected float _delayBeforeUnlock;

	public PuzzlePopGroupPattern(string paraName, EliminateType eliType, PuzzleBlockInstance triggerBlock, PuzzlePatternGroup.Pattern pat, int[] offset, int[] range) : base(triggerBlock)
	{
		pattern = pat;
		patOffset = offset;
		patRange = range;
		_BlastEffect = new BlastEffect();
		_BlastEffect.Init(paraName, pat, eliType);
		// GetPopListInfo builds the pattern from pattern, patOffset and patRange, so it must run
		// after those three are assigned.
		mInfo = GetPopListInfo(triggerBlock, null, eliType);
		RuntimeSingleton<EliminateConfiguration>.Instance.GetEliminateProperty(paraName, out mStepDelay, out _delayBeforePop, out _delayBeforeUnlock);
		mPoppingMethod.TriggerBlock = triggerBlock;
		mPoppingMethod.Pat = pat;
	}

	public override bool NeedPlayPopAnim()
	{
		return pattern == PuzzlePatternGroup.Pattern.All;
	}

	protected override void StartPop()
	{
		ActionSequence actionSequence = new ActionSequence();
		actionSequence.AddAction(PreparePop);
		actionSequence.AddAction(ExecutePop);
		actionSequence.AddAction(OnPopFinish);
		actionSequence.Start();
	}

	protected virtual void PreparePop(Action postFinishCB)
	{
		foreach (PuzzleBlockInstance lockedBlock in _lockedBlocks)
		{
			lockedBlock.Lock(true);
		}
		postFinishCB.Invoke();
	}

	private void ExecutePop(Action postFinishCB)
	{
		SimpleSingleton<GarvoraCoroutine>.Instance.StartCoroutine(ExecutePopInternal(postFinishCB));
	}

	private IEnumerator ExecutePopInternal(Action postFinishCB)
	{
		yield return new GarvoraWaitForSeconds(_delayBeforePop);
		PuzzleBlockInstance lastBlock = null;
		List<PopBlockList>.Enumerator itor = mInfo.GetPopBlockListItor();
		// Waits one step delay after each wave. The loop stops when the list runs out or when
		// PopOneStep returns false, which happens only on an obstruction in a line pattern.
		// postFinishCB runs in both cases.
		while (itor.MoveNext() && PopOneStep(itor.Current, out lastBlock))
		{
			yield return new GarvoraWaitForSeconds(mStepDelay);
		}
		postFinishCB();
	}

	/// <summary>
	/// Returns false only when a current block in this wave obstructs and the pattern is a line;
	/// later blocks of that wave are then left unpopped. Blocks that are no longer current are
	/// skipped but still become lastBlock.
	/// </summary>
	protected virtual bool PopOneStep(PopBlockList list, out PuzzleBlockInstance lastBlock)
	{
		lastBlock = null;
		foreach (PuzzleBlockInstance directPop in list.DirectPopList)
		{
			lastBlock = directPop;
			if (!directPop.IsCurrentBlock())
			{
				continue;
			}
			_lockedBlocks.Remove(directPop);
			if (PopFirstNode(directPop) && CanBeObstruct.Contains(pattern))
			{
				return false;
			}
		}
		return true;
	}

	protected virtual void OnPopFinish(Action postFinishCB)
	{
		foreach (PuzzleBlockInstance lockedBlock in _lockedBlocks)
		{
			lockedBlock.Lock(false);
		}
		postFinishCB.Invoke();
	}

	/// <summary>
	/// Neighbours found in the extra list get a blast capped at Slight. The block itself is then
	/// popped with a cap of Normal, and SinglePop's obstruct flag is returned.
	/// </summary>
	protected bool PopFirstNode(PuzzleBlockInstance block)
	{
		List<PuzzleBlockInstance> activeNeighbours = block.GetActiveNeighbours();
		for (int i = 0; i < activeNeighbours.Count; i++)
		{
			if (mInfo.ExtraBlockList.Contains(activeNeighbours[i]))
			{
				SinglePopExtra(activeNeighbours[i], _BlastEffect.GetBlastType(block, BlastType.Slight));
			}
		}
		return SinglePop(block, _BlastEffect.GetBlastType(block, BlastType.Normal));
	}

	protected virtual bool SinglePop(PuzzleBlockInstance block, BlastType blastType)
	{
		PopedResult popResult = new PopedResult(PopResult.NotAppear);
		// The timer starts when this block pops, which is at least the pre-pop delay after the
		// sequence began, so the difference is used. For example, an unlock delay of 0.5 and a
		// pre-pop delay of 0.2 unlock the block 0.3 after it pops.
		SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(_delayBeforeUnlock - _delayBeforePop, delegate
		{
			block.Lock(false);
		});
		if (block.IsActiveSceneBlock())
		{
			block.SceneBlock.PanBlock.DoHighlight();
		}
		SwitchConfiguration instance = RuntimeSingleton<SwitchConfiguration>.Instance;
		PuzzleNodeInstance stayingNode = block.StayingNode;
		if (stayingNode != null && ShouldPlayBlastAnimation(stayingNode, true))
		{
			bool canLockInPop = stayingNode.CanLockInPop();
			BlastType blastType2 = _BlastEffect.GetBlastType(block, BlastType.Normal);
			// Keeps whichever of the passed and computed blast types is lower in enum order, so
			// the caller's value acts as an upper limit.
			blastType = ((blastType2 >= blastType) ? blastType : blastType2);
			// The blast, and the node's scene pop in its callback, play only when this pop reports
			// Destroy.
			popResult = PopOneBlock(stayingNode.StayingBlock, false, false, false);
			if (popResult.popResult == PopResult.Destroy)
			{
				_BlastEffect.DoBlast(block, TriggerBlock, canLockInPop, blastType, delegate
				{
					mPoppingMethod.HasPlayedHighlightEffect = true;
					stayingNode.PopScene(mPoppingMethod);
				});
			}
		}
		else
		{
			popResult = PopOneBlock(block, false, true, false);
		}
		return popResult.Obstruct;
	}

	protected void SinglePopExtra(PuzzleBlockInstance block, BlastType blastType)
	{
		SwitchConfiguration instance = RuntimeSingleton<SwitchConfiguration>.Instance;
		if (block.StayingNode == null)
		{
			return;
		}
		PuzzleNodeInstance stayingNode = block.StayingNode;
		if (ShouldPlayBlastAnimation(stayingNode, false))
		{
			BlastType blastType2 = _BlastEffect.GetBlastType(block, BlastType.Normal);
			blastType = ((blastType2 >= blastType) ? blastType : blastType2);
			if (blastType != BlastType.None)
			{
				_BlastEffect.DoBlast(block, TriggerBlock, false, blastType, null);
			}
		}
	}

	/// <summary>
	/// Plays only for a node that is normal, is not the trigger, is not dropping, is not merging
	/// into an item and is not part of an all-colour pop. The effect must also have a blast. When
	/// shouldPop is true, a node with a target position is excluded as well.
	/// </summary>
	protected bool ShouldPlayBlastAnimation(PuzzleNodeInstance node, bool shouldPop)
	{
		bool hasTargetPosition = GameMain.Instance.GetTargetPosition(node, out var _);
		bool mergesToItem = node.PopMethod != null && node.PopMethod.PoppingGroup.IsMergeToItem();
		bool shouldPlay = node != mTrigger;
		shouldPlay = shouldPlay && !node.IsInState(PuzzleNodeFSM.StateUniqueId.Dropping);
		shouldPlay = shouldPlay && node.IsNormalNode() && (!hasTargetPosition || !shouldPop) && !mergesToItem && !IsInFivePop(node);
		return shouldPlay && _BlastEffect.HaveBlast();
	}

	public override bool CanPop()
	{
		return true;
	}

	private bool IsInFivePop(PuzzleNodeInstance node)
	{
		return node.PopMethod != null && node.PopMethod.PoppingGroup is PuzzlePopGroupAllColor;
	}

	protected virtual PopBlockListInfo GetPopListInfo(PuzzleBlockInstance triggerBlock, PuzzleNodeInstance moveTarget, EliminateType eliminateType)
	{
		PuzzlePatternGroup puzzlePatternGroup = new PuzzlePatternGroup(triggerBlock, pattern, patOffset, patRange, this, NodeValue.None, true);
		PopBlockListInfo blockInfo = puzzlePatternGroup.BlockInfo;
		for (int i = 0; i < puzzlePatternGroup.BlockList.Count; i++)
		{
			_lockedBlocks.Add(puzzlePatternGroup.BlockList[i]);
		}
		return blockInfo;
	}

	/// <summary>
	/// Pull blasts add the x and y distances, while other blasts take the larger of the two.
	/// Example: step delay 0.1, pre-pop delay 0.2, and a block 2 across and 3 down from the
	/// trigger. A pull blast gives 0.2 + 0.5 = 0.7; any other gives 0.2 + 0.3 = 0.5.
	/// </summary>
	private float GetDelayTime(PuzzleBlockInstance block)
	{
		int dx = Mathf.Abs(block.Coord.x - TriggerBlock.Coord.x);
		int dy = Mathf.Abs(block.Coord.y - TriggerBlock.Coord.y);
		float delay;
		if (_BlastEffect.IsPullBlast())
		{
			delay = _delayBeforePop + dx * mStepDelay + dy * mStepDelay;
		}
		else
		{
			delay = _delayBeforePop + ((dx <= dy) ? (dy * mStepDelay) : (dx * mStepDelay));
		}
		return delay;
	}

	protected override void PutSourceStateInPopMethod()
	{
		if (Trigger != null)
		{
			mPoppingMethod.AddStatuses(Trigger.PuzzleStatuses);
		}
		foreach (IPoppable puzzleStatus in TriggerBlock.PuzzleStatuses)
		{
			// A trigger-block status is copied only when there is no triggering method or
			// PopRuleOne accepts the status's type against that method.
			if (mTriggerPopingMethod == null || PopingHelper.PopRuleOne(mTriggerPopingMethod, puzzleStatus.PopableType))
			{
				mPoppingMethod.AddStatus(puzzleStatus);
			}
		}
	}

	static PuzzlePopGroupPattern()
	{
		HashSet<PuzzlePatternGroup.Pattern> hashSet = new HashSet<PuzzlePatternGroup.Pattern>();
		hashSet.Add(PuzzlePatternGroup.Pattern.LineDown);
		hashSet.Add(PuzzlePatternGroup.Pattern.LineUp);
		hashSet.Add(PuzzlePatternGroup.Pattern.LineLeft);
		hashSet.Add(PuzzlePatternGroup.Pattern.LineRight);
		CanBeObstruct = hashSet;
	}
}
