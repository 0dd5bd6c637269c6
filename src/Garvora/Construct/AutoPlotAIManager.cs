/*
 * Manages automatically played screenplay plots, keeping one AutoPlotFSM per plot line.
 * AddPlotInfo resolves each plot's line from its actors and normalizes it. It files the plot by
 * region GUID and name, and on the first plot of a line creates that line's FSM, waiting time and
 * region filter. DoStart starts a repeating timer that refreshes the region GUIDs in camera, then
 * starts every FSM. Update ticks every FSM each frame. GenerateAutoPlot draws a weighted random
 * plot for a line from the current regions, skipping plots whose actors are busy, plots with no
 * point in camera, and the previous plot when another qualifies.
 */
namespace Garvora.Construct
{
    using System;
    using System.Collections.Generic;
    using PelviRio;
    using UnityEngine;
    using XLua;

    [LuaCallCSharp(GenFlag.No)]
    public class AutoPlotAIManager : Singleton<AutoPlotAIManager>
    {
        /// <summary>
        /// Wait range for one plot line, created by AddPlotInfo with min 10 and max 20 and read
        /// back through GetPlotWaitingTime.
        /// </summary>
        [Serializable]
        public class PlotWaitingTime
        {
            [ReadOnly]
            public string name;
            [ReadOnly]
            public int plotLine;
            public float min;
            public float max;
        }

        /// <summary>
        /// When on is true, GenerateAutoPlot draws this line's plots only from the current region
        /// GUIDs; when false it draws from every region.
        /// </summary>
        [Serializable]
        public class PlotRegionFilter
        {
            [ReadOnly]
            public string name;
            [ReadOnly]
            public int plotLine;
            public bool on;
        }

        /// <summary>
        /// AddPlotInfo overwrites plotLine, and NormalizePlot fills actors and points from the
        /// screenplay. probability acts as the draw weight, with 0 raised to 1.
        /// </summary>
        [Serializable]
        public class PlotInfo
        {
            public string name;
            public string[] actors;
            public Vector3[] points;
            public int plotLine;
            public string regionGUID;
            public uint probability;
            public uint playTimes;
        }

        /// <summary>
        /// Region used for plots whose regionGUID is null or empty. GenerateAutoPlot adds it to the
        /// current regions on every call, so such plots are candidates wherever the camera is.
        /// </summary>
        public readonly static string DefaultRegionGUID = "universal";

        /// <summary>
        /// Set by the first DoStart. After that, AddPlotInfo starts new lines' FSMs immediately and
        /// later DoStart calls resume instead of starting.
        /// </summary>
        private bool isStarted = false;

        /// <summary>
        /// One FSM per plot line, keyed by that line.
        /// </summary>
        private Dictionary<int, AutoPlotFSM> _fsms = new Dictionary<int, AutoPlotFSM>();
        protected Dictionary<int, AutoPlotFSM> Fsms
        {
            get
            {
                return _fsms;
            }
        }

        private const int PlotLineMax = 20;

        /// <summary>
        /// Replaced by UpdateRegionGUID on every timer tick. GenerateAutoPlot appends to it, so it
        /// must be non-null before that call.
        /// </summary>
        public List<string> _currentRegionGUIDs;
        public List<string> CurrentRegionGUIDs
        {
            get
            {
                return _currentRegionGUIDs;
            }
            set
            {
                if (value != null)
                {
                    _currentRegionGUIDs = value;
                }
            }
        }

        /// <summary>
        /// Serialized snapshot of plotsDict's values, rebuilt after each add or remove and set to
        /// null by ClearAllPlots.
        /// </summary>
        [SerializeField]
        private PlotInfo[] plots;
        private Dictionary<int, PlotWaitingTime> plotWaitingTimesDict = new Dictionary<int, PlotWaitingTime>();
        private Dictionary<int, PlotRegionFilter> plotRegionFiltersDict = new Dictionary<int, PlotRegionFilter>();

        /// <summary>
        /// Plots by name only, across all regions.
        /// </summary>
        private Dictionary<string, PlotInfo> plotsDict = new Dictionary<string, PlotInfo>();
        /// <summary>
        /// Region GUID, then plot name, then plot. RemovePlotInfo drops a region's dictionary once
        /// it becomes empty.
        /// </summary>
        private Dictionary<string, Dictionary<string, PlotInfo>> CurrentPlotDict = new Dictionary<string, Dictionary<string, PlotInfo>>();
        private Dictionary<int, PlotInfo> _playingPlots = new Dictionary<int, PlotInfo>();
        public Dictionary<int, PlotInfo> PlayingPlots
        {
            get
            {
                return _playingPlots;
            }
        }

        /// <summary>
        /// GenerateAutoPlot looks this up by plot line and compares by reference, so the plot
        /// stored here for a line is not drawn again while another candidate qualifies.
        /// </summary>
        public Dictionary<int, PlotInfo> _lastPlots = new Dictionary<int, PlotInfo>();
        public Dictionary<int, PlotInfo> LastPlots
        {
            get
            {
                return _lastPlots;
            }
        }

        /// <summary>
        /// Interval passed to UnityTimer between region refreshes.
        /// </summary>
        private float deltaUpdateRegionGUID = 1.0f;
        /// <summary>
        /// Handle of the most recently scheduled refresh timer, stopped in OnDestroy.
        /// </summary>
        private int? timerUpdateRegionGUID;

        public delegate void PlayPlotCallback(bool isInterrupt);

        /// <summary>
        /// Returns null for a line no plot has been added to yet.
        /// </summary>
        public PlotWaitingTime GetPlotWaitingTime(int plotLine)
        {
            if (plotWaitingTimesDict.ContainsKey(plotLine))
            {
                return plotWaitingTimesDict[plotLine];
            }
            return null;
        }

        /// <summary>
        /// Assigns the plot to a line, normalizes it, creates per-line state when needed and then
        /// stores it. A duplicate region/name pair is logged and not stored.
        /// </summary>
        public void AddPlotInfo(PlotInfo info)
        {
            var plotInfo = ScreenplayManager.Instance.GetScreenplayInfo(info.name);
            // Names unknown to ScreenplayManager are ignored; NormalizePlot depends on this check
            // because it reads the same screenplay info without one.
            if (null == plotInfo) return;

            int plotLine = int.MaxValue;
            for (int i = 0; i < plotInfo.ActorNameList.Count; i++)
            {
                var personInfo = SimpleSingleton<ConfManager>.Instance.LoadPersonBaseInfoSheet().GetPersonBaseInfoData(plotInfo.ActorNameList[i]);
                if (null != personInfo)
                {
                    if (personInfo.PlotLine < plotLine)
                    {
                        plotLine = personInfo.PlotLine;
                    }
                }
            }

            if (plotLine < int.MaxValue)
            {
                info.plotLine = plotLine;
            }
            else
            {
                info.plotLine = 0;

            }

            // Must run before the region lookup below, because it replaces an empty regionGUID
            // with DefaultRegionGUID.
            NormalizePlot(ref info);

            // Only the first plot on a line creates the FSM and defaults, so later adds keep any
            // edited wait time or filter.
            if (!Fsms.ContainsKey(info.plotLine))
            {
                var fsm = new AutoPlotFSM(info.plotLine).Setup();
                Fsms.Add(info.plotLine, fsm);

                plotWaitingTimesDict[info.plotLine] = new PlotWaitingTime()
                {
                    name = "Line" + info.plotLine,
                    plotLine = info.plotLine,
                    min = 10.0f,
                    max = 20.0f,
                };

                plotRegionFiltersDict[info.plotLine] = new PlotRegionFilter()
                {
                    name = "Line" + info.plotLine,
                    plotLine = info.plotLine,
                    on = true,
                };

                // DoStart starts only the FSMs that exist at that moment, so a line created after
                // it must be started here.
                if (isStarted)
                {
                    DoStartAutoPlot(info.plotLine);
                }
            }

            // The duplicate check is per region and name. plotsDict is keyed by name alone, so the
            // same name in another region replaces the earlier entry in plotsDict and plots.
            Dictionary<string, PlotInfo> plotDict = null;
            PlotInfo plot = null;
            CurrentPlotDict.TryGetValue(info.regionGUID, out plotDict);
            plotDict?.TryGetValue(info.name, out plot);

            if (null == plot)
            {
                if (null == plotDict) CurrentPlotDict[info.regionGUID] = new Dictionary<string, PlotInfo>();
                CurrentPlotDict[info.regionGUID][info.name] = info;

                plotsDict[info.name] = info;
                plots = new PlotInfo[plotsDict.Count];
                plotsDict.Values.CopyTo(plots, 0);
            }
            else
            {
                Debug.LogWarning("There exists a ScreenplayInfo with same scene ID.");
            }
        }

        /// <summary>
        /// The lookup uses info.regionGUID exactly as given, so pass the stored, normalized
        /// PlotInfo. The line's FSM, waiting time and filter are left in place.
        /// </summary>
        public void RemovePlotInfo(PlotInfo info)
        {
            if (null == CurrentPlotDict)
            {
                return;
            }

            Dictionary<string, PlotInfo> plotDict = null;
            PlotInfo plot = null;

            CurrentPlotDict.TryGetValue(info.regionGUID, out plotDict);
            plotDict?.TryGetValue(info.name, out plot);
            if (null != plot)
            {
                CurrentPlotDict[info.regionGUID].Remove(info.name);

                PlotInfo p = null;
                plotsDict.TryGetValue(info.name, out p);
                if (null != p)
                {
                    plotsDict.Remove(info.name);
                }

                plots = new PlotInfo[plotsDict.Count];
                plotsDict.Values.CopyTo(plots, 0);

                // Empty region dictionaries are removed so that CurrentPlotDict holds only regions
                // that still have plots.
                if (CurrentPlotDict[info.regionGUID].Count == 0)
                {
                    CurrentPlotDict.Remove(info.regionGUID);
                }
            }
            else
            {
                Debug.LogWarning("There is NO ScreenplayInfo with same scene ID.");
            }
        }

        /// <summary>
        /// Fetches the stored instance so that RemovePlotInfo sees its normalized regionGUID.
        /// Unknown names do nothing.
        /// </summary>
        public void RemovePlotInfoByName(string name)
        {
            PlotInfo info = null;
            plotsDict.TryGetValue(name, out info);
            if (null != info)
            {
                RemovePlotInfo(info);
            }
        }

        /// <summary>
        /// Clears plot data only; FSMs, waiting times and region filters remain.
        /// </summary>
        public void ClearAllPlots()
        {
            CurrentPlotDict.Clear();
            plotsDict.Clear();
            plots = null;
        }

        /// <summary>
        /// probability is a uint, so only 0 is raised to 1. Actors are copied from the screenplay,
        /// and each move target string is converted to a position with
        /// ConstructUtility.TargetStrToPos.
        /// </summary>
        private void NormalizePlot(ref PlotInfo plot)
        {
            plot.probability = plot.probability <= 0u ? 1u : plot.probability;
            plot.regionGUID = (!string.IsNullOrEmpty(plot.regionGUID)) ? plot.regionGUID : DefaultRegionGUID;

            var ssInfo = ScreenplayManager.Instance.GetScreenplayInfo(plot.name);
            plot.actors = new string[ssInfo.ActorNameList.Count];
            for (int i = 0; i < ssInfo.ActorNameList.Count; i++)
            {
                plot.actors[i] = ssInfo.ActorNameList[i];
            }

            var strPoints = ssInfo.MoveTargetList;
            List<Vector3> listPoints = strPoints.MapList<string, Vector3>(strPoint =>
            {
                return ConstructUtility.TargetStrToPos(strPoint);
            });
            plot.points = listPoints.ToArray();
        }

        /// <summary>
        /// Returns true as soon as any actor of info appears in any playing plot; null entries are
        /// skipped. For example, actors {A, B} against a playing plot with {C, B} conflict on B.
        /// </summary>
        private bool CheckActorConflict(PlotInfo info, ICollection<PlotInfo> playingPlots)
        {
            bool isConf = false;
            foreach (var pi in playingPlots)
            {
                if (null == pi) continue;

                for (int i = 0; i < info.actors.Length; i++)
                {
                    isConf = pi.actors.Contains(info.actors[i]);
                    if (isConf)
                    {
                        break;
                    }
                }

                if (isConf) break;
            }

            return isConf;
        }

        /// <summary>
        /// Returns null when no plot qualifies or no index is drawn.
        /// </summary>
        public PlotInfo GenerateAutoPlot(int plotLine)
        {
            PlotInfo autoPlot = null;

            var plotDictList = new List<Dictionary<string, PlotInfo>>();

            // This mutates the shared region list, not a copy.
            if (!_currentRegionGUIDs.Contains(DefaultRegionGUID))
            {
                _currentRegionGUIDs.Add(DefaultRegionGUID);
            }

            PlotRegionFilter plotRegionFilter = null;
            if (plotRegionFiltersDict.ContainsKey(plotLine))
            {
                plotRegionFilter = plotRegionFiltersDict[plotLine];
            }

            // A line with no filter entry is treated like a filter that is switched off, and every
            // region is searched.
            if (plotRegionFilter != null && plotRegionFilter.on)
            {
                Dictionary<string, PlotInfo> tempDict = new Dictionary<string, PlotInfo>();
                // MapList is used only for its side effect of collecting each current region's
                // dictionary; regions without plots are skipped.
                _currentRegionGUIDs.MapList<string>(currentRegionGUID =>
                {
                    CurrentPlotDict.TryGetValue(currentRegionGUID, out tempDict);
                    if (null != tempDict)
                    {
                        plotDictList.Add(tempDict);
                    }
                });
            }
            else
            {
                foreach (var item in CurrentPlotDict)
                {
                    plotDictList.Add(item.Value);
                }
            }

            // Index within qualifiedPlotList of the previous plot for this line, or -1 when it is
            // not among the candidates.
            int lastPlotIdx = -1;
            int qualifiedPlotIdx = 0;
            var qualifiedPlotList = new List<PlotInfo>();

            for (int i = 0; i < plotDictList.Count; i++)
            {
                var plotDict = plotDictList[i];
                using (Dictionary<string, PlotInfo>.Enumerator iter = plotDict.GetEnumerator())
                {
                    while (iter.MoveNext())
                    {
                        // A plot qualifies only if at least one of its points is in camera, so a
                        // plot with no points never qualifies.
                        Func<bool> isPointsInCamera = () => Array.Exists(iter.Current.Value.points, point => ConstructManager.Instance.IsPointInCamera(point));
                        if (iter.Current.Value.plotLine == plotLine)
                        {
                            if (!CheckActorConflict(iter.Current.Value, PlayingPlots.Values) && isPointsInCamera())
                            {
                                if (lastPlotIdx < 0 && LastPlots.ContainsKey(plotLine))
                                {
                                    if (LastPlots[plotLine] == iter.Current.Value)
                                    {
                                        lastPlotIdx = qualifiedPlotIdx;
                                    }
                                }

                                qualifiedPlotIdx++;
                                qualifiedPlotList.Add(iter.Current.Value);
                            }
                        }
                    }
                }
            }

            if (qualifiedPlotList.Count >= 1)
            {
                // The previous plot is dropped only when another candidate remains. Candidates [X,
                // Y] with Y last leave [X], while [Y] alone lets Y repeat.
                if (qualifiedPlotList.Count > 1 && lastPlotIdx != -1)
                {
                    qualifiedPlotList.RemoveAt(lastPlotIdx);
                }

                // Each candidate's probability is its weight for RangeRandom. A result of -1
                // leaves autoPlot null.
                List<int> probs = qualifiedPlotList.MapList(info => (int)info.probability);
                int plotIdx = RandomUtility.RangeRandom(probs);
                if (plotIdx != -1)
                {
                    autoPlot = qualifiedPlotList[plotIdx];
                }
            }

            return autoPlot;
        }

        /// <summary>
        /// Starts the screenplay by name and forwards only the interrupt flag; callback may be
        /// null.
        /// </summary>
        public void DOPlayPlot(PlotInfo plot, PlayPlotCallback callback)
        {
            ScreenplayManager.Instance.StartScreenplay(plot.name, (isInterrupt, name) =>
            {
                if (null != callback) callback(isInterrupt);
            });
        }

        /// <summary>
        /// Lines without an FSM are ignored. StartFSM only sets the IsStart flag that the Initial
        /// state polls.
        /// </summary>
        public void DoStartAutoPlot(int plotLine)
        {
            AutoPlotFSM fsm;
            Fsms.TryGetValue(plotLine, out fsm);
            if (null != fsm)
            {
                fsm.StartFSM();
            }
        }

        /// <summary>
        /// Pause, end and resume only raise events on CitrusEventManager; no FSM is changed here
        /// directly.
        /// </summary>
        public void DOPauseAutoPlot()
        {
            CitrusEventManager.instance.Raise(new AutoPlotPauseEvent());
        }
        public void DOEndAutoPlot()
        {
            CitrusEventManager.instance.Raise(new AutoPlotEndEvent());
        }
        public void DOResumeAutoPlot()
        {
            CitrusEventManager.instance.Raise(new AutoPlotResumeEvent());
        }

        /// <summary>
        /// Keeps the previous list when RegionInCameraList is null.
        /// </summary>
        private void UpdateRegionGUID()
        {
            var listRegnInCa = RegionManager.Instance.RegionInCameraList;
            if (null != listRegnInCa)
            {
                _currentRegionGUIDs = listRegnInCa.MapList<Region, string>(regn => regn.GUID);
            }
        }

        /// <summary>
        /// Refreshes now, then schedules itself again after deltaUpdateRegionGUID. This forms a
        /// repeating chain whose latest handle overwrites timerUpdateRegionGUID.
        /// </summary>
        private void StartUpdateRegionGUIDTimer()
        {
            UpdateRegionGUID();

            timerUpdateRegionGUID = UnityTimer.Start(null, deltaUpdateRegionGUID, () =>
            {
                StartUpdateRegionGUIDTimer();
            });
        }

        public void DoStart()
        {
            if (!isStarted)
            {
                StartUpdateRegionGUIDTimer();

                using (var iter = Fsms.GetEnumerator())
                {
                    while (iter.MoveNext())
                    {
                        DoStartAutoPlot(iter.Current.Key);
                    }
                }

                isStarted = true;
            }
            else
            {
                DOResumeAutoPlot();
            }
        }

        /// <summary>
        /// Unity's per-frame call, which runs Reason then Act on each FSM.
        /// </summary>
        private void Update()
        {
            using (var iter = Fsms.GetEnumerator())
            {
                while (iter.MoveNext())
                {
                    iter.Current.Value.Update();
                }
            }
        }

        /// <summary>
        /// Stops the pending refresh timer. The null-conditional covers a UnityTimer instance that
        /// is already gone.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            if (timerUpdateRegionGUID != null)
            {
                UnityTimer.Instance?.StopTimer(timerUpdateRegionGUID.Value);
            }
        }
    }
}
