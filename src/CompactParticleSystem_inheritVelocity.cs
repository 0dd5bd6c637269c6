/*
 * Captures how particles inherit the emitter's velocity, a mode plus a multiplier curve, and on
 * ApplyConfigTo enables the module and writes both back.
 */
using System;
using UnityEngine;


/// <summary>
/// Configurements for InheritVelocity Module
/// </summary>
[Serializable]
public class CompactParticleSystem_inheritVelocity : CompactParticleSystem_ConfigBase
{
    /// <summary>
    /// Initial applies the emitter's velocity once at birth; Current keeps applying it as the
    /// emitter moves.
    /// </summary>
    public ParticleSystemInheritVelocityMode mode;
    public CompactMinMaxCurve curve;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var inheritVelocity = particleSystem.inheritVelocity;
        mode = inheritVelocity.mode;
        curve = new CompactMinMaxCurve(inheritVelocity.curve);
    }


    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var inheritVelocity = particleSystem.inheritVelocity;
        inheritVelocity.enabled = true;
        inheritVelocity.mode = mode;
        inheritVelocity.curve = curve.Parse();
    }
}
