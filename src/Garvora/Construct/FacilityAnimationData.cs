/*
 * Holds per-object animation values for a facility, and in the editor keeps child facilities
 * pinned at this object's origin.
 */
using UnityEngine;

namespace Garvora.Construct
{
    [ExecuteInEditMode]
    public class FacilityAnimationData : MonoBehaviour
    {
        public float ColorMulti = 1.0f;
        public float Alpha = 1.0f;
        public float MaskAmount = 1.0f;
        public float ColorAdd;
        public float GrayIntensity;
        public Facility.MaskOrigin MaskOrigin;
        [Header("延迟从特效换回物件")]
        public bool DelayReplaceBack = false;
        void Update()
        {
            if (!Application.isPlaying)
            {
                Facility[] facs = GetComponentsInChildren<Facility>();
                for (int i = 0; i < facs.Length; i++)
                {
                    // GetComponentsInChildren also finds deeper facilities, but only direct
                    // children are reset to zero local position, and only when the application is
                    // not playing.
                    if(facs[i].transform.parent == transform)
                        facs[i].transform.localPosition = Vector3.zero;
                }
            }
        }
    }
}
