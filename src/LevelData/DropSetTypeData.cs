/*
 * Serializable drop entry combining a sub-type and group id with a weighted prop and a collect
 * config.
 */
using LevelData;
using System;

namespace LevelData
{
    /// <summary>
    /// 独立的方块结构体
    /// </summary>
    [Serializable]
    public class DropSetTypeData
    {
        public DropSetSubType Type;
        public DropProp ProbilityData;
        public int GroupID;
        public DropCollectProp DropCollectConfig;
    }
}
