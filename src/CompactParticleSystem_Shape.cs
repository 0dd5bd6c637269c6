/*
 * Stores the emitter shape settings for every shape type at once: RecordConfig copies all fields
 * from the shape module, and ApplyConfigTo re-enables shape, which CompactParticleSystem.Init
 * disabled, then writes them back. Which fields matter is decided by shapeType at runtime; the
 * rest ride along unused, so changing the type keeps earlier values.
 */
using System;
using ConditionalExpression;
using UnityEngine;


/// <summary>
/// Configurements for Shape Module
/// </summary>
[Serializable]
public class CompactParticleSystem_Shape : CompactParticleSystem_ConfigBase
{
    /// <summary>
    /// Sphere, cone, box, mesh and so on; this chooses which of the fields below Unity reads.
    /// </summary>
    public ParticleSystemShapeType shapeType;

    public bool useMeshMaterialIndex;
    public int meshMaterialIndex;

    public bool useMeshColors;
    public float normalOffset;

    /// <summary>
    /// Degrees of a circle or cone that are covered, 360 for a full ring; arcMode decides how
    /// emission moves around it.
    /// </summary>
    public float arc;
    public float arcSpread;
    public CompactMinMaxCurve arcSpeed;

    public float donutRadius;
    public Vector3 position;
    public Vector3 rotation;
    /// <summary>
    /// Random picks any point on the arc, Loop and PingPong sweep it at arcSpeed, and arcSpread
    /// snaps positions to steps, with 0.25 giving quarter intervals.
    /// </summary>
    public ParticleSystemShapeMultiModeValue arcMode;
    public Vector3 scale;
    /// <summary>
    /// Per-axis thickness of a box emitter's shell, from 0 for the faces only to 1 for the whole
    /// volume.
    /// </summary>
    public Vector3 boxThickness;
    public float randomDirectionAmount;
    public float sphericalDirectionAmount;
    public float randomPositionAmount;

    public bool alignToDirection;

    public float radius;
    public ParticleSystemMeshShapeType meshShapeType;
    public ParticleSystemShapeMultiModeValue radiusMode;
    public CompactMinMaxCurve radiusSpeed;
    /// <summary>
    /// Fraction of the radius that emits, 0 for the surface only and 1 for the whole volume.
    /// </summary>
    public float radiusThickness;

    /// <summary>
    /// Cone opening angle in degrees; length is the cone's height when emitting from its volume.
    /// </summary>
    public float angle;
    public float length;
    public float radiusSpread;

    public override void RecordConfig(ParticleSystem particleSystem)
    {
        var shape = particleSystem.shape;
        shapeType = shape.shapeType;

        useMeshMaterialIndex = shape.useMeshMaterialIndex;
        meshMaterialIndex = shape.meshMaterialIndex;

        useMeshColors = shape.useMeshColors;
        normalOffset = shape.normalOffset;

        arc = shape.arc;
        arcSpread = shape.arcSpread;
        arcSpeed = new CompactMinMaxCurve(shape.arcSpeed);

        donutRadius = shape.donutRadius;

        position = shape.position;
        rotation = shape.rotation;
        arcMode = shape.arcMode;
        scale = shape.scale;
        boxThickness = shape.boxThickness;

        randomDirectionAmount = shape.randomDirectionAmount;
        sphericalDirectionAmount = shape.sphericalDirectionAmount;
        randomPositionAmount = shape.randomPositionAmount;

        alignToDirection = shape.alignToDirection;
        radius = shape.radius;

        meshShapeType = shape.meshShapeType;
        radiusMode = shape.radiusMode;
        radiusSpeed = new CompactMinMaxCurve(shape.radiusSpeed);
        radiusThickness = shape.radiusThickness;

        angle = shape.angle;
        length = shape.length;
        radiusSpread = shape.radiusSpread;
    }


    public override void ApplyConfigTo(ParticleSystem particleSystem)
    {
        var shape = particleSystem.shape;
        // Without this line, a listed Shape config would leave the emitter shape switched off.
        shape.enabled = true;

        shape.shapeType = shapeType;

        shape.useMeshMaterialIndex = useMeshMaterialIndex;
        shape.meshMaterialIndex = meshMaterialIndex;

        shape.useMeshColors = useMeshColors;
        shape.normalOffset = normalOffset;

        shape.arc = arc;
        shape.arcSpread = arcSpread;
        shape.arcSpeed = arcSpeed.Parse();

        shape.donutRadius = donutRadius;

        shape.position = position;
        shape.rotation = rotation;
        shape.arcMode = arcMode;
        shape.scale = scale;
        shape.boxThickness = boxThickness;

        shape.randomDirectionAmount = randomDirectionAmount;
        shape.sphericalDirectionAmount = sphericalDirectionAmount;
        shape.randomPositionAmount = randomPositionAmount;

        shape.alignToDirection = alignToDirection;
        shape.radius = radius;

        shape.meshShapeType = meshShapeType;
        shape.radiusMode = radiusMode;
        shape.radiusSpeed = radiusSpeed.Parse();
        shape.radiusThickness = radiusThickness;

        shape.angle = angle;
        shape.length = length;
        shape.radiusSpread = radiusSpread;
    }
}
