/*
 * Searches the board for a place where a match shape is one move from complete, and accepts it
 * only if a caller-supplied check agrees. GetPotentialPlace tries each pattern at anchors across
 * the active rect. GetPotentialPlaceIn collects the pattern's blocks, swaps one match-point block
 * for an outside neighbour that CanMatchFromPoint allows, and passes the list to check. The first
 * list that check accepts is returned; one list object is reused and cleared between anchors.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PelviRio;

public static class PlaceNodes
{
	public static List<PuzzleBlockInstance> GetPotentialPlace(List<MatchPattern> patternList, Func<List<PuzzleBlockInstance>, bool> check,PuzzleBoard board)
	{
		var result = new List<PuzzleBlockInstance>();
		var rect = board.ActiveRect;
		// A random start pattern and anchor offset spread results over the board, but the loops
		// still try every pattern at every anchor before returning null.
		var patternIndex = GarvoraRandom.Range(0, patternList.Count);
		var rectXOffset = GarvoraRandom.Range(rect.xMin, rect.xMax);
		var rectYOffset = GarvoraRandom.Range(rect.yMin, rect.yMax);
        
		for (int patternOffset = 0; patternOffset < patternList.Count; patternOffset++)
		{
			var index = (patternIndex + patternOffset) % patternList.Count;       
			for (int x = 0; x < rect.width; x++)
			{
				int xIndex = (rectXOffset + x).Repeat(rect.xMin, rect.width);
				for (int y = 0; y < rect.height; y+=1)
				{
					var yIndex = (rectYOffset + y).Repeat(rect.yMin, rect.height);
					result = GetPotentialPlaceIn(patternList[index], new FastVector2Int(xIndex, yIndex), check, board, result);
					if(result!=null && result.Count!=0)
					{
						return result;
					}
					result.Clear();
				}
			}
		}
		return null;
	}
	/// <summary>
	/// True when fromPoint is not any pattern cell placed at matchPoint, so the neighbour must come
	/// from outside the shape.
	/// </summary>
	private static bool NotInPattern(List<FastVector2Int> pattern,FastVector2Int fromPoint,FastVector2Int matchPoint)
	{
		var result = true;
		for (int i = 0; i < pattern.Count; ++i)
		{
			var temp = pattern[i];
			if (temp.x + matchPoint.x == fromPoint.x)
			{
				if (pattern[i].y + matchPoint.y == fromPoint.y)
				{
					result = false;
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Accepts a neighbour that is outside the shape and on an active coordinate, provided
	/// MatchHelper reports both it and the target cell as movable.
	/// </summary>
	private static bool CanMatchFromPoint(FastVector2Int matchPoint,List<FastVector2Int> patternList, FastVector2Int matchToPoint,FastVector2Int matchFromPoint, PuzzleBoard board)
	{		
		bool result = false;
		if (NotInPattern(patternList, matchFromPoint, matchPoint))
		{
				if (board.IsCoordActive(matchFromPoint.x,matchFromPoint.y))
				{
					if (MatchHelper.IsCanMoveBlock(matchFromPoint,board))
					{
						if (MatchHelper.IsCanMoveBlock(matchToPoint, board))
						{
							result = true;
						}
					}
				}
		}
		return result;
	}
    /// <summary>
    /// Returns the first list that check accepts, or an emptied list. Match points are tried from a
    /// random start, and directions in DirectionList order. After each rejection the swap is
    /// undone, so the next try starts from the full shape.
    /// </summary>
    private static List<PuzzleBlockInstance> GetPotentialPlaceIn(MatchPattern matchPattern, FastVector2Int matchPoint, Func<List<PuzzleBlockInstance>, bool> check,PuzzleBoard board ,List<PuzzleBlockInstance> resultList = null)
	{
		var result = resultList;
		bool legalArea = true;
		// Every shape cell must pass IsLegalBlock at this anchor; a single failure skips the
		// anchor.
		for (int i = 0; i < matchPattern.PriorityList.Count; ++i)
		{
			if (!MatchHelper.IsLegalBlock(matchPoint + matchPattern.PriorityList[i], board))
			{
				legalArea = false;
				break;
			}
		}
		if (legalArea)
		{
			var matchToPoint = FastVector2Int.zero;
			var matchFromPoint = FastVector2Int.zero;
			int offsetSeed = GarvoraRandom.Range(0, matchPattern.MatchPointList.Count);
			if(resultList ==null)
			{
				result = new List<PuzzleBlockInstance>();
			}
			else
			{
				result = resultList;
			}


			for(int p = 0 ; p < matchPattern.PriorityList.Count;++p)
			{
				result.Add(board.GetBlock(matchPoint + matchPattern.PriorityList[p]));
			}

			for (int j = 0; j < matchPattern.MatchPointList.Count; ++j)
			{
				int indexOffset = (offsetSeed + j) % matchPattern.MatchPointList.Count;
				matchToPoint = matchPoint + matchPattern.MatchPointList[indexOffset];
				for (int d = 0; d < PotentialPopGroup.DirectionList.Count; ++d)
				{
					matchFromPoint = matchToPoint + PotentialPopGroup.DirectionList[d];
					if (CanMatchFromPoint(matchPoint, matchPattern.PriorityList, matchToPoint, matchFromPoint, board))
					{
						result.Remove(board.GetBlock(matchToPoint));
						result.Add(board.GetBlock(matchFromPoint));
						if (check(result))
						{
							return result;
						}
						result.Remove(board.GetBlock(matchFromPoint));
						result.Add(board.GetBlock(matchToPoint));
					}
				}
			}
		}
		if(result !=null)
		{
			result.Clear();
		}
		return result;
	}
}
