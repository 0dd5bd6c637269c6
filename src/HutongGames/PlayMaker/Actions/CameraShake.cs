/*
 * Shakes the camera through a CameraShakeBehaviour component on the camera controller's
 * GameObject. OnEnter reuses that component when present, adds one otherwise, and then starts the
 * shake. With IsFastFinish, the default, the state ends at once; otherwise OnUpdate ends it when
 * the behaviour no longer reports shaking.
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
    [Tooltip("Camera Shake")]
    public class CameraShake : ComponentAction<ActorController>
    {
        /// <summary>
        /// Set in OnEnter, so OnUpdate relies on OnEnter having run first.
        /// </summary>
        CameraShakeBehaviour shakeBehaviour;

        public bool IsFastFinish = true;

        public override void Reset()
        {
            // 重置后置空，后续的操作都是可以复用这个shakeBehaviour
            shakeBehaviour = null;
        }

        public override void OnEnter()
        {
            // 在ConstructManager.Instance.CameraCtrl这个Game Object上查找CameraShakeBehaviour这个脚本组件
            shakeBehaviour = ConstructManager.Instance.CameraCtrl.GetComponent<CameraShakeBehaviour>();
            // 如果shakeBehaviour==null这个条件表达式成立，则表示前面查找到前这个脚本组件
            if (shakeBehaviour == null)
            {
                // 为ConstructManager.Instance.CameraCtrl.gameObject这个Game Object挂接CameraShakeBehaviour脚本组件
                shakeBehaviour = ConstructManager.Instance.CameraCtrl.gameObject.AddComponent<CameraShakeBehaviour>();
                // These settings are applied only when the component is first added; a component
                // already on the camera keeps its own values.
                shakeBehaviour.shakeLevel = 2f; //抖动强度
                shakeBehaviour.setShakeTime = 0.2f; //抖动持续时间
                shakeBehaviour.shakeFps = 60; //抖动频率60次/秒
            }

            shakeBehaviour.shake();

            if (IsFastFinish)
            {
                Finish();
            }
        }

        public override void OnUpdate()
        {
            if (!IsFastFinish && !shakeBehaviour.IsCameraShaking)
            {
                Finish();
            }
        }

        public override void OnExit()
        {

        }
    }
}
