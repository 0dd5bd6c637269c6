/*
 * Flies a plane from a trigger node to one target block, pops that block, then pops any groups the
 * plane carries. The constructor builds a one-entry pop list holding only the target. StartPop
 * creates the plane and runs the registered steps in order: the target is marked and the plane
 * flies, the list is popped on arrival, and PostPop plays the effect, releases the target and
 * fires each carried group.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PuzzlePopGroupPlane : PuzzlePopGroup
{
	private PuzzleBlockInstance _targetBlock;

	private GamePlane _gamePlane;

	private int _index;

	private int _directionCount;

	private List<PuzzlePopGroup> _carryingPopGroups = new List<PuzzlePopGroup>();

	public override PuzzlePopGroupType GroupType => PuzzlePopGroupType.Plane;

	public PuzzlePopGroupPlane(PuzzleNodeInstance triggerNode, PuzzleBlockInstance targetBlock, PuzzlePoppingMethod originPopMethod)
		: base(triggerNode.StayingBlock)
	{
		mTrigger = triggerNode;
		_targetBlock = targetBlock;
		CopyPopMethodStatuses(originPopMethod);
		mInfo = new PopBlockListInfo(1);
		mInfo.AddMainPopListItem(0, targetBlock);
	}

	protected override PuzzlePoppingMethod CreatePoppingMethod()
	{
		PuzzlePoppingMethod result = new PuzzlePoppingMethod(1, NodeValue.None, NodeType.None, EliminateType.Item);
		result.PoppingGroup = this;
		return result;
	}

	/// <summary>
	/// Call this before StartPop, which passes both values to the plane's Setup.
	/// </summary>
	public void SetDirectionIndex(int index, int directionCount)
	{
		_index = index;
		_directionCount = directionCount;
	}

	public void AddCarryPopGroup(PuzzlePopGroup group)
	{
		_carryingPopGroups.Add(group);
	}

	public override bool CanPop()
	{
		return true;
	}

	protected override void StartPop()
	{
		_gamePlane = GamePlane.CreatePlane(mTrigger.SceneNode);
		_gamePlane.Setup(_index, _directionCount);
		RegisterPreparePopFunc(PreparePop);
		RegisterPopFunc(PopPlane);
		RegisterPostPopFunc(PostPop);
		StartPopProcess();
	}

	private void PreparePop(Action finishCallBack)
	{
		PlaneUtility.AddTargetingBlock(_targetBlock);
		_gamePlane.MarkTargetHint(_targetBlock);
		_gamePlane.StartFly(_targetBlock, finishCallBack);
	}

	private void PopPlane(PopBlockList list, Action finishCallBack)
	{
		PopBlockList(list, true, true);
		finishCallBack();
	}

	private void PostPop(Action finishCallBack)
	{
		_gamePlane.PlayPopEffect();
		PlaneUtility.RemoveTargetingBlock(_targetBlock);
		// Each carried group gets this group's ID and popping method even when CanPop refuses it.
		// An area item group shows the area effect on the target whether or not it popped.
		for (int i = 0; i < _carryingPopGroups.Count; i++)
		{
			PuzzlePopGroup puzzlePopGroup = _carryingPopGroups[i];
			puzzlePopGroup.SetID(ID);
			puzzlePopGroup.SetTriggerPopingMethod(PopMethod);
			if (puzzlePopGroup.CanPop())
			{
				puzzlePopGroup.Pop();
			}
			switch (puzzlePopGroup)
			{
			case PuzzlePopGroupItem puzzlePopGroupItem:
				if (puzzlePopGroupItem.pattern == PuzzlePatternGroup.Pattern.Area)
				{
					GamePuzzleNodeItemArea.ShowPopEffect(_targetBlock);
				}
				break;
			}
		}
	}
}
