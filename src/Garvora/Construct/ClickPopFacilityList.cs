/*
 * Asset holding a plain list of strings in InfoList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Garvora.Construct
{
    [Serializable]
    public class ClickPopFacilityList : ScriptableObject
    {
        [SerializeField] public List<string> InfoList = new List<string>();
    }
}
