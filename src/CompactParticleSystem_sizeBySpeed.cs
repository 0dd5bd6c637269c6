/*
 * Records and restores the size-by-speed module: a uniform size curve, three per-axis curves, the
 * axis flag and the speed range, with ApplyConfigTo enabling the module.
 */
using System;
using UnityEngine;


/// <summary>
/// Configurements for SizeBySpeed Module
/// </summary>
[Serializable]
public class CompactParticleSystem_sizeBySpeed : CompactParticleSystem_ConfigBase
{
    public CompactMinMaxCurve size;
    public CompactMinMaxCurve x;
    public CompactMinMaxCurve y;
    public CompactMinMaxCurve z;
    /// <summary>
    /// False uses size, and true uses x, y and z; all four are stored either way.
    /// </summary>
    public bool separateAxes;
    /// <summary>
    /// Speed span mapped onto curve time; with (0, 8), a particle moving at 4 reads the curve
    /// midpoint.
    /// </summary>
    public Vector2 range;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var sizeBySpeed = particleSystem.sizeBySpeed;
        size = new CompactMinMaxCurve(sizeBySpeed.size);
        x = new CompactMinMaxCurve(sizeBySpeed.x);
        y = new CompactMinMaxCurve(sizeBySpeed.y);
        z = new CompactMinMaxCurve(sizeBySpeed.z);
        separateAxes = sizeBySpeed.separateAxes;
        range = sizeBySpeed.range;
    }
    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var sizeBySpeed = particleSystem.sizeBySpeed;
        sizeBySpeed.enabled = true;
        sizeBySpeed.size = size.Parse();
        sizeBySpeed.x = x.Parse();
        sizeBySpeed.y = y.Parse();
        sizeBySpeed.z = z.Parse();
        sizeBySpeed.separateAxes = separateAxes;
        sizeBySpeed.range = range;
    }
}
