/*
 * Stores and restores the colour-by-speed module: RecordConfig copies its gradient and speed
 * range, and ApplyConfigTo enables the module and writes both back.
 */
using System;
using UnityEngine;


/// <summary>
/// Configurements for ColorBySpeed Module
/// </summary>
[Serializable]
public class CompactParticleSystem_colorBySpeed : CompactParticleSystem_ConfigBase
{
    public CompactMinMaxGradient color;
    /// <summary>
    /// Speed span mapped onto the gradient; with (0, 10), a particle at speed 5 takes the
    /// gradient's midpoint colour.
    /// </summary>
    public Vector2 range;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var colorBySpeed = particleSystem.colorBySpeed;
        color = new CompactMinMaxGradient(colorBySpeed.color);
        range = colorBySpeed.range;
    }


    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var colorBySpeed = particleSystem.colorBySpeed;
        colorBySpeed.enabled = true;
        colorBySpeed.color = color.Parse();
        colorBySpeed.range = range;
    }
}
