/*
 * Plays one animation on an actor after a delay, picking it at random from AnimNameArray. It runs
 * either on entering the state or when EventTrigger is raised on the ActorController. OnEnterLogic
 * resolves the actor through PersonManager and schedules playback with TimerUtility. The action
 * finishes right away with IsFastFinish, at clip start for a looping clip, or otherwise through
 * the clip's end callback.
 */
using System;
using HutongGames.PlayMaker;
using Garvora.Construct;
using PelviRio;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// 通过演员唯一标识字符串设置演员的动作
    /// </summary>
    [ActionCategory("Garvora")]
    [Tooltip("设置演员的动作")]
    public class ActorPlayAnimation : ComponentAction<ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(ActorController))]
        [Tooltip("Game Object to set Position")]
        public FsmOwnerDefault gameObject;

        // 演员ID
        public string PersonId;

        /// <summary>
        /// Seconds to wait before the clip starts, set in the editor between 0 and 5.
        /// </summary>
        [HasFloatSlider(0f, 5f)]
        public float Delay;

        /// <summary>
        /// Candidate clip names, one picked per run. An empty array makes the action finish without
        /// playing.
        /// </summary>
        public string[] AnimNameArray;

        // 是否翻转
        public bool IsReverse;

        // 是否为快速完成动作
        public bool IsFastFinish;

        // 是否由某种事件触发,没有表示直接执行
        public FsmEvent EventTrigger;

        private Person _person;

        private string _currentAnimation;

        private bool _isPlayed;

        /// <summary>
        /// 重置动作
        /// </summary>
        public override void Reset()
        {
            gameObject = null;
            _person = null;
            _isPlayed = false;
        }

        /// <summary>
        /// 进入动作
        /// </summary>
        public override void OnEnter()
        {
            // 没有触发事件则直接执行，否则等待事件触发
            if (FsmEvent.IsNullOrEmpty(EventTrigger))
            {
                OnEnterLogic();
            }
            else
            {
                GameObject baseGo = Fsm.GetOwnerDefaultTarget(gameObject);
                if (UpdateCache(baseGo))
                {
                    // With a trigger, the action finishes right after registering, and
                    // OnEnterLogic runs later when the event is raised.
                    cachedComponent.AddEventListener(EventTrigger.Name, OnEnterLogic);
                }

                Finish();
            }
        }

        public void OnEnterLogic()
        {
            // 为了不开关创建的 FSM 也可以正常使用 Action，这里做特殊处理
            if (string.IsNullOrEmpty(PersonId))
            {
                // The actor comes from PersonManager, so this path does not need the cached
                // ActorController.
                _person = PersonManager.Instance.AddPerson(Fsm.Name);
            }
            else
            {
                _person = PersonManager.Instance.AddPerson(PersonId);
            }
            if (AnimNameArray.Length > 0)
            {
                // An index from RandomInt(0, Length) selects the clip.
                int idx = RandomManager.Instance.RandomInt(0, AnimNameArray.Length);
                _currentAnimation = AnimNameArray[idx];

                // Each run schedules its own delay under a new Guid-based timer name, tied to the
                // actor's GameObject.
                TimerUtility.Instance.AddDelay(
                    "ActorPlayAnimation_" + Guid.NewGuid(),
                    Delay,
                    () =>
                    {
                        // Any walk in progress is stopped before the clip plays.
                        _person.StopMove();
                        if (IsReverse)
                        {
                            _person.PlayReverseAnimation(_currentAnimation);
                        }
                        else
                        {
                            _person.PlayAnimation(_currentAnimation);
                        }
                        _isPlayed = true;
                        var animData = _person.GetAnimationData(_currentAnimation);
                        // A looping clip never reaches an end callback, so the action finishes as
                        // soon as the clip starts, unless IsFastFinish has already finished it.
                        if (animData != null && animData.IsLoop)
                        {
                            // 循环动作不会结束，直接完成
                            if (!IsFastFinish)
                            {
                                Finish();
                            }
                        }
                        else
                        {
                            // Clips that do not loop, and clips with no animation data, finish
                            // through OnAnimationComplete.
                            _person.SetAnimationEndCallBack(_currentAnimation, OnAnimationComplete);
                        }
                    }
                    ,_person.gameObject
                );
            }
            else
            {
                Finish();
                return;
            }

            // IsFastFinish ends the action before the delay has passed; the clip still plays when
            // the timer fires.
            if (IsFastFinish)
            {
                Finish();
            }
        }

        /// <summary>
        /// 帧动作
        /// </summary>
        public override void OnUpdate()
        {
        }

        /// <summary>
        /// 退出动作
        /// </summary>
        public override void OnExit()
        {
        }

        private void OnAnimationComplete(string animName)
        {
            // Skipped under IsFastFinish, because OnEnterLogic has already finished the action.
            if (!IsFastFinish)
            {
                Finish();
            }
        }
    }
}
