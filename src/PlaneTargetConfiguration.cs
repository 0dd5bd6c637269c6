/*
 * Supplies the score tables used for plane targeting, either from the flat default lists or from
 * one entry of sPlaneDifficultControl. Each public score property checks Satisfy: when DifficultID
 * has been set to a valid index into that list, the matching PlaneConfiguration field is returned,
 * otherwise the s-prefixed default field. Setting DifficultID is therefore what switches every
 * property at once.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlaneTargetConfiguration : RuntimeSingleton<PlaneTargetConfiguration>
{
    /// <summary>
    /// Starts at -1, so until DifficultID is set every property returns the defaults.
    /// </summary>
    private int _difficultID = -1;

    public int DifficultID
    {
        set { _difficultID = value; }
    }

    [Serializable]
    public struct PlaneConfiguration
    {
        public List<Pair> DropScores;
        public int CannotDropScore;

        public List<Pair> GrassScores;

        public List<Pair> NoGrassScores;

        public List<Pair> IceScores;

        public List<Pair> NoIceScores;

        public List<Pair> BaseScores;

        public List<Pair> TargetScores;
    }

    /// <summary>
    /// One score entry, tagged by popable element and node type.
    /// </summary>
    [Serializable]
    public struct Pair
    {
        public PopableElementType poppable;
        public NodeType nodeType;
        public int Score;
    }


    [UnityEngine.Header("多盘面开始展示延时")] public float sMultiBoardStartShowTime = 1f;
    //掉在地上
    [UnityEngine.Header("掉落物")]
    public List<Pair> sDropScores = new List<Pair>();
    /// <summary>
    /// E.g. with three difficulty entries, DifficultID 2 reads entry 2, while 3 or -1 falls back to
    /// sDropScores.
    /// </summary>
    public List<Pair> DropScores => Satisfy() ? sPlaneDifficultControl[_difficultID].DropScores : sDropScores;

    public int sCannotDropScore = 200;
    public int CannotDropScore => Satisfy() ? sPlaneDifficultControl[_difficultID].CannotDropScore : sCannotDropScore;

    //有草地
    [UnityEngine.Header("草地")]
    public List<Pair> sGrassScores = new List<Pair>();
    public List<Pair> GrassScores => Satisfy() ? sPlaneDifficultControl[_difficultID].GrassScores : sGrassScores;


    //没有草地
    public List<Pair> sNoGrassScores = new List<Pair>();
    public List<Pair> NoGrassScores => Satisfy() ? sPlaneDifficultControl[_difficultID].NoGrassScores : sNoGrassScores;


    //有冰
    [UnityEngine.Header("冰块")]
    public List<Pair> sIceScores = new List<Pair>();
    public List<Pair> IceScores => Satisfy() ? sPlaneDifficultControl[_difficultID].IceScores : sIceScores;


    //没有冰（翻牌瓶子等）
    public List<Pair> sNoIceScores = new List<Pair>();
    public List<Pair> NoIceScores => Satisfy() ? sPlaneDifficultControl[_difficultID].NoIceScores : sNoIceScores;

    //基础分数，如果草冰与上面的分数都没取到，则返回基础分数
    [UnityEngine.Header("基础分数")]
    public List<Pair> sBaseScores = new List<Pair>();
    public List<Pair> BaseScores => Satisfy() ? sPlaneDifficultControl[_difficultID].BaseScores : sBaseScores;


    //这个是兜底的
    [UnityEngine.Header("作为目标的分数")]
    public List<Pair> sTargetScores = new List<Pair>();
    public List<Pair> TargetScores => Satisfy() ? sPlaneDifficultControl[_difficultID].TargetScores : sTargetScores;


    [UnityEngine.Header("飞机自动难度调整")]
    public List<PlaneConfiguration> sPlaneDifficultControl = new List<PlaneConfiguration>();

    /// <summary>
    /// Bounds check shared by all properties; an out-of-range id never throws, it selects the
    /// defaults.
    /// </summary>
    private bool Satisfy() => _difficultID >= 0 && _difficultID < sPlaneDifficultControl.Count;
}
