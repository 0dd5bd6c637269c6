/*
 * Snapshots the size-over-lifetime module, a uniform curve plus x, y and z curves and the axis
 * flag, and restores them on ApplyConfigTo with the module enabled.
 */
using System;
using UnityEngine;


/// <summary>
/// Configurements for SizeOverLifetime Module
/// </summary>
[Serializable]
public class CompactParticleSystem_sizeOverLifetime : CompactParticleSystem_ConfigBase
{
    public CompactMinMaxCurve size;
    public CompactMinMaxCurve x;
    public CompactMinMaxCurve y;
    public CompactMinMaxCurve z;
    /// <summary>
    /// False scales by size alone and true by x, y and z separately; keeping all four lets the flag
    /// flip without losing curves.
    /// </summary>
    public bool separateAxes;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var sizeOverLifetime = particleSystem.sizeOverLifetime;
        size = new CompactMinMaxCurve(sizeOverLifetime.size);
        x = new CompactMinMaxCurve(sizeOverLifetime.x);
        y = new CompactMinMaxCurve(sizeOverLifetime.y);
        z = new CompactMinMaxCurve(sizeOverLifetime.z);
        separateAxes = sizeOverLifetime.separateAxes;
    }
    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var sizeOverLifetime = particleSystem.sizeOverLifetime;
        // Including this config is what activates size over lifetime.
        sizeOverLifetime.enabled = true;
        sizeOverLifetime.size = size.Parse();
        sizeOverLifetime.x = x.Parse();
        sizeOverLifetime.y = y.Parse();
        sizeOverLifetime.z = z.Parse();
        sizeOverLifetime.separateAxes = separateAxes;
    }
}
