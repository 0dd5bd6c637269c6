/*
 * A PlayMaker action that turns a person toward a facility found by GUID, after a delay scheduled
 * through TimerUtility. A head look can track the facility continuously or aim once at its center;
 * body turns always aim at the center point. Continuous head looks hook the controller's
 * OnActionComplete so the look stops when the controller reports an action as complete. When
 * animation is used and fast finish is off, the state waits for the current turn animation to end.
 * A missing facility finishes the state at once.
 */
using UnityEngine;
using UnityEngine.UI;
using HutongGames.PlayMaker;
using Garvora.Construct;
using System;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Garvora")]
    [Tooltip("设置演员的朝向，看向某个位置")]
    public class ActorLookAtFacility : ComponentAction<Garvora.Construct.ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(Garvora.Construct.ActorController))]
        [Tooltip("Game Object to set Position")]
        public FsmOwnerDefault gameObject;

        public string PersonId;
        [HasFloatSlider(0f, 5f)]
        public float Delay;
        public string FacilityGUID;
        public bool IsHead;
        public bool IsImmediate;
        /// <summary>
        /// With IsHead, tracks the facility object instead of a point. For body turns it has no
        /// effect here.
        /// </summary>
        public bool IsContinous;
        [Tooltip("是否需要转向的动画")]
        public bool IsUseAnimation;
        public bool IsFastFinish;
        public FsmEvent EventTrigger;

        private Garvora.Construct.Person _person;
        private Garvora.Construct.Facility _facility;
        private Vector3 _targetWorldPos;

        public override void Reset()
        {
            gameObject = null;
            _person = null;
            _facility = null;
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
            // Looked up on every run, so the GUID is resolved against the facilities present at
            // that moment.
            _facility = RegionManager.Instance.FindFacilityByGUID(FacilityGUID);
            if (_facility != null)
            {
                TimerUtility.Instance.AddDelay("ActorLookAtFacility_" + Guid.NewGuid().ToString(), Delay, new Action(() =>
                {
                    if (IsHead)
                    {
                        if (IsContinous)
                        {
                            // Passing the facility itself lets the head keep tracking it; the else
                            // branch aims once at its center.
                            _person.HeadLookAt(_facility, IsImmediate);
                        }
                        else
                        {
                            _person.HeadLookAt(_facility.CenterWorldPos, IsImmediate);
                        }
                    }
                    else
                    {
                        // Body turns ignore IsContinous and always aim at the facility center
                        // point.
                        _person.LookAt(_facility.CenterWorldPos, IsImmediate, IsUseAnimation);
                    }
                    if (IsHead && IsContinous)
                    {
                        if (UpdateCache(go))
                        {
                            // Unsubscribing first keeps repeated runs from stacking handlers.
                            cachedComponent.OnActionComplete -= OnActionComplete;
                            cachedComponent.OnActionComplete += OnActionComplete;
                        }
                    }
                    if (IsUseAnimation && !IsFastFinish)
                    {
                        // The current animation is checked right after LookAt to see whether a
                        // turn animation actually started. Without one, the state finishes
                        // immediately.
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

            // Covers all the cases where the delayed callback will never finish the state,
            // including a facility that was not found.
            if (!IsUseAnimation || IsFastFinish || _facility == null)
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
        /// Called for interrupted and normal completion alike; it only stops the look.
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
