/*
 * Recolours the particle systems of an effect to match a node value: the config whose value
 * matches is found, and each of its entries gets its start colour and colour-over-lifetime
 * gradient set.
 */
using System;
using UnityEngine;

[Serializable]
public class NodeTypeColorConfig
{
    public NodeValue value;
    public ColorConfig[] configs;
}

// 五消爆破时根据收集目标粒子变色
public class FivePopItemPopEffect : MonoBehaviour
{
    public NodeTypeColorConfig[] configs;
    
    public void SetPopType(NodeValue value)
    {
        var config = Array.Find(configs, (NodeTypeColorConfig var) =>
        {
            return var.value == value;
        });

        // Unknown value leaves the particles as they were.
        if(config == null)return;
        
        foreach (var colorConfig in config.configs)
        {
            // Caches the ParticleSystem from obj the first time, so later calls reuse it.
            colorConfig.system = colorConfig.system ?? colorConfig.obj.GetComponent<ParticleSystem>();
            
            var main = colorConfig.system.main;
            main.startColor = colorConfig.color;
            var col = colorConfig.system.colorOverLifetime;
            col.color = colorConfig.gradient;
        }
    }
}
