/*
 * PlayMaker action that turns the Later screen effect on or off at a focus point, with optional
 * text. The focus point is picked in order: the named person's position if that person exists,
 * then a position parsed from the target string, then the world point at the centre of the camera
 * view. While the effect is shown, the action listens for the actor's action-complete callback,
 * which hides the effect and unsubscribes.
 */
using Garvora.Construct;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategoryAttribute("Garvora")]
	[Tooltip("显示Later效果")]
	public class EffectLater : FsmStateAction
	{
		[Tooltip("显示还是取消显示")]
		public bool IsShow;

		[Tooltip("聚焦在某人身上")]
		public string FocusPersonName;

		[Tooltip("聚焦在某个位置")]
		public string FocusTargetPosStr;

		[Tooltip("显示文字")]
		public string TextContent;

		[Tooltip("快速结束")]
		public bool IsFastFinish = false;

		[Tooltip("由事件触发")]
		public FsmEvent EventTrigger;

		private ActorController _actorController;

		public override void Reset()
		{
			_actorController = null;
		}

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			if (FsmEvent.IsNullOrEmpty(EventTrigger))
			{
				OnEnterLogic();
			}
			else
			{
				GameObject go = Owner;
				_actorController = go.GetComponent<ActorController>();
				_actorController.AddEventListener(EventTrigger.Name, OnEnterLogic);

				Finish();
			}
		}

		private void OnEnterLogic()
		{
			Vector3 focusPos;
			// The existence check comes first, so a name with no matching person falls through to
			// the next option instead of being looked up.
			if (!string.IsNullOrEmpty(FocusPersonName) && PersonManager.Instance.IsPersonExist(FocusPersonName))
			{
				Person focusPerson = PersonManager.Instance.GetPerson(FocusPersonName);
				focusPos = focusPerson.transform.position;
			}
			else if (!string.IsNullOrEmpty(FocusTargetPosStr))
			{
				focusPos = ConstructUtility.TargetStrToPos(FocusTargetPosStr);
			}
			else
			{
				// Viewport (0.5, 0.5) converted to screen space and then to world space gives the
				// point at the middle of the camera view.
				focusPos = ConstructManager.Instance.GameCamera.ScreenToWorldPoint(ConstructManager.Instance.GameCamera.ViewportToScreenPoint(new Vector3(0.5f, 0.5f)));
			}
			ConstructManager.Instance.SetLaterEffectVisible(IsShow, focusPos, TextContent, OnComplete);

			{
				GameObject go = Owner;
				_actorController = go.GetComponent<ActorController>();
				if (IsShow)
				{
					// Removing the handler before adding it keeps a single subscription if this
					// logic runs more than once.
					_actorController.OnActionComplete -= OnActionComplete;
					_actorController.OnActionComplete += OnActionComplete;
				}
				else
				{
					_actorController.OnActionComplete -= OnActionComplete;
				}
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

		private void OnComplete()
		{
			if (!IsFastFinish)
			{
				Finish();
			}
		}

		private void OnActionComplete(bool isInterrupt, ActorController pController)
		{
			var focusPos = ConstructManager.Instance.GameCamera.ScreenToWorldPoint(ConstructManager.Instance.GameCamera.ViewportToScreenPoint(new Vector3(0.5f, 0.5f)));
			ConstructManager.Instance.SetLaterEffectVisible(false, focusPos, string.Empty);

			if (_actorController != null)
			{
				_actorController.OnActionComplete -= OnActionComplete;
			}
		}
	}
}
