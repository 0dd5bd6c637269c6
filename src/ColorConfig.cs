/*
 * Serializable, so the object, system, color and gradient can be set in the inspector.
 */
using System;
using UnityEngine;

// 一个粒子系统的变色配置
[Serializable]
public class ColorConfig
{
    public GameObject obj;
    public ParticleSystem system;
    public Color color;
    public Gradient gradient;
}
