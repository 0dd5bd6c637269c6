using UnityEngine;


/// <summary>
/// Used to store info of the ParticleSystem
/// <para>Compact means it not strictly map to the ParticleSystem</para>
/// </summary>
public abstract class CompactParticleSystem_ConfigBase : MonoBehaviour
{
    /// <summary>
    /// Set the ConfigZero value with this particleSystem
    /// <para>Generally be called at Editor</para>
    /// </summary>
    public abstract void RecordConfig(ParticleSystem particleSystem);


    /// <summary>
    /// Set the field value of the particleSystem with its ConfigZero
    /// <para>Generally be called at Runtime</para>
    /// </summary>
    public abstract void ApplyConfigTo(ParticleSystem particleSystem);
}
