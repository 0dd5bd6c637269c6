/*
 * Shows or hides a linked object on a Person and handles a facility that the person carries.
 * OnEnterLogic runs at once or when EventTrigger fires on the ActorController, and it gets the
 * person from that controller. With an empty LinkId it hides the link and gives back the bound
 * facility. Otherwise it shows LinkId, bound to the facility found by BindFacilityGUID when there
 * is one. With IsHideWhenScreenplayOver, OnComplete later hides that link once the controller
 * reports that its action is complete.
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
    [Tooltip("掏家伙")]
    public class ActorShowLinkObject : ComponentAction<ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(ActorController))]
        [Tooltip("Game Object to set Position")]
        public FsmOwnerDefault gameObject;

        public string PersonId;

        public String LinkId;

        public String BindFacilityGUID;

        public bool IsHideWhenScreenplayOver;

        public FsmEvent EventTrigger;

        private Person _person;

        public override void Reset()
        {
            gameObject = null;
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

            //default facility
            Facility boundFacility = RegionManager.Instance.FindFacilityByGUID(BindFacilityGUID);

            // An empty LinkId means unbind: the facility is made visible again and its model angle
            // and sort order are re-applied, so it reappears in the scene.
            if (string.IsNullOrEmpty(LinkId))
            {
                _person.HideLinkObject();
                boundFacility = _person.GetBindFacility();
                _person.SetBindFacility(null);

                if (null != boundFacility)
                {
                    boundFacility.SetVisible(true, true);
                    boundFacility.ApplyModelDegree();
                    boundFacility.Resort();
                }
            }
            else
            {
                if (boundFacility == null)
                {
                    _person.ShowLinkObject(LinkId);
                }
                else
                {

                    _person.SetBindFacility(boundFacility);
                    _person.ShowLinkObject(LinkId, true, boundFacility.GoFacilityModel);
                }
            }

            // Removing the handler before adding it keeps a single subscription if this logic runs
            // more than once on the same controller.
            if (UpdateCache(go) && IsHideWhenScreenplayOver)
            {
                cachedComponent.OnActionComplete -= OnComplete;
                cachedComponent.OnActionComplete += OnComplete;
            }

            Finish();
        }

        public override void OnUpdate()
        {
        }

        public override void OnExit()
        {
        }

        /// <summary>
        /// Hides only the LinkId this action showed, then unsubscribes so this runs once, and drops
        /// the cached person.
        /// </summary>
        private void OnComplete(bool isInterrupt, ActorController pController)
        {
            _person.HideLinkObject(LinkId);
            cachedComponent.OnActionComplete -= OnComplete;
            _person = null;
        }
    }
}
