/*
 * Holds the tunable timings, distances and curves for eliminations, blasts, flights and obstacles
 * as one singleton, set in the inspector. Most members are plain data read by other code. Its two
 * lookup methods search the eliProperty and blastProperty arrays for an entry whose name matches
 * the argument and return its values through out parameters. An unmatched name falls back to the
 * first entry, and an unassigned array falls back to fixed defaults.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

//一些消除的参数
public class EliminateConfiguration : RuntimeSingleton<EliminateConfiguration>
{
    [Serializable]
    public class ItemAllEffectPropery
    {//5消其它
       
        [Header("五消——Item All Effect Property")]
        public float WaitDelay = 0.5f;
        public float WaitRay = 0.2f;
        public float RaySpeed = 15.0f;
        public float RayDelay = 0.04f;
        public float RayDoneDelay = 0.3f;//射完线消失的延时
        public float RayBeyondTargetDis = 10.0f;//射线超过目标一定距离
        public Vector3 NodeOffset = new Vector3(0,20,0);
        public float NodeOffsetTime = 0.1f;
        public Vector3 NodeOffsetRotate = new Vector3(0, 0, -10);
        public float NodeOffsetRotateTime = 0.1f;
        public float NodePopDelay = 0.12f;

        [Header("5消+其它")]
        public float AllOtherItemScaleTime = 0.1f;
        public float AllOtherItemMaxScale = 1.3f;
        //树叶上飘落一个方块要隔一段时间
        public float PopDelay = 0.05f;
        
        public AnimationCurve AllOtherItemScaleCurve;

        [Header("55消")] 
        public float ALLALLSwitchTime = 1.4f;
    }

    [Serializable]
    public class ItemLineEffectProperty
    {//联动其它
        [Header("4T")]
        public float LineAreaDelayBetweenDir = 0.5f;
        public float LineAreaDelayBeforeMissileAppear = 0.1f;
        public float LineAreaDelayBetweenLine = 0.02f;
        
        [Header("44")]
        public float LineLineDelayBeforeMissileAppear = 0.7f;
    }
    
    public ItemAllEffectPropery ItemAllEffectProperty;
    public ItemLineEffectProperty LineEffectProperty;

    /// <summary>
    /// Shared blast animation values; BlastEffect reads BlastScaleCurve and DelayBeforeBlastFade,
    /// and the fade lasts TotalBlastTime minus that delay when the blast runs this full time.
    /// </summary>
    [Header("爆炸")] public float TotalBlastTime = 0.3f; //爆炸的时间
    public float TotalSwingDistance = 100; //爆炸的摆动距离
    public Vector3 BlastMaxRotation = new Vector3(0, 0, 20); //最大的旋转角度
    public float DelayBeforeBlastFade = 0.27f; //爆炸后存在多久开始消除
    public float BlastUnpopTime = 0.4f; //爆炸被收回的时间
    public float BlastUnpopPullDis = 10.0f; //收回的距离

    public AnimationCurve BlastPostionCurve; //位移曲线
    public AnimationCurve BlastScaleCurve; //缩放曲线
    public AnimationCurve BlastUnpopPosCurve; //收回位置曲线
    
    /// <summary>
    /// One row of blastProperty, matched by name in GetBlastProperty.
    /// </summary>
    [Serializable]
    public struct BlastProperty
    {
        public string name;//炸弹种类的名字
        public float forceDistance;//影响范围
        public float forceReduceRate;//力的衰减速率
    }

    [Header("炸弹单独参数")]
    public float AreaPopEffectDelay = 0.3f;//影响方块的延时

    //消除需要的延时
    [Serializable]
    public struct EliminateProperty
    {
        /// <summary>
        /// Key used by GetEliminateProperty to pick this row.
        /// </summary>
        public string name;//节点的类型
        //爆破产生延时
        public float delayByBlock;
        //位移结束到消除产生的延时
        public float delayBeforeEli;
        public float unlockDelay;
    }

    [Header("飞机击中")]
    public float HitDelayTime = 0.1f;//飞机击中后爆炸延时
    public float PlaneStayDelay = 0.1f;//延时飞机消失

    [Header("飞行轨迹（贝塞尔曲线）")]
    //开始飞行轨迹
    public float OriginalAngle = 30;
    public float OriginalRidius = 50;
    //飞行时间
    public float FlyDuration = 2f;

    public float FlyControlAngle = 10;
    public float FlyControDistance = 10;
    //控制出现的概率
    public float FlyControProssibility = 0.5f;
    public int FlyLineCount = 100;
    /// <summary>
    /// Two default control points, both (0.33, 50).
    /// </summary>
    public List<Vector2> ControlPoint = new List<Vector2>{
        new Vector2(0.33f,50),new Vector2(0.33f,50)
    };

    //飞机单独参数（关卡+节点专用资源）
    [Header("消除时序")]
    public EliminateProperty[] eliProperty;
    /// <summary>
    /// Lookup table for GetBlastProperty; when assigned it needs at least one entry, because a
    /// missed name reads element 0.
    /// </summary>
    public BlastProperty[] blastProperty;


    [Header("飞机起飞")] 
    
    public Sprite PlaneNormalSprite;
    public Sprite PlanePoppingSprite;
    public Vector3 PlanePoppingScale = new Vector3(1.4f, 1.4f, 1.4f);
    public float PlanePoppingScaleDuration = 0.4f;
    public float PlanePoppingScaleBackDuration = 0.2f;

    public float HitTargetHintDelay = 0.2f;

    //棋盘上飘着的爆竹
    [Header("爆竹")]
    public float[] EFFCrackerDisappearDelay;

    [Header("草地")]
    public float GrassAnimationTime = 0.3f;

    [Header("墙纸")] 
    public float WallPaperMoveOneBlockTime = 0.3f;

    public float WallPaperFadeOutTime = 0.5f;

    public AnimationCurve WallPaperFadeOutCurve;

    //飞机的飞行轨迹
    public AnimationCurve FlyCurve;
    [Tooltip("越平飞的越快")]
    public AnimationCurve FlyProgressCurve;

    public AnimationCurve ReplaceItemCreateCurve;


    [Header("导弹单独参数")] 
    public float LineSpeedAccelerate = 1.1f;

    [Header("蜂蜜单独参数")] 
    public float FoamLeaveBlockDelay = 0.3f;
    //设置消除相关的一些内容
    public void GetEliminateProperty(string name, out float stepDelay, out float delayBeforePop,
        out float delayBeforeUnlock)
    {
        // An assigned but empty eliProperty would still be indexed at 0, so an assigned array must
        // contain at least one row.
        if (eliProperty != null)
        {
            var index = ListUtility.Find<EliminateProperty>(
                eliProperty,
                (e) => e.name == name);
            // A negative index from the lookup means no name matched; the first row then serves as
            // the default.
            index = index < 0 ? 0 : index;
            stepDelay = eliProperty[index].delayByBlock;
            delayBeforePop = eliProperty[index].delayBeforeEli;
            delayBeforeUnlock = eliProperty[index].unlockDelay;
        }
        else
        {
            // With no table at all every delay is zero.
            stepDelay = 0.0f;
            delayBeforePop = 0.0f;
            delayBeforeUnlock = 0.0f;
        }
    }

    public void GetBlastProperty(string name, out float externalForceDis, out float externalForceReduceRate)
    {
        if (blastProperty != null)
        {
            // Same fallback as above: an unknown name yields blastProperty[0].
            int index = ListUtility.Find<BlastProperty>(blastProperty, (b) => b.name == name);
            index = index < 0 ? 0 : index;
            externalForceDis = blastProperty[index].forceDistance;
            externalForceReduceRate = blastProperty[index].forceReduceRate;
        }
        else
        {
            // Defaults used only when blastProperty is unassigned: force distance 50 and reduce
            // rate 1.
            externalForceDis = 50.0f;
            externalForceReduceRate = 1.0f;
        }
    }
}
