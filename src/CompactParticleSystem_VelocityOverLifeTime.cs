/*
 * Records the velocity-over-lifetime module, with its per-axis velocity curves, a speed multiplier
 * and the space they act in, and restores them with the module enabled.
 */
using System;
using UnityEngine;


/// <summary>
/// Configurements for VelocityOverLifeTime Module
/// </summary>
[Serializable]
public class CompactParticleSystem_VelocityOverLifeTime : CompactParticleSystem_ConfigBase
{
    public CompactMinMaxCurve x;
    public CompactMinMaxCurve y;
    public CompactMinMaxCurve z;
    /// <summary>
    /// Scales every particle's speed over its life; a constant 2 doubles it.
    /// </summary>
    public CompactMinMaxCurve speedModifier;
    /// <summary>
    /// In local space the x, y and z curves turn with the emitter; in world space they stay fixed
    /// to the scene axes.
    /// </summary>
    public ParticleSystemSimulationSpace space;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var velocity = particleSystem.velocityOverLifetime;
        x = new CompactMinMaxCurve(velocity.x);
        y = new CompactMinMaxCurve(velocity.y);
        z = new CompactMinMaxCurve(velocity.z);
        speedModifier = new CompactMinMaxCurve(velocity.speedModifier);
        space = velocity.space;
    }


    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var velocity = particleSystem.velocityOverLifetime;
        velocity.enabled = true;
        velocity.x = x.Parse();
        velocity.y = y.Parse();
        velocity.z = z.Parse();
        velocity.speedModifier = speedModifier.Parse();
        velocity.space = space;
    }

}
