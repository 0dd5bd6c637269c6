/*
 * Keeps only the external-forces multiplier; ApplyConfigTo enables the module and restores that
 * one value, leaving its other settings at whatever the system already holds.
 */
using System;
using UnityEngine;


/// <summary>
/// Configurements for ExternalForces Module
/// </summary>
[Serializable]
public class CompactParticleSystem_externalForces : CompactParticleSystem_ConfigBase
{
    public float multiplier;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var externalForces = particleSystem.externalForces;
        multiplier = externalForces.multiplier;
    }


    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var externalForces = particleSystem.externalForces;
        externalForces.enabled = true;
        externalForces.multiplier = multiplier;
    }
}
