/*
 * Holds grid-based texture sheet animation settings. RecordConfig throws when the module is in
 * Sprites mode, so only grid sheets can be captured; otherwise it copies the frame curves, tiling
 * and flip values. ApplyConfigTo enables the module and writes everything back without checking
 * the mode.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;


/// <summary>
/// Configurements for TextureSheetAnimation Module
/// </summary>
[Serializable]
public class CompactParticleSystem_textureSheetAnimation : CompactParticleSystem_ConfigBase
{
    public ParticleSystemAnimationMode mode;
    public CompactMinMaxCurve frameOverTime;
    public CompactMinMaxCurve startFrame;
    public ParticleSystemAnimationType animation;
    /// <summary>
    /// Number of times the whole frame sequence repeats within one particle's lifetime.
    /// </summary>
    public int cycleCount;
    /// <summary>
    /// Fraction of particles mirrored, from 0 to 1; 0.5 flips about half, horizontally or
    /// vertically.
    /// </summary>
    public float flipU;
    public float flipV;
    public UVChannelFlags uvChannelMask;
    /// <summary>
    /// Row played when animation is SingleRow; with numTilesY at 4, values run from 0 to 3.
    /// </summary>
    public int rowIndex;
    /// <summary>
    /// Grid size; a 4 by 2 sheet holds 8 frames, which frameOverTime steps through.
    /// </summary>
    public int numTilesY;
    public int numTilesX;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var textureSheetAnimation = particleSystem.textureSheetAnimation;
        mode = textureSheetAnimation.mode;
        // The throw stops recording before any field is touched, leaving the previous values
        // intact.
        if (mode == ParticleSystemAnimationMode.Sprites)
            throw new Exception("Not Support");

        frameOverTime = new CompactMinMaxCurve(textureSheetAnimation.frameOverTime);
        startFrame = new CompactMinMaxCurve(textureSheetAnimation.startFrame);

        animation = textureSheetAnimation.animation;
        cycleCount = textureSheetAnimation.cycleCount;
        flipU = textureSheetAnimation.flipU;
        flipV = textureSheetAnimation.flipV;
        uvChannelMask = textureSheetAnimation.uvChannelMask;
        rowIndex = textureSheetAnimation.rowIndex;
        numTilesX = textureSheetAnimation.numTilesX;
        numTilesY = textureSheetAnimation.numTilesY;
    }

    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var textureSheetAnimation = particleSystem.textureSheetAnimation;
        textureSheetAnimation.enabled = true;
        textureSheetAnimation.mode = mode;
        textureSheetAnimation.frameOverTime = frameOverTime.Parse();
        textureSheetAnimation.startFrame = startFrame.Parse();
        textureSheetAnimation.animation = animation;
        textureSheetAnimation.cycleCount = cycleCount;
        textureSheetAnimation.flipU = flipU;
        textureSheetAnimation.flipV = flipV;
        textureSheetAnimation.uvChannelMask = uvChannelMask;
        textureSheetAnimation.rowIndex = rowIndex;
        textureSheetAnimation.numTilesX = numTilesX;
        textureSheetAnimation.numTilesY = numTilesY;
    }
}
