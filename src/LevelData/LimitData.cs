using UnityEngine;
using System;
using System.Collections.Generic;
using LevelData;

namespace LevelData
{
    /// <summary>
    /// 数据难度控制器
    /// </summary>
    [Serializable]
    public class DifficultyControler
    {
        /// <summary>
        /// 是否开启
        /// </summary>
        public bool On;

        /// <summary>
        /// 关卡失败触发生成下落节点的控制
        /// </summary>
        public int FailedTime;

        /// <summary>
        /// 连续下落节点的时间
        /// </summary>
        public int CDTime;
    }

    /// <summary>
    /// 下落控制参数
    /// </summary>
    [Serializable]
    public class DropControl
    {
        /// <summary>
        /// 难度
        /// </summary>
        public DifficultyControler Controler = new DifficultyControler();

        /// <summary>
        /// 控制列表
        /// </summary>
        public List<float> DropControlList = new List<float>();
    }

    [Serializable]
    public class ItemTypeProp
    {
        /// <summary>
        /// 类别
        /// </summary>
        public NodeType ItemType = NodeType.None;

        /// <summary>
        /// 权重
        /// </summary>
        public float Weight;
    }

    [Serializable]
    public class ItemControl
    {
        /// <summary>
        /// 难度
        /// </summary>
        public DifficultyControler Controler = new DifficultyControler();

        /// <summary>
        /// 控制列表
        /// </summary>
        public List<ItemTypeProp> ItemControlList = new List<ItemTypeProp>();
    }

    [Serializable]
    public class PlaneControl
    {
        /// <summary>
        /// 难度
        /// </summary>
        public DifficultyControler Controler = new DifficultyControler();

        /// <summary>
        /// 控制列表
        /// </summary>
        public List<int> PlaneIDList = new List<int>();
    }
}
