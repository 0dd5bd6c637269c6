/*
 * Weighted list of node props used to fill the board initially. Six static prototypes cover the
 * Normal colours, and they are cloned whenever they are added so list entries never share them.
 * Reset seeds all six at weight 100, Refresh adds only the missing colours at weight 0, and
 * DeepColone duplicates the list entry by entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LevelData
{
    /// <summary>
    /// 初始化路径的结构
    /// </summary>
    [Serializable]
    public class InitSet
    {
        /// <summary>
        /// 生成方块的概率列表集
        /// </summary>
        public List<DropProp> List = new List<DropProp>();

        /// <summary>
        /// Prototypes only; they are compared against by Equals and cloned when stored, never
        /// stored themselves.
        /// </summary>
        private static readonly NodeInitProp INIT_BLUE_PROP = new NodeInitProp() { Type = NodeType.Normal, Value = NodeValue.Blue };
        private static readonly NodeInitProp INIT_CYAN_PROP = new NodeInitProp() { Type = NodeType.Normal, Value = NodeValue.Cyan };
        private static readonly NodeInitProp INIT_GREEN_PROP = new NodeInitProp() { Type = NodeType.Normal, Value = NodeValue.Green };
        private static readonly NodeInitProp INIT_PURPLE_PROP = new NodeInitProp() { Type = NodeType.Normal, Value = NodeValue.Purple };
        private static readonly NodeInitProp INIT_RED_PROP = new NodeInitProp() { Type = NodeType.Normal, Value = NodeValue.Red };
        private static readonly NodeInitProp INIT_YELLOW_PROP = new NodeInitProp() { Type = NodeType.Normal, Value = NodeValue.Yellow };
        /// <summary>
        /// Shared static list of the six colours at weight 1; it can be mutated, and every user
        /// sees the change.
        /// </summary>
        public static readonly List<DropProp> sAllNormalNodeList = new List<DropProp>()
        {
            new DropProp(INIT_BLUE_PROP.Clone(), 1),
            new DropProp(INIT_CYAN_PROP.Clone(), 1),
            new DropProp(INIT_GREEN_PROP.Clone(), 1),
            new DropProp(INIT_PURPLE_PROP.Clone(), 1),
            new DropProp(INIT_RED_PROP.Clone(), 1),
            new DropProp(INIT_YELLOW_PROP.Clone(), 1)
        };


        /// <summary>
        /// 默认在初始化路径的数据
        /// </summary>
        public void Reset()
        {
            // Appends rather than clearing; on an empty List this yields six entries at weight 100
            // each.
            List.Add(new DropProp(INIT_BLUE_PROP.Clone(),100));
            List.Add(new DropProp(INIT_CYAN_PROP.Clone(), 100));
            List.Add(new DropProp(INIT_GREEN_PROP.Clone(), 100));
            List.Add(new DropProp(INIT_PURPLE_PROP.Clone(), 100));
            List.Add(new DropProp(INIT_RED_PROP.Clone(), 100));
            List.Add(new DropProp(INIT_YELLOW_PROP.Clone(), 100));
        }

        public void Refresh()
        {
            // Presence uses NodeInitProp value equality on Type, Value and HitPoint. For example,
            // an existing Blue entry with HitPoint 2 does not count, so a Blue entry with HitPoint
            // 1 and weight 0 is added beside it.
            if (List.Find(var => var.Prop.Equals(INIT_BLUE_PROP)) == null)
                List.Add(new DropProp(INIT_BLUE_PROP.Clone(), 0));

            if (List.Find(var => var.Prop.Equals(INIT_CYAN_PROP)) == null)
                List.Add(new DropProp(INIT_CYAN_PROP.Clone(), 0));

            if (List.Find(var => var.Prop.Equals(INIT_GREEN_PROP)) == null)
                List.Add(new DropProp(INIT_GREEN_PROP.Clone(), 0));

            if (List.Find(var => var.Prop.Equals(INIT_PURPLE_PROP)) == null)
                List.Add(new DropProp(INIT_PURPLE_PROP.Clone(), 0));

            if (List.Find(var => var.Prop.Equals(INIT_RED_PROP)) == null)
                List.Add(new DropProp(INIT_RED_PROP.Clone(), 0));

            if (List.Find(var => var.Prop.Equals(INIT_YELLOW_PROP)) == null)
                List.Add(new DropProp(INIT_YELLOW_PROP.Clone(), 0));
        }

        /// <summary>
        /// Each entry gets a cloned Prop and the same weight, so editing the copy leaves this set
        /// unchanged.
        /// </summary>
        public InitSet DeepColone()
        {
            InitSet res = new InitSet();
            for (var i = 0; i < List.Count; i++)
            {
                res.List.Add(new DropProp(List[i].Prop.Clone(), List[i].ForceWeight));
            }
            return res;
        }
    }
}
