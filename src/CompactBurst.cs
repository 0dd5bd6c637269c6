/*
 * Serializable copy of a particle burst that can be saved, edited and turned back into a
 * ParticleSystem.Burst by Parse. The constructor keeps only the constant of the count curve, so a
 * count is always held as one number, and Parse rebuilds it as a constant curve. Equality compares
 * all four fields by value.
 */
using UnityEngine;
using System;

[Serializable]
public class CompactBurst
{
    public float time = -1;
    public int count;
    public int cycleCount;
    public float repeatInterval;

    public CompactBurst()
    {

    }

    public CompactBurst(ParticleSystem.Burst source)
    {
        this.time = source.time;
        this.count = (int)source.count.constant;
        this.cycleCount = source.cycleCount;
        this.repeatInterval = source.repeatInterval;
    }

    public ParticleSystem.Burst Parse()
    {
        return new ParticleSystem.Burst(this.time, new ParticleSystem.MinMaxCurve(this.count), this.cycleCount, this.repeatInterval);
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

        return Equals((CompactBurst)obj);
    }

    public bool Equals(CompactBurst obj)
    {
        if (obj == null)
        {
            return false;
        }

        return this.time.Equals(obj.time) &&
            this.count.Equals(obj.count) &&
            this.cycleCount.Equals(obj.cycleCount) &&
            this.repeatInterval.Equals(obj.repeatInterval);
    }
}
