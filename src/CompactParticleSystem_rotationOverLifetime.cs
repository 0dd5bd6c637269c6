/*
 * Captures the rotation-over-lifetime module, a curve per axis and the separateAxes flag, and
 * restores them with the module enabled in ApplyConfigTo.
 */
using System;
using UnityEngine;


/// <summary>
/// Configurements for RotationOverLifetime Module
/// </summary>
[Serializable]
public class CompactParticleSystem_rotationOverLifetime : CompactParticleSystem_ConfigBase
{
    public CompactMinMaxCurve x;
    public CompactMinMaxCurve y;
    public CompactMinMaxCurve z;
    /// <summary>
    /// Recorded alongside all three curves, so turning on per-axis rotation later finds x and y
    /// already filled.
    /// </summary>
    public bool separateAxes;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var rotationOverLifetime = particleSystem.rotationOverLifetime;
        x = new CompactMinMaxCurve(rotationOverLifetime.x);
        y = new CompactMinMaxCurve(rotationOverLifetime.y);
        z = new CompactMinMaxCurve(rotationOverLifetime.z);
        separateAxes = rotationOverLifetime.separateAxes;
    }


    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var rotationOverLifetime = particleSystem.rotationOverLifetime;
        // Enabled unconditionally, so placing this config in the list is what switches the module
        // on.
        rotationOverLifetime.enabled = true;
        rotationOverLifetime.x = x.Parse();
        rotationOverLifetime.y = y.Parse();
        rotationOverLifetime.z = z.Parse();
        rotationOverLifetime.separateAxes = separateAxes;
    }
}
