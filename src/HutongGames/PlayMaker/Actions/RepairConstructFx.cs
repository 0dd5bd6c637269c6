/*
 * PlayMaker action that plays a repair effect through the effect editor. It finishes when the
 * effect completes, or at once on fast finish. The effect name can be swapped for an entry chosen
 * by the current sprite index of a reference facility.
 */
using Garvora.Construct;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("播放修建动画")]
	public class RepairConstructFx : FsmStateAction
	{
		public string FxName;
		/// <summary>
		/// 当物件状态改变后会修改这个数组中对应的FxName
		/// </summary>
		public string[] FxNameOverwrite = new string[3];

		public string FacilityOverwriteRef;
		
		public bool IsFastFinish;

		public override void Reset()
		{
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			string fxName = FxName;
			if (!string.IsNullOrEmpty(FacilityOverwriteRef))
			{
				var facility = RegionManager.Instance.FindFacilityByGUID(FacilityOverwriteRef);
				if (facility != null)
				{
					// Sprite index 1 maps to slot 0; an index of 0, one past the array, or an
					// empty slot keeps the default FxName. For example, index 2 uses
					// FxNameOverwrite[1].
					var targetIndex = facility.CurrentSpriteIndex - 1;
					if (targetIndex >= 0 && targetIndex < FxNameOverwrite.Length && !string.IsNullOrEmpty(FxNameOverwrite[targetIndex]))
					{
						fxName = FxNameOverwrite[targetIndex];
					}
				}
			}

			ConstructFxEditor.Instance.ShowFx(fxName, OnFxComplete);

			if (IsFastFinish)
			{
				Finish();
			}
		}

		// Code that runs when exiting the state.
		public override void OnExit()
		{
		}

		private void OnFxComplete()
		{
			if (!IsFastFinish)
			{
				Finish();
			}
		}
	}
}
