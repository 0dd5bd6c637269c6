/*
 * Runs one scene character as a Unity component: it loads the character's config and drawable,
 * walks it along Seeker paths, steps its animations through configured state chains, and manages
 * talk bubbles, attached link objects, shadows and visibility. GoTo, GoTo2 and GoToStraight store
 * a target and a callback; Seeker results come back through onPathDelegate, StartMove picks the
 * cheaper of up to two candidate paths, and Update advances along it in UpdateMove until
 * FinishGoTo fires the callback. PlayAnimation applies replacements and may hand off to
 * CheckAnimationStateSwitch, whose reverse and forward lists UpdateAnimationReverse plays over
 * later frames. Awake and Init must run before Update, which reads _cacheTransform, PersonConf and
 * PersonFacility without null checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PelviRio;
using DG.Tweening;
using Pathfinding;
using UnityEngine;
using XLua;

namespace Garvora.Construct
{
	/// <summary>
	/// Implements ILookAtTarget through GetLookAtWorldPos, so other people can aim head or body at
	/// this one's root. With ExecuteInEditMode, Update, LateUpdate and OnGUI also run in the
	/// editor, which is why OnDrawableObjectLoaded tags the drawable with DestroyOnPlay when the
	/// application is not playing.
	/// </summary>
	[LuaCallCSharp(GenFlag.No)]
	[ExecuteInEditMode]
	public class Person : MonoBehaviour, ILookAtTarget
	{
		/// <summary>
		/// Static switch shared by every person; when true, OnGUI draws the main actor's current
		/// animation state stack as a column of buttons.
		/// </summary>
		public static bool sDebug = false;

		/// <summary>
		/// Set by Init from CreateObject's return and set again by OnDrawableObjectLoaded. LookAt,
		/// SetAlpha, SetBodyDegree and the animation calls dereference it directly, so they need
		/// Init to have run.
		/// </summary>
		public DrawableObject drawableObject;
		/// <summary>
		/// World units per second used by UpdateMove for both walking and running. Init sets it to
		/// AnimationMoveSpeed, and PlayAnimationPrivate divides it by the walk or run reference
		/// speed to scale the clip: with MoveSpeed 4.2 and AnimationMoveSpeed 2.8, the walk clip
		/// plays at 1.5 times.
		/// </summary>
		public float MoveSpeed;
		public Seeker PersonSeeker;
		/// <summary>
		/// Must be assigned before Init, which writes its region and flags; it also drives sort
		/// order and the z value that DrawablePositionAdjust applies every LateUpdate.
		/// </summary>
		public Facility PersonFacility;
		/// <summary>
		/// Flat shadow, shown only when the foot shadow is off; UpdateShadow pins its z to the
		/// region's ShadowZ.
		/// </summary>
		public Transform TransShadow;
		public SpriteRenderer SpriteShadow;
		/// <summary>
		/// Anchor that identifies this person's bubble when the construct manager is asked to hide
		/// a talk.
		/// </summary>
		public Transform TransTalkPoint;

		/// <summary>
		/// Child paths looked up under the model's Animator once it loads. Each bone that is found
		/// is stored in _transLinkDict under its GameObject name, which is the key ShowLinkObject
		/// uses from the config's ObjectName entries.
		/// </summary>
		private static readonly string[] LinkPaths = new[]
		{
			"link_R",
			"link_L",
			"link01"
		};

		/// <summary>
		/// Each pair holds, first, a child name under TransFootShadow that carries a
		/// ShadowPositionAdjust and, second, a path below the drawable's foot transform to the bone
		/// that shadow follows.
		/// </summary>
		private static readonly string[][] FootShadowBoneNames = new string[][]
		{
			new string[]
			{
				"link_L_yinying",
				"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 L Thigh/Bip001 L Calf/Bip001 L Foot/Bip001 L Toe0",
			},
			new string[]
			{
				"link_R_yinying",
				"Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 R Thigh/Bip001 R Calf/Bip001 R Foot/Bip001 R Toe0",
			}
		};

		public Person()
		{
		}

		private void Log(string str)
		{
		}

		/// <summary>
		/// Written only by Init; Update, OnGUI, link-object names and the born-position lookup all
		/// read it afterwards.
		/// </summary>
		public PersonBaseInfoData PersonConf
		{
			get;
			private set;
		}

		/// <summary>
		/// Remaining waypoints, consumed from the front. Null means no move is in progress; while
		/// it has entries, PlayAnimation refuses anything except "zoulu" and "paobu".
		/// </summary>
		private List<Vector3> _currentPaths;

		private PlayMakerFSM _pmFsm;

		/// <summary>
		/// Final destination of the current request; onPathDelegate appends it to Seeker output
		/// when IsAppendMoveDes is set.
		/// </summary>
		private Vector3 _currentTargetPos;
		/// <summary>
		/// Cleared before it is invoked in StopMove and FinishGoTo, so a callback that starts a new
		/// GoTo keeps its own new callback and no callback fires twice.
		/// </summary>
		private Action _onGoToFinish;

		private Vector3 _currentPos;

		/// <summary>
		/// Filled in Awake; every position read and write in this class goes through it.
		/// </summary>
		private Transform _cacheTransform;

		/// <summary>
		/// Starts at 0 and is reset when CurrentActorController is set to null. Update starts
		/// BackToBorn once Time.time exceeds it by IdleTimeMax with no controller, so a person with
		/// no controller goes home once 5 seconds of game time have passed.
		/// </summary>
		private float _lastIdleTime;
		private const float IdleTimeMax = 5.0f;

		/// <summary>
		/// A run request is held in _isRunningReady while the path search is pending and becomes
		/// _isRunning only when StartMove or GoToStraight starts the walk, so "paobu" versus
		/// "zoulu" is chosen once per move.
		/// </summary>
		private bool _isRunning;
		private bool _isRunningReady;

		private ActorController _actorController;

		public ActorController CurrentActorController
		{
			get { return _actorController; }
			// A non-null controller cancels a pending return to born, so OnGoToBornComplete will
			// not remove the person; clearing it restarts the idle timer.
			set
			{
				_actorController = value;
				if (_actorController != null)
				{
					_isReturnToBorn = false;
				}
				else
				{
					_lastIdleTime = Time.time;
				}
			}
		}
	
		public float Alpha
		{
			// Reports full opacity until a drawable exists.
			get
			{
				if (drawableObject != null)
				{
					return drawableObject.Alpha;
				}

				return 1.0f;
			}
		}

		public string CurrentLinkId
		{
			get { return _currentLinkId; }
		}

		/// <summary>
		/// True until UpdateMove has once seen this person's position inside the camera; while
		/// true, off-screen waypoints are jumped to rather than walked.
		/// </summary>
		private bool IsFastMove
		{
			get { return !_isInCameraEver; }
		}

		/// <summary>
		/// The drawable may load later through OnDrawableObjectLoaded, so bones, link lookups and
		/// foot shadows are only ready after that callback has run.
		/// </summary>
		public void Init(string personId)
		{
			// The config row is used without a null check, so personId must exist in the person
			// sheet.
			PersonConf = SimpleSingleton<ConfManager>.Instance.LoadPersonBaseInfoSheet().GetPersonBaseInfoData(personId);
			AnimationMoveSpeed = (float)PersonConf.WalkSpeed;
			AnimationRunSpeed = (float)PersonConf.RunSpeed;

			PersonSeeker = gameObject.GetComponent<Seeker>();
			if (PersonSeeker == null)
			{
				PersonSeeker = gameObject.AddComponent<Seeker>();
			}

			MoveSpeed = AnimationMoveSpeed;
			// Without a region manager or regions, ParentRegion keeps its existing value and
			// UpdateShadow skips shadow z placement while it is null.
			if (Singleton<RegionManager>.IsInstanceExist && Singleton<RegionManager>.Instance.RegionList.Count > 0)
			{
				PersonFacility.ParentRegion = Singleton<RegionManager>.Instance.RegionList[0];
				PersonFacility.IsStaticFacility = false;
				PersonFacility.IsPersonFacility = true;
			}

			// Visibility is a counter: 1 here means visible, and each SetVisible(true/false) adds
			// or removes one, so the cache must be taken after the count is set.
			_visibleCount = 1;
			_isVisibleCache = IsVisible;
			// Set Person 边界层碰撞
			bool isPlayer = (PersonConf.PersonId == Singleton<ConstructManager>.Instance.MainActor);
			// Only the main actor gets an active 2D collider.
			SetColliderAvailable(isPlayer);

			drawableObject = DrawableObject.CreateObject(PersonConf.DrawableId, OnDrawableObjectLoaded);
			PlayAnimation("zhanli");
		}

		/// <summary>
		/// Parents the loaded drawable under this person at the local origin, hooks animation key
		/// events, collects link bones for models, and then picks foot shadows or the flat shadow.
		/// </summary>
		private void OnDrawableObjectLoaded(DrawableObject obj)
		{
			drawableObject = obj;
			drawableObject.MyTransform.SetParent(_cacheTransform);
			drawableObject.MyTransform.localPosition = Vector3.zero;
			if (!Application.isPlaying)
			{
				drawableObject.MyTransform.gameObject.AddComponent<DestroyOnPlay>();
			}

			drawableObject.OnAnimationKeyTrigger = OnAnimationKeyTrigger;

			if (drawableObject.DrawableDrawType == DrawableObject.DrawType.Model)
			{
				Animator animator = drawableObject.MyTransform.GetComponentInChildren<Animator>();
				if (animator != null)
				{
					for (int i = 0; i < LinkPaths.Length; i++)
					{
						Transform trans = animator.transform.Find(LinkPaths[i]);
						if (trans != null)
						{
							_transLinkDict[trans.gameObject.name] = trans;
						}
						else
						{
							Debug.LogWarning("Can NOT Find Bone With Path : " + LinkPaths[i]);
						}
					}
				}
			}

			// Foot shadows need a model's skeleton, so sprite drawables always use the flat
			// shadow; exactly one of the two shadow objects ends up active.
			UseFootShadow = (drawableObject.DrawableDrawType == DrawableObject.DrawType.Model) &&
			                PersonConf.IsUseFootShadow;
			TransFootShadow.gameObject.SetActive(UseFootShadow);
			TransShadow.gameObject.SetActive(!UseFootShadow);
			if (UseFootShadow)
			{
				for (int i = 0; i < FootShadowBoneNames.Length; i++)
				{
					// Each name in the table must exist under TransFootShadow with a
					// ShadowPositionAdjust, since Find and GetComponent results are used without
					// checks.
					ShadowPositionAdjust adjust =
						TransFootShadow.Find(FootShadowBoneNames[i][0]).GetComponent<ShadowPositionAdjust>();
					adjust.TransBodyRoot = drawableObject.GetTransformFoot();
					adjust.TransTargetFoot = drawableObject.GetTransformFoot().Find(FootShadowBoneNames[i][1]);
				}

				Renderer[] rendererArray = TransFootShadow.GetComponentsInChildren<Renderer>();
				for (int i = 0; i < rendererArray.Length; i++)
				{
					// Renderer.material gives each renderer its own material instance, so the
					// alpha writes in UpdateShadow affect only this person's shadows.
					_footMaterialList.Add(rendererArray[i].material);
				}

				// The first foot material's alpha becomes the reference that UpdateShadow
				// multiplies by the drawable's alpha; this needs at least one renderer under
				// TransFootShadow.
				_shadowOriginAlpha = _footMaterialList[0].GetFloat("_Alpha");
				_footShadowAdjustArray = TransFootShadow.GetComponentsInChildren<ShadowPositionAdjust>();
			}
		}
		
		/// <summary>
		/// Clearing the state stack and switching flag first lets the later PlayAnimation("zhanli")
		/// play directly. StopMove nulls the path before that call so the movement guard cannot
		/// block it, and it also fires any pending GoTo callback.
		/// </summary>
		public void ResetForQuestPlay()
		{
			_animationQueueList.Clear();
			_isAnimationStateSwitching = false;
			HideLinkObject();
			StopMove();
			PlayAnimation("zhanli");
			Singleton<ConstructManager>.Instance.PanelConstructHideTalk(TransTalkPoint);
		}

		public void SetColliderAvailable(bool pIsAvailable)
		{
			// Needs a Collider2D on this GameObject; the result is used without a null check.
			Collider2D col = GetComponent<Collider2D>();
			col.enabled = pIsAvailable;
		}

		/// <summary>
		/// Teleports without firing the GoTo callback, unlike StopMove. The flag records whether a
		/// walk was playing before the path is dropped, so "zhanli" can replace it afterwards.
		/// </summary>
		public void SetPosition(Vector3 targetPos)
		{
			bool isAnimationZhanli = (_currentPaths != null && _currentPaths.Count > 0 && !_isAnimationStateSwitching);
			// Keeps the current depth; depth is controlled only by DrawablePositionAdjust.
			targetPos.z = _cacheTransform.position.z;
			_cacheTransform.position = targetPos;
			_currentPaths = null;
			// Both path-finding start slots collapse to the new point, so the next GoTo runs a
			// single search from here.
			SetPathFindingStart(targetPos);
			PersonFacility.UpdateSort();
			DrawablePositionAdjust(PersonFacility.LastZ);
			if (isAnimationZhanli)
			{
				PlayAnimation("zhanli");
			}
		}

		public void StopMove()
		{
			bool isAnimationMove = (_currentPaths != null && _currentPaths.Count > 0 && !_isAnimationStateSwitching);
			_currentPaths = null;
			if (isAnimationMove)
			{
				PlayAnimation("zhanli");
			}

			// Any Seeker result still in flight is discarded by onPathDelegate instead of starting
			// a new walk.
			_isObsoleteNextPath = true;
			if (_onGoToFinish != null)
			{
				Action onGoToFinish = _onGoToFinish;
				_onGoToFinish = null;
				onGoToFinish();
			}
		}

		public void GoTo(Vector3 targetPos, Action pOnGoToFinish = null)
		{
			GoTo(targetPos, false, pOnGoToFinish);
		}
		
		/// <summary>
		/// Requests within about 0.0316 units in x and y (squared distance under 0.001) complete at
		/// once. While a search is running, the request is parked in _nextPathFinding, and a later
		/// request replaces an earlier parked one, so only the latest runs. Otherwise up to two
		/// searches run, one from each start slot, and StartMove keeps the cheaper path.
		/// </summary>
		public void GoTo(Vector3 targetPos, bool isRun, Action pOnGoToFinish = null)
		{
			// Add One More Move Description
			IsAppendMoveDes = true;
			
			Vector3 diff = targetPos - transform.position;
			diff.z = 0;
			if (diff.sqrMagnitude < 0.001f)
			{
				if (pOnGoToFinish != null)
				{
					pOnGoToFinish();
				}
				
				return;
			}
		
			if (_isPathFinding)
			{
				_nextPathFinding = ()=>
				{
					GoTo(targetPos, isRun, pOnGoToFinish);
				};
				return;
			}
			
			_currentTargetPos = targetPos;
			_onGoToFinish = pOnGoToFinish;
			_pathFindProgress = 0;
			_pathFindOptionCount = 2;
			_isPathFinding = true;
			_isRunningReady = isRun;
			// The slots hold the previous and the latest waypoint. When they are the same point, a
			// second search would only repeat the first, so one option is enough.
			if (_pathFindingStartPos[0] == _pathFindingStartPos[1])
			{
				_pathFindOptionCount = 1;
			}

			_optionPaths[0] = null;
			_optionPaths[1] = null;
			_currentPaths = null;
			_isObsoleteNextPath = false;
			
			// Start Pathfind
			if (_pathFindOptionCount == 2)
			{
				PersonSeeker.StartPath(_pathFindingStartPos[0], targetPos, onPathDelegate);
			}
			else
			{
				PersonSeeker.StartPath(_pathFindingStartPos[0], targetPos, onPathDelegate);
			}
		}
		
		public void GoTo2(Vector3 startPointPos, Vector3 targetPointPos, Vector3 targetPos, Action pOnGoToFinish = null)
		{
			GoTo2(startPointPos, targetPointPos, targetPos, false, pOnGoToFinish);
		}
		
		/// <summary>
		/// Runs one search between two given points; _currentTargetPos is targetPos, so with
		/// IsAppendMoveDes the walk continues from targetPointPos to targetPos. The path-finding
		/// start slots are not used for the search.
		/// </summary>
		public void GoTo2(Vector3 startPointPos, Vector3 targetPointPos, Vector3 targetPos, bool isRun, Action pOnGoToFinish = null)
		{
			// Add One More Move Description
			IsAppendMoveDes = true;
			
			Vector3 diff = targetPos - transform.position;
			diff.z = 0;
			if (diff.sqrMagnitude < 0.001f)
			{
				if (pOnGoToFinish != null)
				{
					pOnGoToFinish();
				}
				
				return;
			}
		
			if (_isPathFinding)
			{
				_nextPathFinding = ()=>
				{
					GoTo2(startPointPos, targetPointPos, targetPos, isRun, pOnGoToFinish);
				};
				return;
			}
			
			_currentTargetPos = targetPos;
			_onGoToFinish = pOnGoToFinish;
			_pathFindProgress = 0;
			_isPathFinding = true;
			_pathFindOptionCount = 1;

			_optionPaths[0] = null;
			_optionPaths[1] = null;
			_currentPaths = null;
			_isRunningReady = isRun;
			
			_isObsoleteNextPath = false;
			PersonSeeker.StartPath(startPointPos, targetPointPos, onPathDelegate);
		}
		
		/// <summary>
		/// Skips the Seeker and walks a one-waypoint path straight to targetPos. The path is ready
		/// within the call, so _isPathFinding is set and cleared here, and a parked request is not
		/// run.
		/// </summary>
		public void GoToStraight(Vector3 targetPos, bool isRun, Action pOnGoToFinish = null)
		{
			Vector3 diff = targetPos - transform.position;
			diff.z = 0;
			if (diff.sqrMagnitude < 0.001f)
			{
				if (pOnGoToFinish != null)
				{
					pOnGoToFinish();
				}
				
				return;
			}
		
			if (_isPathFinding)
			{
				_nextPathFinding = ()=>
				{
					GoToStraight(targetPos, isRun, pOnGoToFinish);
				};
				return;
			}
			
			_currentTargetPos = targetPos;
			_onGoToFinish = pOnGoToFinish;
			_pathFindProgress = 0;
			_isPathFinding = true;
			_pathFindOptionCount = 1;

			_optionPaths[0] = null;
			_optionPaths[1] = null;
			_currentPaths = null;
			_isRunningReady = isRun;
			
			if (_currentPaths != null)
			{
				_currentPaths.Clear();
			}
			else
			{
				_currentPaths = new List<Vector3>();
			}

			_currentPaths.Add(targetPos);
			
			if (_isRunningReady)
			{
				_isRunning = true;
				_isRunningReady = false;
			}
			else
			{
				_isRunning = false;
			}

			if (_currentPaths != null)
			{
				// The single waypoint becomes the latest path-finding start, which later GoTo
				// calls search from.
				PushPathFindingStart(_currentPaths[0]);
				if (_isRunning)
				{
					PlayAnimation("paobu");
				}
				else
				{
					PlayAnimation("zoulu");
				}
			}
			
			_isPathFinding = false;
		}

		/// <summary>
		/// Seeker callback for every search started here. If StopMove marked results obsolete, the
		/// result is dropped and any parked request runs. Otherwise Complete or Error results fill
		/// the option slot for this search, and when all options are in, StartMove begins the walk.
		/// </summary>
		private void onPathDelegate(Path p)
		{
			if (_isObsoleteNextPath)
			{
				_isPathFinding = false;
				Action nextPathFinding = _nextPathFinding;
				_nextPathFinding = null;
				if (nextPathFinding != null)
				{
					nextPathFinding();
				}
				return;
			}
			if(p.CompleteState == PathCompleteState.Complete || p.CompleteState == PathCompleteState.Error)
			{
				if (IsAppendMoveDes)
				{
					// Example: Seeker returns [A, B] and the target T differs from B, so the path
					// becomes [A, B, T]. An empty result becomes just [T].
					if (p.vectorPath.Count == 0 ||
					    _currentTargetPos != p.vectorPath[p.vectorPath.Count - 1])
					{
						p.vectorPath.Add(_currentTargetPos);
					}
				}
				_optionPaths[_pathFindProgress] = p.vectorPath;
			}

			// Results in any other state leave their slot null but still count toward the option
			// total.
			_pathFindProgress++;
			if (_pathFindProgress == _pathFindOptionCount)
			{
				StartMove();
			}
			else
			{
				PersonSeeker.StartPath(_pathFindingStartPos[_pathFindProgress], _currentTargetPos, onPathDelegate);
			}
		}

		/// <summary>
		/// With two options, equal costs favour option 1, the search from the latest waypoint. When
		/// no path was stored, the person does not move and the animation is left as it is.
		/// </summary>
		private void StartMove()
		{
			if (_optionPaths[1] == null)
			{
				_currentPaths = _optionPaths[0];
			}
			else
			{
				float cost0 = CalcPathCost(_optionPaths[0]);
				float cost1 = CalcPathCost(_optionPaths[1]);
				if (cost1 <= cost0)
				{
					_currentPaths = _optionPaths[1];
				}
				else
				{
					_currentPaths = _optionPaths[0];
				}
			}
			
			if (_isRunningReady)
			{
				_isRunning = true;
				_isRunningReady = false;
			}
			else
			{
				_isRunning = false;
			}

			if (_currentPaths != null)
			{
				// The path's first point becomes the latest start slot, so a later GoTo can
				// compare going on from it against going back from the previous one.
				PushPathFindingStart(_currentPaths[0]);
				if (_isRunning)
				{
					PlayAnimation("paobu");
				}
				else
				{
					PlayAnimation("zoulu");
				}
			}
			
			// The flag is cleared before the parked request runs, so that request starts its own
			// search instead of being parked again.
			_isPathFinding = false;
			if (_nextPathFinding != null)
			{
				_nextPathFinding();
				_nextPathFinding = null;
			}
		}

		/// <summary>
		/// Sums segment lengths with y divided by ConstructConst.CameraSin, the same ground-space
		/// measure UpdateMove uses. For example, a segment of (3, 2) costs sqrt(9 + (2 /
		/// CameraSin)^2). Lists with fewer than two points cost 0.
		/// </summary>
		private float CalcPathCost(List<Vector3> pathList)
		{
			float cost = 0.0f;
			for (int i = 0; i < pathList.Count - 1; i++)
			{
				Vector3 diff = pathList[i + 1] - pathList[i];
				diff.y /= ConstructConst.CameraSin;
				cost += diff.magnitude;
			}

			return cost;
		}

		public void ShowTalk(string text, bool isAutoDestroy, System.Action onTalkComplete)
		{
			// 频繁点击时不再弹对话框
			if (Singleton<ConstructManager>.Instance.GetHighFreqClickCount() >= 3)
			{
				if (onTalkComplete != null)
				{
					onTalkComplete();
				}

				return;
			}
			// A normal talk ends any comic-talk state and is not marked high-frequency, so
			// HideTalk may close it.
			_isCurrentTalkHighFreq = false;
			_comicTalkContent = null;
			Singleton<ConstructManager>.Instance.PanelConstructPersonTalk(text, this, onTalkComplete, isAutoDestroy);
		}

		public void ShowFreqClickTalk(string text)
		{
			// Marked high-frequency, so HideTalk leaves it on screen while the manager's click
			// count is 3 or more.
			_isCurrentTalkHighFreq = true;
			_comicTalkContent = null;
			Singleton<ConstructManager>.Instance.PanelConstructPersonTalk(text, this, null, true);
		}
		
		public void ShowComicTalk(string text)
		{
			// Acts only when the text changes, so calling it every frame with the same line does
			// nothing; null or empty text hides the bubble.
			if (_comicTalkContent != text)
			{
				if (string.IsNullOrEmpty(text))
				{
					Singleton<ConstructManager>.Instance.PanelConstructHideTalk(TransTalkPoint);
				}
				else
				{
					Singleton<ConstructManager>.Instance.PanelConstructPersonTalk(text, this, null, false);
				}
				_comicTalkContent = text;
			}
		}
		
		public void StopComicTalk()
		{
			if (!string.IsNullOrEmpty(_comicTalkContent))
			{
				Singleton<ConstructManager>.Instance.PanelConstructHideTalk(TransTalkPoint);
				_comicTalkContent = null;
			}
		}

		public void HideTalk()
		{
			// While clicks are high-frequency, the click-count bubble stays up and this call is
			// ignored.
			if (_isCurrentTalkHighFreq && Singleton<ConstructManager>.Instance.GetHighFreqClickCount() >= 3)
			{
				return;
			}
			Singleton<ConstructManager>.Instance.PanelConstructHideTalk(TransTalkPoint);
		}

		public void LookAt(Vector3 pos, bool isImmediate, bool isUseAnimation = false)
		{
			// An immediate turn snaps the facing and never plays a turn animation; a gradual one
			// does so only when isUseAnimation is set.
			if (isImmediate)
			{
				drawableObject.LookAtFast(pos);
			}
			else
			{
				drawableObject.LookAt(pos);
				if (isUseAnimation)
				{
					CheckLootAtAnimation();
				}
			}
		}

		/// <summary>
		/// 设置对象Look
		/// </summary>
		/// <param name="target"></param>
		/// <param name="isImmediate"></param>
		public void LookAt(ILookAtTarget target, bool isImmediate)
		{
			// Gradual turns toward a target always check for a turn animation, unlike the Vector3
			// overload, which needs isUseAnimation.
			drawableObject.LookAtTarget(target, isImmediate);
			if (!isImmediate)
			{
				CheckLootAtAnimation();
			}
		}

		/// <summary>
		/// 设置头部Look
		/// </summary>
		/// <param name="lookAtTarget"></param>
		/// <param name="isImmediate"></param>
		public void HeadLookAt(ILookAtTarget lookAtTarget, bool isImmediate)
		{
			drawableObject.HeadLookAt(lookAtTarget, isImmediate);
		}

		public void HeadLookAt(Vector3 pos, bool isImmediate)
		{
			drawableObject.SetHeadDegreeTarget(pos, isImmediate);
		}

		public void SetHeadDegree(float degree, bool isImmediate)
		{
			drawableObject.SetHeadDegreeTarget(degree, isImmediate);
		}

		public void SetBodyDegree(float degree, bool isImmediate = false, bool isUseAnimation = false)
		{
			float originDegree = drawableObject.TargetBodyDegree;
			drawableObject.SetBodyDegreeTarget(degree, isImmediate);
			if (!isImmediate)
			{
				if (isUseAnimation)
				{
					CheckLootAtAnimation();
				}
			}
		}

		/// <summary>
		/// Wraps target minus current body angle into [-180, 180]. Turns of 70 degrees or more play
		/// a turn blend with Blend = |diff| / 180, using "zuozhuan_blend" for negative and
		/// "youzhuan_blend" for positive differences. Example: target 10, current 300 gives -290,
		/// wrapped to 70, so "youzhuan_blend" plays with Blend about 0.389. PlayAnimation still
		/// rejects it while the person is walking.
		/// </summary>
		private void CheckLootAtAnimation()
		{
			float degreeDiff = drawableObject.TargetBodyDegree - drawableObject.CurrentBodyDegree;
			while (degreeDiff > 180)
			{
				degreeDiff -= 360;
			}
			while (degreeDiff < -180)
			{
				degreeDiff += 360;
			}
			Debug.LogWarning("CheckLootAtAnimation degreeDiff = " + degreeDiff);
			if (Mathf.Abs(degreeDiff) >= 70)
			{
				drawableObject.IsUseAnimationFace = true;
				drawableObject.IsUseAnimationFaceOver = false;
				drawableObject.SetAnimatorParamFloat("Blend", Mathf.Abs(degreeDiff / 180.0f));
				if (degreeDiff < 0)
				{
					PlayAnimation("zuozhuan_blend");
				}
				else
				{
					PlayAnimation("youzhuan_blend");
				}
			}
		}
		
		/// <summary>
		/// Paired by index with LookAtCameraAnimation: LookAtCamera turns to whichever of these
		/// body angles is nearer and plays the clip at the same index.
		/// </summary>
		private static readonly float[] LookAtCameraDegree = new[]
		{
			45.0f,
			135.0f
		};

		private static readonly string[] LookAtCameraAnimation = new[]
		{
			"jingtou_R",
			"jingtou_L"
		};

		/// <summary>
		/// 停止对象Look
		/// </summary>
		public void StopLook( bool isImmediate)
		{
			// Passing null clears both the head target and the body target.
			drawableObject.HeadLookAt(null, isImmediate);
			drawableObject.LookAtTarget(null, isImmediate);
		}
		
		public void BackToBorn()
		{
			Debug.LogWarning("BackToBorn");
			// The flag is set before GoTo so OnGoToBornComplete can tell that this walk was a
			// return. Assigning an actor controller clears it and cancels the removal.
			_isReturnToBorn = true;
			GoTo(PersonManager.Instance.GetBornPos(PersonConf.PersonId), OnGoToBornComplete);
		}

		/// <summary>
		/// Also runs when StopMove interrupts the walk, so an interrupted return still removes the
		/// person unless a controller was assigned in between.
		/// </summary>
		private void OnGoToBornComplete()
		{
			Debug.LogWarning("OnGoToBornComplete : " + _isReturnToBorn);
			if (_isReturnToBorn)
			{
				PersonManager.Instance.RemovePerson(PersonConf.PersonId);
			}
		}
		
		public AnimationData GetAnimationData(string name)
		{
			if (drawableObject != null)
			{
				return drawableObject.GetAnimationData(name);
			}

			return null;
		}

		public string CurrentAnimation
		{
			get { return _currentAnimation; }
		}

		/// <summary>
		/// Maps originAnim to replaceAnim for later PlayAnimation calls; null or empty removes the
		/// mapping. When the previous effective name is playing, it is swapped at once. Example:
		/// mapping "A" to "B" while "A" plays switches to "B"; then ReplaceAnimation("A", null)
		/// finds "B" playing, removes the entry and plays "A" again.
		/// </summary>
		public void ReplaceAnimation(string originAnim, string replaceAnim)
		{
			if (originAnim == replaceAnim)
			{
				return;
			}
			string lastReplaceAnim = originAnim;
			if (_animationReplaceDict.ContainsKey(originAnim))
			{
				lastReplaceAnim = _animationReplaceDict[originAnim];
			}

			if (replaceAnim != lastReplaceAnim)
			{
				if (string.IsNullOrEmpty(replaceAnim))
				{
					if (_animationReplaceDict.ContainsKey(originAnim))
					{
						_animationReplaceDict.Remove(originAnim);
					}

					if (lastReplaceAnim == _currentAnimation)
					{
						PlayAnimationPrivate(originAnim);
					}
					return;
				}
				else
				{
					_animationReplaceDict[originAnim] = replaceAnim;
				}
			}
			if (lastReplaceAnim == _currentAnimation)
			{
				PlayAnimationPrivate(replaceAnim);
			}
		}

		/// <summary>
		/// The first name plays now and clears any old queue; the rest wait in _animationQueue
		/// until Update sees the current clip finished with no state chain active.
		/// </summary>
		public void PlayAnimation(IList<string> animationList)
		{
			if (animationList.Count == 0)
			{
				return;
			}

			PlayAnimation(animationList[0], false, true, true);
			for (int i = 1; i < animationList.Count; i++)
			{
				_animationQueue.Enqueue(animationList[i]);
			}
		}
		
		public void PlayAnimation(string animName)
		{
			PlayAnimation(animName, false);
		}
		
		public void PlayAnimation(string animName, bool isRestart)
		{
			PlayAnimation(animName, isRestart, true);
		}

		public void PlayAnimation(string animName, bool isRestart, bool isCrossFade)
		{
			PlayAnimation(animName, isRestart, isCrossFade, true);
		}
		
		/// <summary>
		/// The main entry point. It applies the walk guard, an optional queue clear and the
		/// replacement map, and drops a request when that animation already plays (unless
		/// isRestart) or already tops the state stack. Otherwise it lets CheckAnimationStateSwitch
		/// schedule a state transition, or plays the clip directly.
		/// </summary>
		public void PlayAnimation(string animName, bool isRestart, bool isCrossFade, bool isClearQueue)
		{
			if (_currentPaths != null && _currentPaths.Count > 0)
			{
				// 如果正在移动,就不播其他动作
				if (animName != "zoulu" && animName != "paobu")
				{
					return;
				}
			}

			if (isClearQueue)
			{
				_animationQueue.Clear();
			}
			
			if (_animationReplaceDict.ContainsKey(animName))
			{
				animName = _animationReplaceDict[animName];
			}
			if (_currentAnimation == animName && !isRestart)
			{
				return;
			}

			if (_animationQueueList.Count > 0)
			{
				if (_animationQueueList[_animationQueueList.Count - 1].AnimationName == animName)
				{
					return;
				}
			}

			Log("Try Play : " + animName);
			// When a transition is scheduled for an animation with no state config, this lambda
			// replays the request once the transition ends, through the overload that clears the
			// queue.
			if (CheckAnimationStateSwitch(animName, ()=>
			    {
				    PlayAnimation(animName, isRestart, false);
			    }))
			{
				Log("Delay Play : " + animName);
				return;
			}
			
			PlayAnimationPrivate(animName);
			_animationQueueData = SimpleSingleton<ConfManager>.Instance.LoadAnimationStateInfoSheet()
				.GetAnimationStateInfoData(animName);
		}

		public void PlayReverseAnimation(string name)
		{
			// Plays backwards and abandons any state stack or transition, so later requests start
			// from an empty stack.
			PlayReverseAnimationPrivate(name);
			_isAnimationStateSwitching = false;
			_animationQueueList.Clear();
		}
		
		/// <summary>
		/// Raises the end callback for the outgoing name before switching. Walk and run clips are
		/// scaled by MoveSpeed against their reference speed, and other clips play at 1. Attached
		/// link objects play "&lt;DrawableId&gt;_&lt;name&gt;" in lower case.
		/// </summary>
		private void PlayAnimationPrivate(string name)
		{
			Log("PlayAnimationPrivate : " + name);
			if (CurrentAnimation != name)
			{
				TriggerAnimatonEndCallBack();
			}
			drawableObject.PlayAnimation(name, true);
			if (name == "zoulu")
			{
				drawableObject.SetAnimationScale(MoveSpeed / AnimationMoveSpeed);
			}
			else if (name == "paobu")
			{
				drawableObject.SetAnimationScale(MoveSpeed / AnimationRunSpeed);
			}
			else
			{
				drawableObject.SetAnimationScale(1.0f);
			}

			if (name.IndexOf("_blend") != -1)
			{
				// Names containing "_blend" are turn clips started by CheckLootAtAnimation; this
				// flag lets the drawable finish the turn when the clip ends.
				drawableObject.IsUseAnimationFaceOver = true;
			}

			if (name == "zhanli")
			{
				drawableObject.IsUseAnimationFace = false;
				drawableObject.IsUseAnimationFaceOver = false;
			}
			_currentAnimation = name;

			for (int i = 0; i < _currrentLinkObjList.Count; i++)
			{
				_currrentLinkObjList[i].PlayAnimation((PersonConf.DrawableId + "_" + name).ToLower());
			}
		}
		
		/// <summary>
		/// A scale of -1 marks the reverse playback; OnAnimationKeyTrigger reads that sign to hide
		/// rather than show link objects. No end callback fires here.
		/// </summary>
		private void PlayReverseAnimationPrivate(string name)
		{
			drawableObject.PlayReverseAnimation(name);
			drawableObject.SetAnimationScale(-1);
			_currentAnimation = name;

			for (int i = 0; i < _currrentLinkObjList.Count; i++)
			{
				_currrentLinkObjList[i].PlayReverseAnimation((PersonConf.DrawableId + "_" + name).ToLower());
			}
		}

		/// <summary>
		/// _animationQueueList is a stack of entered states, each row naming its RequireAnimation
		/// parent and optional reverse and loop clips. To reach animName, this fills the reverse
		/// list with the states to unwind from the top and the straight list with the chain to
		/// push, root first. It returns true when the caller should not play directly: a transition
		/// was scheduled, one is already running, or the target already tops the stack.
		/// </summary>
		private bool CheckAnimationStateSwitch(string animName, Action pActionAfterReverse)
		{
			if (_animationQueueList.Count > 0)
			{
				if (_animationQueueList[_animationQueueList.Count - 1].AnimationName == animName)
				{
					// 无需切换
					return true;
				}
			}
			
			// During a transition, a target without state config becomes the follow-up action and
			// replaces any earlier one; a target with config is dropped.
			if (_isAnimationStateSwitching)
			{
				AnimationStateInfoData confAnimationState = SimpleSingleton<ConfManager>.Instance.LoadAnimationStateInfoSheet()
					.GetAnimationStateInfoData(animName);
				if (confAnimationState == null)
				{
					Log("Add Callback When Switching : " + animName);
					_actionAfterReverse = pActionAfterReverse;
				}
				return true;
			}
			_animationQueueReverseSwitchList.Clear();
			_animationQueueStraightSwitchList.Clear();
			
			string lastAnimationState = string.Empty;
			if (_animationQueueList.Count > 0)
			{
				lastAnimationState = _animationQueueList[_animationQueueList.Count - 1].AnimationName;
			}
			
			// 改变动作
			AnimationStateInfoData confAnimationState2 = SimpleSingleton<ConfManager>.Instance.LoadAnimationStateInfoSheet()
				.GetAnimationStateInfoData(animName);
			
			// 查找切换动画
			if (_animationQueueList.Count > 0)
			{
				// Example: stack [A, B, C]; target D requires B and is not on the stack, so
				// toIndex is 2, C alone is unwound and B stays on top. A target without config
				// gets toIndex 0, which unwinds the whole stack. If neither the target nor its
				// parent is on the stack, nothing is unwound.
				int fromIndex = _animationQueueList.Count - 1;
				int toIndex = 0;
				if (confAnimationState2 != null)
				{
					toIndex = _animationQueueList.Count;
					// 如果目标动作已经播过,那么回退到目标动作的后一个动作
					bool isFind = false;
					for (int i = 0; i < _animationQueueList.Count; i++)
					{
						if (_animationQueueList[i].AnimationName == confAnimationState2.AnimationName)
						{
							toIndex = i + 1;
							isFind = true;
							break;
						}
					}
					// 如果目标动作没播过,查找依赖动作的后一个动作
					if (!isFind)
					{
						for (int i = 0; i < _animationQueueList.Count; i++)
						{
							if (_animationQueueList[i].AnimationName == confAnimationState2.RequireAnimation)
							{
								toIndex = i + 1;;
								break;
							}
						}
					}
				}
				
				for (int i = fromIndex; i >= toIndex; i--)
				{
					_animationQueueReverseSwitchList.Add(_animationQueueList[i]);
				}
				if (toIndex > 0)
				{
					// Names the state that stays on top after unwinding, which is where the
					// forward chain must connect.
					lastAnimationState = _animationQueueList[toIndex - 1].AnimationName;
				}
				Log("回退 [" + _animationQueueReverseSwitchList.Count + "] 步");
			}
			
			// 添加动画
			if (confAnimationState2 != null)
			{
				_animationQueueTmp.Clear();

				// 追加动画
				// 这段代码意为创建一个列表,里面装满了待追加的动画
				// while语句意为添加(前置动作)中(现组动作)到(终结动作)之间的所有动作
				while (lastAnimationState != confAnimationState2.AnimationName)
				{
					Log("Add " + confAnimationState2.AnimationName);
					_animationQueueTmp.Add(confAnimationState2);
					if (string.IsNullOrEmpty(confAnimationState2.RequireAnimation))
					{
						Log("Break! " + confAnimationState2.RequireAnimation);
						
						break;
					}

					confAnimationState2 = SimpleSingleton<ConfManager>.Instance.LoadAnimationStateInfoSheet()
						.GetAnimationStateInfoData(confAnimationState2.RequireAnimation);
				}
				
				// 将动作转置,播放时正序播放
				for (int i = _animationQueueTmp.Count - 1; i >= 0; i--)
				{
					_animationQueueStraightSwitchList.Add(_animationQueueTmp[i]);
				}
				Log("lastAnimationState = " + lastAnimationState);
				Log("追加 [" + _animationQueueStraightSwitchList.Count + "] 步");
			}

			// Targets without state config are replayed after the transition by the stored action;
			// a target with config cancels any earlier stored action.
			if (confAnimationState2 == null)
			{
				_actionAfterReverse = pActionAfterReverse;
			}
			else
			{
				if (_actionAfterReverse != null)
				{
					Log("销毁回调");
				}
				_actionAfterReverse = null;
			}

			// With nothing to unwind or push, false is returned and PlayAnimation plays the clip
			// directly.
			bool isNeedReverse = (_animationQueueStraightSwitchList.Count + _animationQueueReverseSwitchList.Count > 0);
			if (isNeedReverse)
			{
				StartAnimationSwitch();
			}

			return isNeedReverse;
		}

		public bool IsAnimationPlaying(string animName)
		{
			return drawableObject.IsAnimationPlaying(animName);
		}

		public bool IsCurrentAnimationLooping()
		{
			return drawableObject.IsCurrentAnimationLooping();
		}

		/// <summary>
		/// Picks uniformly among the variants listed for "&lt;DrawableId&gt;_&lt;animName&gt;", as
		/// Random.Range's upper bound is exclusive for ints; without a row or variants, the name is
		/// returned unchanged.
		/// </summary>
		public string GetRandomAnimation(string animName)
		{
			string retAnimName = animName;
			string[] animationArray = GetDupAnimationArray(animName);
			if (animationArray != null && animationArray.Length > 0)
			{
				int randomIndex = UnityEngine.Random.Range(0, animationArray.Length);
				retAnimName = animationArray[randomIndex];
			}

			return retAnimName;
		}

		public string[] GetDupAnimationArray(string animName)
		{
			string dupAnimationId = PersonConf.DrawableId + "_" + animName;
			DupAnimationInfoData dupAnimationInfo = SimpleSingleton<ConfManager>.Instance.LoadDupAnimationInfoSheet()
				.GetDupAnimationInfoData(dupAnimationId);
			if (dupAnimationInfo != null)
			{
				return dupAnimationInfo.Animations;
			}

			return null;
		}

		public void SetAlpha(float alpha, bool isImmediate = false)
		{
			// Attached link objects fade with the body.
			drawableObject.SetAlphaTarget(alpha, isImmediate);
			for (int i = 0; i < _currrentLinkObjList.Count; i++)
			{
				_currrentLinkObjList[i].SetAlpha(alpha, isImmediate);
			}
		}

		public bool IsVisible
		{
			get { return _visibleCount > 0; }
		}

		public void SetVisible(bool pIsVisible)
		{
			SetVisible(pIsVisible, false);
		}

		/// <summary>
		/// Alpha and shadow change only when the count crosses between visible and hidden. Example:
		/// starting at 1, two hides reach -1 and one show returns to 0, which is still hidden.
		/// </summary>
		public void SetVisible(bool pIsVisible, bool isImmediate)
		{
			if (pIsVisible)
			{
				_visibleCount++;
			}
			else
			{
				_visibleCount--;
			}
			
			if (_isVisibleCache != IsVisible)
			{
				if (IsVisible)
				{
					SetAlpha(1.0f, isImmediate);
				}
				else
				{
					SetAlpha(0.0f, isImmediate);
				}

				_isVisibleCache = IsVisible;
				
				if (isImmediate)
				{
					UpdateShadow();
				}
			}
		}

		public void Unload()
		{
			HideTalk();
		}

		public Vector3 GetLookAtWorldPos()
		{
			return _cacheTransform.position;
		}

		/// <summary>
		/// Returns false if screenplays are blocked or no controller is attached; otherwise it ends
		/// the controller's FSM and clears it, which restarts the idle timer.
		/// </summary>
		public bool StopScreenplay()
		{
			if (Singleton<ScreenplayManager>.Instance.IsBlockScreenplay || CurrentActorController == null)
			{
				return false;
			}

			CurrentActorController.EndFsm(true);
			CurrentActorController = null;
			return true;
		}
		
		/// <summary>
		/// Update already ticks the drawable each frame, so calling this as well advances it by an
		/// extra deltaTime.
		/// </summary>
		public void UpdateAnimator(float deltaTime)
		{
			if (drawableObject != null)
			{
				drawableObject.UpdateFrame(deltaTime);
			}
		}

		public void ShowLinkObject(string linkId)
		{
			ShowLinkObject(linkId, false);
		}
		
		public void ShowLinkObject(string linkId, bool isImmediate)
		{
			ShowLinkObject(linkId, isImmediate, null);
		}
		
		/// <summary>
		/// Null before any link is shown and empty after HideLinkObject, so ShowLinkObject's
		/// same-id check never matches a real id after a hide.
		/// </summary>
		private string _currentLinkId;

		public bool UseFootShadow;
		public Transform TransFootShadow;
		private List<Material> _footMaterialList = new List<Material>();
		private ShadowPositionAdjust[] _footShadowAdjustArray;
		/// <summary>
		/// Overwritten from the first foot material when foot shadows are set up.
		/// </summary>
		[Range(0.1f, 1.0f)]
		public float _shadowOriginAlpha;

		private Dictionary<string, Transform> _transLinkDict = new Dictionary<string, Transform>();
		/// <summary>
		/// Does nothing for the id already shown or before any link bone was found. Otherwise the
		/// previous link is hidden, which undoes its animation replacements. ObjectName is a flat
		/// list of object-and-bone pairs, so ["objA", "link_R", "objB", "link_L"] attaches two
		/// objects; a supplied modelGo uses only the first pair's bone. Each "from:to" entry in
		/// AnimationReplaceArray is then applied.
		/// </summary>
		public void ShowLinkObject(string linkId, bool isImmediate, GameObject modelGo)
		{
			if (_currentLinkId == linkId)
			{
				return;
			}

			if (_transLinkDict.Count == 0)
			{
				return;
			}
			
			HideLinkObject();

			PersonLinkObjectInfoData confPersonLinkObjectInfo =
				SimpleSingleton<ConfManager>.Instance.LoadPersonLinkObjectInfoSheet().GetPersonLinkObjectInfoData(linkId);
			if (confPersonLinkObjectInfo != null)
			{
				if (modelGo != null)
				{
					LinkObject linkObj = PersonManager.Instance.ShowLinkObject(modelGo, _transLinkDict[confPersonLinkObjectInfo.ObjectName[1]]);
					_currrentLinkObjList.Add(linkObj);
				}
				else
				{
					for (int i = 0; i < confPersonLinkObjectInfo.ObjectName.Length; i += 2)
					{
						LinkObject linkObj = PersonManager.Instance.ShowLinkObject(confPersonLinkObjectInfo.ObjectName[i],
							_transLinkDict[confPersonLinkObjectInfo.ObjectName[i + 1]], isImmediate);
						_currrentLinkObjList.Add(linkObj);
					}
				}

				for (int i = 0; i < confPersonLinkObjectInfo.AnimationReplaceArray.Length; i++)
				{
					string[] sArray = confPersonLinkObjectInfo.AnimationReplaceArray[i].Split(new char[] {':'});
					if (sArray.Length > 1)
					{
						ReplaceAnimation(sArray[0], sArray[1]);
					}
				}
			}

			// The id is recorded even when no config row exists, so the same id is not looked up
			// again until a hide.
			_currentLinkId = linkId;

			for (int i = 0; i < _currrentLinkObjList.Count; i++)
			{
				// New link objects match the body's visibility at once and start the body's
				// current animation.
				_currrentLinkObjList[i].SetAlpha(!IsVisible ? 0.0f : 1.0f, true);
				_currrentLinkObjList[i].PlayAnimation((PersonConf.DrawableId + "_" + CurrentAnimation).ToLower());
			}
		}

		public void HideLinkObject()
		{
			HideLinkObject(false);
		}
		
		/// <summary>
		/// Replacement undo runs only when objects were attached, and it needs a config row for the
		/// current id; the id is always reset afterwards.
		/// </summary>
		public void HideLinkObject(bool isImmediate)
		{
			if (_currrentLinkObjList.Count > 0)
			{
				for (int i = 0; i < _currrentLinkObjList.Count; i++)
				{
					PersonManager.Instance.HideLinkObject(_currrentLinkObjList[i], isImmediate);
				}
				_currrentLinkObjList.Clear();

				PersonLinkObjectInfoData confPersonLinkObjectInfo =
					SimpleSingleton<ConfManager>.Instance.LoadPersonLinkObjectInfoSheet().GetPersonLinkObjectInfoData(_currentLinkId);
				for (int i = 0; i < confPersonLinkObjectInfo.AnimationReplaceArray.Length; i++)
				{
					string[] sArray = confPersonLinkObjectInfo.AnimationReplaceArray[i].Split(new char[] {':'});
					ReplaceAnimation(sArray[0], null);
				}
			}
			_currentLinkId = string.Empty;
		}

		public void HideLinkObject(string linkId)
		{
			if (_currentLinkId == linkId)
			{
				HideLinkObject();
			}
		}

		private List<LinkObject> _currrentLinkObjList = new List<LinkObject>();

		/// <summary>
		/// Picks whichever of 45 or 135 degrees is nearer the current body angle, with differences
		/// over 180 wrapped. Example: current 300 gives 255, wrapped to 105, for 45 and 165 for
		/// 135, so 45 and "jingtou_R" win. Movement stops first so the walk guard cannot block the
		/// clip. After time seconds the person returns to "zhanli" if that clip still plays, and
		/// OnComplete runs.
		/// </summary>
		public void LookAtCamera(float time, Action OnComplete)
		{
			float currentDegree = drawableObject.CurrentBodyDegree;
			float minDeltaDegree = float.MaxValue;
			int minDeltaDegreeIndex = 0;
			for (int i = 0; i < LookAtCameraDegree.Length; i++)
			{
				float deltaDegree = Mathf.Abs(LookAtCameraDegree[i] - currentDegree);
				while (deltaDegree > 180)
				{
					deltaDegree = Mathf.Abs(deltaDegree - 360);
				}

				if (deltaDegree < minDeltaDegree)
				{
					minDeltaDegree = deltaDegree;
					minDeltaDegreeIndex = i;
				}
			}
			StopMove();
			
			_currentLookCameraAnimation = LookAtCameraAnimation[minDeltaDegreeIndex];
			
			PlayAnimation(LookAtCameraAnimation[minDeltaDegreeIndex]);
			SetBodyDegree(LookAtCameraDegree[minDeltaDegreeIndex], false, false);

			// One timer per person: a new call cancels the previous one, so only the latest
			// OnComplete runs.
			TimerUtility.Instance.Cancel("StopLookCamera_" + PersonConf.PersonId);
			TimerUtility.Instance.AddDelay("StopLookCamera_" + PersonConf.PersonId, time, () =>
			{
				if (IsAnimationPlaying(_currentLookCameraAnimation))
				{
					PlayAnimation("zhanli");
				}
				
				if ( OnComplete != null )
					OnComplete();	
			}, gameObject);

		}

		private string _currentLookCameraAnimation;
		private bool _isReverseAnimationPlayed;
		
		public void OnSpawn()
		{
			// Forcing the cache to hidden and the count to 0 makes SetVisible(true) cross the
			// threshold, so alpha is set to 1 whatever state the object was left in.
			_isVisibleCache = false;
			_visibleCount = 0;
			SetVisible(true);

			_isReturnToBorn = false;
			_isInCameraEver = false;
		}

		public void OnDespawn()
		{
			// Mirror of OnSpawn: the forced visible state makes SetVisible(false) cross to hidden
			// and fade the body out.
			_isVisibleCache = true;
			_visibleCount = 1;
			SetVisible(false);
			
			StopMove();
			
			HideLinkObject();
			
			PlayAnimation("zhanli");
		}
		
		private Transform _transLinkSimulate;
		private const string LinkPath01 = "link01";

		/// <summary>
		/// 通过临时角色模拟模拟出当前角色站在某个位置播放某个动作的link结点,此link不带gizmo,非实时同步,且不会删除,须谨慎使用。
		/// </summary>
		/// <param name="animationName">动作名</param>
		/// <param name="worldPosition">世界坐标</param>
		/// <param name="faceDegree">朝向</param>
		/// <returns></returns>
		public Transform SimluteLinkTransform(string animationName, Vector3 worldPosition, float faceDegree)
		{
			if (_transLinkSimulate == null)
			{
				_transLinkSimulate = new GameObject("TransLinkSimulate").transform;
			}

			// The person is moved only for the duration of the simulation call and put back, and
			// every call refills the same shared Transform.
			Vector3 pos = transform.position;
			transform.position = worldPosition;
			drawableObject.SimluteLinkTransform(_transLinkSimulate, animationName, faceDegree, LinkPath01);
			transform.position = pos;
			
			return _transLinkSimulate;
		}

		private Person _interactionTargetPerson;
		/// <summary>
		/// Places the other person and pins its sort depth at position.z; only the latest target is
		/// remembered for ReleaseInteractionTarget.
		/// </summary>
		public void SetInteractionTarget(Person person, Vector3 position)
		{
			person.SetPosition(position);
			person.SetSortAvailable(false, position.z);
			_interactionTargetPerson = person;
		}

		public void ReleaseInteractionTarget()
		{
			if (_interactionTargetPerson != null)
			{
				_interactionTargetPerson.SetSortAvailable(true, 0);
				
				_interactionTargetPerson = null;
			}
		}

		/// <summary>
		/// Disabling sorting marks the facility static and pins LastZ; re-enabling only clears the
		/// static flag and leaves LastZ as it was.
		/// </summary>
		public void SetSortAvailable(bool isAvailable, float posZ)
		{
			PersonFacility.IsStaticFacility = !isAvailable;
			if (!isAvailable)
			{
				PersonFacility.LastZ = posZ;
			}
		}

		public void SetBindFacility(Facility pFacility)
		{
			_bindFacility = pFacility;
		}

		public Facility GetBindFacility()
		{
			return _bindFacility;
		}

		private int _visibleCount;
		private bool _isVisibleCache;

		private Facility _bindFacility;

		/// <summary>
		/// Keyed by the effective name after replacement, with one callback per name. It fires when
		/// PlayAnimationPrivate switches to a different clip, not when the clip's frames end, and
		/// only once.
		/// </summary>
		public void SetAnimationEndCallBack( string animationName,Action<string> OnAnimationComplete)
		{
			if (_animationReplaceDict.ContainsKey(animationName))
			{
				animationName = _animationReplaceDict[animationName];
			}
			if(OnAnimationComplete != null)
				_animationCompleteDict[animationName] = OnAnimationComplete;
		}

		public void RemoveAnimationEndCallBack(string animationName)
		{
			if (_animationReplaceDict.ContainsKey(animationName))
			{
				animationName = _animationReplaceDict[animationName];
			}
			if(_animationCompleteDict.ContainsKey(animationName))
				_animationCompleteDict.Remove(animationName);
		}

		private void TriggerAnimatonEndCallBack()
		{
			if (_currentAnimation == null)
			{
				return;
			}
			if (_animationCompleteDict.ContainsKey(_currentAnimation))
			{
				_animationCompleteDict[_currentAnimation]?.Invoke(_currentAnimation);
				// Checked again because the callback may have removed its own entry; a callback
				// that registers again under the same name is removed here too.
				if (_animationCompleteDict.ContainsKey(_currentAnimation))
				{
					_animationCompleteDict.Remove(_currentAnimation);
				}
			}
		}

		/// <summary>
		/// Handlers for the same key are combined; OnAnimationKeyTrigger fires them all at the next
		/// matching key and then drops the whole entry.
		/// </summary>
		public void AddKeyFrameEvent(string keyFrame, Action<AnimationKeyFrameData> onTrigger)
		{
			if (onTrigger == null)
			{
				return;
			}
			Action<AnimationKeyFrameData> onDelegate = null;
			if (_keyFrameEventDict.ContainsKey(keyFrame))
			{
				onDelegate = _keyFrameEventDict[keyFrame];
			}
			onDelegate += onTrigger;
			_keyFrameEventDict[keyFrame] = onDelegate;
		}

		public void ChangeSkin(string drawableId)
		{
			if (drawableObject == null)
			{
				return;
			}
			drawableObject.ChangeSkin(drawableId);
		}
		
		// 动画播放完成时调用的回调
		private Dictionary<string, Action<string>> _animationCompleteDict = new Dictionary<string, Action<string>>();
		private Dictionary<string, Action<AnimationKeyFrameData>> _keyFrameEventDict = new Dictionary<string, Action<AnimationKeyFrameData>>();
		
		/// <summary>
		/// Plain names from PlayAnimation(IList), played by Update one at a time as each clip ends.
		/// </summary>
		private Queue<string> _animationQueue = new Queue<string>();
		/// <summary>
		/// Stack of entered animation states, root first; its top decides loop playback,
		/// duplicate-request checks and where transitions start.
		/// </summary>
		private List<AnimationStateInfoData> _animationQueueList = new List<AnimationStateInfoData>();
		/// <summary>
		/// States still to unwind, top first; UpdateAnimationReverse removes them from the stack as
		/// it plays them.
		/// </summary>
		private List<AnimationStateInfoData> _animationQueueReverseSwitchList = new List<AnimationStateInfoData>();
		/// <summary>
		/// States still to enter, root first; each is pushed onto the stack as it starts.
		/// </summary>
		private List<AnimationStateInfoData> _animationQueueStraightSwitchList = new List<AnimationStateInfoData>();

		private Dictionary<string, string> _animationReplaceDict = new Dictionary<string, string>();

		private List<AnimationStateInfoData> _animationQueueTmp = new List<AnimationStateInfoData>();

		private string _currentAnimation;
		private AnimationStateInfoData _animationQueueData;
		
		/// <summary>
		/// The clip the transition is waiting on, with the time before which a clip-less step may
		/// not advance; IsNeedPlayQueue reads both.
		/// </summary>
		private string _currentSwitchAnimation;
		private float _animationSwitchTime;

		/// <summary>
		/// Runs once the transition ends, replaying a request for an animation with no state
		/// config.
		/// </summary>
		private Action _actionAfterReverse;
		private bool _isAnimationStateSwitching;
		
		/// <summary>
		/// When false, Update leaves the last clip in place instead of falling back to "zhanli"
		/// once it ends and the queue is empty.
		/// </summary>
		[NonSerialized]
		public bool IsAnimationAutoIdle = true;
		
		/// <summary>
		/// Reference speeds at which the walk and run clips play at scale 1; Init overwrites both
		/// from config.
		/// </summary>
		[Range(1.0f, 4.0f)]
		public float AnimationMoveSpeed = 2.8f;
		[Range(3.0f, 6.0f)]
		public float AnimationRunSpeed = 4.7f;

		/// <summary>
		/// Makes both slots equal, so the next GoTo runs a single search from pos.
		/// </summary>
		private void SetPathFindingStart(Vector3 pos)
		{
			_pathFindingStartPos[0] = pos;
			_pathFindingStartPos[1] = pos;
		}
		
		/// <summary>
		/// Keeps the last two distinct waypoints: [P, Q] plus R becomes [Q, R], while pushing R
		/// again leaves it unchanged.
		/// </summary>
		private void PushPathFindingStart(Vector3 pos)
		{
			if (pos != _pathFindingStartPos[1])
			{
				_pathFindingStartPos[0] = _pathFindingStartPos[1];
				_pathFindingStartPos[1] = pos;
			}
		}

		/// <summary>
		/// Slot 0 is the previous waypoint and slot 1 the latest. Both start at Vector3.zero, so a
		/// GoTo before SetPosition or any move searches once from the world origin.
		/// </summary>
		private Vector3[] _pathFindingStartPos = new Vector3[2];
		
		/// <summary>
		/// Path results indexed like _pathFindingStartPos; StartMove compares them.
		/// </summary>
		private List<Vector3>[] _optionPaths = new List<Vector3>[2];

		private bool _isPathFinding;
		private int _pathFindOptionCount;
		private int _pathFindProgress;
		/// <summary>
		/// The latest request made while a search was running; only one is kept.
		/// </summary>
		private Action _nextPathFinding;
		
		/// <summary>
		/// GoTo and GoTo2 set it back to true on every call, and onPathDelegate reads it when the
		/// result arrives.
		/// </summary>
		public bool IsAppendMoveDes = true;
		
		private float _currentScale = 1.0f;
		private float _targetScale = 1.0f;
		private float _scaleTimeScale = 1.0f;
		
		public void SetScale( float targetScale, float timeScale )
		{
			_targetScale = targetScale;
			_scaleTimeScale = timeScale;
		}
		/// <summary>
		/// Approaches the target exponentially each frame and snaps within 0.01. Example: from 1
		/// toward 2 with deltaTime 0.02 and timeScale 1, the factor is 0.2, giving 1.2, then 1.36.
		/// </summary>
		private void UpdateScale()
		{
			if( _targetScale != _currentScale )
			{
				_currentScale = Mathf.Lerp( _currentScale , _targetScale , 10.0f * Time.deltaTime * _scaleTimeScale);
		
				if( Mathf.Abs( _targetScale - _currentScale ) < 0.01f )
				{
					_currentScale = _targetScale;
				}
		
				_cacheTransform.localScale	= Vector3.one * _currentScale;
			}
		}
		
		private List<FxObject> _fxList = new List<FxObject>();

		public void AddFx(FxObject fx)
		{
			// Each FX is held at most once, so RemoveAllFx disposes it once.
			if (!_fxList.Contains(fx))
			{
				_fxList.Add(fx);
			}
		}

		public void RemoveAllFx()
		{
			for (int i = 0; i < _fxList.Count; i++)
			{
				_fxList[i].Dispose();
			}

			_fxList.Clear();
		}

		private void Awake()
		{
			// Runs before Init and before any drawable callback, both of which use the cached
			// transform.
			_cacheTransform = transform;
		}
		
		/// <summary>
		/// Order each frame: tick the drawable, start a queued or idle clip when nothing is
		/// playing, advance state transitions, move, update shadows, check the idle return, then
		/// scale.
		/// </summary>
		private void Update()
		{
			// Update Animator
			if (drawableObject != null)
			{
				drawableObject.UpdateFrame(Time.deltaTime);
				// Queued clips wait while a transition runs or the state stack is non-empty, so
				// state chains are never cut off by the queue.
				if (!IsAnimationPlaying(_currentAnimation) && !_isAnimationStateSwitching && _animationQueueList.Count == 0)
				{
					if (_animationQueue.Count > 0)
					{
						// The queue is not cleared here, so the remaining names keep waiting.
						PlayAnimation(_animationQueue.Dequeue(), false, true, false);
					}
					else if (IsAnimationAutoIdle)
					{
						PlayAnimation("zhanli");
					}
				}
			}
			UpdateAnimationReverse();

			UpdateMove();
			UpdateShadow();

			bool isReachable = true;
			// A return home starts only for people whose config allows removal, with no
			// controller, idle longer than IdleTimeMax and no return already under way.
			if (isReachable && !PersonConf.DontDestroy && CurrentActorController == null && Time.time - _lastIdleTime > IdleTimeMax && !_isReturnToBorn)
			{
				BackToBorn();
			}

			UpdateScale();
		}

		private void LateUpdate()
		{
			// Runs after Update's movement so the depth matches the final position of the frame.
			DrawablePositionAdjust(PersonFacility.LastZ);
		}

		private void OnDestroy()
		{
			if (drawableObject != null)
			{
				// Unload runs before Destroy.
				drawableObject.Unload();
				drawableObject.Destroy();
			}
		}

		private void OnGUI()
		{
			if (sDebug && PersonConf.PersonId == Singleton<ConstructManager>.Instance.MainActor)
			{
				for (int i = 0; i < _animationQueueList.Count; i++)
				{
					GUI.Button(ConstructUtility.ButtonRect(4, i), _animationQueueList[i].AnimationName);
				}
			}
		}

		/// <summary>
		/// Called with the path already empty, so the walk guard lets "zhanli" through before the
		/// callback runs.
		/// </summary>
		private void FinishGoTo()
		{
			PlayAnimation("zhanli");
			_isRunning = false;
			if (_onGoToFinish != null)
			{
				Action onGoToFinish = _onGoToFinish;
				_onGoToFinish = null;
				onGoToFinish();
			}
		}

		/// <summary>
		/// 寻路过程
		/// </summary>
		private void UpdateMove()
		{
			if (_currentPaths == null)
			{
				return;
			}
			
			// Once set, this stays true until OnSpawn resets it, which ends fast moves for this
			// person.
			if (!_isInCameraEver && Singleton<ConstructManager>.Instance.IsPointInCamera(_cacheTransform.position))
			{
				_isInCameraEver = true;
			}

			// Every off-screen waypoint is jumped to and removed in list order. Example: [W1 off,
			// W2 off, W3 on] leaves the person at W2 with only W3 left to walk.
			if (IsFastMove && _currentPaths.Count > 0)
			{
				for (int i = 0; i < _currentPaths.Count; i++)
				{
					bool isInCamera = Singleton<ConstructManager>.Instance.IsPointInCamera(_currentPaths[i]);
					if (!isInCamera)
					{
						_cacheTransform.position = _currentPaths[i];
						_currentPaths.RemoveAt(i);
						i--;
					}
				}

				if (_currentPaths.Count == 0)
				{
					FinishGoTo();
				}
			}
			
			// Walking pauses while an animation transition is running.
			if (_currentPaths != null && _currentPaths.Count > 0 && !_isAnimationStateSwitching)
			{
				Vector3 movePos = _cacheTransform.position;
				Vector3 nextPos = _currentPaths[0];

				Vector3 deltaPos = nextPos;
				deltaPos -= movePos;
				deltaPos.z = 0;

				// The frame's budget is measured in ground space, where screen y is divided by
				// CameraSin.
				float moveLeftDist = MoveSpeed * Time.deltaTime;
				
				// 改用纯粹模糊XY感
				Vector3 nextDistance = Vector3.zero;
				nextDistance.x = deltaPos.x;
				nextDistance.y = deltaPos.y / ConstructConst.CameraSin;
				
				float passDistance = 0;
				// passDistance is the on-screen length of a ground step of moveLeftDist along this
				// segment, so vertical movement covers less screen distance per second than
				// horizontal.
				Vector3 distVec = moveLeftDist * nextDistance.normalized;
				distVec.y = distVec.y * ConstructConst.CameraSin;
				passDistance = distVec.magnitude;



				while (moveLeftDist > 0)
				{

					// When the budget exceeds this segment's ground length, the person snaps to
					// the waypoint and carries the rest into the next segment; otherwise a partial
					// step is taken and the loop ends.
					if (nextDistance.magnitude < moveLeftDist)
					{
						movePos = nextPos;

						_currentPaths.RemoveAt(0);

						moveLeftDist -= nextDistance.magnitude;
						if (_currentPaths.Count > 0)
						{
							nextPos = _currentPaths[0];
							// Each waypoint becomes the latest path-finding start as soon as it is
							// targeted.
							PushPathFindingStart(nextPos);
							deltaPos = nextPos;
							deltaPos -= movePos;
							deltaPos.z = 0;
							
							nextDistance = Vector3.zero;
							nextDistance.x = deltaPos.x;
							nextDistance.y = deltaPos.y / ConstructConst.CameraSin;
						
							passDistance = 0;
							distVec = moveLeftDist * nextDistance.normalized;
							distVec.y = distVec.y * ConstructConst.CameraSin;
							passDistance = distVec.magnitude;
						}
						else
						{
							break;
						}
					}
					else
					{
						movePos += deltaPos.normalized * passDistance;
						break;
					}
				}

				movePos.z = _cacheTransform.position.z;
				_cacheTransform.position = movePos;
				
				if (_currentPaths.Count == 0)
				{
					FinishGoTo();
				}
				else
				{
					if (_isRunning)
					{
						PlayAnimation("paobu");
					}
					else
					{
						PlayAnimation("zoulu");
					}
					// The body faces the waypoint being walked toward, every frame.
					drawableObject.LookAt(nextPos);
				}
			}
		}
		
		bool _isInCameraEver = false;
		bool _isReturnToBorn = false;
		bool _isObsoleteNextPath = false;

		private bool _isCurrentTalkHighFreq;
		private string _comicTalkContent;

		/// <summary>
		/// Shadows sit at the region's ShadowZ. Their alpha follows the drawable's: foot shadows
		/// use the drawable's alpha times the original material alpha, and the flat sprite shadow
		/// uses it times a fixed factor.
		/// </summary>
		private void UpdateShadow()
		{
			if (PersonFacility.ParentRegion != null)
			{
				Vector3 shadPos = TransShadow.position;
				shadPos.z = PersonFacility.ParentRegion.ShadowZ;
				TransShadow.position = shadPos;

				if (_footShadowAdjustArray != null)
				{
					for (int i = 0; i < _footShadowAdjustArray.Length; i++)
					{
						_footShadowAdjustArray[i].SetPosZ(PersonFacility.ParentRegion.ShadowZ);
					}
				}
			}
			if (drawableObject != null)
			{
				if (UseFootShadow)
				{
					for (int i = 0; i < _footMaterialList.Count; i++)
					{
						_footMaterialList[i].SetFloat("_Alpha", drawableObject.Alpha * _shadowOriginAlpha);
					}
				}
				else
				{
					Color srt_col = SpriteShadow.color;
					srt_col.a = drawableObject.Alpha * 0.41568628f;
					SpriteShadow.color = srt_col;
				}
			}
		}

		/// <summary>
		/// Example: facility z 10, target z 4 and drawable RenderZ 3 put the person at z 11.
		/// </summary>
		private void DrawablePositionAdjust(float z)
		{
			if (drawableObject == null)
			{
				return;
			}
			
			float deltaHeight = z - drawableObject.RenderZ;
			Vector3 drawablePposition = _cacheTransform.position;
			drawablePposition.z = PersonFacility.transform.position.z + deltaHeight;
			_cacheTransform.position = drawablePposition;
		}

		/// <summary>
		/// Built-in keys are handled first and only while visible, apart from "ShowLinkObj".
		/// Footsteps use the region's surface name, or "Wood" without a region, and FX follow the
		/// foot transform.
		/// </summary>
		private void OnAnimationKeyTrigger(AnimationKeyFrameData data)
		{
			if (data.KeyName == "PlayStepAudio")
			{
				if (IsVisible)
				{
					Singleton<ConstructManager>.Instance.SendAudioEvent("Play_Footsteps", "Surface",
						PersonFacility.ParentRegion == null ? "Wood" : PersonFacility.ParentRegion.AudioSwitchName,
						transform.position);
				}
			}

			if (data.KeyName == "PlayFx")
			{
				if (IsVisible)
				{
					FxObject fx = FxManager.Instance.ShowFx(data.ParamArray[0],
						drawableObject.GetTransformFoot().position);
					fx.transform.eulerAngles = drawableObject.GetTransformFoot().eulerAngles;

					fx.TransPositionFollower = drawableObject.GetTransformFoot();
					fx.TransAngleFollower = drawableObject.GetTransformFoot();
				}
			}

			if (data.KeyName == "PlayAudio")
			{
				if (IsVisible)
				{
					Singleton<ConstructManager>.Instance.SendAudioEvent(data.ParamArray[0], transform.position);
				}
			}

			if (data.KeyName == "ShowLinkObj")
			{
				// Forward playback shows the link; reverse playback, marked by a negative scale,
				// hides it if it is the one showing.
				if (drawableObject.AnimationScale > 0.0f)
				{
					ShowLinkObject(data.ParamArray[0]);
				}
				else
				{
					if (_currentLinkId == data.ParamArray[0])
					{
						HideLinkObject();
					}
				}
			}

			// Handlers from AddKeyFrameEvent fire once, including for the built-in key names.
			if (_keyFrameEventDict.ContainsKey(data.KeyName))
			{
				_keyFrameEventDict[data.KeyName](data);
				_keyFrameEventDict.Remove(data.KeyName);
			}
		}

		private static float _lastClickTime;
		private static int _continousClickCount;
		private const float ContinousClickTime = 0.3f;
		
		/// <summary>
		/// The manager's click count after DoWhileClick decides the reaction. On the first click, a
		/// talk for the current animation is scheduled 0.3 s later. On the second, that talk is
		/// cancelled and the screenplay is interrupted; if it was, the person looks at the camera
		/// for 2 s. Later clicks only show the click-count text.
		/// </summary>
		private void OnClick()
		{
			Singleton<ConstructManager>.Instance.DoWhileClick();
			if (Singleton<ConstructManager>.Instance.HighFreqClickCount == 1)
			{
				TimerUtility.Instance.AddDelay("ClickTalkPop_" + PersonConf.PersonId, ContinousClickTime, () =>
				{
					PersonClickReactionData confClickReaction = SimpleSingleton<ConfManager>.Instance.LoadPersonClickReactionSheet()
						.GetPersonClickReactionData(_currentAnimation);
					if (confClickReaction != null)
					{
						ShowTalk(TranslateManager.Instance.Translate(confClickReaction.TalkText), true, null);
					}
				}, gameObject);
			}
			else if (Singleton<ConstructManager>.Instance.HighFreqClickCount == 2)
			{
				TimerUtility.Instance.Cancel("ClickTalkPop_" + PersonConf.PersonId);
				if (StopScreenplay())
				{
					LookAtCamera(2.0f, null);
				}
				Singleton<ConstructManager>.Instance.ShowHighFrequenceClickText(Singleton<ConstructManager>.Instance.HighFreqClickCount);
			}
			else if (Singleton<ConstructManager>.Instance.HighFreqClickCount >= 3)
			{
				Singleton<ConstructManager>.Instance.ShowHighFrequenceClickText(Singleton<ConstructManager>.Instance.HighFreqClickCount);
			}
		}

		/// <summary>
		/// 动画播放完成时的逆向播放过程
		/// </summary>
		private void UpdateAnimationReverse()
		{
			// When the top state's one-shot clip has ended, its loop clip takes over; the current
			// name then differs, so this fires once.
			if (_animationQueueList.Count > 0)
			{
				AnimationStateInfoData confAnimationState = _animationQueueList[_animationQueueList.Count - 1];
				if (!string.IsNullOrEmpty(confAnimationState.LoopAnimationName) && 
				    _currentAnimation == confAnimationState.AnimationName && 
				    !IsAnimationPlaying(_currentAnimation))
				{
					PlayAnimationPrivate(confAnimationState.LoopAnimationName);
				}
			}

			// Transition steps run back to back within a frame while IsNeedPlayQueue allows;
			// otherwise they wait for the current switch clip to end or for the 0.3 s delay.
			if (_isAnimationStateSwitching)
			{
				bool playQueue = IsNeedPlayQueue();
				while (playQueue && _animationQueueReverseSwitchList.Count > 0)
				{
					// 有倒放帧
					AnimationStateInfoData confAnimationState = _animationQueueReverseSwitchList[0];

					if (!string.IsNullOrEmpty(confAnimationState.ReverseAnimationName))
					{
						PlayReverseAnimationPrivate(confAnimationState.ReverseAnimationName);
						Log("倒播 ：" + confAnimationState.ReverseAnimationName);
						_currentSwitchAnimation = confAnimationState.ReverseAnimationName;
						_isReverseAnimationPlayed = true;
					}
					// 无倒放帧
					else
					{
						// A state without a reverse clip switches to the loop of the state beneath
						// it and waits 0.3 s.
						if (_animationQueueReverseSwitchList.Count > 1)
						{
							if (!string.IsNullOrEmpty(_animationQueueReverseSwitchList[1].LoopAnimationName))
							{
								PlayAnimationPrivate(_animationQueueReverseSwitchList[1].LoopAnimationName);
							}
							_currentSwitchAnimation = string.Empty;
							_animationSwitchTime = Time.time + 0.3f;
						}
					}
					// Each state leaves the stack as its unwind step starts.
					_animationQueueList.Remove(confAnimationState);
					_animationQueueReverseSwitchList.RemoveAt(0);

					
					playQueue = IsNeedPlayQueue();
				}

				// After reverse clips have played and before the forward chain starts, a resting
				// pose is restored: "zhanli" if the stack is empty, keeping the face flags,
				// otherwise the remaining top's loop.
				if (playQueue && _isReverseAnimationPlayed && _animationQueueReverseSwitchList.Count == 0 && _animationQueueStraightSwitchList.Count > 0)
				{
					if (_animationQueueList.Count == 0)
					{
						// 能播到这,一般是因为状态衔接出错,直接将状态置为站立
						bool originFace = drawableObject.IsUseAnimationFace;
						bool originFaceOver = drawableObject.IsUseAnimationFaceOver;
						PlayAnimation("zhanli", false, true);
						drawableObject.IsUseAnimationFace = originFace;
						drawableObject.IsUseAnimationFaceOver = originFaceOver;
					}
					else
					{
						if (!string.IsNullOrEmpty(_animationQueueList[_animationQueueList.Count - 1].LoopAnimationName))
						{
							PlayAnimationPrivate(_animationQueueList[_animationQueueList.Count - 1].LoopAnimationName);
						}
					}
				}
				
				// Each forward state is pushed onto the stack as its clip starts, so the stack top
				// always matches what is playing.
				while (playQueue && _animationQueueStraightSwitchList.Count > 0)
				{
					AnimationStateInfoData confAnimationState = _animationQueueStraightSwitchList[0];
					PlayAnimationPrivate(confAnimationState.AnimationName);
					_currentSwitchAnimation = confAnimationState.AnimationName;
					_animationQueueStraightSwitchList.RemoveAt(0);
					playQueue = IsNeedPlayQueue();
					
					_currentAnimation = confAnimationState.AnimationName;
					_animationQueueList.Add(confAnimationState);
				}
				
				// With both lists empty, the transition ends. The stored follow-up request runs
				// first; without one, the person rests on "zhanli" if the stack is empty, or on
				// the top state's loop.
				if (playQueue && _animationQueueReverseSwitchList.Count == 0 && _animationQueueStraightSwitchList.Count == 0)
				{
					_isAnimationStateSwitching = false;
					if (_actionAfterReverse != null)
					{
						Log("Call _actionAfterReverse");
						Action actionAfterReverse = _actionAfterReverse;
						_actionAfterReverse = null;
						actionAfterReverse();
					}
					else if (_animationQueueList.Count == 0)
					{
						Log("Call zhanli");
						// 能播到这,一般是因为状态衔接出错,直接将状态置为站立
						PlayAnimation("zhanli", false, true);
					}
					else
					{
						if (!string.IsNullOrEmpty(_animationQueueList[_animationQueueList.Count - 1].LoopAnimationName))
						{
							Log ("Call Loop : " + _animationQueueList [_animationQueueList.Count - 1].LoopAnimationName);
							PlayAnimationPrivate(_animationQueueList[_animationQueueList.Count - 1].LoopAnimationName);
						}
					}
				}
			}
		}

		/// <summary>
		/// True when the clip being waited on is no longer playing, or when no clip was set and the
		/// 0.3 s delay has passed.
		/// </summary>
		private bool IsNeedPlayQueue()
		{
			bool result = false;
			result |= (string.IsNullOrEmpty(_currentSwitchAnimation) && Time.time > _animationSwitchTime);
			result |= !IsAnimationPlaying(_currentSwitchAnimation);

			return result;
		}
		
		private void StartAnimationSwitch()
		{
			// Starting while already switching keeps the running transition's progress and only
			// adds to its lists.
			if (!_isAnimationStateSwitching)
			{
				Log("StartAnimationSwitch");
				_currentSwitchAnimation = string.Empty;
				_isAnimationStateSwitching = true;
				_isReverseAnimationPlayed = false;
			}
		}
		
		[ContextMenu("Test Show Talk")]
		private void TestShowTalk()
		{
			ShowTalk("Hahaha", true, null);
		}
	}
}
