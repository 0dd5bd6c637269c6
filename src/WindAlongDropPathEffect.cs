/*
 * Runs wind trails along the board's drop paths, keeping all state in static fields shared across
 * calls. InitWinds groups source blocks by WindGroupID into ordered groups, and PlayWindEffect,
 * after cooldown checks, starts one wind per block of the first group. Each wind tweens to a block
 * and applies a Wind influence there. WindDecide then ends it, parks it as obstructed, or moves it
 * on, splitting it where several drop directions lead on. When every wind of a group has ended the
 * next group starts; after the last, the end time is recorded for the cooldown, and
 * ClearWindConfig resets everything.
 */
using PelviRio;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WindAlongDropPathEffect
{
    private const string WIND_TRAIL_NAME = "FX_Wind_Animation";

    /// <summary>
    /// _winds holds every live wind; _windSources holds the ordered groups of starting blocks,
    /// indexed by sCurrentIndex.
    /// </summary>
    private static List<Wind> _winds = new List<Wind>();
    private static List<List<PuzzleBlockInstance>> _windSources = new List<List<PuzzleBlockInstance>>();

    private static bool sIsPlayWind = false;
    private static float sWindSpeed;
    private static int sCurrentIndex;
    private static bool sIsWindCooldown = false;
    private static bool sIsFirstWind = true;
    private static bool sIsFirstObstruct = true;
    private static DateTime sWindEndTime = DateTime.MinValue;

    private enum WindState
    {
        Initial,
        Move,
        Obstruct,
        Death,
    }

    private class Wind
    {
        public GameObject WindEffect;
        public WindState State;
        public PuzzleBlockInstance CurrentBlock;
        public PuzzleBlockInstance SourceBlock;

        public Wind()
        {
            WindEffect = GameMain.Instance.LoadObject(WIND_TRAIL_NAME);
            State = WindState.Initial;
        }
    }
    
    /// <summary>
    /// Restores every static field to its initial value so the next PlayWindEffect call repeats the
    /// first-time setup.
    /// </summary>
    public static void ClearWindConfig()
    {
        sIsFirstObstruct = true;
        sIsPlayWind = false;
        sIsWindCooldown = false;
        sIsFirstWind = true;
        sWindSpeed = 0;
        sCurrentIndex = 0;
        sWindEndTime = DateTime.MinValue;
        _winds.Clear();
        _windSources.Clear();
    }

    #region External Function

    public static void PlayWindEffect(PuzzleSceneInstance scene)
    {
        //Check if it is supposed to play
        if (SimpleSingleton<PuzzleGameMain>.Instance.Level.Data.IsNormalDropLevel || sIsPlayWind)
        {
            return;
        }

        //Check if it is first time to play wind. If so, init params and do cooldown delay first.
        if (sIsFirstWind)
        {
            sIsFirstWind = false;
            sIsWindCooldown = true;
            Singleton<UnityTimer>.Instance.StartTimer(RuntimeSingleton<DroppingConfiguration>.Instance.WindAppearDelay, new Callback(() =>
            {
                sIsWindCooldown = false;
            }));
            InitWinds(scene);
        }

        //Check if it is in cooldown time
        if (sWindEndTime != DateTime.MinValue)
        {
            if ((DateTime.Now - sWindEndTime).TotalSeconds >= RuntimeSingleton<DroppingConfiguration>.Instance.WindBetweenDelay)
            {
                sIsWindCooldown = false;
            }
            else
            {
                sIsWindCooldown = true;
            }
        }
        //Return if is in cooldown time
        if (sIsWindCooldown)
        {
            return;
        }

        //Start play wind
        sIsPlayWind = true;
        sWindSpeed = RuntimeSingleton<DroppingConfiguration>.Instance.WindMoveSpeedPerBlock;
        // With no source groups no wind starts, and sIsPlayWind stays set until ClearWindConfig.
        if (_windSources.Count > 0)
        {
            sCurrentIndex = 0;
            List<PuzzleBlockInstance> cache = _windSources[sCurrentIndex];
            for (int i = 0; i < cache.Count; i++)
            {
                WindStart(null, cache[i], scene);
            }
        }
    }

    public static void SetWindEndTime()
    {
        sWindEndTime = DateTime.Now;
    }
    #endregion
    

    #region Wind Init

    private static void InitWinds(PuzzleSceneInstance scene)
    {
        // Blocks with EffectState 0 become sources; the dictionary maps each WindGroupID to its
        // list index so each group appears once.
        PuzzleBoardAllBlockEnumerator allBlockEnum = scene.CurrentBoard.GetAllBlockEnumerator();
        List<PuzzleBlockInstance> all = allBlockEnum.GetAllBlocks();
        Dictionary<int, int> dic = new Dictionary<int, int>();
        for (int i = 0; i < all.Count; i++)
        {
            if (all[i].EffectState == 0)
            {
                int index;
                if (dic.TryGetValue(all[i].WindGroupID, out index))
                {
                    _windSources[index].Add(all[i]);
                }
                else
                {
                    _windSources.Add(new List<PuzzleBlockInstance>());
                    _windSources[_windSources.Count - 1].Add(all[i]);
                    dic[all[i].WindGroupID] = _windSources.Count - 1;
                }
            }
        }
        // Orders groups by ascending WindGroupID; IDs are unique per list, so equal keys never
        // meet. Example: IDs 5, 2, 9 end up as 2, 5, 9.
        _windSources.Sort((list1, list2) => { return list1[0].WindGroupID > list2[0].WindGroupID ? 1 : -1;  });
    }

    #endregion

    #region Core Logic
    /// <summary>
    /// Returns neighbours in every Normal-priority drop direction, in DropOutPriority order,
    /// skipping invalid blocks; the first becomes the wind's own path and the rest spawn branches.
    /// </summary>
    private static List<PuzzleBlockInstance> GetNextBlocks(PuzzleBlockInstance current)
    {
        List<PuzzleBlockInstance> nexts = new List<PuzzleBlockInstance>();
        for (int i = 0; i < current.DropOutPriority.Count; i++)
        {
            if (current.DropOutPriority[i].Priority == DropPriorityType.Normal)
            {
                PuzzleBlockInstance next = current.GetCoordNeighbour(current.DropOutPriority[i].Dir);
                if (!next.InvalidBlock)
                {
                    nexts.Add(next);
                }
            }
        }
        return nexts;
    }

    private static void WindStart(Wind wind, PuzzleBlockInstance current, PuzzleSceneInstance scene)
    {
        // A null wind means a fresh start from a source block, which becomes both its current and
        // source block.
        if (wind == null)
        {
            wind = new Wind();
            wind.CurrentBlock = current;
            wind.SourceBlock = current;
            _winds.Add(wind);
        }

        //Move Animation
        wind.WindEffect.transform.SetParent(current.ParentBoard.BoardView.GetGridLayer("NodeUpperLayer"), false);
        // The trail starts half a unit from the block's centre toward the edge opposite its drop
        // direction, then first tweens onto the source block itself.
        wind.WindEffect.transform.position = current.SceneBlock.transform.position + GetEdgePosition(current) * 0.5f;
        PlayWindMoveAniamtion(wind, current, new Callback(() => {
            WindDecide(wind, current, scene);
        }));

        PelviRio.Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.Wind);
    }

    /// <summary>
    /// The last Normal-priority entry wins; with none the direction stays None.
    /// </summary>
    private static Vector3 GetEdgePosition(PuzzleBlockInstance block)
    {
        PuzzleScene.PuzzleDir edgeDir = PuzzleScene.PuzzleDir.None;
        for (int i = 0; i < block.DropOutPriority.Count; i++)
        {
            if (block.DropOutPriority[i].Priority == DropPriorityType.Normal)
            {
                edgeDir = PuzzleDirUtility.GetOppositeDir(block.DropOutPriority[i].Dir);
            }
        }

        return (Vector3)PuzzleDirUtility.ToVector2(edgeDir);
    }

    private static void WindDecide(Wind wind, PuzzleBlockInstance current, PuzzleSceneInstance scene)
    {
        // CurrentBlock changes only here, after arrival, so the influence applied on the way still
        // named the block the wind left.
        PuzzleBlockInstance prev = wind.CurrentBlock;
        wind.CurrentBlock = current;

        //Decide death
        if (current == null || (current.EffectState == 2 && 
            current.WindGroupID == wind.SourceBlock.WindGroupID))
        {
            WindEnd(wind, current, prev, scene);
            return;
        }

        //Decide Obstruct
        if (current.EffectState == 1)
        {
            WindObstruct(wind, scene);
            return;
        }

        //Move from prev to current
        WindMove(wind, current, scene);
    }

    private static void WindMove(Wind wind, PuzzleBlockInstance current, PuzzleSceneInstance scene)
    {
        PuzzleBlockInstance prev = wind.CurrentBlock;
        List<PuzzleBlockInstance> nexts = GetNextBlocks(current);
        if (nexts.Count < 1)
        {
            WindEnd(wind, current, prev, scene);
            return;
        }

        //Produce New Winds
        if (nexts.Count > 1)
        {
            // Index 0 is left for the existing wind; each further direction gets a new wind
            // starting at this block's centre, which counts as its own source for the group check.
            for (int i = 1; i < nexts.Count; i++)
            {
                Wind windNew = new Wind();
                windNew.CurrentBlock = current;
                windNew.SourceBlock = current;
                _winds.Add(windNew);

                //Move Animation
                windNew.WindEffect.transform.SetParent(current.ParentBoard.BoardView.GetGridLayer("NodeUpperLayer"), false);
                windNew.WindEffect.transform.position = current.SceneBlock.transform.position;
                // The loop variable is copied because a for loop shares one variable across
                // iterations and the callback runs after the loop ends.
                int index = i;
                windNew.State = WindState.Move;
                PlayWindMoveAniamtion(windNew, nexts[index], new Callback(() =>
                {
                    WindDecide(windNew, nexts[index], scene);
                }));
            }
        }

        //UpdateTarget
        wind.State = WindState.Move;

        //Move Animation
        PlayWindMoveAniamtion(wind, nexts[0], new Callback(() =>
        {
            WindDecide(wind, nexts[0], scene);
        }));
    }

    private static void WindObstruct(Wind wind, PuzzleSceneInstance scene)
    {
        // Only the first obstruction starts the watcher coroutine; the flag goes back to true once
        // that coroutine resumes the winds.
        if (sIsFirstObstruct)
        {
            GarvoraCoroutine.Instance.StartCoroutine(CheckAllObstruct(scene));
        }
        sIsFirstObstruct = false;
        wind.State = WindState.Obstruct;
    }

    private static IEnumerator CheckAllObstruct(PuzzleSceneInstance scene)
    {
        // Polls once per frame; with no live winds the check passes at once.
        while (!IsAllObstruct())
        {
            yield return null;
        }
        // Works on a copy with a fixed count because WindMove adds branch winds to _winds during
        // the loop, and each wind continues from the block it stopped on.
        List<Wind> winds = new List<Wind>(_winds);
        int count = winds.Count;
        for (int i = 0; i < count; i++)
        {
            winds[i].State = WindState.Move;
            WindMove(winds[i], winds[i].CurrentBlock, scene);
        }
        sIsFirstObstruct = true;
    }

    private static bool IsAllObstruct()
    {
        bool result = true;
        for (int i = 0; i < _winds.Count; i++)
        {
            if (_winds[i].State != WindState.Obstruct)
            {
                result = false;
                break;
            }
        }
        return result;
    }
    #endregion

    #region Animations
    private static void PlayWindMoveAniamtion(Wind wind, PuzzleBlockInstance next, Callback endFunc)
    {
        // On completion the Wind influence hits the target with the block just left as source,
        // then the callback decides the next step.
        wind.WindEffect.transform.DOMove(next.SceneBlock.transform.position, sWindSpeed).OnComplete(() => 
        {
            PuzzleBlockInstance nextBlock = next;
            InfluenceParam param = new InfluenceParam();
            param.InfluSourceBlock = wind.CurrentBlock;
            param.InfluType = InfluenceType.Wind;
            PoppableInfluenceManager.DoInfluence(nextBlock, param);
            endFunc?.Invoke();
        });
    }
    #endregion

    #region Reset
    private static void WindEnd(Wind wind, PuzzleBlockInstance current, PuzzleBlockInstance prev, PuzzleSceneInstance scene)
    {
        // The effect object is unloaded after WindUnloadDelay, while the wind leaves _winds at
        // once.
        Singleton<UnityTimer>.Instance.StartTimer(RuntimeSingleton<DroppingConfiguration>.Instance.WindUnloadDelay, new Callback(()=>
        {
            GameMain.UnloadObject(wind.WindEffect);
        }));
        wind.State = WindState.Death;
        _winds.Remove(wind);
        PelviRio.Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.WindEnd);
        // A group counts as finished only when its last wind, branches included, has ended.
        if (_winds.Count < 1)
        {
            if (!TryTriggerNext(scene))
            {
                Reset(wind);
            }
        }
    }

    private static bool TryTriggerNext(PuzzleSceneInstance scene)
    {
        bool result = false;
        // Pre-increment moves to the next group. Example with 3 groups: after group 0, index 1
        // starts group 1; after group 2, index 3 fails and the run resets.
        if (++sCurrentIndex < _windSources.Count)
        {
            result = true;
            TriggerNext(scene);
        }
        return result;
    }

    private static void TriggerNext(PuzzleSceneInstance scene)
    {
        List<PuzzleBlockInstance> cache = _windSources[sCurrentIndex];
        for (int i = 0; i < cache.Count; i++)
        {
            WindStart(null, cache[i], scene);
        }
    }


    /// <summary>
    /// Ends the run and stamps sWindEndTime for the between-winds cooldown; sCurrentIndex goes back
    /// to 0 when the next run starts.
    /// </summary>
    private static void Reset(Wind wind)
    {
        sIsFirstObstruct = true;
        sIsPlayWind = false;
        _winds.Clear();
        SetWindEndTime();
    }
    #endregion
}
