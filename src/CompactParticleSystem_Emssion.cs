/*
 * Holds emission rates and bursts: RecordConfig snapshots the emission module, and ApplyConfigTo
 * re-enables emission, which CompactParticleSystem.Init switched off, then rebuilds the burst
 * list.
 */
using System;
using UnityEngine;


/// <summary>
/// Compact configurements for Emssion Module
/// </summary>
[Serializable]
public class CompactParticleSystem_Emssion : CompactParticleSystem_ConfigBase
{
    public CompactMinMaxCurve rateOverTime;
    public CompactMinMaxCurve rateOverDistance;
    public CompactBurst[] bursts;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var emssion = particleSystem.emission;
        rateOverTime = new CompactMinMaxCurve(emssion.rateOverTime);
        rateOverDistance = new CompactMinMaxCurve(emssion.rateOverDistance);
        bursts = new CompactBurst[emssion.burstCount];
        for (int i = 0; i < emssion.burstCount; i++)
        {
            bursts[i] = new CompactBurst(emssion.GetBurst(i));
        }
    }


    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var emssion = particleSystem.emission;
        emssion.enabled = true;
        emssion.rateOverTime = rateOverTime.Parse();
        emssion.rateOverDistance = rateOverDistance.Parse();

        // The count is set first because SetBurst only accepts indices below burstCount; three
        // bursts give a count of 3 and indices 0 to 2, and any extra bursts already on the system
        // are dropped.
        emssion.burstCount = bursts.Length;
        for (int i = 0; i < bursts.Length; i++)
        {
            emssion.SetBurst(i, bursts[i].Parse());
        }
    }
}
