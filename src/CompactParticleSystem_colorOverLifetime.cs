/*
 * Stores the colour-over-lifetime gradient on RecordConfig, and on ApplyConfigTo enables the
 * module and writes the gradient back.
 */
using System;
using UnityEngine;


/// <summary>
/// Configurements for ColorOverLifetime Module
/// </summary>
[Serializable]
public class CompactParticleSystem_colorOverLifetime : CompactParticleSystem_ConfigBase
{
    public CompactMinMaxGradient color;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var colorOverLifetime = particleSystem.colorOverLifetime;
        color = new CompactMinMaxGradient(colorOverLifetime.color);
    }


    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var colorOverLifetime = particleSystem.colorOverLifetime;
        // Listing this config is what turns the module on, because RecordConfig never reads the
        // enabled flag.
        colorOverLifetime.enabled = true;
        colorOverLifetime.color = color.Parse();
    }
}
