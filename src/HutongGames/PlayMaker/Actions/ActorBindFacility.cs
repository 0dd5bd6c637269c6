/*
 * A PlayMaker action that makes a person pick up a facility. It resolves the person through the
 * owner's ActorController and the facility by GUID. Play works out where the person must stand so
 * that the animation's link point lands on the facility position, then walks the person there. On
 * arrival it plays the animation and binds the facility to the person. A "BindFacility" keyframe
 * can also show a link object. The action runs at once, or later when EventTrigger fires on the
 * controller. It finishes right away when IsFastFinish is set, otherwise once the bind has
 * happened and the animation has stopped.
 */
using UnityEngine;
using UnityEngine.UI;
using HutongGames.PlayMaker;
using Garvora;
using Garvora.Construct;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Garvora")]
    [Tooltip("设置演员绑定物件")]
    public class ActorBindFacility : ComponentAction<ActorController>
    {
        [RequiredField]
        [CheckForComponent(typeof(ActorController))]
        [Tooltip("Game Object to set Position")]
        public FsmOwnerDefault gameObject;

        /// <summary>
        /// When empty, the FSM's own name is used as the person id.
        /// </summary>
        public string PersonId;
        public string AnimationName1;
        public string FacilityGUID;
        public string AnimationName2;

        /// <summary>
        /// When non-empty, this position replaces the facility's current position as the target.
        /// </summary>
        public string TargetPosStr;

        /// <summary>
        /// Empty means no link object is shown at the keyframe.
        /// </summary>
        public string LinkObjectId;
        public bool IsFastFinish;
        public FsmEvent EventTrigger;

        private Person _person;
        private Facility _facility;

        /// <summary>
        /// Becomes true only in Play's start callback, so OnUpdate cannot finish before the bind
        /// has happened.
        /// </summary>
        private bool _isCheckingFinish;

        /// <summary>
        /// Clears the runtime caches; the inspector string and bool fields are left as they are.
        /// </summary>
        public override void Reset()
        {
            gameObject = null;
            _person = null;
            _facility = null;

            _isCheckingFinish = false;
        }

        public override void OnEnter()
        {
            // Without an event the logic runs now. Otherwise a listener is registered and the
            // state finishes at once; the logic then runs whenever the controller raises that
            // event.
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

        public void OnEnterLogic()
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
                _facility = RegionManager.Instance.FindFacilityByGUID(FacilityGUID);
            }

            // Cleared on every run so a repeat entry does not finish on state left over from a
            // previous bind.
            _isCheckingFinish = false;

            // The body degree passed to Play below is ModelDegree + 270. For example, 90 gives
            // 360, which Play turns into a yaw of 450, equivalent to 90.
            Vector3 facilityWorldPos = _facility.transform.position;
		    if (!string.IsNullOrEmpty(TargetPosStr))
            {
                facilityWorldPos = ConstructUtility.TargetStrToPos(TargetPosStr);
            }

            // person播放一个动画 facility播放一个动画
            Play(_person, AnimationName1, _facility, AnimationName2, facilityWorldPos, _facility.ModelDegree + 270, delegate() {
                // 设置facility跟随person
                _person.SetBindFacility(_facility);
                // Set after SetBindFacility, so OnUpdate only starts checking once the facility
                // follows the person.
                _isCheckingFinish = true;
            });

            // 添加陈列柜
            _person.AddKeyFrameEvent("BindFacility", delegate(AnimationKeyFrameData data) {
                // The link object is shown only if one is configured. When the facility has no
                // model object, the facility itself is hidden.
                if (!string.IsNullOrEmpty(LinkObjectId))
                {
                    _person.ShowLinkObject(LinkObjectId, true, _facility.GoFacilityModel);
                    if (_facility.GoFacilityModel == null)
                    {
                        _facility.SetVisible(false, true);
                    }
                }
            });

            // Fast finish leaves the walk, bind and keyframe callbacks running after the state
            // exits.
            if (IsFastFinish)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            // Finishes on the first frame after the bind in which AnimationName1 is no longer
            // playing.
            if (!IsFastFinish && _isCheckingFinish && !_person.IsAnimationPlaying(AnimationName1))
            {
                Finish();
            }
        }

        public override void OnExit()
        {
        }

        /// <summary>
        /// One helper transform shared by Play and PlayImmediate. It is created lazily and kept
        /// across scene loads through DontDestroyOnLoad.
        /// </summary>
        private static Transform sTransHelper;

        /// <summary>
        /// Same solve as Play, but the person is placed directly instead of walking.
        /// </summary>
        public static void PlayImmediate(Person person1, string animName1, Facility facility, string animName2, 
            Vector3 worldPos, float bodyDegree)
        {
            // 模拟姿态的工程，直接播动画，不走动
            Transform trans1 = person1.SimluteLinkTransform(animName1, worldPos, bodyDegree);

            // 反解还原
            if (sTransHelper == null)
            {
                // The helper persists across scenes, so it is created only once.
                sTransHelper = new GameObject("ActorPlayAnimationDuelHelper").transform;
                GameObject.DontDestroyOnLoad(sTransHelper.gameObject);
            }
            // The helper marks the desired link pose: position worldPos, yaw 90 + bodyDegree.
            sTransHelper.position = worldPos;

            Vector3 tmpAngles = trans1.eulerAngles;
            tmpAngles.y = 90 + bodyDegree;
            sTransHelper.eulerAngles = tmpAngles;

            // Setting Transform.parent keeps the helper's world pose, so moving trans1 below
            // carries the helper along rigidly.
            sTransHelper.parent = trans1;
            trans1.position = worldPos;

            tmpAngles = trans1.eulerAngles;
            tmpAngles.y = 90 + bodyDegree;
            trans1.eulerAngles = tmpAngles;

            // After trans1 is moved onto the target, the helper's world pose is where the person
            // must stand. Adding 270 and taking mod 360 undoes the +90 offset; e.g. yaw 120 gives
            // (120 + 270) % 360 = 30.
            worldPos = sTransHelper.position;
            bodyDegree = (sTransHelper.eulerAngles.y + 270) % 360;

            // Detached so later changes to trans1 do not drag the shared helper along.
            sTransHelper.parent = null;

            person1.SetPosition(worldPos);
            person1.PlayAnimation(animName1);
            person1.SetBodyDegree(bodyDegree, true, false);

            // trans1 now sits at the original worldPos, so the facility is placed exactly on the
            // requested spot.
            facility.transform.position = trans1.position;
        }

        /// <summary>
        /// 走路的功能 移动到指定的位置，播指定的动画
        /// 规定位置和物体是绑定的
        /// 添加回调
        /// </summary>
        public static void Play(Person person1, string animName1, Facility facility, string animName2, 
            Vector3 worldPos, float bodyDegree, System.Action onAnimationStart)
        {
            // 反解还原
            
            // 模拟姿态的工程，直接播动画，不走动
            Transform trans1 = person1.SimluteLinkTransform(animName1, worldPos, bodyDegree);
            // Created lazily here too, since either method may run first.
            if (sTransHelper == null)
            {
                sTransHelper = new GameObject("ActorPlayAnimationDuelHelper").transform;
                GameObject.DontDestroyOnLoad(sTransHelper.gameObject);
            }
            sTransHelper.position = worldPos;

            Vector3 tmpAngles = trans1.eulerAngles;
            tmpAngles.y = 90 + bodyDegree;
            sTransHelper.eulerAngles = tmpAngles;

            // Parenting keeps the helper's world pose, so the next two assignments move it
            // together with trans1.
            sTransHelper.parent = trans1;
            trans1.position = worldPos;

            tmpAngles = trans1.eulerAngles;
            tmpAngles.y = 90 + bodyDegree;
            trans1.eulerAngles = tmpAngles;

            // Reads back the person's stand pose; the +270 mod 360 removes the 90-degree offset
            // applied earlier.
            worldPos = sTransHelper.position;
            bodyDegree = (sTransHelper.eulerAngles.y + 270) % 360;

            sTransHelper.parent = null;

            // The facility is placed before the walk starts, so it is already in position when the
            // person arrives.
            facility.transform.position = trans1.position;

            // On arrival the turn, the animation and the start callback run in that order, so the
            // bind happens on a person already facing the right way.
            person1.GoTo(worldPos, delegate() {
                person1.SetBodyDegree(bodyDegree, false, false);
                person1.PlayAnimation(animName1);

                if (onAnimationStart != null)
                {
                    onAnimationStart();
                }

                // When the animation ends, the person's interaction target is released.
                person1.SetAnimationEndCallBack(animName1, delegate(string animName) {
					person1.ReleaseInteractionTarget();
				});
            });
        }
    }
}
