/*
 * Holds quest progress in three forms: in-memory properties, locally stored preferences and a
 * protobuf message. Each of the eight stored values has a property plus Save, Init and Clear
 * methods, which write, load or delete it through RoninPlayerPref under a fixed "QuestData__" key
 * together with Tag. InitFromUserData loads all of them, SaveAllData writes all of them and
 * DeleteAllData removes all stored entries. GenerateProtoData copies the current values into a
 * ProtoQuestData for upload. OverwriteQuestData copies a received one back in and then saves
 * everything locally.
 */
using System;
using System.Collections.Generic;
using Garvora;
using Google.Protobuf.Collections;
using Protocol;
using TalbeDex;
using UnityEngine;
using XLua;

namespace Garvora.Construct
{
	[Serializable]
	[LuaCallCSharp(GenFlag.No)]
	public class QuestData
	{
		/// <summary>
		/// The setter replaces the list instance, and the Save methods persist whatever instance is
		/// current when they run.
		/// </summary>
		public List<string> QuestFinished
		{
			get
			{
				return _QuestFinished;
			}
			set
			{
				_QuestFinished = value;
			}
		}

		public void SaveQuestFinished()
		{
			RoninPlayerPref.SaveObjectList<string>(Tag, "QuestData__QuestFinished", _QuestFinished);
		}

		/// <summary>
		/// Falls back to a new empty list when nothing is stored under the key.
		/// </summary>
		private void InitQuestFinished()
		{
			this._QuestFinished = RoninPlayerPref.GetObjectList<string>(Tag, "QuestData__QuestFinished", new List<string>());
		}

		/// <summary>
		/// Removes only the stored entry; the in-memory list keeps its contents, so a later
		/// SaveQuestFinished writes them back.
		/// </summary>
		public void ClearQuestFinished()
		{
			RoninPlayerPref.DeleteObjectList<string>(Tag, "QuestData__QuestFinished");
		}

		public List<string> QuestProcessing
		{
			get
			{
				return _QuestProcessing;
			}
			set
			{
				_QuestProcessing = value;
			}
		}

		public void SaveQuestProcessing()
		{
			RoninPlayerPref.SaveObjectList<string>(Tag, "QuestData__QuestProcessing", _QuestProcessing);
		}

		private void InitQuestProcessing()
		{
			this._QuestProcessing = RoninPlayerPref.GetObjectList<string>(Tag, "QuestData__QuestProcessing", new List<string>());
		}

		public void ClearQuestProcessing()
		{
			RoninPlayerPref.DeleteObjectList<string>(Tag, "QuestData__QuestProcessing");
		}

		/// <summary>
		/// Per-quest records, which GenerateProtoData and OverwriteQuestData map field by field to
		/// and from QuestInfo.
		/// </summary>
		public List<QuestStat> QuestStatList
		{
			get
			{
				return _QuestStatList;
			}
			set
			{
				_QuestStatList = value;
			}
		}

		public void SaveQuestStatList()
		{
			RoninPlayerPref.SaveObjectList<QuestStat>(Tag, "QuestData__QuestStatList", _QuestStatList);
		}

		private void InitQuestStatList()
		{
			this._QuestStatList = RoninPlayerPref.GetObjectList<QuestStat>(Tag, "QuestData__QuestStatList", new List<QuestStat>());
		}

		public void ClearQuestStatList()
		{
			RoninPlayerPref.DeleteObjectList<QuestStat>(Tag, "QuestData__QuestStatList");
		}

		public float DayProgressLogic
		{
			get
			{
				return _DayProgressLogic;
			}
			set
			{
				_DayProgressLogic = value;
			}
		}

		public void SaveDayProgressLogic()
		{
			RoninPlayerPref.SaveFloat(Tag, "QuestData__DayProgressLogic", _DayProgressLogic);
		}

		private void InitDayProgressLogic()
		{
			// Loads 0 when the key has never been saved.
			this._DayProgressLogic = RoninPlayerPref.GetFloat(Tag, "QuestData__DayProgressLogic", 0f);
		}

		public void ClearDayProgressLogic()
		{
			RoninPlayerPref.DeleteFloat(Tag, "QuestData__DayProgressLogic");
		}

		public float DayProgressRender
		{
			get
			{
				return _DayProgressRender;
			}
			set
			{
				_DayProgressRender = value;
			}
		}

		public void SaveDayProgressRender()
		{
			RoninPlayerPref.SaveFloat(Tag, "QuestData__DayProgressRender", _DayProgressRender);
		}

		private void InitDayProgressRender()
		{
			this._DayProgressRender = RoninPlayerPref.GetFloat(Tag, "QuestData__DayProgressRender", 0f);
		}

		public void ClearDayProgressRender()
		{
			RoninPlayerPref.DeleteFloat(Tag, "QuestData__DayProgressRender");
		}

		public bool IsDayPrizeUsed
		{
			get
			{
				return _IsDayPrizeUsed;
			}
			set
			{
				_IsDayPrizeUsed = value;
			}
		}

		public void SaveIsDayPrizeUsed()
		{
			RoninPlayerPref.SaveBool(Tag, "QuestData__IsDayPrizeUsed", _IsDayPrizeUsed);
		}

		private void InitIsDayPrizeUsed()
		{
			// Loads false when the key has never been saved.
			this._IsDayPrizeUsed = RoninPlayerPref.GetBool(Tag, "QuestData__IsDayPrizeUsed", false);
		}

		public void ClearIsDayPrizeUsed()
		{
			RoninPlayerPref.DeleteBool(Tag, "QuestData__IsDayPrizeUsed");
		}

		public string ScreenplayInterrupt
		{
			get
			{
				return _ScreenplayInterrupt;
			}
			set
			{
				_ScreenplayInterrupt = value;
			}
		}

		public void SaveScreenplayInterrupt()
		{
			RoninPlayerPref.SaveString(Tag, "QuestData__ScreenplayInterrupt", _ScreenplayInterrupt);
		}

		private void InitScreenplayInterrupt()
		{
			// Loads string.Empty when the key has never been saved.
			this._ScreenplayInterrupt = RoninPlayerPref.GetString(Tag, "QuestData__ScreenplayInterrupt", string.Empty);
		}

		public void ClearScreenplayInterrupt()
		{
			RoninPlayerPref.DeleteString(Tag, "QuestData__ScreenplayInterrupt");
		}

		public List<int> MemoryPiece
		{
			get
			{
				return _MemoryPiece;
			}
			set
			{
				_MemoryPiece = value;
			}
		}

		public void SaveMemoryPiece()
		{
			RoninPlayerPref.SaveObjectList<int>(Tag, "QuestData__MemoryPiece", _MemoryPiece);
		}

		private void InitMemoryPiece()
		{
			this._MemoryPiece = RoninPlayerPref.GetObjectList<int>(Tag, "QuestData__MemoryPiece", new List<int>());
		}

		public void ClearMemoryPiece()
		{
			RoninPlayerPref.DeleteObjectList<int>(Tag, "QuestData__MemoryPiece");
		}

		/// <summary>
		/// Each Init replaces its field with the stored value or its default, so in-memory edits
		/// not yet saved are lost.
		/// </summary>
		public void InitFromUserData()
		{
			this.InitQuestFinished();
			this.InitQuestProcessing();
			this.InitQuestStatList();
			this.InitDayProgressLogic();
			this.InitDayProgressRender();
			this.InitIsDayPrizeUsed();
			this.InitScreenplayInterrupt();
			this.InitMemoryPiece();
		}

		public void SaveAllData()
		{
			this.SaveQuestFinished();
			this.SaveQuestProcessing();
			this.SaveQuestStatList();
			this.SaveDayProgressLogic();
			this.SaveDayProgressRender();
			this.SaveIsDayPrizeUsed();
			this.SaveScreenplayInterrupt();
			this.SaveMemoryPiece();
		}

		/// <summary>
		/// Only stored entries are removed; every property keeps its current value until the next
		/// Init.
		/// </summary>
		public void DeleteAllData()
		{
			this.ClearQuestFinished();
			this.ClearQuestProcessing();
			this.ClearQuestStatList();
			this.ClearDayProgressLogic();
			this.ClearDayProgressRender();
			this.ClearIsDayPrizeUsed();
			this.ClearScreenplayInterrupt();
			this.ClearMemoryPiece();
		}

		public void Init()
		{
		}

		/// <summary>
		/// Passed with the fixed key on every Save, Init and Clear call.
		/// </summary>
		public string Tag
		{
			get
			{
				return GetTag();
			}
		}

		private string GetTag()
		{
			return string.Empty;
		}

		public ProtoQuestData GenerateProtoData()
		{
			ProtoQuestData protoQuestData = new ProtoQuestData();
			protoQuestData.DayProgressRender = DayProgressRender;
			protoQuestData.DayProgressLogic = DayProgressLogic;
			// Elements are appended to the message's repeated fields; because the message is new,
			// it holds exactly the current contents.
			ListUtility.AddElementsToList<string>(protoQuestData.QuestFinished, this.QuestFinished);
			ListUtility.AddElementsToList<string>(protoQuestData.QuestProcessing, this.QuestProcessing);
			protoQuestData.IsDayPrizeUsed = IsDayPrizeUsed;
			protoQuestData.ScreenplayInterrupt = ScreenplayInterrupt;
			// The setter can make this null, in which case the quest records are left out and the
			// rest of the message is still built.
			if (QuestStatList != null)
			{
				for (int i = 0; i < QuestStatList.Count; i++)
				{
					QuestInfo questInfo = new QuestInfo();
					questInfo.Index = QuestStatList[i].Index;
					questInfo.NewIndex = QuestStatList[i].NewIndex;
					questInfo.QuestID = QuestStatList[i].QuestID;
					questInfo.ChainQuestFinishIndex = QuestStatList[i].ChainQuestFinishIndex;
					questInfo.IsDestroying = QuestStatList[i].IsDestroying;
					questInfo.IsShowing = QuestStatList[i].IsShowing;
					protoQuestData.QuestStats.Add(questInfo);
				}
			}
			ListUtility.AddElementsToList<int>(protoQuestData.MemoryPieces, this.MemoryPiece);
			return protoQuestData;
		}

		public void OverwriteQuestData(ProtoQuestData questData)
		{
			// A null message leaves every value and every stored entry untouched.
			if (questData != null)
			{
				DayProgressRender = questData.DayProgressRender;
				DayProgressLogic = questData.DayProgressLogic;
				// Lists are cleared and refilled in place, so code holding these list instances
				// sees the new contents. This requires that none of the four list properties has
				// been set to null.
				QuestFinished.Clear();
				ListUtility.AddElementsToList<string>(this.QuestFinished, questData.QuestFinished);
				QuestProcessing.Clear();
				ListUtility.AddElementsToList<string>(this.QuestProcessing, questData.QuestProcessing);
				IsDayPrizeUsed = questData.IsDayPrizeUsed;
				ScreenplayInterrupt = questData.ScreenplayInterrupt;
				QuestStatList.Clear();
				for (int i = 0; i < questData.QuestStats.Count; i++)
				{
					QuestStat questStat = new QuestStat();
					// The proto index is narrowed to byte; in an unchecked context only the low 8
					// bits remain, so 300 becomes 44.
					questStat.Index = (byte)questData.QuestStats[i].Index;
					questStat.NewIndex = (byte)questData.QuestStats[i].NewIndex;
					questStat.QuestID = questData.QuestStats[i].QuestID;
					questStat.ChainQuestFinishIndex = questData.QuestStats[i].ChainQuestFinishIndex;
					questStat.IsDestroying = questData.QuestStats[i].IsDestroying;
					questStat.IsShowing = questData.QuestStats[i].IsShowing;
					this.QuestStatList.Add(questStat);
				}
				MemoryPiece.Clear();
				ListUtility.AddElementsToList<int>(this.MemoryPiece, questData.MemoryPieces);
				// Saving last makes local storage match the server copy, so the next
				// InitFromUserData reloads it.
				SaveAllData();
			}
		}

		/// <summary>
		/// Initialized empty so the object can be used before InitFromUserData runs.
		/// </summary>
		private List<string> _QuestFinished = new List<string>();

		private List<string> _QuestProcessing = new List<string>();

		private List<QuestStat> _QuestStatList = new List<QuestStat>();

		private float _DayProgressLogic;

		private float _DayProgressRender;

		private bool _IsDayPrizeUsed;

		private string _ScreenplayInterrupt = string.Empty;

		private List<int> _MemoryPiece = new List<int>();

		private string _currentChapter;

		private int _currentDay;
	}
}
