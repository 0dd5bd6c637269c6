/*
 * Shows a named effect, in the world or on the UI canvas, after Delay, and removes it again on a
 * hide event or when the owner's ActorController completes its action. It is a plain
 * FsmStateAction that reads the ActorController straight from Owner. OnEnterLogic schedules the
 * timer. The timer callback works out the position, creates the effect, optionally attaches it to
 * a person, registers the clean-up handlers, and then decides how the state ends.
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
    [Tooltip("显示Fx特效")]
    public class EffectFx : FsmStateAction
    {
        [Tooltip("特效名")]
        public string FxName;
        [Tooltip("是否为UI特效")]
        public bool IsUI;
        [Tooltip("显示位置")]
        public string TargetPosStr;
        [Tooltip("显示的人物位置")]
        public string PersonId;
        [HasFloatSlider(0f, 5f)]
        public float Delay;
        [Tooltip("是否跟随人物")]
        public bool IsFollowPerson;
        [Tooltip("快速结束")]
        public bool IsFastFinish;

        [Tooltip("由事件触发")]
        public FsmEvent EventTrigger;

        [Tooltip("由事件触发消失")]
        public FsmEvent HideEvent;

        /// <summary>
        /// When false, the action shows nothing and only finishes.
        /// </summary>
        [Tooltip("显示还是取消显示")]
        public bool IsShow = true;
        private ActorController _actorController;
        private FxObject _fxObject;

        public override void Reset()
        {
            _actorController = null;
            _fxObject = null;
        }

        public override void OnEnter()
        {
            if (FsmEvent.IsNullOrEmpty(EventTrigger))
            {
                OnEnterLogic();
            }
            else
            {
                GameObject go = Owner;

                _actorController = go.GetComponent<ActorController>();

                _actorController.AddEventListener(EventTrigger.Name, OnEnterLogic);

                Finish();
            }
        }

        private void OnEnterLogic()
        {
            if (!IsShow)
            {
                Finish();
                return;
            }
            // The timer gets null as its last argument, unlike the actor actions, which pass the
            // person's GameObject.
            TimerUtility.Instance.AddDelay("EffectFx_" + System.Guid.NewGuid(), Delay, () =>
            {
                Vector3 targetPos = Vector3.zero;

                Person person = PersonManager.Instance.GetPerson(PersonId);
                // PersonId takes precedence over TargetPosStr: if PersonId is set but no such
                // person exists, the position stays at Vector3.zero and TargetPosStr is not used.
                if (!string.IsNullOrEmpty(PersonId))
                {
                    if (person != null)
                    {
                        targetPos = person.transform.position;
                    }
                }
                else if (!string.IsNullOrEmpty(TargetPosStr))
                {
                    targetPos = ConstructUtility.TargetStrToPos(TargetPosStr);
                }

                if (IsUI)
                {
                    // UI effects ignore the computed position and are placed at Vector3.zero on
                    // the shared UI canvas.
                    _fxObject = FxManager.Instance.ShowUIFx(FxName, Vector3.zero, SingleUICanvas.Instance.UICanvas, 1);
                }
                else
                {
                    _fxObject = FxManager.Instance.ShowFx(FxName, targetPos);
                }

                // Following needs all three: a person was found, IsFollowPerson is set, and an
                // effect was actually created.
                if (person != null && IsFollowPerson && _fxObject != null)
                {
                    person.AddFx(_fxObject);
                    _fxObject.SetFollowTarget(person.transform);
                }

                GameObject go = Owner;
                _actorController = go.GetComponent<ActorController>();

                if (!FsmEvent.IsNullOrEmpty(HideEvent))
                {
                    _actorController.AddEventListener(HideEvent.Name, OnHideEvent);
                }
                _actorController.OnActionComplete += OnActionComplete;

                // Without fast finish, the state waits for the effect's own OnComplete; if no
                // effect was created there is nothing to wait for, so it ends here.
                if (IsFastFinish)
                {
                    Finish();
                }
                else if (_fxObject != null)
                {
                    _fxObject.OnComplete = OnComplete;
                }
                else
                {
                    Finish();
                }
            }, null);
        }

        public override void OnUpdate()
        {
        }

        public override void OnExit()
        {

        }

        private void OnComplete()
        {
            if (!IsFastFinish)
            {
                Finish();
            }
        }

        private void OnHideEvent()
        {
            if (null != _fxObject)
            {
                _fxObject.Dispose();
                _fxObject = null;
            }
        }

        /// <summary>
        /// Disposes the effect when the actor's action ends and unsubscribes, so the handler runs
        /// once per subscription.
        /// </summary>
        private void OnActionComplete(bool isInterrupt, ActorController pController)
        {
            if (null != _fxObject)
            {
                _fxObject.Dispose();
                _fxObject = null;
            }
            if (null != _actorController)
            {
                _actorController.OnActionComplete -= OnActionComplete;
            }
        }
    }
}
