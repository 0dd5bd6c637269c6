/*
 * Pops a speech bubble above a Person, with one line picked at random from TextArray. OnEnterLogic
 * runs at once or when EventTrigger fires. It gets the person from the ActorController, waits a
 * random delay between DelayMin and DelayMax, and calls ShowTalk. When HideEventTrigger is set, it
 * registers OnTextHide and turns off the bubble's auto hide, and _isTextHiding carries that hide
 * across to ShowTalk. With IsFastFinish the state ends right after scheduling; otherwise it ends
 * when the talk completes.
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
    [Tooltip("演员头上冒对话框")]
    public class ActorShowText : ComponentAction<ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(ActorController))]
        [Tooltip("Game Object to set Position")]
        public FsmOwnerDefault gameObject;

        public string PersonId;

        public string[] TextArray;

        [HasFloatSlider(0f, 5f)]
        public float DelayMin;

        [HasFloatSlider(0f, 5f)]
        public float DelayMax;

        public bool IsFastFinish;

        public FsmEvent EventTrigger;
        public FsmEvent HideEventTrigger;

        private Person _person;
        /// <summary>
        /// Set once the hide event has fired, and cleared on each entry so that an earlier run does
        /// not suppress the next bubble.
        /// </summary>
        private bool _isTextHiding;

        public override void Reset()
        {
            gameObject = null;
            _person = null;
            _isTextHiding = false;
        }

        public override void OnEnter()
        {
            _isTextHiding = false;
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

            // Registered independently of EventTrigger, so the hide listener is in place even
            // while the show is still waiting on its trigger.
            if (!FsmEvent.IsNullOrEmpty(HideEventTrigger))
            {
                GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);

                if (UpdateCache(go))
                {
                    cachedComponent.AddEventListener(HideEventTrigger.Name, OnTextHide);
                }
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

            // Min and Max accept the two sliders in either order; for example, DelayMin 3 and
            // DelayMax 1 still give a delay drawn between 1 and 3.
            float delay = RandomManager.Instance.RandomFloat(Mathf.Min(DelayMin, DelayMax), Mathf.Max(DelayMin, DelayMax));

            // A delay of exactly zero shows the talk within this call instead of going through the
            // timer.
            if (delay > 0)
            {
                string unityTimerName = "ActorShowTalk_" + Guid.NewGuid();
                TimerUtility.Instance.AddDelay(unityTimerName, delay, ShowTalk, _person.gameObject);
            }
            else
            {
                ShowTalk();
            }

            if (IsFastFinish)
            {
                Finish();
            }
        }

        private void OnTextHide()
        {
            _person.HideTalk();
            _isTextHiding = true;
        }

        public override void OnUpdate()
        {
        }

        public override void OnExit()
        {
        }

        void ShowTalk()
        {
            //to fix hide and show talk may cause problem sometimes that because its animate too fast
            if (TextArray.Length > 0 && !_isTextHiding)
            {
                int index = RandomManager.Instance.RandomInt(0, TextArray.Length);
                // Auto hide is requested only when there is no hide event to close the bubble.
                bool isAutoHide = FsmEvent.IsNullOrEmpty(HideEventTrigger);
                _person.ShowTalk(TextArray[index],isAutoHide, OnTalkComplete);
            }
            else
            {
                Finish();
            }
        }

        void OnTalkComplete()
        {
            if (!IsFastFinish)
            {
                Finish();
            }
        }
    }
}
