/*
 * Maps game target types to node data and back. A static constructor loads the
 * TargetToNodeTypeConfig CSV into a dictionary keyed by target type, and the three TargetTo
 * lookups read node type, node value and picture name from it. GetTargetType goes the other way
 * using two built-in tables. A node's type is checked first, and Normal or DiscolorBall nodes fall
 * back to a table keyed by their color value. Anything else maps to None.
 */
using System.Collections.Generic;

public static class TargetToNodeTypeConfiguration
{
    static TargetToNodeTypeConfiguration()
    {
        List<TargetToNodeTypeConfigData> datas =
            TalbeDex.CSVReader.ParseCSVFile<TargetToNodeTypeConfigData>(
                "Puzzle/Config/TargetToNodeTypeConfig");
        for (int i = 0; i < datas.Count; i++)
        {
            // Add throws on a repeated TargetType, so each target type may appear on only one row.
            _sConfigDic.Add(datas[i].TargetType, datas[i]);
        }
    }

    public static NodeType TargetToNodeType(GameTargetType type)
    {
        // Indexing throws KeyNotFoundException for a target type with no CSV row; the same holds
        // for the value and picture lookups below.
        return _sConfigDic[type].NodeType;
    }

    public static NodeValue TargetToNodeValue(GameTargetType type)
    {
        return _sConfigDic[type].NodeValue;
    }

    public static string TargetToPicName(GameTargetType type)
    {
        return _sConfigDic[type].TargetPicName;
    }

    public static GameTargetType GetTargetType(PuzzleNodeInstance node)
    {
        // The type table takes priority over the color table, and H1 and V1 both map to ItemHV.
        if (_sNodeTypeToGameTargetParserDic.ContainsKey(node.Type))
        {
            return _sNodeTypeToGameTargetParserDic[node.Type];
        }
        switch (node.Type)
        {
            case NodeType.Normal:
            case NodeType.DiscolorBall:
                // A Normal or DiscolorBall node whose color is not in the table falls through to
                // None.
                if (_sNormalNodeValueToGameTargetParserDic
                    .ContainsKey(node.Value))
                {
                    return _sNormalNodeValueToGameTargetParserDic[node.Value];
                }
                break;
        }

        return GameTargetType.None;
    }

    /// <summary>
    /// Static field initializers run before the static constructor body, so this dictionary exists
    /// when the constructor fills it even though it is declared later.
    /// </summary>
    private static Dictionary<GameTargetType, TargetToNodeTypeConfigData>
        _sConfigDic = new Dictionary<GameTargetType, TargetToNodeTypeConfigData>();

    private static readonly Dictionary<NodeType, GameTargetType>
        _sNodeTypeToGameTargetParserDic = new Dictionary<NodeType, GameTargetType>
        {
            {NodeType.DropCollect, GameTargetType.DropCollect},
            {NodeType.LockedNone, GameTargetType.Cake},
            {NodeType.PropBlocker, GameTargetType.PropBlocker},
            {NodeType.All, GameTargetType.ItemAll},
            {NodeType.H1,GameTargetType.ItemHV},
            {NodeType.V1,GameTargetType.ItemHV},
            {NodeType.Area3,GameTargetType.ItemArea},
            {NodeType.Foam,GameTargetType.Foam},
            {NodeType.Nut,GameTargetType.Nut},
        };

    private static readonly Dictionary<NodeValue, GameTargetType>
          _sNormalNodeValueToGameTargetParserDic = new Dictionary<NodeValue, GameTargetType>
        {
            {NodeValue.Blue, GameTargetType.Blue},
            {NodeValue.Green, GameTargetType.Green},
            {NodeValue.Yellow, GameTargetType.Yellow},
            {NodeValue.Red, GameTargetType.Red},
            {NodeValue.Cyan,GameTargetType.Cyan},
            {NodeValue.Purple,GameTargetType.Purple}
        };

    //数据类
    class TargetToNodeTypeConfigData : TalbeDex.CSVData
    {
        public GameTargetType TargetType;
        public NodeType NodeType;
        public NodeValue NodeValue;
        public string TargetPicName;
        
        /// <summary>
        /// Returns null; rows are keyed by TargetType in the dictionary built by the static
        /// constructor instead.
        /// </summary>
        public override string GetPrimaryKeyValue()
        {
            return null;
        }

        /// <summary>
        /// Each field is read from the column named in its call: GameTargetType, NodeType,
        /// NodeValue and PicName.
        /// </summary>
        public override void ParseData(long index, int fieldCount, string[] headers, string[] values)
        {
            TargetType = ReadEnum<GameTargetType>(
                "GameTargetType", headers, values);
            NodeType = ReadEnum<NodeType>(
                "NodeType", headers, values);
            NodeValue = ReadEnum<NodeValue>(
                "NodeValue", headers, values);
            TargetPicName = ReadString("PicName", headers, values, null);
        }
    }
}
