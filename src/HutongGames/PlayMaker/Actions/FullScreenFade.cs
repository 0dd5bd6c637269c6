/*
 * PlayMaker action that starts a full-screen fade in or out and finishes when the fade reports
 * completion, or right away on fast finish, in which case the completion callback does nothing.
 */
using Garvora.Construct;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("全屏淡入淡出")]
	public class FullScreenFade : ComponentAction<ActorController>
	{
		public bool IsFadeIn;

		public bool IsFastFinish = false;

		public override void Reset()
		{
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			if (IsFadeIn)
			{
				FullScreenManager.Instance.FadeIn(OnFadeComplete);
			}
			else
			{
				FullScreenManager.Instance.FadeOut(OnFadeComplete);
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

		private void OnFadeComplete()
		{
			if (!IsFastFinish)
			{
				Finish();
			}
		}
	}
}
