/*
 * Moves an actor using three waypoints after a delay: a start point, a target point and a final
 * target position. Instant mode jumps straight to the final position. Otherwise the actor walks or
 * runs through GoTo2 with all three points, or through GoToStraight when only the final position
 * is given. OnGoToFinish flags Finished and broadcasts EventOnComplete, and OnUpdate calls Finish
 * once the flag is set.
 */
using System;
using PelviRio;
using HutongGames.PlayMaker;
using Garvora.Construct;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Garvora")]
    [Tooltip("设置演员的位置，显式设定人物的起点和终点，适用于一些人物位置可预测的剧情")]
    public class ActorSetPosition2 : ComponentAction<ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(ActorController))]
        [Tooltip("Game Object to set Position")]
        public FsmOwnerDefault gameObject;

        // 演员ID
        public string PersonId;

        [HasFloatSlider(0f, 5f)]
        public float Delay;

        /// <summary>
        /// Each waypoint string is converted with ConstructUtility.TargetStrToPos in OnEnterLogic,
        /// even when it is left empty.
        /// </summary>
        public string StartPointStr;
        public string TargetPointStr;
        /// <summary>
        /// The end point of the move; instant placement uses only this one.
        /// </summary>
        public string TargetPositionStr;

        // 是否为瞬间移动
        public bool IsImmediate;

        [Tooltip("是否为跑步")]
        public bool IsRun;

        // 是否为快速完成动作
        public bool IsFastFinish;

        // 是否由某种事件触发,没有表示直接执行
        public FsmEvent EventTrigger;

        // 走到位置后触发的事件
        public FsmEvent EventOnComplete;

        private Person _person;

        private Vector3 _targetWorldPos;
        private Vector3 _startWorldPos;
        private Vector3 _targetWorldPos2;
        
        /// <summary>
        /// Clamped to at least 0.01 before each walk, so 0 becomes 0.01.
        /// </summary>
        public float MoveSpeed = 2.4f;

        /// <summary>
        /// 重置动作
        /// </summary>
        public override void Reset()
        {
            gameObject = null;
            _person = null;
        }

        /// <summary>
        /// 进入动作
        /// </summary>
        public override void OnEnter()
        {
            // 没有触发事件则直接执行，否则等待事件触发
            if (FsmEvent.IsNullOrEmpty(EventTrigger))
            {
                OnEnterLogic();
            }
            else
            {
                GameObject baseGo = Fsm.GetOwnerDefaultTarget(gameObject);
                if (UpdateCache(baseGo))
                {
                    // With a trigger, the action finishes at once, and OnEnterLogic runs when the
                    // event is raised on the ActorController.
                    cachedComponent.AddEventListener(EventTrigger.Name, OnEnterLogic);
                }

                Finish();
            }
        }

        private void OnEnterLogic()
        {
            GameObject baseGo = Fsm.GetOwnerDefaultTarget(gameObject);
            if (UpdateCache(baseGo))
            {
                // 为了不开关创建的 FSM 也可以正常使用 Action，这里做特殊处理
                if (string.IsNullOrEmpty(PersonId))
                {
                    _person = cachedComponent.AddPerson(Fsm.Name);
                }
                else
                {
                    _person = cachedComponent.AddPerson(PersonId);
                }
            }

            // All three positions are fixed when OnEnterLogic runs, not when the timer fires.
            _startWorldPos = ConstructUtility.TargetStrToPos(StartPointStr);
            _targetWorldPos = ConstructUtility.TargetStrToPos(TargetPointStr);
            _targetWorldPos2 = ConstructUtility.TargetStrToPos(TargetPositionStr);

            TimerUtility.Instance.AddDelay(
                "ActorSetPosition_" + Guid.NewGuid(),
                Delay,
                () =>
                {
                    if (IsImmediate)
                    {
                        _person.SetPosition(_targetWorldPos2);
                        _person.SetAlpha(0, true);
                        _person.SetAlpha(1);
                        Finish();
                    }
                    else
                    {
                        _person.MoveSpeed = Mathf.Clamp(MoveSpeed, 0.01f, float.MaxValue);
                        // 起点和终点都没有填写时，直接走向目标位置
                        if (string.IsNullOrEmpty(StartPointStr)  && string.IsNullOrEmpty(TargetPointStr) && !string.IsNullOrEmpty(TargetPositionStr))
                        {
                            // Only this exact case walks straight: start and target point empty,
                            // final position set. Any other mix, such as a start point with no
                            // target point, goes through GoTo2.
                            _person.GoToStraight(_targetWorldPos2, IsRun, OnGoToFinish);
                        }
                        else
                        {
                            _person.GoTo2(_startWorldPos, _targetWorldPos, _targetWorldPos2, IsRun, OnGoToFinish);
                        }
                        // With IsFastFinish the action ends when the move is ordered; arrival
                        // still broadcasts EventOnComplete.
                        if (IsFastFinish)
                        {
                            Finish();
                        }
                    }
                }
                ,_person.gameObject
            );
        }

        /// <summary>
        /// 帧动作
        /// </summary>
        public override void OnUpdate()
        {
            // Arrival only sets Finished, and Finish is called here on the next update.
            if (Finished)
            {
                Finish();
            }
        }

        /// <summary>
        /// 退出动作
        /// </summary>
        public override void OnExit()
        {
        }

        private void OnGoToFinish()
        {
            Finished = true;

            // The event is broadcast only after a walk; the instant path finishes without it.
            if (!FsmEvent.IsNullOrEmpty(EventOnComplete))
                ScreenplayManager.Instance.BroadcastEvent(EventOnComplete.Name);
        }
    }
}
