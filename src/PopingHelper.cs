/*
 * Decides whether a popping method may pop a given element type. For every element type, it reads
 * the result the method reports and picks one of three tables by that result. A table whose entry
 * for that element type contains the asked type refuses the pop. PuzzlePopGroup.GarvoraPop calls
 * this before each status pops itself or acts on a block.
 */
using System;
using System.Collections.Generic;

public static class PopingHelper
{
    /// <summary>
    /// Besides ordering types, this whole list is WallPaper's entry in DestroyDic and NotPopDic. A
    /// Destroy or NotPop result for WallPaper therefore refuses every type listed, including None.
    /// </summary>
    public static List<PopableElementType> TypePriorityList = new List<PopableElementType>
    {
        PopableElementType.WallPaper, 
        PopableElementType.Chain,
        PopableElementType.Node,
        PopableElementType.Cookie,
        PopableElementType.Box,
        PopableElementType.Snowman,
        PopableElementType.Cracker,
        PopableElementType.Ice,
        PopableElementType.Grass,
        PopableElementType.Hidden,
        PopableElementType.Block,
        PopableElementType.None
    };
    /// <summary>
    /// Types treated as the node itself. In GarvoraPop only these set the overall pop result, and a
    /// destroyed status of one of these types is not removed from the node or block.
    /// </summary>
    public static HashSet<PopableElementType> IsNodeSet = new HashSet<PopableElementType>
    {
        PopableElementType.Node,
        PopableElementType.Box,
        PopableElementType.Cookie,
        PopableElementType.Cracker
    };

    /// <summary>
    /// Popable1 take Popable2 to eliminate
    /// </summary>
    private static Dictionary<PopableElementType, List<PopableElementType>> DestroyDic
        = new Dictionary<PopableElementType, List<PopableElementType>>
        {
              {PopableElementType.WallPaper,  TypePriorityList},
              {PopableElementType.Cookie, new List<PopableElementType> {PopableElementType.Node, PopableElementType.Box, PopableElementType.Ice, PopableElementType.Cracker, PopableElementType.Cookie}},
              {PopableElementType.Ice, new List<PopableElementType> {PopableElementType.Grass, PopableElementType.Ice}},
              {PopableElementType.Cracker, new List<PopableElementType> {PopableElementType.Grass, PopableElementType.Ice}},
              {PopableElementType.Grass, new List<PopableElementType> { PopableElementType.Node, PopableElementType.Grass, PopableElementType.Ice}}
        };
    /// <summary>
    /// Entries used when the method reports NotDestroy for the key type.
    /// </summary>
    private static Dictionary<PopableElementType, List<PopableElementType>> NotDestroyDic
        = new Dictionary<PopableElementType, List<PopableElementType>>
        {
              { PopableElementType.Cookie, new List<PopableElementType> {PopableElementType.Node, PopableElementType.Box, PopableElementType.Grass, PopableElementType.Ice, PopableElementType.Cookie}},
              {PopableElementType.Ice, new List<PopableElementType> {PopableElementType.Grass, PopableElementType.Ice}},
              {PopableElementType.Cracker, new List<PopableElementType> {PopableElementType.Node, PopableElementType.Grass, PopableElementType.Ice}},
              {PopableElementType.Grass, new List<PopableElementType> {PopableElementType.Node, PopableElementType.Grass, PopableElementType.Ice}},
              { PopableElementType.Box, new List<PopableElementType> { PopableElementType.Node, PopableElementType.Grass, PopableElementType.Ice}},
              { PopableElementType.Hidden, new List<PopableElementType> { PopableElementType.Hidden }}
        };
    /// <summary>
    /// Entries used when the method reports NotPop for the key type.
    /// </summary>
    private static Dictionary<PopableElementType, List<PopableElementType>> NotPopDic
        = new Dictionary<PopableElementType, List<PopableElementType>>
        {
              {PopableElementType.WallPaper,  TypePriorityList},
              {PopableElementType.Cookie, new List<PopableElementType> {PopableElementType.Grass, PopableElementType.Node, PopableElementType.Box, PopableElementType.Ice, PopableElementType.Cracker, PopableElementType.Cookie}},
              {PopableElementType.Ice, new List<PopableElementType> {PopableElementType.Grass, PopableElementType.Ice}},
              {PopableElementType.Cracker, new List<PopableElementType> {PopableElementType.Grass, PopableElementType.Ice}},
              {PopableElementType.Grass, new List<PopableElementType> {PopableElementType.Node, PopableElementType.Grass, PopableElementType.Ice}},
              { PopableElementType.Hidden, new List<PopableElementType> { PopableElementType.Hidden }}
        };

    /// <summary>
    /// Walks each type from None up to ElementTotal, excluding ElementTotal, and stops at the first
    /// refusal. If the method reports NotDestroy for Ice, NotDestroyDic[Ice] holds Grass, so asking
    /// about Grass returns false. A result other than the three listed selects no table and cannot
    /// refuse.
    /// </summary>
    public static bool PopRuleOne(PuzzlePoppingMethod poppingMethod, PopableElementType type)
    {
        bool canPop = true;
        for (PopableElementType iter = PopableElementType.None;
            iter < PopableElementType.ElementTotal;
            ++iter)
        {
            PopResult popResult = poppingMethod.GetPopResult(iter);
            Dictionary<PopableElementType, List<PopableElementType>> targetDic = null;
            if (popResult == PopResult.Destroy)
            {
                targetDic = PopingHelper.DestroyDic;
            }
            else if (popResult == PopResult.NotDestroy)
            {
                targetDic = PopingHelper.NotDestroyDic;
            }
            else if (popResult == PopResult.NotPop)
            {
                targetDic = PopingHelper.NotPopDic;
            }

            if (targetDic != null && Contains(targetDic, iter, type))
            {
                canPop = false;
                break;
            }
        }
        return canPop;
    }

    public static bool CanPopWithPopMethod(PuzzlePoppingMethod poppingMethod, PopableElementType type)
    {
        return PopRuleOne(poppingMethod, type);
    }

    private static bool Contains(Dictionary<PopableElementType, List<PopableElementType>> dic, PopableElementType key, PopableElementType value)
    {
        // A key with no entry never refuses.
        return dic.ContainsKey(key) && dic[key].Contains(value);
    }
}
