/*
 * Snapshots and restores the limit-velocity-over-lifetime module. RecordConfig copies every
 * setting whatever separateAxes holds, so both the per-axis limits and the single magnitude limit
 * survive a round trip. ApplyConfigTo enables the module and writes each value back. The drag
 * fields are kept alongside the limits because Unity places drag in this same module.
 */
using System;
using UnityEngine;


/// <summary>
/// Configurements for LimitVelocityOverLifetime Module
/// </summary>
[Serializable]
public class CompactParticleSystem_limitVelocityOverLifetime : CompactParticleSystem_ConfigBase
{
    /// <summary>
    /// Chooses which limits Unity uses: limitX, limitY and limitZ with space when true, or the
    /// single limit when false.
    /// </summary>
    public bool separateAxes;

    public CompactMinMaxCurve limitX;
    public CompactMinMaxCurve limitY;
    public CompactMinMaxCurve limitZ;
    public ParticleSystemSimulationSpace space;

    public CompactMinMaxCurve limit;
    /// <summary>
    /// Fraction of the excess speed removed while a particle is over the limit; 0.5 halves the
    /// overshoot.
    /// </summary>
    public float dampen;

    public CompactMinMaxCurve drag;

    /// <summary>
    /// These scale the drag curve by particle size and by particle speed respectively.
    /// </summary>
    public bool multiplyDragByParticleSize;
    public bool multiplyDragByParticleVelocity;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var limitVelocityOverLifetime = particleSystem.limitVelocityOverLifetime;
        limitX = new CompactMinMaxCurve(limitVelocityOverLifetime.limitX);
        limitY = new CompactMinMaxCurve(limitVelocityOverLifetime.limitY);
        limitZ = new CompactMinMaxCurve(limitVelocityOverLifetime.limitZ);
        limit = new CompactMinMaxCurve(limitVelocityOverLifetime.limit);
        dampen = limitVelocityOverLifetime.dampen;
        separateAxes = limitVelocityOverLifetime.separateAxes;
        space = limitVelocityOverLifetime.space;
        drag = new CompactMinMaxCurve(limitVelocityOverLifetime.drag);
        multiplyDragByParticleSize = limitVelocityOverLifetime.multiplyDragByParticleSize;
        multiplyDragByParticleVelocity = limitVelocityOverLifetime.multiplyDragByParticleVelocity;
    }


    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var limitVelocityOverLifetime = particleSystem.limitVelocityOverLifetime;
        limitVelocityOverLifetime.enabled = true;
        limitVelocityOverLifetime.limitX = limitX.Parse();
        limitVelocityOverLifetime.limitY = limitY.Parse();
        limitVelocityOverLifetime.limitZ = limitZ.Parse();
        limitVelocityOverLifetime.limit = limit.Parse();
        limitVelocityOverLifetime.dampen = dampen;
        limitVelocityOverLifetime.separateAxes = separateAxes;
        limitVelocityOverLifetime.space = space;
        limitVelocityOverLifetime.drag = drag.Parse();
        limitVelocityOverLifetime.multiplyDragByParticleSize = multiplyDragByParticleSize;
        limitVelocityOverLifetime.multiplyDragByParticleVelocity = multiplyDragByParticleVelocity;
    }
}
