/*
 * Moves the camera to a named spot, which ConstructUtility.TargetStrToPos turns into a position.
 * With IsFastFinish, the default, the state ends right after the move starts. Otherwise OnUpdate
 * checks each frame and finishes once the camera controller reports that it is stable.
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
    [Tooltip("Camera Move")]
    public class CameraMove : ComponentAction<ActorController>
    {
        //HOME - 回到home
        //BUILD - 建造
        //DIY - DIY
        //BLANK - 空地
        //TIJIAN - 体检
        //XITAI - 洗胎
        public string MoveTarget;

        public bool IsImmediate;
        public bool IsFastFinish = true;

        public override void Reset()
        {
        }

        public override void OnEnter()
        {
            ConstructManager.Instance.CameraCtrl.CameraMoveTo(ConstructUtility.TargetStrToPos(MoveTarget), IsImmediate);

            if (IsFastFinish)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            if (!IsFastFinish && ConstructManager.Instance.CameraCtrl.IsCameraStable())
            {
                Finish();
            }
        }

        public override void OnExit()
        {

        }
    }
}
