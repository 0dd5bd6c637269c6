/*
 * Holds one repair entry: its id, icon prefix, a selection count and arrays of selection names and
 * costs.
 */
using UnityEngine;


public class RepairBaseInfoData
{
    public string RepairId;
    public string IconPrefix;
    public int SelectCount;
    public string[] SelectNameArray;
    public int[] SelectCostArray;
}
