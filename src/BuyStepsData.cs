/*
 * Serializable row keyed by BuyTimes with a gold cost, a step count, a bonus and a description.
 * GoldCost, Steps and Bonus are int properties that read and write TssSdtInt backing fields by
 * conversion, so callers see plain ints.
 */
using System;
using UnityEngine;
using XLua;

[Serializable]
[LuaCallCSharp(GenFlag.No)]
public class BuyStepsData
{
    //BuyTimes
    public int BuyTimes;
    //GoldCost
    private TssSdtInt _GoldCost;
    public int GoldCost
    {
        get { return _GoldCost; }
        set { _GoldCost = value; }
    }
    //Steps
    private TssSdtInt _Steps;
    public int Steps
    {
        get { return _Steps; }
        set { _Steps = value; }
    }
    //Bonus
    private TssSdtInt _Bonus;
    public int Bonus
    {
        get { return _Bonus; }
        set { _Bonus = value; }
    }
    //Desc
    public string Desc;
}
