/*
 * Central mapping from node types to runtime node objects, resource names and table-loaded basic
 * properties, plus seeded weighted drops. CreateNodeInstance and LoadNode are plain switches over
 * NodeType. GetNodeBasicProp fills a static dictionary from an asset on first use and serves later
 * calls from it. GetRandomProp draws from one static LCG shared by every caller, so InitState sets
 * the whole sequence, and CreateItemFromNormal also consumes draws from it.
 */
using System.Collections.Generic;
using Garvora;
using PelviRio;

public static class NodeFactory
{
    #region 方法

    /// <summary>
    /// A single static generator: every weighted drop advances it, so the same seed and the same
    /// call order give the same drops.
    /// </summary>
    static IRandomGenerator _randomGenerator = new LCG();
    /// <summary>
    /// 初始化Next产生时的种子并过掉lastValue次随机数
    /// </summary>
    /// <param name="seed"></param>
    /// <param name="lastValue"></param>
    public static void InitState(uint seed, uint lastValue)
    {
        _randomGenerator.InitState(seed, lastValue);
    }

    public static PuzzleNodeInstance CreateNodeInstance(NodeKey key, PuzzleBlockInstance block,
        List<PuzzleBlockInstance> subBlocks)
    {
        // Types without a case return null, so callers must handle a missing instance.
        switch (key.Prop.Type)
        {
            case NodeType.Normal:
                return new PuzzleNodeNormal(key, block);
            case NodeType.DropCollect:
            case NodeType.LockedNone:
            case NodeType.Nut:
            case NodeType.Gift:
                return new PuzzleNodeBasic(key, block);
            case NodeType.DiscolorBall:
                return new PuzzleNodeDiscolorBall(key, block);
            case NodeType.Foam:
                return new PuzzleNodeFoam(key, block);
            case NodeType.PropBlocker:
                return new PuzzleNodePropBlocker(key, block);
            case NodeType.Cracker:
                return new PuzzleNodeCracker(key, block);
            case NodeType.SubSnowMan:
                return new PuzzleSubSnowMan(key, block);
            case NodeType.SnowMan:
                return new PuzzleNodeSnowMan(key, block, subBlocks);
            // H1 and V1 receive identical arguments, so any difference between the two lines comes
            // from the key's type.
            case NodeType.H1:
                return new PuzzleItemNodeLine(key,
                    new ItemKey(PuzzlePatternGroup.Offset1, PuzzlePatternGroup.RangeUnimitedLine1), block);
            case NodeType.V1:
                return new PuzzleItemNodeLine(key,
                    new ItemKey(PuzzlePatternGroup.Offset1, PuzzlePatternGroup.RangeUnimitedLine1), block);
            case NodeType.Cross:
                return new PuzzleItemNodeWithCross(PuzzlePatternGroup.Pattern.Cross, key,
                    new ItemKey(PuzzlePatternGroup.Offset3, PuzzlePatternGroup.RangeCross3), block);
            case NodeType.Area3:
                return new PuzzleItemNodeInstance(PuzzlePatternGroup.Pattern.Area, key,
                    new ItemKey(PuzzlePatternGroup.Offset5, PuzzlePatternGroup.RangeCross5), block);
            case NodeType.All:
                return new PuzzleItemNodeAll(key, null, block);
            case NodeType.Merged_HV1:
                return new PuzzleItemNodeMergeLineLine(key,
                    new ItemKey(PuzzlePatternGroup.Offset1, PuzzlePatternGroup.RangeUnimitedLine1), block);
            case NodeType.Merged_HV3:
                return new PuzzleItemNodeMergedLineArea(key,
                    new ItemKey(PuzzlePatternGroup.Offset3, PuzzlePatternGroup.RangeUnlimitedLine3), block);
            case NodeType.Merged_Area5:
                return new PuzzleItemNodeInstance(PuzzlePatternGroup.Pattern.Area, key,
                    new ItemKey(PuzzlePatternGroup.Offset7, PuzzlePatternGroup.RangeCross7), block);
            // Merged_Area3_Cross and Merged_HV1_Cross get exactly the same pattern, offset and
            // range as a plain Cross.
            case NodeType.Merged_Area3_Cross:
                return new PuzzleItemNodeWithCross(PuzzlePatternGroup.Pattern.Cross, key,
                    new ItemKey(PuzzlePatternGroup.Offset3, PuzzlePatternGroup.RangeCross3), block);
            case NodeType.Merged_HV1_Cross:
                return new PuzzleItemNodeWithCross(PuzzlePatternGroup.Pattern.Cross, key,
                    new ItemKey(PuzzlePatternGroup.Offset3, PuzzlePatternGroup.RangeCross3), block);
            case NodeType.Merged_Cross_Cross:
                return new PuzzleItemNodeWithCross(PuzzlePatternGroup.Pattern.Area, key,
                    new ItemKey(PuzzlePatternGroup.Offset3, PuzzlePatternGroup.RangeArea3), block);
            case NodeType.Merged_All_All:
                return new PuzzleItemNodeAllAll(PuzzlePatternGroup.Pattern.All, key, null, block);
        }

        return null;
    }

    /// <summary>
    /// 根据节点指示和块的状态获取节点对应的资源路径
    /// </summary>
    /// <param name="prop"></param>
    /// <returns></returns>
    public static string LoadNode(NodeInitProp prop)
    {
        switch (prop.Type)
        {
            case NodeType.DropCollect:
                return "PuzzleNodeSpice";
            case NodeType.H1:
            case NodeType.V1:
                return "PuzzleNodeItemLine1";
            case NodeType.Area3:
                return "PuzzleNodeItemArea3";
            case NodeType.Merged_HV1:
                return "PuzzleNodeItemHV";
            case NodeType.Merged_HV3:
                return "PuzzleNodeItemLineArea";
            case NodeType.Cross:
                return "PuzzleNodeItemCross";
            case NodeType.Merged_Area5:
                return "PuzzleNodeItemAA";
            case NodeType.Merged_Area3_Cross:
                return "PuzzleNodeItemAreaCross";
            case NodeType.Merged_HV1_Cross:
                return "PuzzleNodeItemLineCross";
            case NodeType.Merged_Cross_Cross:
                return "PuzzleNodeItemCrossCross";
            case NodeType.Merged_All_All:
                return "PuzzleNodeItemAllAll";
            case NodeType.All:
                return "PuzzleNodeItemAll";
            case NodeType.LockedNone:
                return "PuzzleNodeCake";
            case NodeType.Normal:
                // A None value gives the bare name; any other value appends its enum name, so each
                // value needs its own asset.
                return "PuzzleNodeNormal" + (prop.Value == NodeValue.None ? string.Empty : prop.Value.ToString());
            case NodeType.Gift:
                return "PuzzleNodeGift";
            case NodeType.Cracker:
                // HitPoint 3 yields PuzzleNodeLight3; values below 2 get a fixed name instead.
                return prop.HitPoint >= 2 ? ("PuzzleNodeLight" + prop.HitPoint) : "去除该关卡的老1血爆竹";
            case NodeType.SubSnowMan:
                return "PuzzleNodeSubSnowMan";
            case NodeType.SnowMan:
                return "PuzzleNodeSnowMan";
            case NodeType.PropBlocker:
                return prop.HitPoint <= 2 ? "PuzzleNodePropBlocker" : "去除该关卡的老三血曲奇";
            case NodeType.Foam:
                return "PuzzleNodeChocolate";
            case NodeType.Nut:
                return "PuzzleNodeNut";
            case NodeType.DiscolorBall:
                return "PuzzleNodeDiscolorBall";
        }

        // Unlisted types give an empty name.
        return string.Empty;
    }

    public static NodeBasicProp GetNodeBasicProp(NodeType type)
    {
        if (_nodeBasicPropDic == null)
        {
            LoadNodeBasicProp();
        }

        // The Dictionary indexer throws KeyNotFoundException when the loaded table has no row for
        // the type.
        return _nodeBasicPropDic[type];
    }

    static Dictionary<NodeType, NodeBasicProp> _nodeBasicPropDic = null;

    private static void LoadNodeBasicProp()
    {
        // The asset is loaded once through GameAssetManager, and each row is indexed by its own
        // NodeType.
        _nodeBasicPropDic = new Dictionary<NodeType, NodeBasicProp>();
        var data =
            Singleton<GameAssetManager>.Instance
                .LoadAsset<NodeBasicPropList>("Excels/Match/BasicNodeProp");
        GameDebug.Assert(data, "File Not Find Excels/Match/BasicNodeProp");
        // Dictionary.Add throws if two rows share a NodeType, so the table must list each type
        // once.
        for (int i = 0; i < data.props.Length; i++)
        {
            _nodeBasicPropDic.Add(data.props[i].NodeType, data.props[i]);
        }
    }
    #endregion

    #region 随机数相关
    //获取随机节点
    public static LevelData.DropProp GetRandomProp(this List<LevelData.DropProp> propList,
        List<NodeInitProp> notAcceptablePropList)
    {
        float sum = 0;
        float[] weightsInUsefulList = new float[propList.Count];
        for (int i = 0; i < propList.Count; ++i)
        {
            // Excluded props keep their slot with weight 0, so indexes in the weight array still
            // match propList.
            bool contains = notAcceptablePropList != null && notAcceptablePropList.Contains(propList[i].Prop);
            weightsInUsefulList[i] = contains ? 0f : propList[i].ForceWeight;
            sum += weightsInUsefulList[i];
        }

        // Roulette draw. For example, weights 2, 0 and 3 give a sum of 5. A draw of 4 passes index
        // 0 (4 > 2, leaving 2), skips the zero slot, and stops at index 2 because 3 >= 2.
        float rnd = _randomGenerator.NextFloat(0, sum);

        for (int i = 0; i < weightsInUsefulList.Length; i++)
        {
            // The non-zero test keeps excluded or zero-weight props from being chosen, even after
            // rnd has been reduced to 0.
            if (weightsInUsefulList[i] != 0 && weightsInUsefulList[i] >= rnd)
            {
                return propList[i];
            }
            else
            {
                rnd = rnd - weightsInUsefulList[i];
            }
        }

        // Reached only if the draw exceeds every remaining weight, for example when the list is
        // empty or all weights are zero.
        return null;
    }

    public static void CreateItemFromNormal(PuzzleBlockInstance bi)
    {
        PowerConfiguration p = RuntimeSingleton<PowerConfiguration>.Instance;
        // The configured transform items are copied into a new list before drawing, and nothing is
        // excluded.
        LevelData.DropProp prop = new List<LevelData.DropProp>(p.TransformItems).GetRandomProp(null);
        NodeKey key = new NodeKey();
        key.Force = true;
        key.Prop = prop.Prop;
        key.GeneratingEff = "FX_LastBouns_Target";
        bi.ExecuteKey(key);
    }
    #endregion
}
