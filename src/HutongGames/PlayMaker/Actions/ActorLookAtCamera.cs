/*
 * A PlayMaker action that makes a person look at the camera for Duration seconds. It resolves the
 * person through the ActorController, either at once or when EventTrigger fires. It then calls
 * LookAtCamera with OnComplete as the callback. The state finishes right away with IsFastFinish,
 * otherwise when the look completes.
 */
using UnityEngine;
using UnityEngine.UI;
using HutongGames.PlayMaker;
using System;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Garvora")]
    [Tooltip("使演员看向镜头")]
    public class ActorLookAtCamera : ComponentAction<Garvora.Construct.ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(Garvora.Construct.ActorController))]
        [Tooltip("Game Object to set Position")]
        public FsmOwnerDefault gameObject;

        public string PersonId;
        [HasFloatSlider(0f, 5f)]
        public float Duration;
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
            // The default is written back into the field, so later entries see 2 rather than the
            // original value.
            if (Duration <= 0)
            {
                Duration = 2;
            }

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
            // OnComplete finishes the state only for non-fast actions; fast ones already finished
            // below.
            _person.LookAtCamera(Duration, OnComplete);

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
        /// A fast action already finished at entry, so the look's callback must not finish it
        /// again.
        /// </summary>
        void OnComplete()
        {
            if (!IsFastFinish)
            {
                Finish();
            }
        }
    }
}
