/*
 * Orders poppable states by their position in PopingHelper.TypePriorityList. Types missing from
 * the list share one rank after all listed types.
 */
using System.Collections.Generic;

/// <summary>
/// 按 PopingHelper.TypePriorityList 的顺序排列（从上层到下层），同类型视为相同。
/// </summary>
public class PoppableComparer : IComparer<IPoppable>
{
    public int Compare(IPoppable x, IPoppable y)
    {
        return Com(x, y);
    }

    public static int Com(IPoppable a, IPoppable b)
    {
        return Priority(a.PopableType) - Priority(b.PopableType);
    }

    private static int Priority(PopableElementType type)
    {
        int index = PopingHelper.TypePriorityList.IndexOf(type);
        // An unlisted type ranks at Count, after every listed index.
        return index < 0 ? PopingHelper.TypePriorityList.Count : index;
    }
}
