/*
 * A PlayMaker action that hides a person's speech bubble after a random delay. It resolves the
 * person through the ActorController, either at once or when EventTrigger fires. It picks a delay
 * between the two slider bounds. HideTalk then hides the text and finishes the state, unless
 * IsFastFinish has already finished it.
 */
using UnityEngine;
using UnityEngine.UI;
using HutongGames.PlayMaker;
using System;
using Garvora.Construct;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Garvora")]
    [Tooltip("演员取消对话框")]
    public class ActorHideText : ComponentAction<ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(ActorController))]
        [Tooltip("ActorController")]
        public FsmOwnerDefault gameObject;

        public string PersonId;
        [HasFloatSlider(0f, 5f)]
        public float DelayMin;
        [HasFloatSlider(0f, 5f)]
        public float DelayMax;
        public bool IsFastFinish;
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

            // Min and Max sort the bounds, so DelayMin 3 with DelayMax 1 draws from 1 to 3.
            float dalay = RandomManager.Instance.RandomFloat(Mathf.Min(DelayMin, DelayMax), Mathf.Max(DelayMin, DelayMax));
            // A non-positive delay hides the text synchronously, skipping the timer.
            if (dalay > 0)
            {
                // A GUID-suffixed key per call keeps concurrent hides apart.
                TimerUtility.Instance.AddDelay("ActorHideTalk_" + Guid.NewGuid().ToString(), dalay, new Action(() =>
                {
                    HideTalk();
                }), _person.gameObject);
            }
            else
            {
                HideTalk();
            }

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

        /// <summary>
        /// The single place that both hides the text and finishes the state for a non-fast action.
        /// </summary>
        private void HideTalk()
        {
            _person.HideTalk();
            if (!IsFastFinish)
            {
                Finish();
            }
        }
    }
}
