/*
 * Drives a node whose sprite, effects and sounds follow NodeInstance.HitPoint. Both DoPop and
 * DoHurt post a sound and call OnHPDown, which refreshes the sprite for the current HitPoint and
 * plays the matching pop effect. Click and wind influences post their own sounds; clicks may add
 * an effect and animation.
 */
using PelviRio;
using System;
using UnityEngine;

public class GamePuzzleHPNode : GamePuzzleNode
{
    public Sprite[] HPTextures;
    public string[] PopEffectName;
    public string[] ClickEffectName;
    public Animation ClickAni;

    public WwiseAudioManager.EventType ClickEvent;
    public WwiseAudioManager.EventType WindEvent;
    public WwiseAudioManager.EventType HurtEvent;
    public WwiseAudioManager.EventType PopEvent;
    
    public override void Reset()
    {
        base.Reset();
        SetHPScene();
    }

    public virtual void SetHPScene()
    {
        // Reassigns only when the sprite would change.
        if (ImageForAni.sprite != GetCurrentHPTexture())
        {
            ImageForAni.sprite = GetCurrentHPTexture();
        }
    }

    protected virtual Sprite GetCurrentHPTexture()
    {
        Sprite res = null;
        if (NodeInstance.HitPoint > 0)
        {
            // Textures are one-based by HP, e.g. HitPoint 3 uses HPTextures[2]; zero or below
            // falls back to entry 0.
            res = HPTextures[NodeInstance.HitPoint - 1];
        }
        else
        {
            res = HPTextures[0];
        }
        return res;
    }

    protected virtual string GetPoppingEffName()
    {
        string res = null;
        // Unlike the textures, this indexes by HitPoint directly, e.g. HitPoint 2 uses
        // PopEffectName[2]; HitPoint at or past the array length yields null.
        if (NodeInstance.HitPoint < PopEffectName.Length)
        {
            if (NodeInstance.HitPoint > 0)
            {
                res = PopEffectName[NodeInstance.HitPoint];
            }
            else
            {
                res = PopEffectName[0];
            }
        }
        return res;
    }

    public override void DoPop(PuzzlePoppingMethod method, Action finishCallBack)
    {
        Singleton<WwiseAudioManager>.Instance.PostEvent(PopEvent);
        // Runs before base.DoPop, whereas DoHurt calls OnHPDown after base.DoHurt.
        OnHPDown();

        base.DoPop(method, finishCallBack);
    }

    public override void DoHurt(PuzzlePoppingMethod method)
    {
        base.DoHurt(method);
        Singleton<WwiseAudioManager>.Instance.PostEvent(HurtEvent);
        OnHPDown();
    }

    protected virtual void OnHPDown()
    {
        SetHPScene();
        GamePuzzleEffect.PlayHPDownEffcet(this, GetPoppingEffName(), 5f);
    }

    public override void DoInfluenceAni(InfluenceParam influPara)
    {
        if (influPara.InfluType == InfluenceType.Click)
        {
            Singleton<WwiseAudioManager>.Instance.PostEvent(ClickEvent);
            // Keeps HitPoint - 1 inside ClickEffectName, e.g. HitPoint 2 needs at least two names.
            if (NodeInstance.HitPoint > 0 && ClickEffectName.Length >=NodeInstance.HitPoint)
            {
                GamePuzzleEffect.PlayEffect(ClickEffectName[NodeInstance.HitPoint - 1], transform.position, 5f);
            }
        }
        else if (influPara.InfluType == InfluenceType.Wind)
        {
            Singleton<WwiseAudioManager>.Instance.PostEvent(WindEvent);
            base.DoInfluenceAni(influPara);
        }

        // ClickAni plays on every click, even when no click effect was shown.
        if (influPara.InfluType == InfluenceType.Click && ClickAni != null)
        {
            ClickAni.Play();
        }
    }
}
