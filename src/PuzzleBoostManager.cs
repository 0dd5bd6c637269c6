/*
 * Applies pre-level boosts that are selected as bit flags in the static sBoost. PrepareBoost
 * either calls the finish callback at once or waits for the entry animation. It then turns the set
 * bits into node keys or the double-plane flag and swaps that many random bare blocks to item
 * nodes one by one. sBoost is cleared once its keys are generated, and the callback runs only
 * after the last swapped item has faded in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Garvora;
using PelviRio;
using UnityEngine;

public class PuzzleBoostManager
{
    public enum BoostItemType
    {
        Cross,
        H,
        V,
        HORV,
        Area,
        All
    }

    public enum BoostType
    {
        ReplaceWithItem,
        DoublePlane
    }

    /// <summary>
    /// Bit values for boost slots 0, 1 and 2; slot i reads PowerConfiguration.powerProperty[i].
    /// </summary>
    public static readonly int[] sBoostValues = { 1, 2, 4 };

    /// <summary>
    /// Bit set of chosen boosts; for example, 5 means slots 0 and 2 are active.
    /// </summary>
    public static int sBoost = 0;
    /// <summary>
    /// HORV has no entry because GetNodeKeyList handles it separately; any other type missing here
    /// would throw on lookup.
    /// </summary>
    private Dictionary<BoostItemType, NodeType> sBoostToNodeDic;
    public bool IsDoublePlane;

    public PuzzleBoostManager()
    {
        var tmp = new Dictionary<BoostItemType, NodeType>();
        tmp.Add(BoostItemType.Cross, NodeType.Cross);
        tmp.Add(BoostItemType.H, NodeType.H1);
        tmp.Add(BoostItemType.V, NodeType.V1);
        tmp.Add(BoostItemType.Area, NodeType.Area3);
        tmp.Add(BoostItemType.All, NodeType.All);

        sBoostToNodeDic = tmp;
    }

    public void PrepareBoost(Action boostEntryEndAction)
    {
        if (sBoost != 0)
        {
            GarvoraCoroutine.Instance.StartCoroutine(StartBoost(boostEntryEndAction));

            // Recorded right after starting the coroutine, which clears sBoost only after its
            // first wait, so the original flags are stored.
            PuzzleGameMain.Instance.UsedBoost = sBoost;
        }
        else
        {
            boostEntryEndAction();
        }
    }

    IEnumerator StartBoost(Action boostEntryEndAction)
    {
        yield return new GarvoraWaitForSeconds(RuntimeSingleton<PowerConfiguration>.Instance.BoostEntryAnimationTime);

        // generate change node key
        List<NodeKey> changeNodeKeyList = new List<NodeKey>();
        GenerateBoostNode(ref changeNodeKeyList);
        sBoost = 0;
        GarvoraCoroutine.Instance.StartCoroutine(ReplaceNormalNodeWithItem(changeNodeKeyList, boostEntryEndAction));
    }

    public IEnumerator ReplaceNormalNodeWithItem(List<NodeKey> keys, Action ReplaceEndAction)
    {
        // Fewer bare blocks than keys is allowed: the loop runs over targetBlocks, and extra keys
        // are left unused.
        List<PuzzleBlockInstance> targetBlocks = PuzzleGameMain.PuzzleScene.CurrentBoard.GetRandomBareBlock(keys.Count);
        GameDebug.Assert(targetBlocks.Count <= keys.Count, "Count not pair");

        for (int i = 0; i < targetBlocks.Count; i++)
        {
            var block = targetBlocks[i];
            var key = keys[i];
            GamePuzzleEffect.PlayBoostEffect(block.StayingNode.SceneNode.transform);
            WwiseAudioManager.Instance.PostEvent(WwiseAudioManager.EventType.StartBonusReplace);
            // Each swap is delayed by BoostEntryItemBornDelay on a timer, while the coroutine
            // moves on after BoostEntryAnimationInterval, so several swaps can overlap.
            SimpleSingleton<UnityLogicTimer>.Instance.StartTimer(
                RuntimeSingleton<PowerConfiguration>.Instance.BoostEntryItemBornDelay, () =>
                {
                    PuzzleNodeInstance instance = block.ExecuteKey(key);
                    instance.SceneNode.DoFadeIn(RuntimeSingleton<PowerConfiguration>.Instance.BoostEntryFadeInTime);
                });

            yield return new GarvoraWaitForSeconds(RuntimeSingleton<PowerConfiguration>.Instance.BoostEntryAnimationInterval);
        }

        // Waits out the last timer and its fade-in, so ReplaceEndAction fires after every item is
        // visible.
        yield return new GarvoraWaitForSeconds(RuntimeSingleton<PowerConfiguration>.Instance.BoostEntryItemBornDelay +
                                        RuntimeSingleton<PowerConfiguration>.Instance.BoostEntryFadeInTime);

        ReplaceEndAction();
    }

    public void GenerateBoostNode(ref List<NodeKey> changeNodeKeyList)
    {
        if (sBoost != 0)
        {
            for (int i = 0; i < sBoostValues.Length; ++i)
            {
                // Tests each bit. With sBoost 3, slot 0 (1 & 3 == 1) and slot 1 (2 & 3 == 2)
                // generate, and slot 2 does not.
                if ((sBoostValues[i] & sBoost) == sBoostValues[i])
                {
                    GenerateBoostNode(i, ref changeNodeKeyList);
                }
            }
        }

        sBoost = 0;
    }

    private void GenerateBoostNode(int index, ref List<NodeKey> changeNodeKeyList)
    {
        PowerConfiguration p = RuntimeSingleton<PowerConfiguration>.Instance;

        BoostType type = p.powerProperty[index].BoostType;
        switch (type)
        {
            case BoostType.ReplaceWithItem:
                List<NodeKey> list = GetNodeKeyList(p.powerProperty[index].BoostItemTypeList);
                changeNodeKeyList.AddRange(list);
                break;
            case BoostType.DoublePlane:
                // DoublePlane adds no keys; it only sets this flag and plays its effect and sound.
                IsDoublePlane = true;
                GamePuzzleEffect.PlayDoublePlaneBoostEffect();
                WwiseAudioManager.Instance.PostEvent(WwiseAudioManager.EventType.StartBonusFlight);
                break;
        }
    }

    private List<NodeKey> GetNodeKeyList(BoostItemType[] array)
    {
        List<NodeKey> list = new List<NodeKey>();
        for (int i = 0; i < array.Length; ++i)
        {
            NodeKey nodeKey = new NodeKey();

            switch (array[i])
            {
                case BoostItemType.HORV:
                    // Picks H1 when the random value is 0, otherwise V1.
                    nodeKey.Prop.Type = GarvoraRandom.Range(0, 2) == 0 ? NodeType.H1 : NodeType.V1;
                    break;
                case BoostItemType.All:
                    nodeKey.Prop.Value = (NodeValue) GarvoraRandom.Range(0, 6);
                    nodeKey.Prop.Type = sBoostToNodeDic[BoostItemType.All];
                    break;
                default:
                    nodeKey.Prop.Type = sBoostToNodeDic[array[i]];
                    break;
            }

            nodeKey.Force = true;
            list.Add(nodeKey);
        }

        return list;
    }
}
