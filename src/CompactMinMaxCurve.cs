/*
 * Serializable copy of a ParticleSystem.MinMaxCurve that keeps the mode plus either two constants
 * or one or two AnimationCurves with a multiplier, so curve settings can be edited at runtime and
 * rebuilt by Parse. The constructor and Parse accept the same four modes and throw on any other,
 * so a round trip keeps the mode.
 */
using UnityEngine;
using System;

[Serializable]
public class CompactMinMaxCurve
{
    public ParticleSystemCurveMode mode;
    public float min;
    public float max;
    public AnimationCurve curve;
    public AnimationCurve curve2;
    public float curveMultiplier;
    public CompactMinMaxCurve()
    {

    }

    public CompactMinMaxCurve(ParticleSystem.MinMaxCurve curve)
    {
        // Constant mode puts the value in both min and max; for example, a constant of 2.5 gives
        // min 2.5 and max 2.5, and Parse reads only min.
        if (curve.mode == ParticleSystemCurveMode.Constant)
        {
            this.min = curve.constant;
            this.max = curve.constant;
            this.mode = ParticleSystemCurveMode.Constant;
        }
        else if (curve.mode == ParticleSystemCurveMode.TwoConstants)
        {
            this.min = curve.constantMin;
            this.max = curve.constantMax;
            this.mode = ParticleSystemCurveMode.TwoConstants;
        }
        else if (curve.mode == ParticleSystemCurveMode.Curve)
        {
            this.curve = curve.curve;
            this.mode = ParticleSystemCurveMode.Curve;
            this.curveMultiplier = curve.curveMultiplier;
        }
        else if (curve.mode == ParticleSystemCurveMode.TwoCurves)
        {
            this.curve = curve.curveMin;
            this.curve2 = curve.curveMax;
            this.mode = ParticleSystemCurveMode.TwoCurves;
            this.curveMultiplier = curve.curveMultiplier;
        }
        else
        {
            throw new System.Exception("Not Support " + curve.mode);
        }
    }

    public ParticleSystem.MinMaxCurve Parse()
    {
        if (this.mode == ParticleSystemCurveMode.Constant)
        {
            return new ParticleSystem.MinMaxCurve(this.min);
        }
        else if (this.mode == ParticleSystemCurveMode.TwoConstants)
        {
            return new ParticleSystem.MinMaxCurve(this.min, this.max);
        }
        else if (this.mode == ParticleSystemCurveMode.Curve)
        {
            return new ParticleSystem.MinMaxCurve(this.curveMultiplier, this.curve);
        }
        else if (this.mode == ParticleSystemCurveMode.TwoCurves)
        {
            return new ParticleSystem.MinMaxCurve(this.curveMultiplier, this.curve, this.curve2);
        }
        else
        {
            throw new System.Exception("Not Support " + this.mode);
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

        return Equals((CompactMinMaxCurve)obj);
    }

    /// <summary>
    /// Compares mode, min, max and curveMultiplier using float Equals; the AnimationCurve fields
    /// are not part of the comparison.
    /// </summary>
    public bool Equals(CompactMinMaxCurve obj)
    {
        if (obj == null)
        {
            return false;
        }

        return this.mode.Equals(obj.mode) && 
            this.min.Equals(obj.min) &&
            this.max.Equals(obj.max) &&
            this.curveMultiplier.Equals(obj.curveMultiplier);

    }

}
