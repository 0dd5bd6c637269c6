using UnityEngine;
using System;
using PelviRio;

/// <summary>
/// Handles an ice state whose sprite comes from ShowImage at index life - 1. Pop plays the ice
/// sound, updates the sprite while life remains and plays one of two effects. It then calls
/// popFinish, and when life is below 1 it unloads the object.
/// </summary>
public class GameStateIce : GamePuzzleState
{
    private static readonly string[] EFFECT_NAMES = new string[] { "FX_Ice_Animation_01", "FX_Ice_Animation_02" };

    public Sprite[] ShowImage;

    public override void Reset(int life)
    {
        base.Reset(life);
        transform.localScale = Vector3.one;

        SetShowImage(life);
    }

    public void SetShowImage(int life)
    {
        // Life 1 shows ShowImage[0]; life must be from 1 to ShowImage.Length.
        image.sprite = ShowImage[life - 1];
    }

    public override void Pop(int param, Action popFinish)
    {
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.PopIce);
        if (param > 0)
            SetShowImage(param);

        // Param 0 selects the first effect name and param 1 the second.
        GamePuzzleEffect.PlayEffect(EFFECT_NAMES[Mathf.Clamp(param, 0, param)], transform.parent, transform.position, 5, 1);

        DoAfterPop(param, popFinish);
    }

    void DoAfterPop(int life, System.Action flyFinish)
    {
        Vector3 target;
        // Whether or not a target exists, popFinish is called first and the object unloads only
        // when life is below 1.
        bool flyFlag = GameMain.Instance.GetTargetPosition(GameTargetType.ClearIce, out target);

        if (flyFlag)
        {
            if (life < 1)
            {
                if (flyFinish != null)
                    flyFinish();
                OnDead();
                
            }
            else
            {
                if (flyFinish != null) flyFinish();
            }
        }
        else
        {
            if (flyFinish != null)
                flyFinish();
            if (life < 1)
                OnDead();
        }
    }
}
