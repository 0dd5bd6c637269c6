/*
 * Asset listing, per facility ID, screenplay names and trigger states held in two separate lists.
 */
using System;
using System.Collections.Generic;
using Garvora.Construct;
using UnityEngine;

namespace Garvora.Construct
{
    [Serializable]
    public class InteractionScreenplayList : ScriptableObject
    {
        [SerializeField] public List<InteractionScreenplayPair> InfoList = new List<InteractionScreenplayPair>();
    }
    
    [Serializable]
    public class InteractionScreenplayPair
    {
        [SerializeField] public string FacilityID;

        [SerializeField] public List<string> ScreenplayList = new List<string>();
        /// <summary>
        /// Nothing in this type keeps its length equal to ScreenplayList.
        /// </summary>
        [SerializeField] public List<TriggerState> TriggerStateList = new List<TriggerState>();
        
        [HideInInspector] [NonSerialized] public bool IsFoldOut;
        
        /// <summary>
        /// Separate from InteractScreenplay.TriggerState despite the same members; the two enums do
        /// not convert implicitly.
        /// </summary>
        public enum TriggerState
        {
            All,
            New,
            Trash
        }
    }
}
