/*
 * Loads per-texture portrait settings from a configuration asset and keeps them in a dictionary
 * keyed by texture name, so callers can look up a texture's data or its face offset. The singleton
 * fills the dictionary in Awake only when the active scene is named PortraitEditor; in other
 * scenes LoadData has to be called before lookups find anything. An unknown name yields null from
 * GetPortraitData and Vector3.zero from GetPortraitFaceOffset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using PelviRio;
using XLua;

namespace Garvora.Construct
{
	[LuaCallCSharp]
	public class PortraitTextureEditor : Singleton<PortraitTextureEditor>
	{
		private static readonly string PortraitPath = "Assets/AssetConstruct/Resources/Texture/Comic/";
		public static readonly string Confpath = "Assets/AssetConstruct/Resources/Configure/portrait_info.asset";

		private List<string> _portraitFileNameList;

		public Image ImagePortrait;
		public Image ImageFace;

		/// <summary>
		/// Keyed by TexName; if the asset lists the same name twice, LoadData assigns through the
		/// indexer, so the later entry wins without an exception.
		/// </summary>
		private Dictionary<string, PortraitData> _portraitDataDict = new Dictionary<string, PortraitData>();

		public PortraitData GetPortraitData(string texName)
		{
			if (_portraitDataDict.ContainsKey(texName))
			{
				return _portraitDataDict[texName];
			}
			return null;
		}

		public Vector3 GetPortraitFaceOffset(string texName)
		{
			PortraitData data = GetPortraitData(texName);
			if (data != null)
			{
				return data.FaceOffset;
			}
			return Vector3.zero;
		}

		protected override void Awake()
		{
			base.Awake();
			if (IsDuplicate)
				return;

			if (SceneManager.GetActiveScene().name == "PortraitEditor")
			{
				LoadData();
			}
		}

		public void LoadData()
		{
			_portraitDataDict.Clear();
			PortraitDataList portraitDataList = GameAssetManager.LoadAssetSync<PortraitDataList>(Confpath);
			if (portraitDataList != null)
			{
				for (int i = 0; i < portraitDataList.dataList.Count; i++)
				{
					_portraitDataDict[portraitDataList.dataList[i].TexName] = portraitDataList.dataList[i];
				}
			}
		}

	}
}
