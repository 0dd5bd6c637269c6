/*
 * Shakes the camera by adding a random x/y offset to its position in LateUpdate. The offset is
 * re-rolled shakeFps times a second, and the previous one is removed first, so the base position
 * does not drift and is restored exactly when the shake ends.
 */
using UnityEngine;

namespace Garvora.Construct
{
    /// <summary>
    /// 相机抖动：在持续时间内按频率给相机一个随机偏移，结束后还原
    /// </summary>
    public class CameraShakeBehaviour : MonoBehaviour
    {
        /// <summary>
        /// 抖动强度
        /// </summary>
        public float shakeLevel = 3f;

        /// <summary>
        /// 抖动持续时间
        /// </summary>
        public float setShakeTime = 1f;

        /// <summary>
        /// 抖动频率（次/秒）
        /// </summary>
        public float shakeFps = 45f;

        /// <summary>
        /// 强度1时的偏移（世界单位）
        /// </summary>
        public float shakeDelta = 0.05f;

        private float _shakeTime;
        private float _frameTime;
        private Vector3 _offset;

        public bool IsCameraShaking { get; private set; }

        /// <summary>
        /// Calling again mid-shake restarts the full duration. A frame time of 0 makes the next
        /// LateUpdate roll a new offset at once.
        /// </summary>
        public void shake()
        {
            _shakeTime = setShakeTime;
            _frameTime = 0f;
            IsCameraShaking = true;
        }

        private void LateUpdate()
        {
            if (!IsCameraShaking)
            {
                return;
            }

            // Removing last frame's offset first keeps any camera movement made elsewhere in
            // between.
            transform.position -= _offset;
            _shakeTime -= Time.deltaTime;
            if (_shakeTime <= 0f)
            {
                // The last offset was already removed above, so clearing it here stops a later
                // shake from subtracting it again.
                _offset = Vector3.zero;
                IsCameraShaking = false;
                return;
            }

            _frameTime -= Time.deltaTime;
            if (_frameTime <= 0f)
            {
                // At 45 per second a new offset is rolled about every 0.022 s, and the same offset
                // is held on frames in between.
                _frameTime = 1f / shakeFps;
                // With the defaults, 0.05 × 3 = 0.15, so each axis moves within ±0.15 world units.
                float range = shakeDelta * shakeLevel;
                _offset = new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0f);
            }
            transform.position += _offset;
        }
    }
}
