/*
 * Serializable per-cell level data: validity, preset and block group ids, the initial node, drop
 * priorities, drop-set and teleport grouping, and a list of status configs. Copy makes this cell
 * an independent duplicate of another, cloning the nested objects rather than sharing them. Reset
 * restores the same defaults the field initializers set. HasPopStatusConfig tests for a status
 * config by Equals.
 */
using System;
using System.Collections.Generic;
using NodeData;

namespace LevelData
{
    ///<summary>
    /// 节点的传送类型
    ///</summary>
    public enum TeleportType
    {
        /// <summary>
        /// None is explicitly 0, so a newly created or default-deserialized value is None.
        /// </summary>
        None = 0,
        TeleportIn,
        TeleportOut,
    }
    /// <summary>
    /// 独立的方块结构体
    /// </summary>
    [Serializable]
    public class BlockData
    {
        /// <summary>
        /// 是否是无效的方块
        /// </summary>
        public bool InvalidBlock;

        /// <summary>
        /// 是否下落节点收集
        /// </summary>
        public bool CanDropCollect;

        /// <summary>
        /// 预设的数据ID
        /// </summary>
        public int PreSetGroupID = -1;
        /// <summary>
        /// 方块类型的ID
        /// </summary>
        public int BlockGroupID = -1;
        /// <summary>
        /// 方块或者预设挂載的节点数据
        /// </summary>
        public NodeInitProp InitProp = new NodeInitProp();
        /// <summary>
        /// 方块下落属性
        /// </summary>
        public DroppingPriority[] dropPrioritys = new DroppingPriority[3]
        {
            new DroppingPriority(PuzzleScene.PuzzleDir.Up, DropPriorityType.High),
            new DroppingPriority(PuzzleScene.PuzzleDir.UpLeft, DropPriorityType.Low),
            new DroppingPriority(PuzzleScene.PuzzleDir.UpRight, DropPriorityType.Low)
        };
        /// <summary>
        /// 是否是下落元素
        /// </summary>
        public bool Generating;

        /// <summary>
        /// 下落ID
        /// </summary>
        public int DropSetId = -1;


        /// <summary>
        /// 布料索引ID
        /// </summary>
        public int EffectState = -1;

        /// <summary>
        /// 风向
        /// </summary>
        public int WindGroupId = -1;

        /// <summary>
        /// 附加类型
        /// </summary>
        public TeleportType TeleType = TeleportType.None;

        /// <summary>
        /// 传送分组
        /// </summary>
        public int TeleGroup = -1;
        /// <summary>
        /// 入口
        /// </summary>
        public int TeleportInGroup = -1;
        /// <summary>
        /// 出口
        /// </summary>
        public int TeleportOutGroup = -1;

        /// <summary>
        /// 方块属性
        /// </summary>
        public List<PopableElementConfig> BlockStatus = new List<PopableElementConfig>();

        /// <summary>
        /// other must be non-null; copying a cell onto itself returns at once, before
        /// BlockStatus.Clear can empty the list it is about to read.
        /// </summary>
        public void Copy(BlockData other)
        {
            if(other == this)
                return;

            // Copies values into the existing InitProp instead of sharing other's instance.
            InitProp.Copy(other.InitProp);
            PreSetGroupID = other.PreSetGroupID;
            BlockGroupID = other.BlockGroupID;
            InvalidBlock = other.InvalidBlock;
            Generating = other.Generating;
            DropSetId = other.DropSetId;
            CanDropCollect = other.CanDropCollect;
            EffectState = other.EffectState;
            WindGroupId = other.WindGroupId;
            TeleType = other.TeleType;
            TeleGroup = other.TeleGroup;
            TeleportInGroup = other.TeleportInGroup;
            TeleportOutGroup = other.TeleportOutGroup;
            // Cleared first so the result holds exactly other's statuses, each cloned.
            BlockStatus.Clear();
            foreach(var item in other.BlockStatus)
            {
                BlockStatus.Add(item.Clone());
            }
            // A null source array yields an empty array; each element is cloned, so the source
            // elements must be non-null.
            dropPrioritys = new DroppingPriority[other.dropPrioritys != null ? other.dropPrioritys.Length : 0];
            for(int i = 0; i < dropPrioritys.Length; i++)
            {
                dropPrioritys[i] = other.dropPrioritys[i].Clone() as DroppingPriority;
            }
        }

        /// <summary>
        /// 删除关卡中重置
        /// </summary>
        public void Reset()
        {
            // A new object is assigned rather than resetting in place, so any code still holding
            // the previous InitProp keeps its values.
            InitProp = new NodeInitProp();
            InvalidBlock = false;
            PreSetGroupID = -1;
            BlockGroupID = -1;
            DropSetId = -1;
            CanDropCollect = false;
            Generating = false;
            EffectState = -1;
            WindGroupId = -1;
            TeleType = TeleportType.None;
            TeleGroup = -1;
            TeleportInGroup = -1;
            TeleportOutGroup = -1;
            BlockStatus.Clear();
            // Same three defaults as the field initializer: Up at High, and UpLeft and UpRight at
            // Low.
            dropPrioritys = new DroppingPriority[3]
                {
                    new DroppingPriority(PuzzleScene.PuzzleDir.Up, DropPriorityType.High),
                    new DroppingPriority(PuzzleScene.PuzzleDir.UpLeft, DropPriorityType.Low),
                    new DroppingPriority(PuzzleScene.PuzzleDir.UpRight, DropPriorityType.Low)
                };
        }

        /// <summary>
        /// 方块是否指定的状态配置
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public bool HasPopStatusConfig(PopableElementConfig config)
        {
            // A null list is treated as empty; otherwise this is a linear scan using
            // PopableElementConfig.Equals.
            if(BlockStatus == null)
            {
                return false;
            }
            else
            {
                for(int i = 0; i < BlockStatus.Count; i++)
                {
                    if(BlockStatus[i].Equals(config))
                        return true;
                }
                return false;
            }
        }
    }
}
