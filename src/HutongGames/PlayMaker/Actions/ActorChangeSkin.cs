/*
 * A PlayMaker action that changes a person's skin after a delay. It resolves the person through
 * the owner's ActorController, either right away or when EventTrigger fires. It then schedules
 * ChangeSkin with TimerUtility, tied to the person's GameObject. The state finishes at once when
 * IsFastFinish is set, otherwise inside the delayed callback after the skin changes.
 */
using UnityEngine;
using UnityEngine.UI;
using HutongGames.PlayMaker;
using System;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Garvora")]
    [Tooltip("换皮肤")]
    public class ActorChangeSkin : ComponentAction<Garvora.Construct.ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(Garvora.Construct.ActorController))]
        [Tooltip("Game Object to set Position")]
        public FsmOwnerDefault gameObject;

        /// <summary>
        /// Empty means the FSM name is used as the person id.
        /// </summary>
        public string PersonId;
        public string DrawableID;
        [HasFloatSlider(0, 5)]
        public float Delay;
        public bool IsFastFinish;
        public FsmEvent EventTrigger;

        private Garvora.Construct.Person _person;

        public override void Reset()
        {
            gameObject = null;
            // Only the cached person is cleared; the inspector values stay as they are.
            _person = null;
        }

        public override void OnEnter()
        {
            // With an event set, the state finishes now and the skin change happens whenever the
            // controller raises the event.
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

            // A GUID in the key keeps overlapping calls from colliding in TimerUtility; a Delay of
            // 0 still goes through the timer.
            TimerUtility.Instance.AddDelay("ActorChangeSkin_" + Guid.NewGuid().ToString(), Delay, new Action(() => {

                _person.ChangeSkin(DrawableID);

                // A non-fast action finishes only after the skin has actually changed.
                if (!IsFastFinish)
                {
                    Finish();
                }
            }), _person.gameObject);

            // Fast finish exits immediately while the delayed change is still pending.
            if (IsFastFinish)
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
    }
}
