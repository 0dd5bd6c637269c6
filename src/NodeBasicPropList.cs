using System;
using UnityEngine;

[Serializable]
public class NodeBasicProp
{
    /// <summary>
    /// 节点类型
    /// </summary>
    public NodeType NodeType;

    /// <summary>
    /// 当自己被匹配时的消除方式
    /// </summary>
    public EliminateType PopMethod;

    /// <summary>
    /// 能否被他人消除
    /// </summary>
    public bool CanPopNeighBour;

    /// <summary>
    /// 当被他人消除时的消除方式
    /// </summary>
    public EliminateType PopMethodTypeByNeighBour;

    /// <summary>
    /// 是否可被移动
    /// </summary>
    public bool CanMove;

    /// <summary>
    /// 是否可下落
    /// </summary>
    public bool CanDrop;

    /// <summary>
    /// 是否可被堵住
    /// </summary>
    public bool CanBlockPop;

    /// <summary>
    /// 是否可被洗入洗牌
    /// </summary>
    public bool CanShuffle;

    /// <summary>
    /// 弹出的种类
    /// </summary>
    public PopableElementType PopableType;

    /// <summary>
    /// 弹出的时间间隔（横排或竖排消除时，每个棋格本应同时弹出，但该数值可以使棋格延迟弹出，从而斜向弹出子带）
    /// </summary>
    public float PopInterval = 0.2f;
}

[Serializable]
public class NodeBasicPropList : ScriptableObject
{
    public const string PROP_FILE_PATH = "Excels/Match/BasicNodeProp";

    public NodeBasicProp[] props;
}
