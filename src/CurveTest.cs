/*
 * Moves the object along x at one unit per second while its height follows an animation curve,
 * which repeats after its last key because its post-wrap mode is set to Loop.
 */
using UnityEngine;
using DG.Tweening;

public class CurveTest : MonoBehaviour
{
    public AnimationCurve _curve;

    // Start is called before the first frame update
    void Start()
    {
        _curve.postWrapMode = WrapMode.Loop;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(Time.time, _curve.Evaluate(Time.time), 0);

        var xxx = gameObject.AddComponent<DOTweenAnimation>();

        xxx.animationType = DG.Tweening.Core.DOTweenAnimationType.Text;
    }
}
