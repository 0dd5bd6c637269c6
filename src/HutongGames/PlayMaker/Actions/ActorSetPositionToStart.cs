/*
 * Sends an actor to the start position in its region that is nearest on the x-y plane, either by
 * an instant jump or by walking there. The region comes from the actor's facility, and PathManager
 * lists its start positions. A linear scan keeps the closest one. A walk reports arrival through
 * OnGoToFinish, which only sets Finished, and OnUpdate then calls Finish.
 */
using System;
using PelviRio;
using HutongGames.PlayMaker;
using Garvora.Construct;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// 让演员走到所在区域最近的起始点
    /// </summary>
    [ActionCategory("Garvora")]
    [Tooltip("设置演员走到区域起始点")]
    public class ActorSetPositionToStart : ComponentAction<ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(ActorController))]
        [Tooltip("Game Object to set Position")]
        public FsmOwnerDefault gameObject;

        // 演员ID
        public string PersonId;

        // 是否为瞬间移动
        public bool IsImmediate;
        /// <summary>
        /// Has no default, so an unset value of 0 is clamped to 0.01 before walking.
        /// </summary>
        public float MoveSpeed;

        // 是否为快速完成动作
        public bool IsFastFinish;

        // 是否由某种事件触发,没有表示直接执行
        public FsmEvent EventTrigger;

        private Person _person;

        private Vector3 _targetWorldPos;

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

            // The actor needs a facility inside a region, and the list must hold at least one
            // entry, since the first entry is read without a check.
            var region = _person.PersonFacility.ParentRegion;
            var posList = PathManager.Instance.FindStartPosition(region.GUID);
            _targetWorldPos = posList[0];
            // The cast to Vector2 drops z, so only x and y count. Example: an actor at (0,0,5)
            // with candidates (3,4,0) and (1,1,9) gives squared distances 25 and 2, so the second
            // candidate wins.
            var targetPosSqrDistance = (Vector2)(_targetWorldPos - _person.transform.position);
            var minSqrDistance = targetPosSqrDistance.sqrMagnitude;
            for (var i = 1; i < posList.Count; i++)
            {
                var sqrDistance = ((Vector2) (posList[i] - _person.transform.position)).sqrMagnitude;
                // Strict less-than keeps the earlier entry on a tie.
                if (sqrDistance < minSqrDistance)
                {
                    _targetWorldPos = posList[i];
                    minSqrDistance = sqrDistance;
                }
            }

            // This action has no delay, so the jump or walk starts as soon as OnEnterLogic runs.
            if (IsImmediate)
            {
                _person.SetPosition(_targetWorldPos);
                _person.SetAlpha(0, true);
                _person.SetAlpha(1);
                Finish();
            }
            else
            {
                _person.MoveSpeed = Mathf.Clamp(MoveSpeed, 0.01f, float.MaxValue);
                // GoTo is called without a run flag, unlike the other position actions.
                _person.GoTo(_targetWorldPos, OnGoToFinish);
                if (IsFastFinish)
                {
                    Finish();
                }
            }
        }

        /// <summary>
        /// 帧动作
        /// </summary>
        public override void OnUpdate()
        {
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
            // No completion event is broadcast here; OnUpdate sees this flag and calls Finish.
            Finished = true;
        }
    }
}
