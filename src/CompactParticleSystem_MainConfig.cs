/*
 * Mirrors the main module plus the system's random-seed settings. RecordConfig reads them from a
 * live system, normally in the editor, and ApplyConfigTo writes them back at runtime.
 * CompactParticleSystem.Init depends on this having run before it checks playOnAwake, since this
 * is the only config that sets it. Both the uniform and the per-axis size and rotation curves are
 * kept regardless of the 3D flags, so switching a flag later loses no data.
 */
using System;
using UnityEngine;


/// <summary>
/// Compact configurements for the main module
/// <para>ConfigZero for most general setting</para>
/// </summary>
[Serializable]
public class CompactParticleSystem_MainConfig : CompactParticleSystem_ConfigBase
{
    /// <summary>
    /// Length of one emission cycle in seconds; Unity rejects duration changes on a playing system,
    /// one reason Init stops the new system before configs apply.
    /// </summary>
    public float duration;
    public bool loop;
    public bool prewarm;

    public CompactMinMaxCurve startDelay;
    public CompactMinMaxCurve startLifetime;
    public CompactMinMaxCurve startSpeed;

    public CompactMinMaxCurve startSize;
    /// <summary>
    /// When true, startSizeX, startSizeY and startSizeZ apply; when false, startSize does.
    /// </summary>
    public bool startSize3D;
    public CompactMinMaxCurve startSizeX;
    public CompactMinMaxCurve startSizeY;
    public CompactMinMaxCurve startSizeZ;

    public CompactMinMaxCurve startRotation;
    public bool startRotation3D;
    public CompactMinMaxCurve startRotationX;
    public CompactMinMaxCurve startRotationY;
    public CompactMinMaxCurve startRotationZ;
    /// <summary>
    /// Fraction from 0 to 1 of particles that spin the opposite way; 0.5 flips roughly half.
    /// </summary>
    public float randomizeRotationDirection;

    public CompactMinMaxGradient startColor;

    public CompactMinMaxCurve gravityModifier;
    public ParticleSystemSimulationSpace simulationSpace;
    public float simulationSpeed;
    public bool useUnscaledTime;
    public ParticleSystemScalingMode scalingMode;
    /// <summary>
    /// Read back by CompactParticleSystem.Init after all configs apply, to decide whether to call
    /// Play.
    /// </summary>
    public bool playOnAwake;
    public ParticleSystemEmitterVelocityMode emitterVelocityMode;
    /// <summary>
    /// Cap on live particles; once it is reached, emission pauses until some die.
    /// </summary>
    public int maxParticles;
    public bool useAutoRandomSeed;
    /// <summary>
    /// Used only when useAutoRandomSeed is false.
    /// </summary>
    public uint randomSeed;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var main = particleSystem.main;
        duration = main.duration;
        loop = main.loop;
        prewarm = main.prewarm;


        startDelay = new CompactMinMaxCurve(main.startDelay);
        startLifetime = new CompactMinMaxCurve(main.startLifetime);

        startSpeed = new CompactMinMaxCurve(main.startSpeed);

        startSize3D = main.startSize3D;
        startSize = new CompactMinMaxCurve(main.startSize);
        startSizeX = new CompactMinMaxCurve(main.startSizeX);
        startSizeY = new CompactMinMaxCurve(main.startSizeY);
        startSizeZ = new CompactMinMaxCurve(main.startSizeZ);

        startRotation3D = main.startRotation3D;
        startRotation = new CompactMinMaxCurve(main.startRotation);
        startRotationX = new CompactMinMaxCurve(main.startRotationX);
        startRotationY = new CompactMinMaxCurve(main.startRotationY);
        startRotationZ = new CompactMinMaxCurve(main.startRotationZ);
        randomizeRotationDirection = main.randomizeRotationDirection;

        startColor = new CompactMinMaxGradient(main.startColor);

        gravityModifier = new CompactMinMaxCurve(main.gravityModifier);
        simulationSpace = main.simulationSpace;
        // Multiplies playback speed; 2 runs the effect twice as fast, and 0.5 at half speed.
        simulationSpeed = main.simulationSpeed;
        useUnscaledTime = main.useUnscaledTime;
        scalingMode = main.scalingMode;
        playOnAwake = main.playOnAwake;
        maxParticles = main.maxParticles;
        emitterVelocityMode = main.emitterVelocityMode;
        // The seed settings live on the ParticleSystem itself, not on the main module.
        useAutoRandomSeed = particleSystem.useAutoRandomSeed;
        randomSeed = particleSystem.randomSeed;
    }


    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var main = particleSystem.main;
        main.duration = duration;
        main.loop = loop;
        main.prewarm = prewarm;


        main.startDelay = startDelay.Parse();
        main.startLifetime = startLifetime.Parse();

        main.startSpeed = startSpeed.Parse();
        main.startSize3D = startSize3D;
        main.startSize = startSize.Parse();
        main.startSizeX = startSizeX.Parse();
        main.startSizeY = startSizeY.Parse();
        main.startSizeZ = startSizeZ.Parse();

        main.startRotation3D = startRotation3D;
        main.startRotation = startRotation.Parse();
        main.startRotationX = startRotationX.Parse();
        main.startRotationY = startRotationY.Parse();
        main.startRotationZ = startRotationZ.Parse();
        main.randomizeRotationDirection = randomizeRotationDirection;

        main.startColor = startColor.Parse();

        main.gravityModifier = gravityModifier.Parse();
        main.simulationSpace = simulationSpace;
        main.simulationSpeed = simulationSpeed;
        main.useUnscaledTime = useUnscaledTime;
        main.scalingMode = scalingMode;
        main.playOnAwake = playOnAwake;
        main.maxParticles = maxParticles;
        main.emitterVelocityMode = emitterVelocityMode;
        // Auto seeding is written before the branch; with it on, the recorded seed is skipped and
        // Unity picks a fresh seed on each play.
        particleSystem.useAutoRandomSeed = useAutoRandomSeed;
        if (!useAutoRandomSeed)
        {
            particleSystem.randomSeed = randomSeed;
        }
    }
}
