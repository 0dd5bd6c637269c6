/*
 * Fires an animator trigger after a random delay between intervalMin and intervalMax on each state
 * entry, skipping it if the animator is no longer active and enabled.
 */
using UnityEngine;
using PelviRio;

public class TriggerWithInterval : StateMachineBehaviour
{
    public float intervalMin;
    public float intervalMax;

    public string trigger;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        UnityTimer.Start(null, Random.Range(intervalMin, intervalMax), ()=> { if (animator.isActiveAndEnabled) animator.SetTrigger(trigger); });
    }
}
