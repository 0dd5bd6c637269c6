/*
 * Composite generator that first asks its first-pass children in order. If none yields a key, it
 * picks one of the other children at random, weighted by each child's Probability. Its own
 * Probability is the sum of every added child's weight, first-pass ones included, so it can act as
 * a weighted child of another composite. When the picked child returns null, that child is
 * excluded and the draw repeats over the remaining weight.
 */
using System.Collections.Generic;
using PelviRio;
using UnityEngine;

public class ProbalityGenerator : IGenerator
{
    private float _totalProbability;
    const float eps = 0.00001f;
    private List<IGenerator> _generatorList = new List<IGenerator>();
    private List<IGenerator> _firstGeneratoeList = new List<IGenerator>();
    
    public void Add(IGenerator generator)
    {
        if (generator.ShouldGenerateFirst) {
            _firstGeneratoeList.Add(generator);
        } else {
            _generatorList.Add(generator);
        }
        _totalProbability += generator.Probability;
    }

    public float Probability {
        get {
            return _totalProbability;
        }
    }

    public bool ShouldGenerateFirst {
        get { return false; }
    }

    public NodeKey GenerateNodeKey()
    {
        NodeKey retKey = null;
        for (int i = 0; i < _firstGeneratoeList.Count; i++) {
            retKey = _firstGeneratoeList[i].GenerateNodeKey();
            if (retKey != null) {
                break;
            }
        }
        if (retKey == null) {
            retKey = GetProbalityKey();
        }
        return retKey;
    }

    private NodeKey GetProbalityKey() {
        NodeKey retKey = null;
        float totalProbability = _totalProbability;
        bool[] hasTried = null;
        while (true) {
            float value = GarvoraRandom.Range(0, totalProbability);
            int i;
            for (i = 0; i < _generatorList.Count; i++) {
                if (hasTried != null && hasTried[i]) {
                    continue;
                }
                value -= _generatorList[i].Probability;

                // The walk subtracts each weight from the drawn value. With weights 2 and 3 and a
                // draw of 3.5, 3.5−2=1.5 skips the first child and 1.5−3=−1.5 picks the second.
                // The eps margin lets a draw at the very top of the range still pick the last
                // child despite float rounding.
                if (value < eps) {
                    retKey = _generatorList[i].GenerateNodeKey();
                    break;
                }
            }
            // If the scan ends without a pick (i equals Count), the loop stops and null is
            // returned, for example once the remaining weights cannot bring the value below eps.
            if (retKey != null || i == _generatorList.Count) {
                break;
            }
            if (hasTried == null) {
                hasTried = new bool[_generatorList.Count];
            }
            // The failed child's weight leaves the range and the child is skipped in later scans,
            // so each retry spreads only over children not yet tried.
            totalProbability -= _generatorList[i].Probability;
            hasTried[i] = true;
        }
        return retKey;
    }
}
