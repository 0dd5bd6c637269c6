/*
 * Records the rotation-by-speed module's three angular-velocity curves, axis mode and speed range,
 * and on ApplyConfigTo enables the module and writes them back.
 */
using System;
using UnityEngine;


/// <summary>
/// Configurements for RotationBySpeed Module
/// </summary>
[Serializable]
public class CompactParticleSystem_rotationBySpeed : CompactParticleSystem_ConfigBase
{
    public CompactMinMaxCurve x;
    public CompactMinMaxCurve y;
    public CompactMinMaxCurve z;
    /// <summary>
    /// All three axis curves are kept whatever this flag holds.
    /// </summary>
    public bool separateAxes;
    /// <summary>
    /// Speed span mapped onto the curves' 0 to 1 time; with (0, 20), a particle at speed 10 samples
    /// the curve midpoint.
    /// </summary>
    public Vector2 range;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var rotationBySpeed = particleSystem.rotationBySpeed;
        x = new CompactMinMaxCurve(rotationBySpeed.x);
        y = new CompactMinMaxCurve(rotationBySpeed.y);
        z = new CompactMinMaxCurve(rotationBySpeed.z);
        separateAxes = rotationBySpeed.separateAxes;
        range = rotationBySpeed.range;
    }
    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var rotationBySpeed = particleSystem.rotationBySpeed;
        rotationBySpeed.enabled = true;
        rotationBySpeed.x = x.Parse();
        rotationBySpeed.y = y.Parse();
        rotationBySpeed.z = z.Parse();
        rotationBySpeed.separateAxes = separateAxes;
        rotationBySpeed.range = range;
    }
}
