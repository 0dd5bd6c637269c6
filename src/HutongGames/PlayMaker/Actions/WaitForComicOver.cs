using Garvora.Construct;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("等待Comic结束")]
	public class WaitForComicOver : ComponentAction<ActorController>
	{
		public override void Reset()
		{
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			if (!ConstructManager.Instance.IsComicProcessing)
			{
				Finish();
			}
		}

		// Code that runs every frame.
		public override void OnUpdate()
		{
			if (!ConstructManager.Instance.IsComicProcessing)
			{
				Finish();
			}
		}

		public override void OnExit()
		{
		}
	}
}
