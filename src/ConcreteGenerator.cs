/*
 * Leaf generator for one drop property: its weight is ForceWeight, it never goes in a parent's
 * first-pass list, and it yields that property's key.
 */
using PelviRio;
using UnityEngine;


public class ConcreteGenerator : IGenerator {
    private LevelData.DropProp _dropProp;
    public ConcreteGenerator(LevelData.DropProp dropProp) {
        this._dropProp = dropProp;
    }
    public float Probability {
        get {
            return _dropProp.ForceWeight;
        }
    }

    public bool ShouldGenerateFirst {
        get { return false; }
    }

    public void Add(IGenerator generator) {
        PelviRio.GameDebug.LogError("Can not Add Sub Generator In ConcreteGenerator");
    }

    public NodeKey GenerateNodeKey() {
        // Null tells the parent composite that this child produced nothing, so it can move on to
        // another child.
        if (GeneratorHelper.ReachedLimit(_dropProp.Prop)) {
            return null;
        }
        return _dropProp.GenerateKey();
    }
}
