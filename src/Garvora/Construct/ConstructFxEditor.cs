/*
 * Keeps an editable list of construction effect sets, loaded from a configured asset, plus two
 * lookup tables built only during loading: set name to set, and facility ID to the name of the
 * first set that lists it. ShowFx and DebugShowFacilityFx resolve through these tables, so
 * LoadConstructFxSetData must run before either finds anything, and sets added or removed
 * afterwards change only the list.
 */
using System.Collections.Generic;
using UnityEngine;
using DG;
using DG.Tweening;
using PelviRio;
using OpenFramework;
using System;
using GameCore;
using GameCore.UI;
using GameCore.Data;

namespace Garvora.Construct
{
    public class ConstructFxEditor : Singleton<ConstructFxEditor>
    {
        public List<ConstructFxSet> ConstructFxList = new List<ConstructFxSet>();
        static readonly string PersistentPath = "Assets/AssetConstruct/Resources/Configure/construct_fx_set.asset";

        private Dictionary<string, ConstructFxSet> _nameToFx = new Dictionary<string, ConstructFxSet>();
        private Dictionary<string, string> _facToFx = new Dictionary<string, string>();

        public void AddConstructFxSet()
        {
            ConstructFxSet set = new ConstructFxSet();
            // A GUID string gives each new set a distinct name, which is the key ShowFx looks sets
            // up by after the next load.
            set.Name = Guid.NewGuid().ToString();
            set.IsFoldOut = true;
            ConstructFxList.Add(set);
        }

        public void RemoveConstructFxSet(ConstructFxSet fxSet)
        {
            ConstructFxList.Remove(fxSet);
        }

        public void LoadConstructFxSetData()
        {
            ConstructFxSetData data = null;
            data = GameAssetManager.LoadAssetSync<ConstructFxSetData>(PersistentPath) as ConstructFxSetData;
            if (data == null)
            {
                // When the asset cannot be loaded, an empty instance is used, so the loop below
                // adds nothing and all three collections stay empty.
                data = ScriptableObject.CreateInstance<ConstructFxSetData>();
            }

            ConstructFxList.Clear();
            _nameToFx.Clear();
            _facToFx.Clear();
            for (int i = 0; i < data.ConstructFxList.Count; i++)
            {
                ConstructFxList.Add(data.ConstructFxList[i]);

                // Indexer assignment means a later set with a duplicate name replaces the earlier
                // one in the lookup.
                _nameToFx[data.ConstructFxList[i].Name] = data.ConstructFxList[i];

                for (int j = 0; j < data.ConstructFxList[i].FxList.Count; j++)
                {
                    ConstructFx fx = data.ConstructFxList[i].FxList[j];
                    // The first set wins: if sets 0 and 2 both list facility "A", then "A" maps to
                    // set 0's name.
                    if (_facToFx.ContainsKey(fx.FacilityID) == false)
                    {
                        _facToFx[fx.FacilityID] = data.ConstructFxList[i].Name;
                    }
                }
            }
        }

        public void SaveConstructFxSetData()
        {
            ConstructFxSetData data = ScriptableObject.CreateInstance<ConstructFxSetData>();
            for (int i = 0; i < ConstructFxList.Count; i++)
            {
                data.ConstructFxList.Add(ConstructFxList[i]);
            }
        }

        /// <summary>
        /// 展示施工中的特效表现
        /// </summary>
        public void ShowFx(string name, Action OnFxComplete)
        {
            // An unknown name returns here, so OnFxComplete is not invoked.
            if (_nameToFx.ContainsKey(name) == false) return;
            ConstructFxSet set = _nameToFx[name];

            set.ShowConstructFx(OnFxComplete);
        }

        public void DebugShowFacilityFx(Facility fac)
        {
            // A facility whose FullGUID has no mapped set shows no effect.
            if (_facToFx.ContainsKey(fac.FullGUID))
            {
                ShowFx(_facToFx[fac.FullGUID], null);
            }
        }

        void Start()
        {
        }
    }

}
