/*
 * Serializable level goal giving a target type and a count, with a Clone that copies both into a
 * new instance.
 */
using System;
using XLua;

namespace LevelData
{
    /// <summary>
    /// 关卡的目标关卡生成方块的参数
    /// </summary>
    [Serializable, LuaCallCSharp(GenFlag.No)]
    public class LevelTarget : ICloneable
    {
        /// <summary>
        /// 目标类型
        /// </summary>
        public GameTargetType Type = GameTargetType.None;

        /// <summary>
        /// 数量
        /// </summary>
        public int Count;

        public object Clone()
        {
            // Both fields are value types, so this copy shares nothing with the original.
            LevelTarget clone = new LevelTarget();
            clone.Type = Type;
            clone.Count = Count;
            return clone;
        }
    }
}
