/*
 * Each frame, moves this object to the foot target's x and y while holding z at the value given to
 * SetPosZ, which starts at 1.
 */
using UnityEngine;

namespace Garvora.Construct
{
    public class ShadowPositionAdjust : MonoBehaviour
    {
        public Transform TransTargetFoot;
        public Transform TransBodyRoot;
        float _posZ = 1f;
        public void SetPosZ(float z)
        {
            _posZ = z;
        }

        // Update is called once per frame
        void Update()
        {
            if (TransTargetFoot == null)
                return;

            Vector3 pos = TransTargetFoot.position;
            pos.z = _posZ;
            base.transform.position = pos;
        }
    }
}
