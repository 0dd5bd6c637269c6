/// <summary>
/// Builds a generator tree from a drop-set config. A Probability config becomes a
/// ProbalityGenerator and a Sequence config becomes a SequenceGenerator, and Add then gives it one
/// child per DropList entry. An entry typed DropSetConfig is looked up by GroupID in the drop set
/// and built recursively into a nested composite. Other entries become leaves: Node entries become
/// ConcreteGenerator and DropCollect entries become DropCollectGenerator.
/// </summary>
public static class GeneratorCreater {
    public static IGenerator Create(LevelData.DropSetConfig config,
        PuzzleBlockNodeGenerator block, LevelData.DropSet dropSet) {
        IGenerator generator = null;
        // A DropType other than Probability or Sequence leaves generator null, builds no children
        // and returns null.
        switch (config.DropType) {
            case LevelData.DropSetBaseType.Probability:
                generator = new ProbalityGenerator();
                Add(generator, config, block, dropSet);
                break;
            case LevelData.DropSetBaseType.Sequence:
                generator = new SequenceGenerator();
                Add(generator, config, block, dropSet);
                break;
        }

        return generator;
    }

    public static void Add(IGenerator generator, LevelData.DropSetConfig config,
        PuzzleBlockNodeGenerator block, LevelData.DropSet dropSet) {
        for (int i = 0; i < config.DropList.Count; i++) {
            // Nested groups go back through the config overload of Create, so the tree can be any
            // depth the drop set describes.
            if (config.DropList[i].Type == LevelData.DropSetSubType.DropSetConfig) {
                LevelData.DropSetConfig c
                    = dropSet.GetDropConfig(config.DropList[i].GroupID);
                generator.Add(Create(c, block, dropSet));
            } else {
                generator.Add(Create(config.DropList[i], block, dropSet));
            }
        }
    }

    /// <summary>
    /// Any subtype other than Node or DropCollect returns null. A DropCollect leaf gets its id from
    /// the config's own ID, which the block generator later checks in ShouldGenerateDropCollect and
    /// UseDrop.
    /// </summary>
    public static IGenerator Create(LevelData.DropSetTypeData dropData,
        PuzzleBlockNodeGenerator block, LevelData.DropSet dropSet) {
        IGenerator generator = null;
        switch (dropData.Type) {
            case LevelData.DropSetSubType.Node:
                generator = new ConcreteGenerator(dropData.ProbilityData);
                break;
            case LevelData.DropSetSubType.DropCollect:
                generator = new DropCollectGenerator(block, dropData.DropCollectConfig,
                    dropData.DropCollectConfig.ID);
                break;
        }
        return generator;
    }
}
