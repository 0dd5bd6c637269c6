/*
 * Leaf generator for drop-collect items. It reports ShouldGenerateFirst, so a parent composite
 * tries it before any weighted pick, and it adds zero weight to that pick. It yields a key only
 * when the owning block generator allows this id and the board is below the property's limit.
 */
using PelviRio;
using UnityEngine;
public class DropCollectGenerator : IGenerator {

    private int _id;
    private LevelData.DropCollectProp _dropProp;
    private PuzzleBlockNodeGenerator _owner;
    public DropCollectGenerator(PuzzleBlockNodeGenerator blockNodeGenerator,LevelData.DropCollectProp dropProp,int id) {
        this._owner = blockNodeGenerator;
        this._dropProp = dropProp;
        this._id = id;
    }
    public float Probability {
        get {
            return 0;
        }
    }

    public bool ShouldGenerateFirst {
        get { return true; }
    }

    public void Add(IGenerator generator) {
        throw new System.NotSupportedException("Can not Add Sub Generator In DropCollectGenerator");
    }

    public NodeKey GenerateNodeKey() {
        if (_owner.ShouldGenerateDropCollect(_id) &&
            !GeneratorHelper.ReachedLimit(_dropProp.Prop)) {
            // UseDrop runs before the key is returned, so the owner is told about every key this
            // id produces.
            _owner.UseDrop(_id);
            return _dropProp.GenerateKey();
        }
        return null;
    }
}
