/*
 * PlayMaker action that shows a new-quest notification for the given quest ID, index and side,
 * then finishes. The notification is not shown while comic skipping is active. With a trigger
 * event, the state finishes at once, and the display happens later when the owner's
 * ActorController raises that event, provided the component cache updates.
 */
using Garvora.Construct;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("显示新任务界面")]
	public class NewQuestNotification : ComponentAction<ActorController>
	{
		[Tooltip("Game Object to set Position")]
		[RequiredField]
		[CheckForComponent(typeof(ActorController))]
		public FsmOwnerDefault gameObject;

		public string QuestID;

		public int index;
		public bool isLeft;

		public FsmEvent EventTrigger;

		public override void Reset()
		{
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
				var go = Fsm.GetOwnerDefaultTarget(gameObject);
				if (UpdateCache(go))
				{
					cachedComponent.AddEventListener(EventTrigger.Name, OnEnterLogic);
				}

				Finish();
			}
		}

		private void OnEnterLogic()
		{
			if (!ConstructManager.Instance.IsComicSkiping)
			{
				ConstructManager.Instance.ShowNewQuestNotification(QuestID, index, isLeft);
			}
			Finish();
		}

		public override void OnExit()
		{
		}
	}
}
