/*
 * Serializable row linking a BonusId to an item id and a quantity. ItemId and Quantity are exposed
 * as int but kept in TssSdtInt fields, converted on each get and set.
 */
using System;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class BonusItemInfoData
{
    //int
    public int BonusId;
    //ItemId
    private TssSdtInt _ItemId;
    public int ItemId
    {
        get { return _ItemId; }
        set { _ItemId = value; }
    }
    //Quantity
    private TssSdtInt _Quantity;
    public int Quantity
    {
        get { return _Quantity; }
        set { _Quantity = value; }
    }
}
