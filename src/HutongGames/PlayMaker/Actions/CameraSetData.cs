/*
 * Moves and zooms the camera from comma-separated text, at once or when EventTrigger fires on the
 * owner's ActorController. CalculateCameraData does the parsing and is static, so it can be called
 * without an action instance. With IsFastFinish, the default, the state ends after the move
 * starts; otherwise OnUpdate waits for the camera to be stable.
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
    public class CameraSetData : ComponentAction<ActorController>
    {
        //x,y,size
        public string Data;

        public bool IsImmediate;
        public bool IsFastFinish = true;

        public FsmEvent EventTrigger;

        public override void Reset()
        {
        }

        public override void OnEnter()
        {
            if (FsmEvent.IsNullOrEmpty(EventTrigger))
            {
                OnEnterLogic();
            }
            else
            {
                GameObject go = this.Fsm.Owner.gameObject;

                if (UpdateCache(go))
                {
                    cachedComponent.AddEventListener(EventTrigger.Name, OnEnterLogic);
                }

                Finish();
            }
        }

        public void OnEnterLogic()
        {
            CalculateCameraData(Data, IsImmediate);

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

        public static void CalculateCameraData(string pData, bool pIsImmediate)
        {
            // For example, "1.5,-2,6" moves the camera to (1.5, -2, 0) and zooms to 6, "4,7" only
            // moves it, and a single value does neither.
            string[] pParams = pData.Split(',');
            if (pParams.Length >= 2)
            {
                float x = 0f;
                float y = 0f;
                // The invariant culture keeps the dot as the decimal mark whatever the device
                // locale, and the move happens only if both x and y parse.
                bool calcSucc = float.TryParse(pParams[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out x) && float.TryParse(pParams[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out y);
                if (calcSucc)
                {
                    ConstructManager.Instance.CameraCtrl.CameraMoveTo(new Vector3(x, y, 0), pIsImmediate);
                }
            }
            // The zoom is handled on its own, so "a,2,4" skips the move but still zooms to 4.
            if (pParams.Length >= 3)
            {
                float zoom = 5f;
                bool calcSucc = float.TryParse(pParams[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out zoom);
                if (calcSucc)
                {
                    ConstructManager.Instance.CameraCtrl.CameraZoom(zoom, pIsImmediate);
                }
            }
        }
    }
}
