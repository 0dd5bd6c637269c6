/*
 * Loads asset bundles from files and keeps each loaded bundle by its path, so a second request for
 * the same file gets the bundle already in memory (a bundle cannot be loaded twice). The
 * asynchronous form hands the bundle to the callback one frame later and can unload it right after.
 * Unload drops the bundle from the table and unloads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PelviRio
{
    public class AssetBundleManager : Singleton<AssetBundleManager>
    {
        private Dictionary<string, AssetBundle> _bundles = new Dictionary<string, AssetBundle>();

        public void LoadAssetBundle(string fullPath, Action<AssetBundle, object> callback, object userData, bool isAutoUnload)
        {
            StartCoroutine(LoadAssetBundleInternal(fullPath, callback, userData, isAutoUnload));
        }

        private IEnumerator LoadAssetBundleInternal(string fullPath, Action<AssetBundle, object> callback, object userData, bool isAutoUnload)
        {
            yield return null;

            AssetBundle assetbundle = LoadAssetBundleSync(fullPath);
            if (assetbundle == null)
            {
                yield break;
            }

            callback(assetbundle, userData);
            if (isAutoUnload)
            {
                Unload(assetbundle, false);
            }
        }

        public AssetBundle LoadAssetBundleSync(string fullPath)
        {
            AssetBundle assetbundle;
            if (_bundles.TryGetValue(fullPath, out assetbundle) && assetbundle != null)
            {
                return assetbundle;
            }

            if (!File.Exists(fullPath))
            {
                Debug.LogError("AssetBundle not found : " + fullPath);
                return null;
            }

            assetbundle = AssetBundle.LoadFromFile(fullPath);
            if (assetbundle == null)
            {
                Debug.LogError("Can NOT load AssetBundle : " + fullPath);
                return null;
            }

            _bundles[fullPath] = assetbundle;
            return assetbundle;
        }

        public void Unload(AssetBundle assetbundle, bool unloadAllLoadedObjects)
        {
            if (assetbundle == null)
            {
                return;
            }

            foreach (KeyValuePair<string, AssetBundle> pair in _bundles)
            {
                if (pair.Value == assetbundle)
                {
                    _bundles.Remove(pair.Key);
                    break;
                }
            }

            assetbundle.Unload(unloadAllLoadedObjects);
        }
    }
}
