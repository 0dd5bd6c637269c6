/*
 * Asset mapping each repair ID to the facility IDs listed under it; IsFoldOut is not serialized,
 * so it is not saved with the asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Garvora.Construct
{
    [Serializable]
    public class RepairFacilityList : ScriptableObject
    {
        [SerializeField] public List<RepairFacilityPair> InfoList = new List<RepairFacilityPair>();
    }

    [Serializable]
    public class RepairFacilityPair
    {
        [SerializeField] public string RepairID;
        
        [SerializeField] public List<string> FacilityIDList = new List<string>();
        [HideInInspector] [NonSerialized] public bool IsFoldOut;
    }
}
