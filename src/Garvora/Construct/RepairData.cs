/*
 * Serializable repair record for one repair group: the chosen style index and a grow-on-demand
 * list of bought flags indexed from 1.
 */
using System;
using System.Collections.Generic;
using XLua;

namespace Garvora.Construct
{
    /// <summary>
    /// 一组可修理设施的修理记录：当前样式序号（精灵后缀，0为垃圾）和每个样式是否已购买
    /// </summary>
    [Serializable]
    [LuaCallCSharp(GenFlag.No)]
    public class RepairData
    {
        public string RepairID;
        public int LastIndex;

        /// <summary>
        /// 第i个样式（序号i+1）是否已购买
        /// </summary>
        public List<bool> BuyFlag = new List<bool>();

        public bool IsBought(int index)
        {
            return index >= 1 && index <= BuyFlag.Count && BuyFlag[index - 1];
        }

        /// <summary>
        /// Pads with false up to index, so SetBought(3) on an empty list gives [false, false,
        /// true]; index 0 or below changes nothing.
        /// </summary>
        public void SetBought(int index)
        {
            while (BuyFlag.Count < index)
            {
                BuyFlag.Add(false);
            }
            if (index >= 1)
            {
                BuyFlag[index - 1] = true;
            }
        }
    }
}
