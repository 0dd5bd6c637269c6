/*
 * PlayMaker action that plays a named animation on a facility after Delay seconds and finishes
 * once that animation is no longer playing. The facility is looked up on entry, and if none
 * matches the state ends at once. With a trigger event, the delayed play is registered on the
 * owner's ActorController and the state finishes immediately.
 */
using Garvora.Construct;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("物件播放动画")]
	public class FacilityPlayAnimation : ComponentAction<ActorController>
	{
		[Tooltip("Game Object to set Position")]
		[RequiredField]
		[CheckForComponent(typeof(ActorController))]
		public FsmOwnerDefault gameObject;

		public string FacilityGUID;

		public string AnimationName;

		[HasFloatSlider(0, 5)]
		public float Delay;

		public bool IsFastFinish;

		public FsmEvent EventTrigger;

		private Facility _facility;

		private bool _animationStarted;

		public override void Reset()
		{
			_facility = null;
		}

		public override void OnEnter()
		{
			_facility = RegionManager.Instance.FindFacilityByGUID(FacilityGUID);
			// Cleared on every entry, so OnUpdate cannot treat the animation as finished during
			// the delay, before the new play has started.
			_animationStarted = false;
			if (_facility == null)
			{
				Finish();
				return;
			}
			if (FsmEvent.IsNullOrEmpty(EventTrigger))
			{
				OnEnterLogic();
			}
			else
			{
				var go = Fsm.GetOwnerDefaultTarget(gameObject);
				if (UpdateCache(go))
				{
					cachedComponent.AddEventListener(EventTrigger.Name, OnEnterLogic);
				}

				Finish();
			}

			if (IsFastFinish)
			{
				Finish();
			}
		}

		private void OnEnterLogic()
		{
			TimerUtility.Instance.AddDelay("FacilityPlayAnimation_" + System.Guid.NewGuid().ToString(),
				Delay,
				() =>
				{
					_facility.PlayAnimation(AnimationName);
					_animationStarted = true;
				}, _facility.gameObject);
		}

		// Code that runs every frame.
		public override void OnUpdate()
		{
			if (_animationStarted && !_facility.IsPlayingAnimation(AnimationName))
			{
				if (!IsFastFinish)
				{
					Finish();
				}
			}
		}

		public override void OnExit()
		{
		}
	}
}
