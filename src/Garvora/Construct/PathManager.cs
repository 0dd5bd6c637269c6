/*
 * Loads and holds the pathfinding point graph and the per-region start point table. Init
 * instantiates the prefab and calls LoadPathData. It then waits on IsLoading until OnLoadComplete
 * has deserialized the graph bytes, which come from persistent storage when a saved file exists
 * during play and otherwise from streaming assets. Finally it caches the first PointGraph and
 * deactivates the object. Start points are node GUIDs grouped by region GUID in a GamePathData
 * asset. SavePathData writes the graph back only outside play mode and then prunes start entries
 * whose nodes no longer exist.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;
using Garvora.Common;
using Pathfinding.Serialization;
using PelviRio;
using Garvora.SQLData;

namespace Garvora.Construct
{
	[ExecuteInEditMode]
	public class PathManager : Singleton<PathManager> 
	{
		private const string PersistentFileName = "UserPathData.bin";
		private const string GamePathDataPath = "Assets/AssetConstruct/Resources/Configure/path_gameplay.asset";
		
		[SerializeField]
		private AstarPath AstarPathInstance = null;
		
		private PointGraph _pointGraph;
		private bool IsLoading = false;
		[NonSerialized]
		private GamePathData _gamePathData = null;

		public PointGraph PathPointGraph { get{ return _pointGraph;} }

		public PointNode[] Points
		{
			get
			{
				if (PathPointGraph != null)
				{
					return PathPointGraph.nodes;
				}
				return null;
			}
		}

		public static IEnumerator Init()
		{
			GameObject prefab = GameAssetManager.LoadPrefab("Prefab/PathManager");
			GameObject.Instantiate(prefab);
			yield return null;
			
			Singleton<PathManager>.Instance.LoadPathData();

			// OnLoadComplete clears IsLoading, including when it receives null bytes.
			while (Singleton<PathManager>.Instance.IsLoading)
			{
				yield return null;
			}

			// Looked up again after loading; when no bytes arrived, this finds whatever graphs the
			// AstarPath already holds.
			Singleton<PathManager>.Instance._pointGraph = Singleton<PathManager>.Instance.FindPointGraph();
			Singleton<PathManager>.Instance.SetEnable(false);
		}

		public void SetEnable(bool enable)
		{
			this.gameObject.SetActive(enable);
		}

		public PointNode FindPointNode(string guid)
		{
			if (PathPointGraph == null)
			{
				return null;
			}

			return PathPointGraph.FindNode(guid);
		}

		private readonly List<Vector3> _positionListRet = new List<Vector3>();
		/// <summary>
		/// The returned list is one shared buffer that is cleared on every call, so callers must
		/// copy it before calling again. GUIDs the graph cannot resolve are skipped.
		/// </summary>
		public List<Vector3> FindStartPosition(string regionGUID)
		{
			Debug.LogWarning("FindStartPosition regionGUID = " + regionGUID);
			_positionListRet.Clear();
			List<string> searchPoints = _gamePathData.FindStartPosition(regionGUID);
			if (searchPoints == null || searchPoints.Count == 0)
			{
				Debug.LogError("No Points in " + regionGUID);
				return _positionListRet;
			}

			for (int i = 0; i < searchPoints.Count; i++)
			{
				PointNode node = FindPointNode(searchPoints[i]);
				if (node != null)
				{
					_positionListRet.Add(node.worldPosition);
				}
			}
			
			return _positionListRet;
		}

		private void LoadPathData()
		{
			IsLoading = true;

			// The saved persistent file is used only in play mode; in the editor the streaming
			// copy is always read.
			if (File.Exists(Application.persistentDataPath + "/" + PersistentFileName) && Application.isPlaying)
			{
				ConstructUtility.LoadPersistentData(PersistentFileName, OnLoadComplete);
			}
			else
			{
				ConstructUtility.LoadSteamingData("PathData/" + PersistentFileName, OnLoadComplete);
			}

			// Loaded synchronously and independently of the graph callback. If it is missing, an
			// empty GamePathData is created so later calls have an object to work with.
			_gamePathData = GameAssetManager.LoadAssetSync<GamePathData>(GamePathDataPath);
			if (_gamePathData == null)
			{
				Debug.LogError("Load Conf Failed");
				_gamePathData = ScriptableObject.CreateInstance<GamePathData>();
			}
		}

		private void OnLoadComplete(byte[] bytes)
		{
			if (bytes == null)
			{
				IsLoading = false;
				return;
			}

			AstarPathInstance.data.DeserializeGraphs(bytes);
			IsLoading = false;

			this._pointGraph = FindPointGraph();
		}

		private PointGraph FindPointGraph()
		{
			PointGraph ret = null;
			
			if (AstarPathInstance == null)
			{
				AstarPathInstance = GetComponent<AstarPath>();
			}
			
			if(AstarPathInstance == null)
			{
				return null;
			}

			for (int i = 0; i < AstarPathInstance.graphs.Length; i++)
			{
				// Returns the first PointGraph in the graph array, or null if there is none.
				if (AstarPathInstance.graphs[i] is PointGraph)
				{
					ret = AstarPathInstance.graphs[i] as PointGraph;
					break;
				}
			}

			return ret;
		}

		public void SwitchStartPoint(PointNode node)
		{
			// The node flag is toggled first and then mirrored into the region found under the
			// node's position. If no ground region contains the node, only the flag changes.
			node.IsStartPoint = !node.IsStartPoint;
			if (_gamePathData == null)
			{
				_gamePathData = ScriptableObject.CreateInstance<GamePathData>();
			}

			Region findRegion = Singleton<RegionManager>.Instance.FindGroundRegion(null, node.worldPosition);
			if (findRegion != null)
			{
				if (node.IsStartPoint == false)
				{
					_gamePathData.RemoveStartPoint(node.Guid, findRegion.GUID);
				}
				else
				{
					_gamePathData.AddStartPoint(node.Guid, findRegion.GUID);
				}
			}
		}
		
		/// <summary>
		/// Reloads the start point table and sets IsStartPoint on every stored node the graph can
		/// resolve. It only sets flags and never clears them.
		/// </summary>
		public void RefreshAfterScan()
		{
			//Refresh Path Point Data
			_gamePathData =
				Singleton<GameAssetManager>.Instance.LoadAsset<GamePathData>(GamePathDataPath, false);
			if (_gamePathData == null)
			{
				_gamePathData = ScriptableObject.CreateInstance<GamePathData>();
			}

			for (int i = 0; i < _gamePathData.RegionStartPointList.Count; i++)
			{
				List<string> pointList = _gamePathData.RegionStartPointList[i].StartPointList;
				for (int j = 0; j < pointList.Count; j++)
				{
					PointNode node = FindPointNode(pointList[j]);
					if (node != null)
					{
						node.IsStartPoint = true;
					}
				}
			}
		}

		public void SetPointWalkable(string guid, bool isWalkable)
		{
			if (PathPointGraph != null)
			{
				PathPointGraph.FindNode(guid).Walkable = isWalkable;
			}
		}

		public void SavePathData()
		{
			SerializeSettings settings = new SerializeSettings();
			settings.nodes = true;
			// Graphs are serialized with node data included before the play-mode check. A call
			// during play therefore throws after serializing and skips the pruning below.
			byte[] pathData = AstarPathInstance.data.SerializeGraphs(settings);

			//预览路点状态下编辑，保存到文件
			if (!Application.isPlaying)
			{
				ConstructUtility.SaveStreamingData("PathData/" + PersistentFileName, pathData);
			}
			else
			{
				throw new Exception("Not Allow To Save Path Data When Game Is Running!");
			}

			//移除多余的startPoint
			if (_gamePathData == null)
			{
				_gamePathData = ScriptableObject.CreateInstance<GamePathData>();
			}
			for (int i = 0; i < _gamePathData.RegionStartPointList.Count; i++)
			{
				for (int j = 0; j < _gamePathData.RegionStartPointList[i].StartPointList.Count; j++)
				{
					string point = _gamePathData.RegionStartPointList[i].StartPointList[j];
					PointNode pointNode = FindPointNode(point);
					if (pointNode == null)
					{
						_gamePathData.RegionStartPointList[i].StartPointList.RemoveAt(j);
						// j steps back after RemoveAt so that the entry which shifted into slot j
						// is checked next.
						j--;
					}
				}
			}
		}
		
		public void ReloadPathData()
		{
			LoadPathData();
		}

		private Vector3 _gizmosLineStart;
		private Vector3 _gizmosLineEnd;
		private Color _gizmosLineColor;
		private bool _isGizmosShow;
		/// <summary>
		/// Stores a single line, which OnDrawGizmos draws until HideGizmosLine is called. Each call
		/// replaces the previous line.
		/// </summary>
		public void ShowGizmosLine(Vector3 startVec, Vector3 endVec, Color color)
		{
			_gizmosLineStart = startVec;
			_gizmosLineEnd = endVec;
			_gizmosLineColor = color;
			_isGizmosShow = true;
		}

		public void HideGizmosLine()
		{
			_isGizmosShow = false;
		}

		private void OnDrawGizmos()
		{
			if (_isGizmosShow)
			{
				Pathfinding.Util.Draw.Gizmos.Line(_gizmosLineStart, _gizmosLineEnd, _gizmosLineColor);
			}
		}
	}
}
