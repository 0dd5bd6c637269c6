/*
 * Sheet holding an array of BasicData rows; OnEnable replaces a null array with an empty one.
 */
using System;
using UnityEngine;

[Serializable]
public class BasicSheet : BaseExcelSheet
{
    public BasicData[] DataArray;

    private void OnEnable()
    {
        if(DataArray == null)
        {
            DataArray = new BasicData[0];
        }
    }

    public override void Init()
    {
    }
}
