using Garvora.Construct;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("结束当前Screenplay")]
	public class EndScreenplay : ComponentAction<ActorController>
	{
		[Tooltip("Game Object to End")]
		[RequiredField]
		[CheckForComponent(typeof(ActorController))]
		public FsmOwnerDefault gameObject;

		public override void Reset()
		{
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			ActorController actorController = go.GetComponent<ActorController>();
			actorController.EndFsm(false);
			Finish();
		}

		// Code that runs when exiting the state.
		public override void OnExit()
		{
		}
	}
}
