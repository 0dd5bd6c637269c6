/*
 * A PlayMaker action that turns a person toward another person, looked up by PersonName through
 * PersonManager, after a delay scheduled through TimerUtility. Head and body can each either track
 * the target continuously or aim once at its current position. Continuous body tracking is passed
 * no animation flag. Only continuous head looks hook OnActionComplete so the look stops when the
 * controller reports an action as complete. An animated, non-fast turn finishes when the started
 * turn animation ends, and a missing target finishes the state at once.
 */
using UnityEngine;
using UnityEngine.UI;
using HutongGames.PlayMaker;
using System;
using Garvora.Construct;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Garvora")]
    [Tooltip("设置演员的朝向，看向某个位置")]
    public class ActorLookAtPerson : ComponentAction<Garvora.Construct.ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(Garvora.Construct.ActorController))]
        [Tooltip("Game Object to set Position")]
        public FsmOwnerDefault gameObject;

        public string PersonId;
        [HasFloatSlider(0f, 5f)]
        public float Delay;
        /// <summary>
        /// Resolved with PersonManager.GetPerson, so the target must already be live; destroyed or
        /// never-added persons count as missing.
        /// </summary>
        public string PersonName;
        public bool IsHead;
        public bool IsImmediate;
        public bool IsContinous;
        [Tooltip("是否需要转向的动画")]
        public bool IsUseAnimation;
        public bool IsFastFinish;
        public FsmEvent EventTrigger;

        private Person _person;
        private Person _targetPerson;

        public override void Reset()
        {
            gameObject = null;
            _person = null;
            _targetPerson = null;
        }

        public override void OnEnter()
        {
            if (FsmEvent.IsNullOrEmpty(EventTrigger))
            {
                OnEnterLogic();
            }
            else
            {
                GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
                if (UpdateCache(go))
                {
                    cachedComponent.AddEventListener(EventTrigger.Name, OnEnterLogic);
                }
                Finish();
            }
        }

        private void OnEnterLogic()
        {
            GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
            if (UpdateCache(go))
            {
                if (string.IsNullOrEmpty(PersonId))
                {
                    _person = cachedComponent.AddPerson(Fsm.Name);
                }
                else
                {
                    _person = cachedComponent.AddPerson(PersonId);
                }
            }

            // Unlike _person, the target is never created here. A null result skips the delayed
            // look entirely.
            _targetPerson = PersonManager.Instance.GetPerson(PersonName);
            if (_targetPerson != null)
            {
                TimerUtility.Instance.AddDelay("ActorLookAtPerson_" + Guid.NewGuid().ToString(), Delay, new Action(() =>
                {
                    if (IsHead)
                    {
                        if (IsContinous)
                        {
                            _person.HeadLookAt(_targetPerson, IsImmediate);
                        }
                        else
                        {
                            // Uses the target's position at the moment the timer fires, not where
                            // it moves to afterwards.
                            _person.HeadLookAt(_targetPerson.transform.position, IsImmediate);
                        }
                    }
                    else
                    {
                        if (IsContinous)
                        {
                            // The continuous body overload receives no IsUseAnimation flag.
                            _person.LookAt(_targetPerson, IsImmediate);
                        }
                        else
                        {
                            _person.LookAt(_targetPerson.transform.position, IsImmediate, IsUseAnimation);
                        }
                    }
                    // Only continuous head looks are stopped on action completion; continuous body
                    // tracking is not hooked here.
                    if (IsHead && IsContinous)
                    {
                        if (UpdateCache(go))
                        {
                            cachedComponent.OnActionComplete -= OnActionComplete;
                            cachedComponent.OnActionComplete += OnActionComplete;
                        }
                    }
                    if (IsUseAnimation && !IsFastFinish)
                    {
                        // The state waits only if a left- or right-turn animation is actually
                        // playing; otherwise it finishes straight away.
                        if (_person.CurrentAnimation == "zuozhuan_blend" || _person.CurrentAnimation == "youzhuan_blend")
                        {
                            _person.SetAnimationEndCallBack(_person.CurrentAnimation, OnLookAtAnimationOver);
                        }
                        else
                        {
                            Finish();
                        }
                    }
                }), _person.gameObject);
            }

            // Finishes now whenever the delayed callback will not, including when the target
            // person is missing.
            if (!IsUseAnimation || IsFastFinish || _targetPerson == null)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {

        }

        public override void OnExit()
        {

        }

        void OnLookAtAnimationOver(string anim)
        {
            Finish();
        }

        /// <summary>
        /// Stops the head look when the controller reports an action as complete.
        /// </summary>
        private void OnActionComplete(bool isInterrupt, Garvora.Construct.ActorController pController)
        {
            if (_person != null)
            {
                _person.StopLook(false);
            }
        }
    }
}
