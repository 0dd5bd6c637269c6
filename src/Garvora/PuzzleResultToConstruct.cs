/*
 * Turns the outcome of a finished puzzle level into at most one story reaction. The caller fills
 * the public result fields, and CheckCondition marks every matching Condition in a flag array. It
 * then walks the flags in enum order, rolls the configured probability for the first set flag, and
 * may hand a randomly numbered screenplay name to ConstructManager.
 */
using UnityEngine;

namespace Garvora
{
    namespace Construct
    {
        public class PuzzleResultToConstruct
        {
            /// <summary>
            /// Declaration order is priority order: CheckCondition handles only the first flagged
            /// entry, so every success case outranks every failure case, and Max only sizes the
            /// flag array.
            /// </summary>
            public enum Condition
            {
                SuccessWithPayMoney,    // 付费钻石通关
                SuccessWithPayCoin,     // 付费金币通关
                SuccessLastMove,        // 最后一步通关
                GetManyCoins,           // 大量金币
                HasAmountMoves,         // 剩余步数超级多
                ContinousSuccess,       // 连续3-5
                Success,                // 关卡通过

                Almost,                 // 就差一点要过
                OutofLife,              // 没生命
                ContinousFail,          // 连续失败
                Fail,                   // 战斗区域失败

                Max                     // 条件数量
            }

            public bool IsSuccess = false;                              // 通关
            public bool IsFail = false;                                 // 失败

            public int ContinuousSuccessCount = 0;                         // 连续通关
            public int ContinuousFailCount = 0;                            // 连续失败

            public bool IsPaidCoin = false;
            public bool IsPaidMoney = false;
            public int MovesLeft = 0;
            public bool GetManyCoin = false;
            public int TargetCountLeft = 0;                              // 剩余待消除的任务
            public int RewardCoin = 0;                                  // 通关获得的金币

            /// <summary>
            /// One flag per Condition, indexed by its enum value; flags stay set until Reset, so
            /// calling CheckCondition twice without Reset keeps the earlier hits.
            /// </summary>
            private bool[] _conditions = new bool[(int)Condition.Max];    // 记录所有可能的条件情况


            public PuzzleResultToConstruct()
            {
                Reset();
            }

            /// <summary>
            /// ContinuousSuccessCount, ContinuousFailCount and TargetCountLeft are not cleared
            /// here, so they keep whatever the caller last set.
            /// </summary>
            public void Reset()
            {
                for (int i = 0; i < _conditions.Length; ++i)
                {
                    _conditions[i] = false;
                }

                IsSuccess = false;
                IsFail = false;
                IsPaidCoin = false;
                IsPaidMoney = false;
                MovesLeft = 0;
                GetManyCoin = false;
                RewardCoin = 0;
            }

            /// <summary>
            /// Nothing is flagged unless IsSuccess or IsFail is set; when both are set, the success
            /// conditions win because they come first in the enum.
            /// </summary>
            public void CheckCondition()
            {
                if (IsSuccess == false && IsFail == false)
                {
                    return;
                }

                if (IsSuccess == true)
                {
                    _conditions[(int)Condition.Success] = true;

                    // 付费钻石过关
                    if (IsPaidMoney)
                    {
                        _conditions[(int)Condition.SuccessWithPayMoney] = true;
                    }

                    if (IsPaidCoin == true)
                    {
                        _conditions[(int)Condition.SuccessWithPayCoin] = true;
                    }

                    // 大量剩余步数
                    if (MovesLeft >= 15)
                    {
                        // Fifteen or more moves left counts as plenty; a MovesLeft of 0 instead
                        // flags SuccessLastMove further down.
                        _conditions[(int)Condition.HasAmountMoves] = true;
                    }

                    // 大量金币
                    if (GetManyCoin == true)
                    {
                        _conditions[(int)Condition.GetManyCoins] = true;
                    }

                    // 连续成功 3～5
                    if (ContinuousSuccessCount >= 3)
                    {
                        _conditions[(int)Condition.ContinousSuccess] = true;
                    }

                    // 最后一步通关
                    if (MovesLeft == 0)
                    {
                        _conditions[(int)Condition.SuccessLastMove] = true;
                    }
                }

                if (IsFail == true)
                {
                    _conditions[(int)Condition.Fail] = true;

                    // 连续失败
                    if (ContinuousFailCount >= 3)
                    {
                        _conditions[(int)Condition.ContinousFail] = true;
                    }

                    // 就差一点
                    if (TargetCountLeft <= 3)
                    {
                        _conditions[(int)Condition.Almost] = true;
                    }

                    // 没生命
                    if (UserInfoManager.Instance.LifeCount == 0)
                    {
                        _conditions[(int)Condition.OutofLife] = true;
                    }
                }

                // 开始计算命中条件
                for (int i = 0; i < (int)Condition.Max; ++i)
                {
                    // The first flagged condition is looked up in the reaction sheet by its enum
                    // name, such as "ContinousSuccess", and that row must exist. The loop stops
                    // after this condition even when the roll below fails.
                    if (_conditions[i] == true)
                    {
                        // 读表
                        ReactionBaseInfoData data = ConfManager.Instance.LoadReactionBaseInfoSheet().GetReactionBaseInfoData(((Condition)i).ToString());

                        // Probability is on a 0–100 scale, so a value of 30 fires when the roll
                        // between 0 and 100 comes out below 30.
                        float probability = (float)data.Probability;
                        float randomValue = RandomManager.Instance.RandomFloat(0, 100);

                        // 按概率扔剧本
                        if (randomValue < probability)
                        {
                            // The screenplay index runs from 0 to ScreenplayCount − 1, so a prefix
                            // "S" with a count of 3 yields S0, S1 or S2.
                            int index = RandomManager.Instance.RandomInt(0, data.ScreenplayCount);
                            ConstructManager.Instance.SetStartScreenplay(data.ScreenplayPrefix + index.ToString());
                        }

                        break;      // 只处理一条结果
                    }
                }
            }
        }
    }
}
