/*
 * Holds one reaction entry's condition, probability, screenplay prefix and screenplay count as
 * public fields.
 */
using UnityEngine;


public class ReactionBaseInfoData
{
    public string Condition;
    public double Probability;
    public string ScreenplayPrefix;
    public int ScreenplayCount;
}
