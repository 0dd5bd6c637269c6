/*
 * Runtime singleton that holds tuning values for node drops, bounce, wind, teleport travel and
 * fade-in. It also offers two lookups, one by node name and one by node type, which return zeros
 * when nothing is configured.
 */
using System;
using UnityEngine;

public class DroppingConfiguration : RuntimeSingleton<DroppingConfiguration>
{
    [Header("掉落延迟")]
    public NodeDropDelay[] NodeDropDelays;

    [Header("掉落速度")]
    public float NodeDropAcc = 500f;
    public float NodeDropMaxVel = 1000f;
    public float NodeStartVel = 500f;

    [Header("直落弹动")]
    public float DitherDistance = 10;
    public float DitherTime = 0.3f;
    public AnimationCurve DitherCurve;

    [Header("掉落延迟")]
    public float DroppingInDelay = 0.04f;
    public AnimationCurve DroppingCurve;

    [Header("弹动衰减")]
    public float WeakenKey = 0.01f;

    [Header("斜掉弹动")]
    public float DropRotate = 10;

    [Header("淡入效果")]
    public float AlphaFadeInDuration = 1f;
    public AnimationCurve AlphaFadeIn;

    public AnimationCurve NodeMoveCurve;
    public AnimationCurve NodeRotateCurve;

    [Header("连消等待")]
    public int WaitToCheckFrame = 2;

    [Header("风力场")]
    public float WindAppearDelay = 1f;
    public float WindBetweenDelay = 5f;
    public float WindMoveSpeedPerBlock = 0.5f;
    public float WindUnloadDelay = 2f;

    public NodeInWindProperty[] nodeInWindProperty;
    public float NodeAniTime = 0.7f;

    [Header("传送门")]
    public float TeleportLeaveDistance = 1;
    public float TeleportEnterDistance = 1;
    public float PlayTeleportEnteringDistance = 0.5f;
    public float PlayTeleportLeavingDistance = 0.5f;
    public AnimationCurve TeleCurve;

    public void GetNodeInWindProperty(string name, out float distance,out float rotate)
    {
        if (nodeInWindProperty != null && nodeInWindProperty.Length > 0)
        {
            // A negative index gives Mathf.Clamp(-1, 0, -1) = 0, so an unknown name falls back to
            // the first entry; any other index passes through unchanged.
            int index = ListUtility.Find(nodeInWindProperty, b => b.name == name);
            index = Mathf.Clamp(index, 0, index);
            // Names are matched with string ==, so the match is exact and case-sensitive.
            distance = nodeInWindProperty[index].Distance;
            rotate = nodeInWindProperty[index].Rotate;
        }
        else
        {
            distance = 0;
            rotate = 0;
        }
    }

    public void GetNodeDropDelay(NodeType nodeType, out float delay)
    {
        if(NodeDropDelays != null)
        {
            // Here a negative index counts as no entry and gives a zero delay, unlike the wind
            // lookup, which falls back to the first entry.
            int index = ListUtility.Find(NodeDropDelays, b => b.NodeType == nodeType);
            if(index >= 0)
            {
                delay = NodeDropDelays[index].Delay;
            }
            else
            {
                delay = 0;
            }
        }
        else
        {
            delay = 0;
        }
    }

    /// <summary>
    /// Marked Serializable so that Unity can show and save these arrays in the inspector.
    /// </summary>
    [Serializable]
    public struct NodeDropDelay
    {
        public NodeType NodeType;
        public float Delay;
    }

    [Serializable]
    public struct NodeInWindProperty
    {
        public string name;
        public float Distance;
        public float Rotate;
    }
}
