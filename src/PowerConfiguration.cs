/*
 * Holds tunable values for boosts, the hammer, coin flights and the last-bonus sequence as one
 * inspector-edited singleton. It has no logic of its own; other code reads these fields.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class PowerConfiguration : RuntimeSingleton<PowerConfiguration>
{
    [Header("锤子")] public PowerProperty[] powerProperty;

    public bool FreeHammer;

    public AnimationCurve CoinMoveCurve;

    public LevelData.DropProp[] TransformItems;

    /// <summary>
    /// Per-node-type start and per-item delays for the last bonus.
    /// </summary>
    public LastBonusDelayConfig[] PopDelayConfig;

    public float BoostEntryAnimationTime = 0.3f;
    public float BoostEntryAnimationInterval = 0.2f;
    public float BoostEntryItemBornDelay = 1f;
    public float BoostEntryFadeInTime = 0.5f;

    /// <summary>
    /// Maps each boost type to the boost item types it can be swapped for.
    /// </summary>
    [Serializable]
    public class PowerProperty
    {
        //道具的类型
        public PuzzleBoostManager.BoostType BoostType;

        //可以交换的道具列表
        public PuzzleBoostManager.BoostItemType[] BoostItemTypeList;
    }

    public float HammerAniTime = 2.0f;

    [Header("LastBonus")] public float RemainItemPopDelay = 0.1f;
    /// <summary>
    /// Integer count of items per pop group, between which DelayBetweenGroup applies.
    /// </summary>
    public int PopCountPerTime = 5;
    public float DelayBetweenPop = 0.045f;
    public float DelayBetweenGroup = 0.3f;
    //转换类道具生成间隔
    public float LastBonusCreateInternal = 0.1f;
    public float LastBonusBeginDelay = 0.5f;
    /// <summary>
    /// Range only limits the inspector slider: FlyMinAngle is edited within -89 to 0 and
    /// FlyMaxAngle within 0 to 90.
    /// </summary>
    [Range(-89, 0)] public float FlyMinAngle = -50f;
    [Range(0, 90)] public float FlyMaxAngle = 30f;
    //飞行时间
    public float FlyTime = 1.5f;

    public float CoinControlDis = 3f;
    public float CoinInitialScale = .4f;
    public float CoinEndScale = .8f;
    public float CoinFlyTime = 1.5f;
    public float AutoPopDelayMin = 0.1f;
    public float AutoPopDelayMax = 0.2f;
    public float LastbonusEndDelay = 1f;


    [Header("LastBonus Config")] public int MaxTransformP = 70;

    [Header("关卡信息界面")] public float AddMoveBetweenDelay = 0.18f;
    public float AddFinalMoveDelay = 0.18f;
}
