/*
 * Moves the object in a straight line from a start point to a target at the configured ray speed,
 * advancing each frame by the puzzle timer. SetTarget must run before Update gives a meaningful
 * position.
 */
using DigitalRubyShared;
using System;
using UnityEngine;


public class LightningBoltEx : MonoBehaviour
{
    private Vector3 targetPos;
    public Vector3 startBias;
    public Vector3 targetBias;
    private float currentTime;
    private float totalTime;

    private Vector3 startPos;

    public int zigs = 100;

    public float scale = 1.0f;

    public float Range=1f;

    private void Awake()
    {
    }

    public void SetTarget(Vector3 target, Vector3 startPos)
    {
        targetPos = target;
        currentTime = 0;

        // The duration comes from the distance between the current transform position and the
        // target, not from startPos.
        totalTime = (targetPos - transform.position).magnitude / EliminateConfiguration.Instance.ItemAllEffectProperty.RaySpeed;

        this.startPos = startPos;
    }

    public float GetProgress()
    {
        return currentTime / totalTime;
    }



    public void Reset(float emitRate = 1.0f)
    {
    }

    void OnDisable()
    {
    }

    private void Update()
    {
        currentTime += PuzzleTimer.deltaTime;
        var temp = targetPos;

        // Clamping holds the bolt at the target once elapsed time passes the duration; z is always
        // kept from the transform.
        var changePos = Vector3.Lerp(startPos, temp, Mathf.Clamp01(GetProgress()));

        transform.position = new Vector3(changePos.x, changePos.y, transform.position.z);

    }
}
