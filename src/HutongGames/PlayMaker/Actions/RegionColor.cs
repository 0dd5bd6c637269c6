/*
 * PlayMaker action that moves a region's colour multiplier to a target and refreshes its
 * facilities' colours. Immediate mode sets the value and finishes on entry, and a missing region
 * also finishes at once. Otherwise OnUpdate eases the value toward the target until it arrives.
 */
using Garvora.Construct;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("设置房间颜色")]
	public class RegionColor : ComponentAction<ActorController>
	{
		public string RegionGUID;

		private Region _region;

		[HasFloatSlider(0.0f, 1.0f)]
		public float TargetColorMulti = 1.0f;
		public bool IsImmediate;

		[HasFloatSlider(0.1f, 2.0f)]
		public float TimeScale = 1.0f;

		public override void Reset()
		{
			_region = null;
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			_region = RegionManager.Instance.FindRegionByGUID(RegionGUID);
			if (_region != null)
			{
				if (IsImmediate)
				{
					_region.ColorMultiIntensity = TargetColorMulti;
					_region.RefreshFacilityColor();
				}
			}

			if (IsImmediate || _region == null)
			{
				Finish();
			}
		}

		// Code that runs every frame.
		public override void OnUpdate()
		{
			if (!IsImmediate)
			{
				bool isComplete = false;
				// Each frame closes 10·deltaTime·TimeScale of the remaining gap; at 60 fps and
				// scale 1 that is about a sixth per frame, and the value snaps to the target once
				// within 0.01.
				_region.ColorMultiIntensity = Mathf.Lerp(_region.ColorMultiIntensity, TargetColorMulti, 10f * Time.deltaTime * TimeScale);
				if (Mathf.Abs(_region.ColorMultiIntensity - TargetColorMulti) < 0.01f)
				{
					_region.ColorMultiIntensity = TargetColorMulti;
					isComplete = true;
				}
				_region.RefreshFacilityColor();

				if (isComplete)
				{
					Finish();
				}
			}
		}

		public override void OnExit()
		{
		}

		private void OnActionComplete(bool isInterrupt)
		{
			if (isInterrupt)
			{
			}
		}
	}
}
