/*
 * Creates a ParticleSystem at Awake and fills it from the configs list, with each entry writing
 * and enabling one module in list order. Afterwards, in play mode only, playback starts if the
 * main settings ask for play on awake.
 */
using System.Collections.Generic;
using ConditionalExpression;
using UnityEngine;


/// <summary>
/// Store all data in particle system
/// </summary>
public class CompactParticleSystem : MonoBehaviour
{
    [CompactParticleSystemDrawer]
    public List<CompactParticleSystem_ConfigBase> configs = new List<CompactParticleSystem_ConfigBase>();

    private void Awake()
    {
        Init();
    }


    public void Init()
    {
        if (configs is null || configs.Count == 0)
        {
            return;
        }

        var particleSystem = gameObject.AddComponent<ParticleSystem>();
        var shape = particleSystem.shape;
        // Shape and emission are off by default here, and only a Shape or Emssion config turns
        // them back on.
        shape.enabled = false;
        var emission = particleSystem.emission;
        emission.enabled = false;
        if (Application.isPlaying)
        {
            particleSystem.Stop();
        }

        foreach (var item in configs)
        {
            item.ApplyConfigTo(particleSystem);
        }

        if (Application.isPlaying)
        {
            if (particleSystem.main.playOnAwake)
            {
                particleSystem.Play();
            }
        }
    }
}
