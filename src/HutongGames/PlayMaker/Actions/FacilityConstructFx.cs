/*
 * PlayMaker action that asks the facility with the given GUID to show its construction effect,
 * then finishes when that effect completes, or at once on fast finish.
 */
using Garvora.Construct;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("播放Facility建造特效")]
	public class FacilityConstructFx : ComponentAction<ActorController>
	{
		public string FacilityGUID;
		public string FxName;

		public bool IsFastFinish;

		public override void Reset()
		{
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			var facility = RegionManager.Instance.FindFacilityByGUID(FacilityGUID);
			if (facility != null)
			{
				facility.ShowConstructFx(FxName, 0, OnFxComplete);
			}

			if (IsFastFinish)
			{
				Finish();
			}
		}

		// Code that runs every frame.
		public override void OnUpdate()
		{
		}

		public override void OnExit()
		{
		}

		private void OnFxComplete()
		{
			// On fast finish the state already ended in OnEnter, so the completion callback does
			// nothing.
			if (!IsFastFinish)
			{
				Finish();
			}
		}
	}
}
