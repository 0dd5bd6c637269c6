/*
 * Sends EventSend as a broadcast, either through ScreenplayManager when IsEffectAll is set or only
 * through the owner's ActorController otherwise. It runs at once, or, when EventTrigger is set, it
 * registers itself on the controller and finishes right away. An empty EventSend sends nothing,
 * and the state simply finishes.
 */
using Garvora.Construct;
using PelviRio;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// 临时为SDWB2 项目创建的Action，其他场景勿用
    ///  
    /// </summary>
    [ActionCategory("Garvora")]
    [Tooltip("演员取消对话框")]
    public class GarvoraBroadcastEvent : ComponentAction<ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(ActorController))]
        [Tooltip("ActorController")]
        public FsmOwnerDefault gameObject;

        public FsmEvent EventSend;

        /// <summary>
        /// When true, the event goes through ScreenplayManager rather than a single controller, and
        /// gameObject is not consulted for the send.
        /// </summary>
        public bool IsEffectAll;

        public FsmEvent EventTrigger;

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
            if (!FsmEvent.IsNullOrEmpty(EventSend))
            {
                if (IsEffectAll)
                {
                    ScreenplayManager.Instance.BroadcastEvent(EventSend.Name);
                }
                else
                {
                    // A local send needs gameObject to resolve to an object with an
                    // ActorController; otherwise nothing is sent and the state still finishes.
                    GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
                    if (UpdateCache(go))
                    {
                        cachedComponent.BroadcastEvent(EventSend.Name);
                    }
                }
            }

            Finish();
        }

        public override void OnUpdate()
        {
        }

        public override void OnExit()
        {
        }
    }
}
