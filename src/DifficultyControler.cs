/*
 * Adjusts level content to the player's failure count, which is read from UserInfoManager each
 * call. ReachedControl gates both the weighted item pick and the drop-weight rewrite. A controller
 * fires once failures reach its FailedTime threshold, and after that on every CDTime-th failure.
 * GetPlaneDifficultID maps the same count to an index into a plane list. ReSetDropProp rewrites a
 * drop list's ForceWeight values onto a 10000 scale.
 */
using System.Collections.Generic;
using Garvora.Construct;
using PelviRio;

public static class DifficultyControler
{
    public static NodeType GetControlItemType(LevelData.ItemControl itemControl)
    {
        NodeType retType = NodeType.None;

        if (ReachedControl(itemControl.Controler))
        {
            float totalWeight = 0.0f;

            ListUtility.ForEach(itemControl.ItemControlList, (itemProp) =>
            {
                totalWeight += itemProp.Weight;
            });

            // Weighted pick: weights are subtracted until the draw goes negative. With weights 2,
            // 3, 5 and a draw of 4.0, 4-2=2 and then 2-3=-1, so the second entry is chosen. If the
            // draw never drops below zero, or the controller does not fire, NodeType.None is
            // returned.
            float randomWeight = GarvoraRandom.Range(0, totalWeight);

            for (int i = 0; i < itemControl.ItemControlList.Count; ++i)
            {
                randomWeight -= itemControl.ItemControlList[i].Weight;

                if (randomWeight < 0)
                {
                    retType = itemControl.ItemControlList[i].ItemType;
                    break;
                }
            }
        }

        return retType;
    }

    public static LevelData.InitSet GetControlInitSet(LevelData.InitSet initSet,
                                                      LevelData.DropControl dropControl)
    {
        if (!ReachedControl(dropControl.Controler))
        {
            return initSet;
        }

        // The control weights are written into the DeepColone result, and that is what is
        // returned. When the controller does not fire, the given initSet comes back unchanged.
        LevelData.InitSet retInitSet = initSet.DeepColone();

        retInitSet.List.ReSetDropProp(dropControl.DropControlList);

        return retInitSet;
    }

    public static int GetPlaneDifficultID(LevelData.PlaneControl planeControl)
    {
        int retPlaneDifficultID = -1;

        var failedTime = SimpleSingleton<UserInfoManager>.Instance.Info.FailedTime;

        if (planeControl.Controler.On
            && failedTime >= planeControl.Controler.FailedTime)
        {
            // Counts steps past the threshold. A threshold of 3, CDTime 2 and 8 failures give
            // (8-3)/2 = 2 by integer division. With CDTime of zero or less, each extra failure is
            // one step.
            retPlaneDifficultID = planeControl.Controler.CDTime > 0
                                  ? (failedTime - planeControl.Controler.FailedTime)
                                    / planeControl.Controler.CDTime
                                  : (failedTime - planeControl.Controler.FailedTime);

            // Clamped to the last index. An empty PlaneIDList turns any result into -1, the same
            // value returned when the controller is off or below its threshold.
            if (retPlaneDifficultID >= planeControl.PlaneIDList.Count)
            {
                retPlaneDifficultID = planeControl.PlaneIDList.Count - 1;
            }
        }

        return retPlaneDifficultID;
    }

    private static bool ReachedControl(LevelData.DifficultyControler difficultyControler)
    {
        var failedTime = SimpleSingleton<UserInfoManager>.Instance.Info.FailedTime;

        if (difficultyControler.On && failedTime >= difficultyControler.FailedTime)
        {
            int coolDownOrder = failedTime - difficultyControler.FailedTime;

            // With threshold 3 and CDTime 2, this is true at 3, 5 and 7 failures and false at 4
            // and 6. A CDTime of zero or less fires on every failure from the threshold on, and
            // the short-circuit also keeps the modulo from dividing by zero.
            if (difficultyControler.CDTime <= 0
                || coolDownOrder % difficultyControler.CDTime == 0)
            {
                return true;
            }
        }

        return false;
    }

    private static void ReSetDropProp(this List<LevelData.DropProp> DropList, List<float> controlList)
    {
        int AllWeight = 10000;

        if (controlList != null)
        {
            float multiple = 0.0f;
            float totalControlProbability = 0.0f;

            int Random = GarvoraRandom.Range(0, DropList.Count);

            // The shuffle reorders DropList in place, so which props take the first
            // controlList.Count slots and get the fixed control shares is random.
            SortAlgorithm.Shuffle(DropList);

            ListUtility.ForEach(controlList, (weight) =>
            {
                totalControlProbability += weight;
            });

            for (int i = controlList.Count; 
                i < DropList.Count; ++i)
            {
                multiple += DropList[i].ForceWeight;
            }

            // The remaining props split (1 - control total) × 10000 in proportion to their old
            // ForceWeight; if those weights sum to zero, they are kept as they were. Example:
            // controls 0.2 and 0.3 with remaining weights 1 and 3 give 1250 and 3750, and the
            // first two slots become 2000 and 3000.
            if (multiple > 0)
            {
                for (int i = controlList.Count; 
                    i < DropList.Count; ++i)
                {
                    DropList[i].ForceWeight = (DropList[i].ForceWeight / multiple)
                                              * (1 - totalControlProbability) * AllWeight;
                }
            }

            for (int i = 0; i < controlList.Count && i < DropList.Count; ++i)
            {
                DropList[i].ForceWeight = AllWeight * controlList[i];
            }
        }
    }
}
