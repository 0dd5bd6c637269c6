/*
 * Holds one match shape: its node type, its cells in priority order, and the subset of those cells
 * whose absence leaves no match.
 */
using System.Collections.Generic;
public class MatchPattern
{
	public NodeType ItemType;
	public List<FastVector2Int> PriorityList;
	public List<FastVector2Int> MatchPointList;
	public MatchPattern(NodeType type, List<FastVector2Int> priorityList, List<FastVector2Int> matchPointList)
	{
		this.ItemType = type;
		this.PriorityList = priorityList;
		this.MatchPointList = matchPointList;
	}
}
