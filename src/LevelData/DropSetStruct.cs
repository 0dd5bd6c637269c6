/*
 * Serializable drop entries: DropProp pairs an initial node prop with a weight, and
 * DropCollectProp pairs one with a minimum count and an id. Both build a NodeKey whose Prop is
 * filled from their own by value.
 */
using System;
using LevelData;
using UnityEngine;

namespace LevelData
{
    /// <summary>
    /// 独立的方块结构体
    /// </summary>
    [Serializable]
    public class DropProp
    {
        /// <summary>
        /// 节点的初始数据
        /// </summary>
        public NodeInitProp Prop;
        /// <summary>
        /// 强制权重
        /// </summary>
        public float ForceWeight;

        public DropProp(NodeInitProp prop, float weight = 100)
        {
            // Keeps the given prop by reference; InitSet always passes in clones.
            Prop = prop;
            ForceWeight = weight;
        }

        public NodeKey GenerateKey()
        {
            NodeKey key = new NodeKey();
            // Copies values into the key's own Prop, so later changes to Prop do not affect the
            // key.
            key.Prop.Copy(Prop);
            return key;
        }
    }

    [Serializable]
    public class DropCollectProp
    {
        public NodeInitProp Prop;
        public int MinCount;
        public int ID;

        public NodeKey GenerateKey()
        {
            NodeKey key = new NodeKey();
            key.Prop.Copy(Prop);
            return key;
        }
    }
}
