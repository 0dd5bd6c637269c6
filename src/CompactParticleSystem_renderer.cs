/*
 * Copies the ParticleSystemRenderer's settings rather than a module on the system: both methods
 * fetch the renderer from the particle system's GameObject with GetComponent and read or write
 * each field. Unlike the module configs, ApplyConfigTo enables nothing, since the renderer is its
 * own component.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;


/// <summary>
/// Configurements for the renderer module
/// </summary>
[Serializable]
public class CompactParticleSystem_renderer : CompactParticleSystem_ConfigBase
{
    /// <summary>
    /// Billboard, stretched, mesh and other modes; the three scale fields below shape only
    /// stretched particles.
    /// </summary>
    public ParticleSystemRenderMode renderMode;
    /// <summary>
    /// Stretch added per unit of camera speed, with velocityScale per unit of particle speed and
    /// lengthScale as a fixed factor of particle size.
    /// </summary>
    public float cameraVelocityScale;
    public float velocityScale;
    public float lengthScale;
    /// <summary>
    /// At 1 the normals face the camera; at 0 they face out from the particle's centre.
    /// </summary>
    public float normalDirection;
    /// <summary>
    /// Held and applied through sharedMaterial, so the asset itself is assigned and no per-renderer
    /// material copy is made.
    /// </summary>
    public Material material;
    public Material trailMaterial;
    public ParticleSystemSortMode sortMode;
    public float sortingFudge;
    /// <summary>
    /// Limits on on-screen particle size as a fraction of the viewport; 0.5 caps a particle at half
    /// the view.
    /// </summary>
    public float minParticleSize;
    public float maxParticleSize;
    public ParticleSystemRenderSpace alignment;
    public Vector3 pivot;
    public SpriteMaskInteraction maskInteraction;
    public ShadowCastingMode shadowCastingMode;
    public bool receiveShadows;
    public MotionVectorGenerationMode motionVectorGenerationMode;
    /// <summary>
    /// The layer is stored by numeric ID rather than by name, and sortingOrder then orders
    /// particles within that layer.
    /// </summary>
    public int sortingLayerID;
    public int sortingOrder;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var renderer = particleSystem.GetComponent<ParticleSystemRenderer>();
        renderMode = renderer.renderMode;
        normalDirection = renderer.normalDirection;
        material = renderer.sharedMaterial;
        trailMaterial = renderer.trailMaterial;
        sortMode = renderer.sortMode;
        sortingFudge = renderer.sortingFudge;
        minParticleSize = renderer.minParticleSize;
        maxParticleSize = renderer.maxParticleSize;
        alignment = renderer.alignment;
        pivot = renderer.pivot;
        maskInteraction = renderer.maskInteraction;
        shadowCastingMode = renderer.shadowCastingMode;
        receiveShadows = renderer.receiveShadows;
        motionVectorGenerationMode = renderer.motionVectorGenerationMode;
        sortingLayerID = renderer.sortingLayerID;
        sortingOrder = renderer.sortingOrder;
        cameraVelocityScale = renderer.cameraVelocityScale;
        velocityScale = renderer.velocityScale;
        lengthScale = renderer.lengthScale;
    }


    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var renderer = particleSystem.GetComponent<ParticleSystemRenderer>();
        renderer.renderMode = renderMode;
        renderer.normalDirection = normalDirection;
        renderer.sharedMaterial = material;
        renderer.trailMaterial = trailMaterial;
        renderer.sortMode = sortMode;
        renderer.sortingFudge = sortingFudge;
        renderer.minParticleSize = minParticleSize;
        renderer.maxParticleSize = maxParticleSize;
        renderer.alignment = alignment;
        renderer.pivot = pivot;
        renderer.maskInteraction = maskInteraction;
        renderer.shadowCastingMode = shadowCastingMode;
        renderer.receiveShadows = receiveShadows;
        renderer.motionVectorGenerationMode = motionVectorGenerationMode;
        renderer.sortingLayerID = sortingLayerID;
        renderer.sortingOrder = sortingOrder;
        renderer.cameraVelocityScale = cameraVelocityScale;
        renderer.velocityScale = velocityScale;
        renderer.lengthScale = lengthScale;
    }
}
