/*
 * Detaches a facility that a Person carries and puts it back into the scene where the person's
 * link point would be. OnEnterLogic runs at once or on EventTrigger, and it finishes early when
 * nothing is bound. With no AnimName it works out the link transform for the current animation and
 * drops the facility there at once. With AnimName it works out that animation's transform, plays
 * it forward or reversed, and drops the facility when the animation's "BindFacility" key frame
 * fires. The state ends on the animation's end, or at once with IsFastFinish.
 */
using Garvora.Construct;
using PelviRio;
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// 临时为SDWB2 项目创建的Action，其他场景勿用
    ///  
    /// </summary>
    [ActionCategory("Garvora")]
    [Tooltip("取消绑定的物件")]
    public class ActorUnbindFacility : ComponentAction<ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(ActorController))]
        [Tooltip("ActorController")]
        public FsmOwnerDefault gameObject;

        public string PersonId;

        //am_htfx_suzao_dasha_tao，am_htfx_suzao_dasha_hitting，am_htfx_suzao_dasha_show
        public String AnimName;

        public bool IsReverse;

        public bool IsFastFinish;

        public FsmEvent EventTrigger;

        private Person _person;

        /// <summary>
        /// The simulated link transform is computed before any animation plays and is read later by
        /// the key frame handler to place the facility.
        /// </summary>
        private Transform _transLinkSimulate;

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

            // With nothing bound there is nothing to place, so the state ends without playing
            // AnimName.
            if (null == _person.GetBindFacility())
            {
                Finish();
                return;
            }

            if (string.IsNullOrEmpty(AnimName))
            {
                // Uses the person's current animation, position and body angle, so the facility
                // lands where the link sits now.
                _transLinkSimulate = _person.SimluteLinkTransform(_person.CurrentAnimation, _person.transform.position, _person.drawableObject.CurrentBodyDegree);
                _person.HideLinkObject(true);

                Facility boundFacility = _person.GetBindFacility();
                _person.SetBindFacility(null);

                if (boundFacility != null)
                {
                    boundFacility.SetVisible(true, true);
                    boundFacility.transform.position = _transLinkSimulate.position;
                    // Adding 270 and 90 adds a full turn, so the modulo only wraps the angle into
                    // 0 to 360; for example, a link yaw of 90 gives (90 + 360) % 360 = 90.
                    boundFacility.ModelDegree = (_transLinkSimulate.eulerAngles.y + 270 + 90) % 360; //值右手坐标系，逆时针
                    boundFacility.ApplyModelDegree();
                    boundFacility.Resort();
                }

                Finish();

                return;
            }

            // Uses AnimName instead of the current animation, and is computed before that
            // animation starts playing.
            _transLinkSimulate = _person.SimluteLinkTransform(AnimName, _person.transform.position, _person.drawableObject.CurrentBodyDegree);

            if (IsReverse)
            {
                _person.PlayReverseAnimation(AnimName);
            }
            else
            {
                _person.PlayAnimation(AnimName);
            }

            _person.SetAnimationEndCallBack(AnimName, (obj) =>
            {
                if (!IsFastFinish)
                {
                    Finish();
                }
            });

            // The unbind is timed by this key frame rather than by the animation end, so the
            // facility appears at the point the animation marks.
            _person.AddKeyFrameEvent("BindFacility", (data) =>
            {
                _person.HideLinkObject(true);

                Facility boundFacility = _person.GetBindFacility();
                _person.SetBindFacility(null);

                if (boundFacility != null)
                {
                    boundFacility.SetVisible(true, true);
                    
                    boundFacility.transform.position = _transLinkSimulate.position;
                    boundFacility.ModelDegree = (_transLinkSimulate.eulerAngles.y + 270 + 90) % 360; //值右手坐标系，逆时针
                    boundFacility.ApplyModelDegree();
                    boundFacility.Resort();
                }
            });

            if (IsFastFinish)
            {
                Finish();
            }
        }

        public override void OnExit()
        {
        }
    }
}
