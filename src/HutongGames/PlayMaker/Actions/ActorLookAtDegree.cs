/*
 * A PlayMaker action that turns a person's head or body to a fixed degree after a delay scheduled
 * through TimerUtility. When the turn animation is used and fast finish is off, the state stays
 * open until a turn animation ends. If the drawable does not use animated turns, it finishes at
 * once. For head turns, it subscribes to the controller's OnActionComplete so the look is stopped
 * when the controller reports an action as complete.
 */
using UnityEngine;
using UnityEngine.UI;
using HutongGames.PlayMaker;
using System;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Garvora")]
    [Tooltip("设置演员的朝向，直接设置角度")]
    public class ActorLookAtDegree : ComponentAction<Garvora.Construct.ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(Garvora.Construct.ActorController))]
        [Tooltip("Game Object to set Position")]
        public FsmOwnerDefault gameObject;

        public string PersonId;
        [HasFloatSlider(0f, 5f)]
        public float Delay;
        /// <summary>
        /// Passed unchanged to SetHeadDegree or SetBodyDegree, depending on IsHead.
        /// </summary>
        public float Degree;
        public bool IsHead;
        public bool IsImmediate;

        [Tooltip("是否需要转向的动画")]
        public bool IsUseAnimation;
        public bool IsFastFinish;
        public FsmEvent EventTrigger;

        private Garvora.Construct.Person _person;

        public override void Reset()
        {
            gameObject = null;
            _person = null;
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

            TimerUtility.Instance.AddDelay("ActorLookAtDegree_" + Guid.NewGuid().ToString(), Delay, new Action(() =>
            {
                if (IsHead)
                {
                    _person.SetHeadDegree(Degree, IsImmediate);
                }
                else
                {
                    _person.SetBodyDegree(Degree, IsImmediate, IsUseAnimation);
                }
                // This branch is the only place a non-fast, animated action finishes; the check at
                // the end of OnEnterLogic skips that case.
                if (IsUseAnimation && !IsFastFinish)
                {
                    if (_person.drawableObject.IsUseAnimationFace)
                    {
                        // Both turn animations are registered because the direction chosen is not
                        // known here. Whichever ends first clears both and finishes the state.
                        _person.SetAnimationEndCallBack("zuozhuan_blend", OnLookAtAnimationOver);
                        _person.SetAnimationEndCallBack("youzhuan_blend", OnLookAtAnimationOver);
                    }
                    else
                    {
                        Finish();
                    }
                }
                if (IsHead)
                {
                    // Subscribing again after unsubscribing keeps a repeat entry from adding a
                    // second handler.
                    if (UpdateCache(go))
                    {
                        cachedComponent.OnActionComplete -= OnActionComplete;
                        cachedComponent.OnActionComplete += OnActionComplete;
                    }
                }
            }), _person.gameObject);

            // Finishes now whenever no turn animation is awaited, or when fast finish is on.
            if (!IsUseAnimation || IsFastFinish)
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
            // Both callbacks are removed so the unused direction does not fire Finish later.
            _person.RemoveAnimationEndCallBack("zuozhuan_blend");
            _person.RemoveAnimationEndCallBack("youzhuan_blend");
            Finish();
        }

        /// <summary>
        /// Ends the head look when the controller reports the action complete, whether or not it
        /// was interrupted.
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
