/*
 * PlayMaker action that sets the draw index to 0 on each facility whose GUID is listed, skips
 * GUIDs with no matching facility, and finishes in the same frame.
 */
using Garvora.Construct;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("设置物件为旧版本")]
	public class FacilitySetTrash : ComponentAction<ActorController>
	{
		public string[] FacilityGUIDArray;

		public override void Reset()
		{
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			for (int i = 0; i < FacilityGUIDArray.Length; i++)
			{
				var facility = RegionManager.Instance.FindFacilityByGUID(FacilityGUIDArray[i]);
				if (facility != null)
				{
					facility.SetDrawIndex(0);
				}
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
