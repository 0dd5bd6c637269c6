/*
 * PlayMaker action that shows or hides one facility plus any listed in the array, either
 * immediately or as a fade with a time scale, and finishes once every facility's alpha matches its
 * visibility. Each facility's earlier visibility is stored in a parallel list, so that when
 * IsRevertOnInterrupt is set an interrupted actor action restores those states. IsOnlySelf
 * switches to the single-facility setters.
 */
using Garvora.Construct;
using System.Collections.Generic;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("设置物件是否可见")]
	public class FacilityVisible : ComponentAction<ActorController>
	{
		public string FacilityGUID;

		public string[] FacilityGUIDArray;

		public bool IsVisible;

		public bool IsImmediate;

		public bool IsFastFinish = false;

		[HasFloatSlider(0.1f, 1.0f)]
		public float TimeScale = 1.0f;

		public bool IsRevertOnInterrupt;
		public bool IsOnlySelf;

		private List<Facility> _facilityList = new List<Facility>();
		/// <summary>
		/// Same order and length as the facility list: entry i holds the visibility facility i had
		/// before this action changed it.
		/// </summary>
		private List<bool> _facilityPrevVisibleList = new List<bool>();

		public override void Reset()
		{
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			_facilityList.Clear();
			_facilityPrevVisibleList.Clear();

			var facility = RegionManager.Instance.FindFacilityByGUID(FacilityGUID);
			if (facility != null)
			{
				_facilityList.Add(facility);
				_facilityPrevVisibleList.Add(facility.IsVisible);
			}

			for (int i = 0; i < FacilityGUIDArray.Length; i++)
			{
				facility = RegionManager.Instance.FindFacilityByGUID(FacilityGUIDArray[i]);
				if (facility != null)
				{
					_facilityList.Add(facility);
					_facilityPrevVisibleList.Add(facility.IsVisible);
				}
			}

			for (int i = 0; i < _facilityList.Count; i++)
			{
				if (IsOnlySelf)
				{
					_facilityList[i].SetVisibleSingle(IsVisible, IsImmediate, TimeScale);
				}
				else
				{
					_facilityList[i].SetVisible(IsVisible, IsImmediate, TimeScale);
				}
			}

			// Immediate changes have no fade to wait for, so the state ends here instead of in
			// OnUpdate.
			if (IsFastFinish || IsImmediate)
			{
				Finish();
			}

			if (IsRevertOnInterrupt)
			{
				ActorController actorController = Fsm.GameObject.GetComponent<ActorController>();
				actorController.OnActionComplete -= OnActionComplete;
				actorController.OnActionComplete += OnActionComplete;
			}
		}

		// Code that runs every frame.
		public override void OnUpdate()
		{
			bool isComplete = true;
			for (int i = 0; i < _facilityList.Count; i++)
			{
				var f = _facilityList[i];
				// 由于CrossfadeAlpha特性只有显示和消失才会有动画,所以判断要加上true&&1 false&&0
				if (f.IsVisible && f.Alpha != 1 || !f.IsVisible && f.Alpha != 0)
				{
					isComplete = false;
				}
			}

			if (isComplete)
			{
				Finish();
			}
		}

		public override void OnExit()
		{
		}

		private void OnActionComplete(bool isInterrupt, ActorController pController)
		{
			if (isInterrupt)
			{
				for (int i = 0; i < _facilityList.Count; i++)
				{
					Facility facility = _facilityList[i];
					if (IsOnlySelf)
					{
						facility.SetVisibleSelf(_facilityPrevVisibleList[i], IsImmediate);
					}
					else
					{
						facility.SetVisible(_facilityPrevVisibleList[i], IsImmediate);
					}
				}
			}
		}
	}
}
