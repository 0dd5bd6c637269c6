/*
 * Holds one candidate swap: the item type it would make, the matched positions, and the from and
 * to positions. The copy constructor gives the copy its own match list, and Tmp is one shared
 * instance. Clear resets only the type and the match list, leaving both positions as they were.
 */
using System.Collections.Generic;

public class PotentialSwitch
{
    public static PotentialSwitch Tmp = new PotentialSwitch();
    public NodeType ItemType;
    public List<FastVector2Int> MatchList = new List<FastVector2Int>();
    public FastVector2Int MatchPositionTo;
    public FastVector2Int MatchPositionFrom;
    public PotentialSwitch(PotentialSwitch value)
    {
        ItemType = value.ItemType;
        MatchPositionFrom = value.MatchPositionFrom;
        MatchPositionTo = value.MatchPositionTo;
        MatchList = new List<FastVector2Int>(value.MatchList);
    }

    public PotentialSwitch()
    {
    }


    public void Clear()
    {
        ItemType = NodeType.None;
        MatchList.Clear();
    }
}
