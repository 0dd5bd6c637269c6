/*
 * Singleton of shared curves; ButtonAnimation's release tween uses CommonBtnAnim.
 */
using UnityEngine;

namespace Garvora.Construct
{
    public class CurveManager : PelviRio.Singleton<CurveManager>
    {
        public AnimationCurve CommonBtnAnim;

        public AnimationCurve FacilityBlinkCurve;
    }

}
