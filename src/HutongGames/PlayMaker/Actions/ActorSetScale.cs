/*
 * Scales a Person from a PlayMaker state, either on entry or later when a named event reaches the
 * owner's ActorController. With no EventTrigger the work runs at once. With one, OnEnter only
 * registers OnEnterLogic as the listener and finishes, so the state can move on. OnEnterLogic
 * looks the person up through PersonManager, by PersonId or by the FSM's name, then waits Delay
 * before it applies Scale and TimeScale and finishes.
 */
using Garvora.Construct;
using PelviRio;
using HutongGames.PlayMaker;
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// 临时为SDWB2 项目创建的Action，其他场景勿用
    ///  
    /// </summary>
    [ActionCategory("Garvora")]
    [Tooltip("设置演员的缩放")]
    public class ActorSetScale : ComponentAction<ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(ActorController))]
        [Tooltip("Game Object to set Position")]
        public FsmOwnerDefault gameObject;

        [HasFloatSlider(0.1f, 1.5f)]
        public float Scale = 1;

        [HasFloatSlider(0.1f, 2f)]
        public float TimeScale = 1;

        /// <summary>
        /// When empty, OnEnterLogic falls back to the FSM's name as the person id.
        /// </summary>
        public string PersonId;

        [HasFloatSlider(0f, 5f)]
        public float Delay = 0;

        public FsmEvent EventTrigger;

        private Person _person;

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

        public void OnEnterLogic()
        {
            if (string.IsNullOrEmpty(PersonId))
            {
                _person = PersonManager.Instance.AddPerson(Fsm.Name);
            }
            else
            {
                _person = PersonManager.Instance.AddPerson(PersonId);
            }

            // The GUID suffix gives each delay its own timer name, so repeated entries do not
            // share one timer; the person's GameObject is handed to the timer as its last
            // argument.
            TimerUtility.Instance.AddDelay("ActorSetScale_" + System.Guid.NewGuid(), Delay, () =>
            {
                _person.SetScale(Scale, TimeScale);
                Finish();
            }, _person.gameObject);
        }

        public override void OnUpdate()
        {
        }

        public override void OnExit()
        {

        }
    }
}
