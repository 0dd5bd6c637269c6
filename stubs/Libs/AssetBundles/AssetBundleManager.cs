// Stand-in for the game's copy of Unity's AssetBundle Manager sample (namespace AssetBundles; the game's
// manager class itself is reached from the global namespace, as a PelviRio Singleton component).
using System;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
using UnityEngine;

// Bundles are loaded from files (a "file://" address is read as a path) and counted: loading a bundle
// that is already loaded hands back the same one, and it is unloaded when the last user lets go.
public class AssetBundleManager : MonoBehaviour
{
	private readonly Dictionary<string, LoadedAssetBundle> _loaded = new Dictionary<string, LoadedAssetBundle>();

	public static AssetBundleManager Instance
	{
		get
		{
			AssetBundleManager found = FindObjectOfType<AssetBundleManager>();
			if (found != null)
				return found;
			GameObject go = new GameObject("AssetBundleManager");
			DontDestroyOnLoad(go);
			return go.AddComponent<AssetBundleManager>();
		}
	}

	public void LoadAssetBundle(string url, Action<AssetBundle, object> callback, object userData, bool isAutoUnload)
	{
		StartCoroutine(LoadNextFrame(url, callback, userData, isAutoUnload));
	}

	private IEnumerator LoadNextFrame(string url, Action<AssetBundle, object> callback, object userData, bool isAutoUnload)
	{
		yield return null;
		AssetBundle bundle = LoadAssetBundleSync(url);
		if (bundle == null)
			yield break;
		callback(bundle, userData);
		if (isAutoUnload)
			Unload(bundle, false);
	}

	public AssetBundle LoadAssetBundleSync(string path)
	{
		if (path.StartsWith("file://", StringComparison.Ordinal))
		{
			path = path.Substring(7);
			while (path.StartsWith("//", StringComparison.Ordinal))
				path = path.Substring(1);
		}
		LoadedAssetBundle loaded;
		if (_loaded.TryGetValue(path, out loaded))
		{
			loaded.m_ReferencedCount++;
			return loaded.m_AssetBundle;
		}
		AssetBundle bundle = AssetBundle.LoadFromFile(path);
		if (bundle == null)
		{
			Debug.LogError("Failed to load AssetBundle " + path);
			return null;
		}
		_loaded[path] = new LoadedAssetBundle(bundle);
		return bundle;
	}

	public void Unload(AssetBundle assetBundle, bool unloadAllLoadedObjects)
	{
		foreach (var pair in _loaded)
		{
			if (pair.Value.m_AssetBundle != assetBundle)
				continue;
			if (--pair.Value.m_ReferencedCount > 0)
				return;
			_loaded.Remove(pair.Key);
			break;
		}
		assetBundle.Unload(unloadAllLoadedObjects);
	}
}

namespace AssetBundles
{
	public class LoadedAssetBundle
	{
		public AssetBundle m_AssetBundle;
		public int m_ReferencedCount;

		public LoadedAssetBundle(AssetBundle assetBundle)
		{
			m_AssetBundle = assetBundle;
			m_ReferencedCount = 1;
		}
	}
}
