/*
 * An item node that sends planes at target blocks chosen by PlaneUtility when its scene node pops.
 * Each plane is a pop group given a direction index and popped only if CanPop allows it. For
 * Merged_Area3_Cross and Merged_HV1_Cross, the first plane also carries extra pop groups aimed at
 * its target block.
 */
using PelviRio;
using System.Collections.Generic;

public class PuzzleItemNodeWithCross : PuzzleItemNodeInstance
{
	public PuzzleItemNodeWithCross(PuzzlePatternGroup.Pattern pattern, NodeKey key, ItemKey iKey, PuzzleBlockInstance block)
		: base(pattern, key, iKey, block)
	{
	}

	/// <summary>
	/// A cross merged with a cross launches 3 planes; every other type launches 1.
	/// </summary>
	private int GetBasePlaneCount()
	{
		return (base.Type == NodeType.Merged_Cross_Cross) ? 3 : 1;
	}

	/// <summary>
	/// The double-plane boost doubles the base count, e.g. 3 becomes 6.
	/// </summary>
	private int GetPlaneCount()
	{
		int basePlaneCount = GetBasePlaneCount();
		if (PuzzleGameMain.PuzzleScene.PuzzleBoostMag.IsDoublePlane)
		{
			return basePlaneCount * 2;
		}
		return basePlaneCount;
	}

	protected override void OnSceneNodePoped()
	{
		base.OnSceneNodePoped();
		int planeCount = GetPlaneCount();
		int basePlaneCount = GetBasePlaneCount();
		List<PuzzleBlockInstance> targetBlock = PlaneUtility.GetTargetBlock(PuzzleGameMain.PuzzleScene.CurrentBoard, StayingBlock, planeCount);
		for (int i = 0; i < targetBlock.Count; i++)
		{
			PuzzlePopGroupPlane puzzlePopGroupPlane = new PuzzlePopGroupPlane(this, targetBlock[i], base.PopMethod);
			List<PuzzlePopGroup> list = SetCarryPopGroup(i, targetBlock[i], base.PopMethod);
			for (int j = 0; list != null && j < list.Count; j++)
			{
				puzzlePopGroupPlane.AddCarryPopGroup(list[j]);
			}
			// Gets the base count, not the boosted one, along with the plane's index.
			puzzlePopGroupPlane.SetDirectionIndex(i, basePlaneCount);
			if (puzzlePopGroupPlane.CanPop())
			{
				puzzlePopGroupPlane.Pop();
			}
		}
	}

	/// <summary>
	/// Only the first plane carries extra groups; every other index returns null, which the
	/// caller's loop treats as none.
	/// </summary>
	private List<PuzzlePopGroup> SetCarryPopGroup(int index, PuzzleBlockInstance targetBlock, PuzzlePoppingMethod originPopMethod)
	{
		if (index != 0)
		{
			return null;
		}
		switch (base.Type)
		{
		case NodeType.Merged_Area3_Cross:
		{
			// An area pop group at the target, copying the original pop method's statuses.
			PuzzlePopGroup puzzlePopGroup = PuzzlePopGroupFactory.CreatPuzzlePopGroup(PuzzlePatternGroup.Pattern.Area, targetBlock);
			puzzlePopGroup.CopyPopMethodStatuses(originPopMethod);
			List<PuzzlePopGroup> list = new List<PuzzlePopGroup>();
			list.Add(puzzlePopGroup);
			return list;
		}
		case NodeType.Merged_HV1_Cross:
		{
			List<PuzzlePopGroup> popGroups = new List<PuzzlePopGroup>();
			// Line groups at the target, oriented by IsVerticle and hidden, so they show up only
			// through the plane that carries them.
			List<PuzzlePopGroupLine> lineGroups = PuzzlePopGroupLine.CreatPopGroupLine(IsVerticle(base.SourceNodes), targetBlock);
			foreach (PuzzlePopGroupLine item in lineGroups)
			{
				item.CopyPopMethodStatuses(originPopMethod);
				item.SetGameSceneVisible(false);
				popGroups.Add(item);
			}
			return popGroups;
		}
		}
		return null;
	}

	/// <summary>
	/// Reads the first two source nodes, so at least two are required. With an HV1 source the
	/// result is true when GarvoraRandom.Range(0, 2) returns 0. Otherwise it is true if either
	/// source is V1, and false in every remaining case.
	/// </summary>
	private bool IsVerticle(List<PuzzleNodeInstance> sourceNodes)
	{
		bool result = false;
		if (sourceNodes[0].Type == NodeType.HV1 || sourceNodes[1].Type == NodeType.HV1)
		{
			result = (GarvoraRandom.Range(0, 2) == 0);
		}
		else if (sourceNodes[0].Type == NodeType.V1 || sourceNodes[1].Type == NodeType.V1)
		{
			result = true;
		}
		return result;
	}
}
