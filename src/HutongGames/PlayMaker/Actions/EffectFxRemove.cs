/*
 * PlayMaker action that waits Delay seconds and then removes every effect from the person found by
 * PersonId. After the removal it finishes the state. If a trigger event is set, the state finishes
 * immediately, and the delayed removal starts later when the owner's ActorController raises that
 * event.
 */
using Garvora.Construct;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("取消显示Fx特效")]
	public class EffectFxRemove : FsmStateAction
	{
		[Tooltip("显示的人物位置")]
		public string PersonId;

		[HasFloatSlider(0, 5)]
		public float Delay;

		[Tooltip("由事件触发")]
		public FsmEvent EventTrigger;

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
			TimerUtility.Instance.AddDelay("EffectFxRemove_" + System.Guid.NewGuid().ToString(),
				Delay,
				() =>
				{
					Person p = PersonManager.Instance.GetPerson(PersonId);
					p.RemoveAllFx();

					Finish();
				}, null);
		}

		// Code that runs every frame.
		public override void OnUpdate()
		{
		}

		public override void OnExit()
		{
		}
	}
}
