/*
 * Records and restores the force-over-lifetime module: three per-axis force curves, the space they
 * act in and the randomized flag, with ApplyConfigTo also enabling the module.
 */
using System;
using UnityEngine;


/// <summary>
/// Configurements for ForceOverLifetime Module
/// </summary>
[Serializable]
public class CompactParticleSystem_forceOverLifetime : CompactParticleSystem_ConfigBase
{
    public CompactMinMaxCurve x;
    public CompactMinMaxCurve y;
    public CompactMinMaxCurve z;
    /// <summary>
    /// Local or world space, which decides whether the x, y and z forces follow the emitter's
    /// rotation.
    /// </summary>
    public ParticleSystemSimulationSpace space;
    /// <summary>
    /// When true, Unity picks a new force from the curves each frame instead of once per particle.
    /// </summary>
    public bool randomized;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var forceOverLifetime = particleSystem.forceOverLifetime;
        x = new CompactMinMaxCurve(forceOverLifetime.x);
        y = new CompactMinMaxCurve(forceOverLifetime.y);
        z = new CompactMinMaxCurve(forceOverLifetime.z);
        space = forceOverLifetime.space;
        randomized = forceOverLifetime.randomized;
    }


    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var forceOverLifetime = particleSystem.forceOverLifetime;
        forceOverLifetime.enabled = true;
        forceOverLifetime.x = x.Parse();
        forceOverLifetime.y = y.Parse();
        forceOverLifetime.z = z.Parse();
        forceOverLifetime.space = space;
        forceOverLifetime.randomized = randomized;
    }
}
