/*
 * Composite generator that asks first-pass children in order and otherwise goes round-robin
 * through the other children. Each scan starts at now, and after a child yields a key, now moves
 * just past that child, so the next call starts with the following one. Probability is the sum of
 * the children's weights. If every child returns null, the result is null and now is unchanged.
 */
using PelviRio;
using System.Collections.Generic;

public class SequenceGenerator : IGenerator {
    private float _totalProbability;
    private List<IGenerator> _generatorList = new List<IGenerator>();
    private List<IGenerator> _firstGeneratoeList = new List<IGenerator>();
    private int now = 0;
    public float Probability {
        get {
            return _totalProbability;
        }
    }

    public bool ShouldGenerateFirst {
        get { return false; }
    }

    public void Add(IGenerator generator) {
        if (generator.ShouldGenerateFirst) {
            _firstGeneratoeList.Add(generator);
        } else {
            _generatorList.Add(generator);
        }
        _totalProbability += generator.Probability;
    }

    public NodeKey GenerateNodeKey() {
        NodeKey retKey = null;
        for (int i = 0; i < _firstGeneratoeList.Count; i++) {
            retKey = _firstGeneratoeList[i].GenerateNodeKey();
            if (retKey != null) {
                break;
            }
        }
        if (retKey == null) {
            for (int i = 0; i < _generatorList.Count; i++) {
                // With 3 children and now at 2, the order is 2, 0, 1; if child 0 succeeds, now
                // becomes 1. now can equal Count, and the modulo wraps it to 0.
                var idx = (i + now) % _generatorList.Count;
                retKey = _generatorList[idx].GenerateNodeKey();
                if (retKey != null) {
                    now = (idx+1);
                    break;
                }
            }
        }
        return retKey;
    }
}
