using Garvora.Construct;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("随机分支")]
	public class RandomSelect : ComponentAction<ActorController>
	{
		public FsmEvent[] randomEvents;

		public override void Reset()
		{
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			if (randomEvents.Length > 0)
			{
				int index = RandomManager.Instance.RandomInt(0, randomEvents.Length);
				Fsm.Event(randomEvents[index]);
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
	}
}
