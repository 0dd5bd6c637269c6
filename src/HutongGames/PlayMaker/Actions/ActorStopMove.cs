/*
 * Stops a Person's movement from a PlayMaker state. OnEnter either runs OnEnterLogic directly or,
 * when EventTrigger is set, registers it on the owner's ActorController and finishes at once.
 * OnEnterLogic gets the person from the controller, by PersonId or by the FSM's name when PersonId
 * is empty. It then calls StopMove and finishes without waiting for anything.
 */
using Garvora.Construct;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// 临时为SDWB2 项目创建的Action，其他场景勿用
    ///  
    /// </summary>
    [ActionCategory("Garvora")]
    [Tooltip("演员停止移动")]
    public class ActorStopMove : ComponentAction<ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(ActorController))]
        [Tooltip("Game Object to set Position")]
        public FsmOwnerDefault gameObject;

        /// <summary>
        /// When empty, the person is looked up under the FSM's name instead.
        /// </summary>
        public string PersonId;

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

                // Finishing here lets the state move on; the stop itself happens later, whenever
                // the trigger event arrives.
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

            _person.StopMove();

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
