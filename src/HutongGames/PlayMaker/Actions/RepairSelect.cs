/*
 * PlayMaker action that opens the repair selection on the first listed facility, passing the other
 * listed facilities as extras along with the actor's prefab name. It finishes when the selection
 * reports back, whatever the result. An empty array or a missing first facility ends the state at
 * once.
 */
using Garvora.Construct;
using System.Collections.Generic;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("打开修建界面")]
	public class RepairSelect : FsmStateAction
	{
		public string[] TargetFacilityArray;
		private List<Facility> _extraFacilityList = new List<Facility>();

		public override void Reset()
		{
			_extraFacilityList.Clear();
		}

		public override void OnEnter()
		{
			if (TargetFacilityArray.Length <= 0)
			{
				Finish();
				return;
			}
			var mainFacility = RegionManager.Instance.FindFacilityByGUID(TargetFacilityArray[0]);
			if (mainFacility == null)
			{
				Finish();
				return;
			}

			_extraFacilityList.Clear();
			// Starts at 1 because entry 0 is the main facility; extra GUIDs with no matching
			// facility are dropped.
			for (int i = 1; i < TargetFacilityArray.Length; i++)
			{
				var extraFacility = RegionManager.Instance.FindFacilityByGUID(TargetFacilityArray[i]);
				if (extraFacility != null)
				{
					_extraFacilityList.Add(extraFacility);
				}
			}
			
			ActorController actorController = Fsm.GameObject.GetComponent<ActorController>();
			mainFacility.TriggerRepairSelect(actorController.PrefabName, _extraFacilityList, OnRepairComplete);
		}

		// Code that runs when exiting the state.
		public override void OnExit()
		{
		}

		private void OnRepairComplete(bool result)
		{
			Finish();
		}
	}
}
