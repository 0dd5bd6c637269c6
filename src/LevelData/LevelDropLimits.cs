/*
 * Serializable drop limits: each DropLimit pairs a limit count with a node prop, and DropLimits
 * holds the list of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LevelData
{
    [Serializable]
    public class DropLimit
    {
        /// <summary>
        /// 数量限制
        /// </summary>
        public int limit;
        /// <summary>
        /// 属性信息
        /// </summary>
        public NodeInitProp Prop = new NodeInitProp();
    }

    [Serializable]
    public class DropLimits
    {
        /// <summary>
        /// 下落限制列表
        /// </summary>
        public List<DropLimit> limits = new List<DropLimit>();
    }
}
