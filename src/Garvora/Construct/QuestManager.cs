using UnityEngine;
using System.Collections.Generic;
using PelviRio;
using Garvora.Lua;
using XLua;
using Garvora.Utility;

namespace Garvora.Construct
{
	[XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public class QuestManager : SimpleSingleton<QuestManager>
    {
        public QuestData Data
        {
            get
            {
                return _questData;
            }
        }

        private List<string> _questFinished
        {
            get
            {
                return _questData.QuestFinished;
            }
        }

        private List<string> _questProcessing
        {
            get
            {
                return _questData.QuestProcessing;
            }
        }

        private List<QuestStat> _questStatList
        {
            get
            {
                return _questData.QuestStatList;
            }
        }

		public List<QuestStat> QuestStatList
		{
			 get
			{
				return _questStatList;
			}
		}

        public float DayProgressLogic
        {
            get
            {
                return _questData.DayProgressLogic;
            }

            set
            {
                _questData.DayProgressLogic = value;
            }
        }

        public float DayProgressRender
        {
            get
            {
                return _questData.DayProgressRender;
            }

            set
            {
                _questData.DayProgressRender = value;
            }
        }

        public bool IsLoading { get; private set; }

        public bool IsDayPrizeUsed
        {
            get
            {
                return _questData.IsDayPrizeUsed;
            }

            set
            {
                _questData.IsDayPrizeUsed = value;
            }
        }

        public string ScreenplayInterrupt
        {
            get
            {
                return _questData.ScreenplayInterrupt;
            }
        }

        public void SetScreenplayInterrupt(string screenplay, bool save)
        {
            _questData.ScreenplayInterrupt = screenplay;
            if (save)
            {
                SaveData();
            }
        }

        QuestData _questData = new QuestData();
        List<DayQuestInfoData> _dayQuestAll = new List<DayQuestInfoData>();
        Dictionary<string, List<string>> _chainDataDict = new Dictionary<string, List<string>>();

        string _currentChapter;
        int _currentDay;
        float _questDefaultProgress;
        public string CurrentProcessingQuest = string.Empty;

        DayBaseInfoData _dayBaseInfo;
        List<string> _questListTmp = new List<string>();
        List<string> _questList;
        string _nextQuestStartScreenplay;
        public const string START_COMIC = "guestroom_d1_opening_act";

        public bool hasDataChanged = false;
        public bool IsLuaFunctionReverse;
        public void InitQuest()
        {
			IsLoading = true;

            Debug.LogWarning("LoadQuest In QuestManager");

            _currentChapter = SimpleSingleton<UserInfoManager>.Instance.Info.Chapter;
            _currentDay = SimpleSingleton<UserInfoManager>.Instance.Info.Day;
            Debug.LogWarning("current chapter " + _currentChapter);
            Debug.LogWarning("current day " + _currentDay);
            _dayBaseInfo = SimpleSingleton<ConfManager>.Instance.LoadDayBaseInfoSheet().GetDayBaseInfoData(_currentChapter, _currentDay);
            _dayQuestAll = SimpleSingleton<ConfManager>.Instance.LoadDayQuestInfoSheet().GetDayQuestInfoDataList(_currentChapter, _currentDay);
			CurrentProcessingQuest = string.Empty;
			OnPersistentDataLoaded();

            // 根据默认任务进展占比
            float totalProgress = 100f;
            int leftQuestCouunt = 0;
            for (int i = 0; i < _dayQuestAll.Count; i++)
            {
                QuestBaseInfoData questBase = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(_dayQuestAll[i].QuestID);
                if(questBase == null)
                {
                    continue;
                }

                if (questBase.Progress >= 0)
                {
                    totalProgress -= questBase.Progress;
                }
                else
                {
                    leftQuestCouunt++;
                }
            }

            if (leftQuestCouunt > 0)
            {
                _questDefaultProgress = totalProgress / leftQuestCouunt;
            }

            _chainDataDict.Clear();
            for (int i = 0; i < _dayQuestAll.Count; i++)
            {
                QuestBaseInfoData questBase = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(_dayQuestAll[i].QuestID);
                if(questBase == null)
                {
                    continue;
                }

                string chainId = questBase.ChainId;

                if(string.IsNullOrEmpty(chainId))
                {
                    continue;
                }

                List<string> chainList = null;
                if(_chainDataDict.ContainsKey(chainId))
                {
                    chainList = _chainDataDict[chainId];
                }
                else
                {
                    chainList = new List<string>();
                    _chainDataDict[chainId] = chainList;
                }

                chainList.Add(questBase.QuestId);
            }
        }

        public bool DoEnterScene()
        {
            bool result = false;

            if (!string.IsNullOrEmpty(ScreenplayInterrupt))
            {
                result = true;
                Singleton<ScreenplayManager>.Instance.StartScreenplay(ScreenplayInterrupt, OnScreenplayInterruptComplete);
            }
            else
            {
                CheckDayPrize();
            }

            return result;
        }
        void OnScreenplayInterruptComplete(bool isInterrupt, string screenplayName)
        {
            SetScreenplayInterrupt(string.Empty, true);
            CheckDayPrize();
        }
        
        public bool IsQuestProcessing(int day, string questID)
        {
            Debug.LogError(_currentDay);
            return (day == _currentDay) && _questProcessing.Contains(questID);
        }

        public void StartQuest(string questID)
        {
            if (!string.IsNullOrEmpty(CurrentProcessingQuest))
            {
                FinishCurrentQuest();
            }

            CurrentProcessingQuest = questID;

            //StartScreenplay
            QuestBaseInfoData questConf = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(questID);
            if (ConstructManager.Instance.IsJumpScreenplay && Application.isEditor)
            {
                // 直接结束剧本
                OnScreenplayComplete(false, string.Empty);
            }
            else
            {
                if (questConf != null && !string.IsNullOrEmpty(questConf.FinishScreenplay))
                {
                    Singleton<ScreenplayManager>.Instance.StartScreenplay(questConf.FinishScreenplay, OnScreenplayComplete);
                    ScreenplayInfo play = ScreenplayManager.Instance.GetScreenplayInfo(questConf.FinishScreenplay);
                    // 每次做任务演出要Reset
                    if (play != null)
                    {
                        for (int i = 0; i < play.ActorNameList.Count; i++)
                        {
                            Person p = PersonManager.Instance.GetPerson(play.ActorNameList[i]);
                            if (p != null)
                            {
                                p.ResetForQuestPlay();
                            }
                        }
                    }
                }
            }
        }

        void OnScreenplayComplete(bool isInterrupt, string screenplayName)
        {
            Debug.LogWarning("OnScreenplayComplete = "  + screenplayName);

            if (!string.IsNullOrEmpty(CurrentProcessingQuest) && !string.IsNullOrEmpty(screenplayName))
            {
                QuestBaseInfoData questConf = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(CurrentProcessingQuest);
                if(questConf.FinishScreenplay.ToLower() != screenplayName.ToLower())
                {
                    Debug.LogWarning("OnScreenplayComplete Not Same!!!!");
                    Debug.LogWarning("questConf.FinishScreenplay = " + questConf.FinishScreenplay);
                    Debug.LogWarning("screenplayName = " + screenplayName);
                    return;
                }
            }
            SetScreenplayInterrupt(string.Empty, true);

            FinishCurrentQuest();
            if (!string.IsNullOrEmpty(_nextQuestStartScreenplay))
            {
                Singleton<ScreenplayManager>.Instance.StartScreenplay(_nextQuestStartScreenplay, delegate (bool obj, string name)
                {
                    CheckDayPrize();
                });
                _nextQuestStartScreenplay = string.Empty;
            }
            else
            {
                CheckDayPrize();
            }
        }

        public void FinishCurrrentQuestWhenUnblock()
        {
            SetScreenplayInterrupt(string.Empty, true);

            FinishCurrentQuest();
            if (!string.IsNullOrEmpty(_nextQuestStartScreenplay))
            {
                Singleton<ScreenplayManager>.Instance.StartScreenplay(_nextQuestStartScreenplay, delegate (bool obj, string name)
                {
                    CheckDayPrize();
                });
                _nextQuestStartScreenplay = string.Empty;
            }
            else
            {
                CheckDayPrize();
            }
        }

        void OnPanelEncourageComplete()
        {
            Debug.LogWarning("OnPanelEncourageComplete ");
            DayBaseInfoData dayBase = SimpleSingleton<ConfManager>.Instance.LoadDayBaseInfoSheet().GetDayBaseInfoData(_currentChapter, _currentDay);

			LuaTable imageTable = LuaManager.Instance.NewTable();
			imageTable.Set<string, int>("BonusId", dayBase.BonusId);
            
			LuaManager.OpenLuaPanel("PanelDashboard", imageTable);
			LuaManager.SafeDisposeLuaTable(ref imageTable);

            
            if (_questData.IsDayPrizeUsed == false)
            {
                SimpleSingleton<UserInfoManager>.Instance.RecieveBonus(dayBase.BonusId, true);
                _questData.IsDayPrizeUsed = true;
                SaveData();
            }
        }

        public void CancelCurrentQuest()
        {
            CurrentProcessingQuest = string.Empty;
            LuaTable messageTable = LuaManager.Instance.NewTable();
            messageTable.Set<string, int>("Star", SimpleSingleton<UserInfoManager>.Instance.Star);
            LuaManager.FireLuaEvent("OnMainInfoChanged", messageTable);
            LuaManager.SafeDisposeLuaTable(ref messageTable);
        }

        public void FinishCurrentQuest()
        {
            if (!string.IsNullOrEmpty(CurrentProcessingQuest))
            {
                FinishQuest(CurrentProcessingQuest);
                CurrentProcessingQuest = string.Empty;
            }
        }

        public void FinishQuest(string questID)
        {
            Debug.LogWarning("<color=red>FinishQuest</color> = " + questID);
            if (!_questFinished.Contains(questID) && _questProcessing.Contains(questID))
            {
                QuestBaseInfoData questBase = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(questID);
                if (SimpleSingleton<UserInfoManager>.Instance.CostStar(questBase.StarCount))
                {
                    _questProcessing.Remove(questID);
                    _questFinished.Add(questID);

                    CallQuestLua(questID, "OnQuestComplete");

                    _nextQuestStartScreenplay = CheckNewQuest(false);

                    if(questBase.Progress >= 0)
                    {
                        DayProgressLogic += questBase.Progress;
                    }
                    else
                    {
                        DayProgressLogic += _questDefaultProgress;
                    }
                    Debug.Log("dayprogresslogic"+DayProgressLogic);
                    SaveData(true);

                    GarvoraBAHelper.SendEventQuestMissionEnd(questID);
                }
            }
        }
        
        void CallQuestLua(string questID, string funcName)
        {
            string luaFileName = _dayBaseInfo.QuestLuaFile;
            string prefix = questID;
			LuaManager.Instance.DoString(string.Format("require 'Quest.{0}'", luaFileName));
            System.Action func;
            string funcComplete = string.Format("{0}_{1}", prefix, funcName);
            LuaManager.EnvInstance.Global.Get<string, System.Action>(funcComplete, out func);
            if(func == null)
            {
                Debug.LogError("Can NOT Find LuaFunction : " + funcComplete);
                return;
            }
            func();
        }

        public string CheckNewQuest(bool isNeedSave = true)
        {
            if (_dayQuestAll == null)
            {
                return string.Empty;
            }
            string newQuestScreenplay = string.Empty;
            bool isNotiNewQuest = false;
            for (int i = 0; i < _dayQuestAll.Count; ++i)
            {
                string questID = _dayQuestAll[i].QuestID;
                if (_questFinished.Contains(questID))
                {
                    continue;
                }
                if (_questProcessing.Contains(questID))
                {
                    continue;
                }

                QuestBaseInfoData questInfo = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(questID);
                if (questInfo == null)
                {
                    continue;
                }
                bool isValid = true;
                for (int j = 0; j < questInfo.RequireQuestID.Length; ++j)
                {
                    if (string.IsNullOrEmpty(questInfo.RequireQuestID[j]))
                    {
                        continue;
                    }
                    if (!IsQuestFinished(questInfo.RequireQuestID[j]))
                    {
                        isValid = false;
                        break;
                    }
                }

                if (isValid)
                {
                    isNotiNewQuest = true;
                    AddNewQuest(_dayQuestAll[i].QuestID);
                    if (!string.IsNullOrEmpty(questInfo.StartScreenplay))
                    {
                        newQuestScreenplay = questInfo.StartScreenplay;
                    }
                }
            }

            if (isNeedSave)
            {
                if (isNotiNewQuest)
                {
                    SaveData();
                }
            }
            return newQuestScreenplay;
        }

        public void AddNewQuest(string questID)
        {
            if (IsQuestFinished(questID))
            {
                return;
            }
            if (_questProcessing.Contains(questID))
            {
                return;
            }
            _questProcessing.Add(questID);

            QuestBaseInfoData questInfo = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(questID);
            bool isChainQuest = false;
            if (!string.IsNullOrEmpty(questInfo.ChainId))
            {
                string previousQuestId = FindChainPreviousQuest(questID);
                if (!string.IsNullOrEmpty(previousQuestId))
                {
                    for (int i = 0; i < _questStatList.Count; ++i)
                    {
                        if (_questStatList[i].QuestID == previousQuestId)
                        {
                            _questStatList[i].QuestID = questID;
                            isChainQuest = true;
                        }
                    }
                }
            }

            if(!isChainQuest)
            {
                QuestStat stat = new QuestStat();
                stat.QuestID = questID;
                stat.IsShowing = false;
                stat.ChainQuestFinishIndex = 0;
                _questStatList.Add(stat);
            }
            CallQuestLua(questID, "OnQuestStart");
        }
        
        public bool IsQuestFinished(string questID)
        {
            return _questFinished.Contains(questID);
        }

        public void RemoveQuestStat(QuestStat stat)
        {
            _questStatList.Remove(stat);
        }

        List<byte> _availableIndexList = new List<byte>();

        public List<QuestStat> CheckQuestStat()
        {
            int questCount = 0;
            _availableIndexList.Clear();
            for (int i = 0; i < _questStatList.Count; ++i)
            {
                if (_questStatList[i].IsShowing)
                {
                    _questStatList[i].Index = (byte)questCount;
                    questCount++;
                }

                if (IsQuestFinished(_questStatList[i].QuestID) && _questStatList[i].IsShowing) // 原QuestList完成的
                {
                    QuestBaseInfoData questInfo = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(_questStatList[i].QuestID);
                    if(string.IsNullOrEmpty(questInfo.ChainId)) // 不是ChainQuestlist
                    {
                        _questStatList[i].IsDestroying = true;
                        _availableIndexList.Add(_questStatList[i].Index);
                    }
                    else // 是ChainQuestlist
                    {
                        string nextQuestId = FindChainNextQuest(_questStatList[i].QuestID);
                        if (string.IsNullOrEmpty(nextQuestId)) // 没有下一个，可手动撤掉
                        {
                            _questStatList[i].IsDestroying = true;
                            _availableIndexList.Add(_questStatList[i].Index);
                            _questStatList[i].ChainQuestFinishIndex = GetChainQuestIndex(_questStatList[i].QuestID) + 1;
                        }
                    }
                }
            }

            // 检测新出的List的Index和Chain的变更
            for (int i = 0; i < _questStatList.Count; ++i)
            {
                if(!_questStatList[i].IsShowing) // 以前没显示的 即新出的Quest 需要一个新index
                {
                    if(_availableIndexList.Count > 0)
                    {
                        _questStatList[i].NewIndex = _availableIndexList[0];
                        _availableIndexList.RemoveAt(0);
                    }
                    else
                    {
                        _questStatList[i].NewIndex = (byte)questCount;
                        questCount++;
                    }
                    _questStatList[i].Index = _questStatList[i].NewIndex;
                }
            }

            // 还存在过剩的排队Index 有需要提前
            if (_availableIndexList.Count > 0)
            {
                for (int i = 0; i < _questStatList.Count; ++i)
                {
                    if(!_questStatList[i].IsDestroying)
                    {
                        byte desIndex = 0;
                        for (int j = 0; j < _availableIndexList.Count; ++j)
                        {
                            if (_availableIndexList[j] < _questStatList[i].Index)
                            {
                                desIndex++;
                            }
                        }
                        _questStatList[i].NewIndex = (byte)(_questStatList[i].Index - desIndex);
                    }
                }
            }
            return _questStatList;
        }

        public void OnQuestStatFinish()
        {
            for (int i = 0; i < _questStatList.Count; ++i)
            {
                _questStatList[i].ChainQuestFinishIndex = SimpleSingleton<QuestManager>.Instance.GetChainQuestIndex(_questStatList[i].QuestID);

                if (_questStatList[i].IsDestroying) // 要Destroy的东西实际移除，触发Destroy动效
                {
                    _questStatList.RemoveAt(i);
                    i--;
                }
                else if (!_questStatList[i].IsShowing) // 没有出现过的需要出现
                {
                    _questStatList[i].IsShowing = true;
                }
            }

            _questStatList.Sort((x, y) => { return x.NewIndex - y.NewIndex; });
            DayProgressRender = DayProgressLogic;
            SaveData();
        }

        // 奖励关的情况下不需要播放动画
        public void OnQuestStatFinish_Bonus()
        {
            for (int i = 0; i < _questStatList.Count; ++i)
            {
                _questStatList[i].ChainQuestFinishIndex = SimpleSingleton<QuestManager>.Instance.GetChainQuestIndex(_questStatList[i].QuestID);

                if (_questStatList[i].IsDestroying) // 要Destroy的东西实际移除，触发Destroy动效
                {
                    _questStatList.RemoveAt(i);
                    i--;
                }
            }

            _questStatList.Sort((x, y) => { return x.NewIndex - y.NewIndex; });
            DayProgressRender = DayProgressLogic;
            SaveData();
        }

        void SaveData(bool sendToServerImmediately = false)
        {
			_questData.SaveAllData();
            if (sendToServerImmediately)
            {
                SimpleSingleton<GameDataManager>.Instance.SendData();
            }
            else
            {
                hasDataChanged = true;
            }  
        }

        void OnPersistentDataLoaded()
        {
            _questData.InitFromUserData();

            for (int i = 0; i < _questFinished.Count; i++)
            {
                QuestBaseInfoData questInfo = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(_questFinished[i]);
                if (questInfo == null)
                {
                    _questFinished.RemoveAt(i);
                    i--;
                    continue;
                }

                bool findQuest = false;
                for (int j = 0; j < _dayQuestAll.Count; j++)
                {
                    if (_dayQuestAll[j].QuestID == _questFinished[i])
                    {
                        findQuest = true;
                        break;
                    }
                }

                if (!findQuest)
                {
                    _questFinished.RemoveAt(i);
                    i--;
                }
            }

            for (int i = 0; i < _questProcessing.Count; i++)
            {
                QuestBaseInfoData questInfo = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(_questProcessing[i]);
                if (questInfo == null)
                {
                    _questProcessing.RemoveAt(i);
                    i--;
                    continue;
                }

                bool findQuest = false;
                for (int j = 0; j < _dayQuestAll.Count; j++)
                {
                    if (_dayQuestAll[j].QuestID == _questProcessing[i])
                    {
                        findQuest = true;
                        break;
                    }
                }

                if (!findQuest)
                {
                    _questProcessing.RemoveAt(i);
                    i--;
                }
            }

            string chapterID = string.Empty;
            ChapterBaseInfoData[] allChapter = SimpleSingleton<ConfManager>.Instance.LoadChapterBaseInfoSheet().DataArray;
            for (int i = 0; i < allChapter.Length; i++)
            {
                if (allChapter[i].IsFirstChapter)
                {
                    chapterID = allChapter[i].ChapterID;
                    break;
                }
            }

            while (!string.IsNullOrEmpty(chapterID))
            {
                ChapterBaseInfoData chapter = SimpleSingleton<ConfManager>.Instance.LoadChapterBaseInfoSheet().GetChapterBaseInfoData(chapterID);
                if (chapter == null)
                {
                    break;
                }

                bool findChapter = false;
                for (int j = 0; j < chapter.DayCount; j++)
                {
                    if (chapterID == _currentChapter && j == _currentDay)
                    {
                        findChapter = true;
                        break;
                    }
                    DayBaseInfoData dayBase = SimpleSingleton<ConfManager>.Instance.LoadDayBaseInfoSheet().GetDayBaseInfoData(chapterID, j);

                    string luaFileName = dayBase.QuestLuaFile;
                    string prefix = chapterID + "_Day" + j + "_Total";
                    LuaManager.Instance.DoString(string.Format("require 'Quest.{0}'", luaFileName));
                    System.Action func;
                    string funcComplete = string.Format("{0}_{1}", prefix, "OnQuestComplete");
                    LuaManager.EnvInstance.Global.Get(funcComplete, out func);
                    if (func == null)
                    {
                        Debug.LogError("Can NOT Find LuaFunction : " + funcComplete);
                    }
                    else
                    {
                        func();
                    }
                }

                if (findChapter)
                {
                    break;
                }

                chapterID = chapter.NextChapter;
            }

            if (_questFinished.Count == 0)
            {
                Debug.LogError("No Quest Data!!!");
                CheckNewQuest();
                IsLoading = false;
            }
            IsLoading = false;

            //OnStartQuestFinish -  调用顺序要视为和完成任务调用顺序一致

            List<string> callFinishList = new List<string>();
            List<string> callStartList = new List<string>();
            List<string> requireNeedList = new List<string>();
            bool checkFinish = true;
            bool isCalled = false;
            while (checkFinish || isCalled)
            {
                checkFinish = false;
                isCalled = false;

                //checkOnQuestStart
                for (int i = 0; i < _questFinished.Count; i++)
                {
                    string questID = _questFinished[i];
                    if (callStartList.Contains(questID))
                    {
                        continue;
                    }

                    QuestBaseInfoData questInfo = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(questID);

                    bool isValid = true;
                    for (int j = 0; j < questInfo.RequireQuestID.Length; ++j)
                    {
                        if (string.IsNullOrEmpty(questInfo.RequireQuestID[j]))
                        {
                            continue;
                        }

                        if (!requireNeedList.Contains(questInfo.RequireQuestID[j]))
                        {
                            isValid = false;
                            break;
                        }
                    }

                    if (isValid)
                    {
                        CallQuestLua(questID, "OnQuestStart");
                        isCalled = true;
                        callStartList.Add(questID);
                    }
                }

                for (int i = 0; i < _questProcessing.Count; i++)
                {
                    string questID = _questProcessing[i];
                    if (callStartList.Contains(questID))
                    {
                        continue;
                    }

                    QuestBaseInfoData questInfo = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(questID);

                    bool isValid = true;
                    for (int j = 0; j < questInfo.RequireQuestID.Length; ++j)
                    {
                        if (string.IsNullOrEmpty(questInfo.RequireQuestID[j]))
                        {
                            continue;
                        }

                        if (!requireNeedList.Contains(questInfo.RequireQuestID[j]))
                        {
                            isValid = false;
                            break;
                        }
                    }

                    if (isValid)
                    {
                        CallQuestLua(questID, "OnQuestStart");
                        isCalled = true;
                        callStartList.Add(questID);
                    }
                }

                // checkOnComplete
                if (!isCalled)
                {
                    for (int j = 0; j < callStartList.Count; j++)
                    {
                        string questID = callStartList[j];
                        if (requireNeedList.Contains(questID))
                        {
                            continue;
                        }

                        if (_questFinished.Contains(questID))
                        {
                            CallQuestLua(questID, "OnQuestComplete");
                            checkFinish = true;
                            requireNeedList.Add(questID);

                        }
                    }
                }
            }
        }

        public void CheckDayPrize()
        {
            Debug.Log("CheckDayProgressFinish!!" + DayProgressLogic);
            if (IsDayProgressFinished())
            {
                Debug.Log("CheckDayPrize!!");
				if (_questData.IsDayPrizeUsed == false)
				{
					DayBaseInfoData dayBase = SimpleSingleton<ConfManager>.Instance.LoadDayBaseInfoSheet().GetDayBaseInfoData(_currentChapter, _currentDay);
					SimpleSingleton<UserInfoManager>.Instance.RecieveBonus(dayBase.BonusId, false);
					_questData.IsDayPrizeUsed = true;
					SaveData();

					LuaTable messageTable = LuaManager.Instance.NewTable();
					messageTable.Set<string, int>("BonusId", dayBase.BonusId);
					messageTable.Set<string, bool>("IsMailBonus", false);
					messageTable.Set<string, System.Action>("OnFinish", OnDayPrizeComplete);

					LuaManager.OpenLuaPanel("PanelDayOverBonus2", messageTable);
					Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.GiftOpen);
					LuaManager.SafeDisposeLuaTable(ref messageTable);
				}
				else
				{
					CheckFinishDay();
				}
            }
        }
        
        public void OnDayPrizeComplete()
        {
            if(!_questData.IsDayPrizeUsed)
            {
                SaveData();
            }
            CheckFinishDay();
        }

        public void CheckFinishDay()
        {
            Debug.LogWarning("CheckFinishDay" + " : " + IsDayFinished());
            if (IsDayFinished())
            {
                FinishDay();
            }
        }

        public void FinishDay()
        {
            ChapterBaseInfoData chapter = SimpleSingleton<ConfManager>.Instance.LoadChapterBaseInfoSheet().GetChapterBaseInfoData(_currentChapter);
            Debug.Log("finish currentday "+ _currentDay);
            Debug.Log("chapter data daycount "+chapter.DayCount);
            if (_currentDay == chapter.DayCount - 1)
            {
                Debug.Log("advance chapter");
                UnlockBonusLevel(_currentChapter);
                AdvanceChapter();
            }
            else
            {
                Debug.Log("advance one day");
                AdvanceDay();
            }
            SimpleSingleton<UserInfoManager>.Instance.SaveData();
            SaveData();
        }

        public bool IsDayProgressFinished()
        {
            bool result = false;

            if (DayProgressLogic >= 99.9f)
            {
                result = true;
            }

            return result;
        }

        public bool IsDayFinished()
        {
            bool result = false;

            Debug.Log("questprocessing count "+_questProcessing.Count);
            if (DayProgressLogic >= 99.9f && _questProcessing.Count == 0)
            {
                result = true;
            }
            
            return result;
        }

        public int GetChainQuestCount(string chainId)
        {
            if(!_chainDataDict.ContainsKey(chainId))
            {
                return 1;
            }
            return _chainDataDict[chainId].Count;
        }

        public int GetChainQuestFinishCount(string chainId)
        {
            int finishCount = 0;
            if(!_chainDataDict.ContainsKey(chainId))
            {
                return finishCount;
            }

            List<string> list = _chainDataDict[chainId];
            for (int i = 0; i < list.Count; i++)
            {
                if(_questFinished.Contains(list[i]))
                {
                    finishCount++;
                }
            }

            return finishCount;
        }

        public string FindChainNextQuest(string questId)
        {
            QuestBaseInfoData questData = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(questId);
            if(!_chainDataDict.ContainsKey(questData.ChainId))
            {
                return string.Empty;
            }

            List<string> list = _chainDataDict[questData.ChainId];
            for (int i = 0; i < list.Count; i++)
            {
                if(list[i] == questId)
                {
                    continue;
                }

                QuestBaseInfoData chainPreQuestData = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(list[i]);
                for (int j = 0; j < chainPreQuestData.RequireQuestID.Length; j++)
                {
                    if(questId == chainPreQuestData.RequireQuestID[j])
                    {
                        return list[i];
                    }
                }
            }

            return string.Empty;
        }

        public string FindChainPreviousQuest(string questId)
        {
            QuestBaseInfoData questData = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(questId);
            if(!_chainDataDict.ContainsKey(questData.ChainId))
            {
                return string.Empty;
            }

            List<string> list = _chainDataDict[questData.ChainId];
            for (int i = 0; i < list.Count; i++)
            {
                if(list[i] == questId)
                {
                    continue;
                }

                for (int j = 0; j < questData.RequireQuestID.Length; j++)
                {
                    if(list[i] == questData.RequireQuestID[j])
                    {
                        return list[i];
                    }
                }
            }

            return string.Empty;
        }

        //Chain任务的index，0为第一
        public int GetChainQuestIndex(string questId)
        {
            int index = 0;
            string previousQuest = FindChainPreviousQuest(questId);
            while(!string.IsNullOrEmpty(previousQuest))
            {
                index++;
                previousQuest = FindChainPreviousQuest(previousQuest);
            }
            return index;
        }

		public List<string> GetQuestList()
		{
			return GetQuestList(_currentChapter, _currentDay);
		}

        public List<string> GetQuestList(string chapterId, int day)
        {
            if (string.IsNullOrEmpty(chapterId))
            {
                return null;
            }

            if (_questList != null)
            {
                return _questList;
            }
            _questList = new List<string>();
            _questListTmp.Clear();

            _dayQuestAll = SimpleSingleton<ConfManager>.Instance.LoadDayQuestInfoSheet().GetDayQuestInfoDataList(chapterId, day);
            for (int i = 0; i < _dayQuestAll.Count; ++i)
            {
                _questListTmp.Add(_dayQuestAll[i].QuestID);
            }

            bool hasQuestChange = true;
            while(_questListTmp.Count != 0 && hasQuestChange != false)
            {
                hasQuestChange = false;
                for(int i =0; i < _questListTmp.Count; i++)
                {
                    string nextQuestID = _questListTmp[i];
                    QuestBaseInfoData nextQuestInfo = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(nextQuestID);

                    bool isValid = true;
                    for (int j = 0; j < nextQuestInfo.RequireQuestID.Length; j++)
                    {
                        if (string.IsNullOrEmpty(nextQuestInfo.RequireQuestID[j]))
                        {
                            continue;
                        }

                        if (!_questList.Contains(nextQuestInfo.RequireQuestID[j]))
                        {
                            isValid = false;
                            break;
                        }
                    }

                    if (isValid)
                    {
                        _questList.Add(_questListTmp[i]);
                        _questListTmp.RemoveAt(i);
                        hasQuestChange = true;
                        i--;
                    }
                }
            }

            if(_questListTmp.Count > 0)
            {
                Debug.LogError("有任务不存在于任务序列中");
            }

            return _questList;
        }

        public void GoToQuestInList(string questId)
        {
            bool isValid = false;

            if(IsQuestFinished(questId)) //指定任务已经完成，重置任务进度
            {
                ResetQuestProgress();
                InitQuest();
            }

            List<string> list = GetQuestList();
            _questListTmp.Clear();
            string nextQuest = string.Empty;

            for (int i = 0; i < list.Count; i++)
            {
                string currQuestId = list[i];
                if(!IsQuestFinished(currQuestId))
                {
                    _questListTmp.Add(currQuestId);
                }
                if(currQuestId == questId)
                {
                    isValid = true;
                    if(i + 1 < list.Count)
                    {
                        nextQuest = list[i + 1];
                    }
                    break;
                }
            }

            if(isValid)
            {
                for (int i = 0; i < _questListTmp.Count; i++)
                {
                    if(i > 0)
                    {
                        FastStart(_questListTmp[i]);
                    }
                    FastFinish(_questListTmp[i]);
                }

                if(!string.IsNullOrEmpty(nextQuest))
                {
                    FastStart(nextQuest);
                }
            }

            _questProcessing.Clear();
            _questStatList.Clear();
            CheckNewQuest(false);

            for(int j = 0; j < _questStatList.Count; j++)
            {
                _questStatList[j].IsShowing = true;
            }

            DayProgressRender = DayProgressLogic;
        }
        


        private void FastFinish(string questId)
        {
            CallQuestLua(questId, "OnQuestComplete");
            _questFinished.Add(questId);

            QuestBaseInfoData questInfo = SimpleSingleton<ConfManager>.Instance.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(questId);
            if(questInfo.Progress >= 0)
            {
                DayProgressLogic += questInfo.Progress;
            }
            else
            {
                DayProgressLogic += _questDefaultProgress;
            }
        }

        private void FastStart(string questId)
        {
            CallQuestLua(questId, "OnQuestStart");
        }
        

        public void ResetQuestProgress()
        {
            Debug.Log("reset progress");
            Singleton<AutoPlotAIManager>.Instance.ClearAllPlots();

            _questFinished.Clear();
            _questProcessing.Clear();
            _questStatList.Clear();
            _questData.MemoryPiece.Clear();
            _questData.IsDayPrizeUsed = false;

            DayProgressLogic = 0;
            DayProgressRender = 0;

            _questList = null;
            SaveData();
        }

        public void ClearQuestList()
        {
            _questList = null;
        }

        int photoMemoryPieceNum = 6;
        public void AddMemoryPiece(QuestBaseInfoData questInfo)
        {
            int pieceId = questInfo.MemoryPiece;
            if (pieceId != 0 && !_questData.MemoryPiece.Contains(pieceId))
            {
                Debug.Log("Add Memory Piece " + pieceId);
                _questData.MemoryPiece.Add(pieceId);
                _questData.SaveAllData();
            }
        }

        public bool HasAllMemoryPiece()
        {
            bool result = false;

            if(_questData.MemoryPiece.Count >= photoMemoryPieceNum)
            {
                result = true;
            }

            return result;
        }

        public void AdvanceDay()
        {
            SimpleSingleton<UserInfoManager>.Instance.Info.Day += 1;
            ResetQuestProgress();
            InitQuest();
        }

        public void AdvanceChapter()
        {
            ChapterBaseInfoData chapter = SimpleSingleton<ConfManager>.Instance.LoadChapterBaseInfoSheet().GetChapterBaseInfoData(_currentChapter);
            string nextChapter = chapter.NextChapter;
            if (string.IsNullOrEmpty(nextChapter))
            {
                Debug.Log("this is the last chapter");
                return;
            }
            SimpleSingleton<UserInfoManager>.Instance.Info.Chapter = nextChapter;
            SimpleSingleton<UserInfoManager>.Instance.Info.Day = 0;
            ResetQuestProgress();
            InitQuest();
        }

        public void UnlockBonusLevel(string chapterFinished)
        {
            ChapterBaseInfoData chapter = SimpleSingleton<ConfManager>.Instance.LoadChapterBaseInfoSheet().GetChapterBaseInfoData(_currentChapter);
            string bonusQuest = chapter.BonusQuest;
            if(string.IsNullOrEmpty(bonusQuest))
            {
                Debug.Log("no bonus level");
                return;
            }
            if(!SimpleSingleton<UserInfoManager>.Instance.Info.BonusLevelUnlocked.Contains(bonusQuest))
            {
                SimpleSingleton<UserInfoManager>.Instance.Info.BonusLevelUnlocked.Add(bonusQuest);
                SimpleSingleton<UserInfoManager>.Instance.Info.SaveAllData();
            }
        }

        string ShowingBonusLevel = string.Empty;

        public void FinishBonusLevel(string bonusLevelId)
        {
            if(!SimpleSingleton<UserInfoManager>.Instance.Info.BonusLevelFinished.Contains(bonusLevelId))
            {
                SimpleSingleton<UserInfoManager>.Instance.Info.BonusLevelFinished.Add(bonusLevelId);
                ShowingBonusLevel = bonusLevelId;
                SimpleSingleton<UserInfoManager>.Instance.Info.SaveAllData();
            }
        }

        public void CheckMemoryBookAnimation()
        {
            if(!string.IsNullOrEmpty(ShowingBonusLevel))
            {
                LuaTable messageTable = LuaManager.Instance.NewTable();
                messageTable.Set<string, string>("bonusLevel", ShowingBonusLevel);
                LuaManager.OpenLuaPanel("PanelMemoryBook", messageTable);
                LuaManager.SafeDisposeLuaTable(ref messageTable);
            }
        }

        public void ResetShowingBonusLevel()
        {
            ShowingBonusLevel = string.Empty;
        }
    }
}
