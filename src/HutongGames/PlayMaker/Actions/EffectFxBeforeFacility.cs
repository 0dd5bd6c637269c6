/*
 * PlayMaker action that waits Delay seconds and then shows a named effect, scaled uniformly, at a
 * position parsed from a string and placed just in front of a facility in depth. When a trigger
 * event is set, the action finishes at once, and the display runs later when the owner's
 * ActorController raises that event. The effect is disposed when the hide event fires or when the
 * actor reports its action complete; otherwise the state finishes when the effect completes, at
 * once on fast finish, or immediately if no effect object came back.
 */
using Garvora.Construct;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("显示Fx特效")]
	public class EffectFxBeforeFacility : FsmStateAction
	{
		[Tooltip("特效名")]
		public string FxName;

		[Tooltip("显示位置")]
		public string TargetPosStr;

		[Tooltip("在什么物件的前面")]
		public string FacilityGUID;

		[Tooltip("显示还是取消显示")]
		public bool IsShow = true;

		[Tooltip("缩放")]
		[HasFloatSlider(0.001f, 2.0f)]
		public float Scale = 1.0f;

		[HasFloatSlider(0, 5)]
		public float Delay;

		[Tooltip("快速结束")]
		public bool IsFastFinish = false;

		[Tooltip("由事件触发")]
		public FsmEvent EventTrigger;

		[Tooltip("由事件触发消失")]
		public FsmEvent HideEvent;

		private ActorController _actorController;
		private FxObject _fxObject;

		public override void Reset()
		{
			_actorController = null;
			_fxObject = null;
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			// With a trigger event the state does not wait: it finishes now, and OnEnterLogic runs
			// whenever the listener fires.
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
			// With IsShow false this only finishes; removing a shown effect is left to the hide
			// event or to action completion.
			if (!IsShow)
			{
				Finish();
				return;
			}
			TimerUtility.Instance.AddDelay("EffectFxBeforeFacility_" + System.Guid.NewGuid().ToString(),
				Delay,
				() =>
				{
					Vector3 pos = ConstructUtility.TargetStrToPos(TargetPosStr);
					var facility = RegionManager.Instance.FindFacilityByGUID(FacilityGUID);
					// Puts the effect 0.1 nearer on z than the facility; for example, a facility
					// at z = 5 gives the effect z = 4.9.
					pos.z = facility.transform.position.z + -0.1f;
					_fxObject = FxManager.Instance.ShowFx(FxName, pos);
					if (_fxObject != null)
					{
						_fxObject.transform.localScale = Vector3.one * Scale;
					}

					GameObject go = Owner;
					_actorController = go.GetComponent<ActorController>();
					if (!FsmEvent.IsNullOrEmpty(HideEvent))
					{
						_actorController.AddEventListener(HideEvent.Name, OnHideEvent);
					}
					_actorController.OnActionComplete += OnActionComplete;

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

		// Code that runs every frame.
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
			if (_fxObject != null)
			{
				_fxObject.Dispose();
				_fxObject = null;
			}
		}

		private void OnActionComplete(bool isInterrupt, ActorController pController)
		{
			if (_fxObject != null)
			{
				_fxObject.Dispose();
				_fxObject = null;
			}
			if (_actorController != null)
			{
				_actorController.OnActionComplete -= OnActionComplete;
			}
		}
	}
}
