/*
 * Points the camera at a Person or releases it. With IsFocus, the camera focuses on the transform
 * of the person found by PersonID, and this is skipped when no such person exists. A handler on
 * the owner's ActorController then releases focus once its action completes. Without IsFocus the
 * camera is released at once. Either way, the state finishes in the same call.
 */
using Garvora.Construct;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// 临时为SDWB2 项目创建的Action，其他场景勿用
    ///  
    /// </summary>
    [ActionCategory("Garvora")]
    [Tooltip("Camera Focus")]
    public class CameraFocus : ComponentAction<ActorController>
    {
        public bool IsFocus;

        public string PersonID;

        public override void Reset()
        {
        }

        public override void OnEnter()
        {
            if (IsFocus)
            {
                if (null != PersonManager.Instance.GetPerson(PersonID))
                {
                    ConstructManager.Instance.CameraCtrl.Focus(PersonManager.Instance.GetPerson(PersonID).transform);
                }
            }
            else
            {
                ConstructManager.Instance.CameraCtrl.UnFocus();
            }

            if (IsFocus)
            {
                ActorController pController = this.Fsm.GameObject.GetComponent<ActorController>();
                // Removing the handler first keeps a single subscription when the action is
                // entered repeatedly.
                pController.OnActionComplete -= OnActionComplete;
                pController.OnActionComplete += OnActionComplete;
            }

            Finish();
        }

        public override void OnUpdate()
        {
        }

        public override void OnExit()
        {

        }

        private void OnActionComplete(bool isInterrupt, ActorController pController)
        {
            ConstructManager.Instance.CameraCtrl.UnFocus();
        }
    }
}
