/*
 * Serializable copy of a ParticleSystem.MinMaxGradient that keeps the mode and either two colours
 * or one or two Gradients, so colour settings can be edited at runtime and rebuilt by Parse. The
 * constructor throws on a mode it does not list, while Parse builds a single colour from min for
 * Color mode and for any unlisted mode.
 */
using UnityEngine;
using System;

[Serializable]
public class CompactMinMaxGradient
{
    public ParticleSystemGradientMode mode;
    public Color min;
    public Color max;
    public Gradient gradiant;
    public Gradient gradiant2;

    public CompactMinMaxGradient()
    {

    }

    public CompactMinMaxGradient(ParticleSystem.MinMaxGradient source)
    {
        // Single-colour mode fills both min and max with the colour, and Parse then reads only
        // min.
        if (source.mode == ParticleSystemGradientMode.Color)
        {
            this.mode = ParticleSystemGradientMode.Color;
            this.min = source.color;
            this.max = source.color;
        }
        else if (source.mode == ParticleSystemGradientMode.TwoColors)
        {
            this.mode = ParticleSystemGradientMode.TwoColors;
            this.min = source.colorMin;
            this.max = source.colorMax;
        }
        else if (source.mode == ParticleSystemGradientMode.Gradient)
        {
            this.gradiant = source.gradient;
            this.mode = ParticleSystemGradientMode.Gradient;
        }
        else if (source.mode == ParticleSystemGradientMode.TwoGradients)
        {
            this.gradiant = source.gradientMin;
            this.gradiant2 = source.gradientMax;
            this.mode = ParticleSystemGradientMode.TwoGradients;
        }
        else
        {
            throw new System.Exception("unsupport " + source.mode);
        }
    }

    public ParticleSystem.MinMaxGradient Parse()
    {
        switch (this.mode)
        {
            case ParticleSystemGradientMode.TwoColors:
                {
                    return new ParticleSystem.MinMaxGradient(this.min, this.max);
                }
            case ParticleSystemGradientMode.Gradient:
                {
                    return new ParticleSystem.MinMaxGradient(this.gradiant);
                }
            case ParticleSystemGradientMode.TwoGradients:
                {
                    return new ParticleSystem.MinMaxGradient(this.gradiant, this.gradiant2);
                }
            case ParticleSystemGradientMode.Color:
            default:
                {
                    return new ParticleSystem.MinMaxGradient(this.min);
                }
        }
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (this.GetType() != obj.GetType())
        {
            return false;
        }

        return Equals((CompactMinMaxGradient)obj);
    }

    /// <summary>
    /// Compares mode and both colours only; two gradient-mode instances built by the constructor
    /// leave min and max at the default colour, so they compare equal whatever their gradients
    /// hold.
    /// </summary>
    public bool Equals(CompactMinMaxGradient obj)
    {
        if (obj == null)
        {
            return false;
        }

        return this.mode.Equals(obj.mode) &&
            this.min.Equals(obj.min) &&
            this.max.Equals(obj.max);
    }
}
