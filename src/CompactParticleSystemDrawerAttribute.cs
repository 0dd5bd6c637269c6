/*
 * Marks the configs list of a CompactParticleSystem for its inspector drawer; at run time it has
 * no effect.
 */
using UnityEngine;

public class CompactParticleSystemDrawerAttribute : PropertyAttribute
{
}
