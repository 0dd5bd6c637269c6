/*
 * Sets the camera zoom to ZoomTarget, immediately or not as IsImmediate says, and ends the state
 * in the same call without waiting for the zoom to settle.
 */
using Garvora.Construct;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// 临时为SDWB2 项目创建的Action，其他场景勿用
    ///  
    /// </summary>
    [ActionCategory("Garvora")]
    [Tooltip("Camera Zoom")]
    public class CameraZoom : ComponentAction<ActorController>
    {
        public bool IsImmediate;
        public float ZoomTarget = 5;

        public override void Reset()
        {
        }

        public override void OnEnter()
        {
            ConstructManager.Instance.CameraCtrl.CameraZoom(ZoomTarget, IsImmediate);

            Finish();
        }

        public override void OnUpdate()
        {
        }

        public override void OnExit()
        {

        }
    }
}
