/*
 * Runs a cracker node whose row of light images counts the hits it has taken. Reset turns every
 * light off and stores the starting hit point, and that hit point also selects the timing set read
 * from EliminateConfiguration. Each hurt while hit points remain lights the bulbs between the
 * current and the starting hit point, with an effect and the light sound. When hit points are gone
 * on a self pop, the remaining bulbs light at once. A timer then waits DelayBeforeUnlockC, plays
 * the explosion sound and pop effect, and waits a delay chosen by starting HP before the base pop
 * runs.
 */
using System;
using System.Collections.Generic;
using PelviRio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class GamePuzzleNodeCracker : GamePuzzleHPNode
{
    public int InitialHitPoint { get { return _initialHitPoint; } }

    public Image[] Lights;
    public Sprite LightDown;
    public Sprite LightUp;

    public float StepDelayC { get { return _stepDelayc; } }
    public float DelayBeforePopC { get { return _delayBeforePopc; } }
    public float DelayBeforeUnlockC { get { return _delayBeforeUnlockc; } }


    public WwiseAudioManager.EventType ExplodeEvent;
    public WwiseAudioManager.EventType LightEvent;

    private List<GameObject> _crackerLines = new List<GameObject>();
    private const string POP_NAME = "FX_LightBulb_Pop";

    private int _initialHitPoint;
    float _stepDelayc;
    float _delayBeforePopc;
    float _delayBeforeUnlockc;

    public override void Reset()
    {
        base.Reset();
        InitLights();
        _initialHitPoint = NodeInstance.HitPoint;
        // The key is the node type's text followed by the starting hit point, so crackers that
        // begin with different HP read their own step, pop and unlock delays. This runs after
        // base.Reset so NodeInstance already holds the fresh hit point.
        RuntimeSingleton<EliminateConfiguration>.Instance.GetEliminateProperty((NodeInstance.Type + _initialHitPoint.ToString()), out _stepDelayc, out _delayBeforePopc, out _delayBeforeUnlockc);
        _crackerLines.Clear();
    }

    public override void SetHPScene()
    {
    }

    protected override Sprite GetCurrentHPTexture()
    {
        return null;
    }

    public override void DoPop(PuzzlePoppingMethod method, Action finishCallBack)
    {
        if (NodeInstance != null)
        {
            if (this.NodeInstance.HitPoint < 1 && method.PoppingType == EliminateType.SelfPop)
            {
                SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(DelayBeforeUnlockC, () =>
                {
                    Singleton<WwiseAudioManager>.Instance.PostEvent(ExplodeEvent);
                    PlayFinalPopEffect();
                    // The disappear delay list is indexed by starting hit point minus one, so a
                    // cracker that began with 3 hit points reads entry 2.
                    SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(RuntimeSingleton<EliminateConfiguration>.Instance.EFFCrackerDisappearDelay[_initialHitPoint - 1], () =>
                    {
                        base.DoPop(method, finishCallBack);
                    });
                });
                // The bulbs light with effects but no sound here, because the timer above posts
                // the explosion event instead.
                LightBulb(true, false);
            }
            else
            {
                // A pop that is not a self pop at zero HP only updates the lights and never
                // reaches base.DoPop.
                LightBulb(true, true);
            }
        }
       
    }


    public override void DoInfluenceAni(InfluenceParam influPara)
    {
        // Wind influence gets no animation; every other influence type goes to the base behaviour.
        if(influPara.InfluType != InfluenceType.Wind)
        {
            base.DoInfluenceAni(influPara);
        }
        
    }

    protected override void OnHPDown()
    {
        // At zero HP the lights are left to DoPop, which lights them without the light sound.
        if (this.NodeInstance.HitPoint > 0)
        {
            LightBulb(true, true);
        }
    }

    public override void Unload()
    {
        for (int i = 0; i < _crackerLines.Count; i++)
        {
            GameMain.UnloadObject(_crackerLines[i]);
        }
        _crackerLines.Clear();
        base.Unload();
    }

    public void AddCrackerLine(GameObject CL)
    {
        _crackerLines.Add(CL);
    }

    /// <summary>
    /// A hurt skips the base behaviour and only refreshes the lights through OnHPDown.
    /// </summary>
    public override void DoHurt(PuzzlePoppingMethod method)
    {
        OnHPDown();
    }

    private void InitLights()
    {
        for (int i = 0; i < Lights.Length; i++)
        {
            Lights[i].sprite = LightDown;
        }
    }
    private void PlayFinalPopEffect()
    {
        GamePuzzleEffect.PlayEffect(POP_NAME, transform.position, 5f);
    }
    /// <summary>
    /// 打开灯泡
    /// </summary>
    /// <param name="playEffect">是否播放灯泡亮起表现</param>
    private void LightBulb(bool playEffect, bool PlaySound)
    {
        // Negative hit points are clamped to 0 so the loop starts at a valid index. Example: with
        // a starting HP of 3 and a current HP of 1, indexes 1 and 2 light; at 0 or below, all
        // three light. Lights must hold at least as many entries as the starting HP.
        int startHp = NodeInstance.HitPoint <= 0 ? 0 : NodeInstance.HitPoint;
        for (int i = startHp; i < _initialHitPoint; ++i)
        {
            Lights[i].sprite = LightUp;
            if (playEffect)
            {
                GamePuzzleEffect.PlayEffect(GetPoppingEffName(), Lights[i].transform.position, 5f);
            }

        }
        if (PlaySound)
        {
            Singleton<WwiseAudioManager>.Instance.PostEvent(LightEvent);
        }
    }
}
