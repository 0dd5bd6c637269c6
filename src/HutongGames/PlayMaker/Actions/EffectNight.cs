/*
 * PlayMaker action that sets the darkness intensity to 0.6 to show the night effect, or to 0 to
 * hide it. It finishes in the same call. It also subscribes to the actor's action-complete
 * callback, which resets the intensity to 0 so the darkening ends with the actor's action.
 */
using Garvora.Construct;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("显示夜晚效果")]
	public class EffectNight : FsmStateAction
	{
		[Tooltip("显示还是取消显示")]
		public bool IsShow;

		[Tooltip("由事件触发")]
		public FsmEvent EventTrigger;

		private ActorController _actorController;

		public override void Reset()
		{
			_actorController = null;
		}

		// Code that runs on entering the state.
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
			ConstructManager.Instance.SetDarkDayIntensity(IsShow ? 0.6f : 0);
			
			{
				GameObject go = Owner;
				_actorController = go.GetComponent<ActorController>();
				// Unsubscribing first keeps a single handler when the state is entered more than
				// once.
				_actorController.OnActionComplete -= OnActionComplete;
				_actorController.OnActionComplete += OnActionComplete;
			}

			Finish();
		}

		// Code that runs every frame.
		public override void OnUpdate()
		{
		}

		public override void OnExit()
		{
		}

		private void OnActionComplete(bool isInterrupt, ActorController pController)
		{
			ConstructManager.Instance.SetDarkDayIntensity(0f);
		}
	}
}
