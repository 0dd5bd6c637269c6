/*
 * Asset wrapping a serialized list of PortraitData entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class PortraitDataList : ScriptableObject
{
    public List<PortraitData> dataList;
}
