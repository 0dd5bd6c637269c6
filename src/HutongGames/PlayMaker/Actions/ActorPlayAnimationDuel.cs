/*
 * Plays a paired animation for two actors. Both walk to positions derived from the target waypoint
 * and facing angle, and both clips start together once each has arrived. OnEnter runs OnEnterLogic
 * at once or registers it for EventTrigger on the ActorController. OnEnterLogic resolves the two
 * Person objects and calls the static Play, whose start callback sets _isCheckingFinish. OnUpdate
 * then polls actor 1's clip and finishes when it stops. PlayImmediate places the actors without
 * walking, and both static methods share one helper transform for the mirrored placement.
 */
using System;
using HutongGames.PlayMaker;
using Garvora.Construct;
using PelviRio;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// 通过演员唯一标识字符串设置两个演员的交互动作
    /// </summary>
    [ActionCategory("Garvora")]
    [Tooltip("设置演员的交互动作")]
    public class ActorPlayAnimationDuel : ComponentAction<ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(ActorController))]
        [Tooltip("Game Object to set Position")]
        public FsmOwnerDefault gameObject;

        // 演员ID
        public string PersonId;

        // 演员1的动作名字
        public string AnimationName1;

        // 参与互动的演员ID
        public string PersonId2;

        // 演员2的动作名字
        public string AnimationName2;

        /// <summary>
        /// Waypoint string converted by ConstructUtility.TargetStrToPos. With IsPositionForPerson2
        /// this point goes to actor 2, and actor 1 takes a mirrored spot.
        /// </summary>
        public string TargetPosStr;

        // 这个参数如果为true，则需要艺术设计在交互播放锚点前后对至少一帧，控制两个动作的接触点在水平方向对齐，否则会出现瞬移，共同交互的两帧的位置在水平方向上强对齐、在垂直方向上平滑过渡
        public bool IsPositionForPerson2;

        /// <summary>
        /// Facing angle for actor 1. The transform yaw used alongside it is 90 + BodyDegree, so 0
        /// gives a yaw of 90.
        /// </summary>
        public float BodyDegree;

        // 是否为快速完成动作
        public bool IsFastFinish;

        // 是否由某种事件触发,没有表示直接执行
        public FsmEvent EventTrigger;

        private Person _person;

        private Person _person2;

        /// <summary>
        /// Becomes true only once both clips have started. Until then OnUpdate does nothing, so the
        /// walking phase, when actor 1's clip is not yet playing, is not mistaken for a finished
        /// clip.
        /// </summary>
        private bool _isCheckingFinish;

        /// <summary>
        /// One helper transform shared by every instance of this action. It is created lazily and
        /// kept across scene loads.
        /// </summary>
        private static Transform sTransHelper;

        /// <summary>
        /// 重置动作
        /// </summary>
        public override void Reset()
        {
            gameObject = null;
            _person = null;
            _isCheckingFinish = false;
        }

        /// <summary>
        /// 进入动作
        /// </summary>
        public override void OnEnter()
        {
            // The pair is rejected only when PersonId2 is filled in and equals PersonId as
            // written. The action then finishes without playing.
            if (!string.IsNullOrEmpty(PersonId2) && PersonId == PersonId2)
            {
                Debug.LogError("交互动作的两个演员不能是同一人");
                Finish();
                return;
            }

            // 没有触发事件则直接执行，否则等待事件触发
            if (FsmEvent.IsNullOrEmpty(EventTrigger))
            {
                OnEnterLogic();
            }
            else
            {
                // With a trigger, OnEnterLogic is registered under the event's name and the action
                // finishes at once. Nothing is registered when the owner lacks an ActorController.
                GameObject baseGo = Fsm.GetOwnerDefaultTarget(gameObject);
                if (UpdateCache(baseGo))
                {
                    cachedComponent.AddEventListener(EventTrigger.Name, OnEnterLogic);
                }

                Finish();
            }
        }

        public void OnEnterLogic()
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
                // PersonId2 has no fallback to the FSM name.
                _person2 = cachedComponent.AddPerson(PersonId2);
            }

            // Cleared before Play so that polling waits for this run's clips to start.
            _isCheckingFinish = false;

            var targetPos = ConstructUtility.TargetStrToPos(TargetPosStr);

            Play(_person, AnimationName1, _person2, AnimationName2, targetPos, BodyDegree, IsPositionForPerson2, () =>
            {
                // Called from inside Play when the second actor arrives and both clips begin.
                _isCheckingFinish = true;
            });

            // With IsFastFinish the action ends as soon as the walk is ordered; OnUpdate's check
            // also excludes this case.
            if (IsFastFinish)
            {
                Finish();
            }
        }

        /// <summary>
        /// 帧动作
        /// </summary>
        public override void OnUpdate()
        {
            // 快速完成，则播放后直接结束
            // 非快速完成，则监测演员1的动作，直到播放结束
            if (!IsFastFinish && _isCheckingFinish && !_person.IsAnimationPlaying(AnimationName1))
            {
                // Only actor 1's clip is watched. Actor 2's clip may still be playing when the
                // action finishes.
                Finish();
                return;
            }
        }

        /// <summary>
        /// 退出动作
        /// </summary>
        public override void OnExit()
        {
        }

        /// <summary>
        /// Places both actors at once: actor 1 on the target with its clip started, and actor 2 at
        /// the simulated link position facing (link yaw + 270) % 360. The interaction target is
        /// released when actor 1's clip ends.
        /// </summary>
        public static void PlayImmediate(Person person1, string animName1, Person person2, string animName2, Vector3 worldPos, float bodyDegree, bool isPositionForPerson2)
        {
            // 转身玩家朝向AnchorPass的朝向,在一些情况下为目标物体的朝向，记录转此后的玩家朝向角度
            var transLinkSimulate = person1.SimluteLinkTransform(animName1, worldPos, bodyDegree);


            // 人物2的位置设置在玩家朝向开始角度
            if (isPositionForPerson2)
            {
                // The helper is created on first use, and again only if its object has been
                // destroyed.
                if (sTransHelper == null)
                {
                    sTransHelper = new GameObject("ActorPlayAnimationDuelHelper").transform;
                    UnityEngine.Object.DontDestroyOnLoad(sTransHelper.gameObject);
                }
                // The helper is parented to the link with actor 1's intended pose, and its world
                // pose is kept; moving the link onto the target then carries the helper to actor
                // 1's mirrored spot.
                sTransHelper.position = worldPos;
                var eulerAnglesSimulate = transLinkSimulate.eulerAngles;
                eulerAnglesSimulate.y = 90 + bodyDegree;
                sTransHelper.eulerAngles = eulerAnglesSimulate;
                sTransHelper.parent = transLinkSimulate;

                transLinkSimulate.position = worldPos;
                eulerAnglesSimulate = transLinkSimulate.eulerAngles;
                eulerAnglesSimulate.y = 90 + bodyDegree;
                transLinkSimulate.eulerAngles = eulerAnglesSimulate;

                worldPos = sTransHelper.position;
                var eulerAngles = sTransHelper.eulerAngles;
                // This inverts the 90 + bodyDegree offset; for example, a yaw of 90 gives a body
                // degree of 0.
                bodyDegree = (eulerAngles.y + 270) % 360;
                sTransHelper.parent = null;
            }

            // 主角状态设置到动画播放状态
            person1.SetPosition(worldPos);
            person1.PlayAnimation(animName1);
            person1.SetBodyDegree(bodyDegree);

            // 暂时设置状态，后续根据动画融合
            person2.SetPosition(transLinkSimulate.position);
            person2.SetBodyDegree((transLinkSimulate.eulerAngles.y + 270) % 360);
            person2.PlayAnimation(animName2);

            person1.SetInteractionTarget(person2, transLinkSimulate.position);
            person1.SetAnimationEndCallBack(animName1, animName => { person1.ReleaseInteractionTarget(); });
        }

        /// <summary>
        /// Walks both actors to their marks, then starts both clips, calls onAnimationStart and
        /// hooks the release of the interaction target, all at the moment the second actor arrives.
        /// </summary>
        public static void Play(Person person1, string animName1, Person person2, string animName2, Vector3 worldPos, float bodyDegree, bool isPositionForPerson2, Action onAnimationStart)
        {
            var calculateWorldPos = person1.transform.position;
            // Only z is taken from actor 1's current position; x and y stay from the waypoint.
            worldPos.z = calculateWorldPos.z;
            var transLinkSimulate = person1.SimluteLinkTransform(animName1, worldPos, bodyDegree);

            // 人物2的位置设置在玩家朝向开始角度
            if (isPositionForPerson2)
            {
                if (sTransHelper == null)
                {
                    sTransHelper = new GameObject("ActorPlayAnimationDuelHelper").transform;
                    UnityEngine.Object.DontDestroyOnLoad(sTransHelper.gameObject);
                }
                // Trace with equal yaws: target (0,0,0) and link at (1,0,0). The helper keeps its
                // offset of -1 from the link while the link moves to (0,0,0). Actor 1 goes to
                // (-1,0,0) and actor 2 to (0,0,0).
                sTransHelper.position = worldPos;
                var eulerAnglesSimulate = transLinkSimulate.eulerAngles;
                eulerAnglesSimulate.y = 90 + bodyDegree;
                sTransHelper.eulerAngles = eulerAnglesSimulate;
                sTransHelper.parent = transLinkSimulate;

                transLinkSimulate.position = worldPos;
                eulerAnglesSimulate = transLinkSimulate.eulerAngles;
                eulerAnglesSimulate.y = 90 + bodyDegree;
                transLinkSimulate.eulerAngles = eulerAnglesSimulate;

                worldPos = sTransHelper.position;
                var eulerAngles = sTransHelper.eulerAngles;
                bodyDegree = (eulerAngles.y + 270) % 360;
                sTransHelper.parent = null;
            }

            // Both callbacks capture these flags. Whichever callback runs second starts
            // everything, so arrival order does not matter. If either actor never arrives, nothing
            // starts.
            var isPersonReady1 = false;
            var isPersonReady2 = false;

            person1.GoTo(worldPos, () =>
            {
                person1.SetBodyDegree(bodyDegree, false, false);
                isPersonReady1 = true;

                if (isPersonReady1 && isPersonReady2)
                {
                    person1.SetInteractionTarget(person2, transLinkSimulate.position);
                    person1.PlayAnimation(animName1);
                    person2.PlayAnimation(animName2);
                    onAnimationStart?.Invoke();
                    // Registered only once the clips start, so the binding made just above is
                    // undone when actor 1's clip ends.
                    person1.SetAnimationEndCallBack(animName1, animName => { person1.ReleaseInteractionTarget(); });
                }
            });

            person2.GoTo(transLinkSimulate.position, () =>
            {
                person2.SetBodyDegree((transLinkSimulate.eulerAngles.y + 270) % 360, false, false);
                isPersonReady2 = true;

                if (isPersonReady1 && isPersonReady2)
                {
                    person1.SetInteractionTarget(person2, transLinkSimulate.position);
                    person1.PlayAnimation(animName1);
                    person2.PlayAnimation(animName2);
                    onAnimationStart?.Invoke();
                    person1.SetAnimationEndCallBack(animName1, animName => { person1.ReleaseInteractionTarget(); });
                }
            });
        }
    }
}
