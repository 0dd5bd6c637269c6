/*
 * PlayMaker action that sends an audio event. The event is placed at the facility's position when
 * the GUID matches a facility, and is sent without a position otherwise. A positive Delay defers
 * the send through a timer, but the state finishes at once in both cases, so later steps do not
 * wait for the sound.
 */
using Garvora.Construct;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("播放音乐音效")]
	public class GameSound : ComponentAction<ActorController>
	{
		public string EventName;

		[HasFloatSlider(0, 5)]
		public float Delay;

		public string FacilityGUID;

		public override void Reset()
		{
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			if (Delay > 0)
			{
				TimerUtility.Instance.AddDelay("ActorShowTalk_" + System.Guid.NewGuid().ToString(),
					Delay,
					DoPlaySound, null);
			}
			else
			{
				DoPlaySound();
			}
			
			Finish();
		}

		private void DoPlaySound()
		{
			var facility = RegionManager.Instance.FindFacilityByGUID(FacilityGUID);
			if (facility != null)
			{
				ConstructManager.Instance.SendAudioEvent(EventName, facility.transform.position);
			}
			else
			{
				ConstructManager.Instance.SendAudioEvent(EventName);
			}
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
