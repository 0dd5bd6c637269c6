using UnityEngine;
using PelviRio;

/// <summary>
/// Handles a node that adds sounds around base behaviour: the click-frame sound after the influence
/// animation, and the special-obtain sound before drop-out starts.
/// </summary>
public class GamePuzzleNodeSpice : GamePuzzleNode
{
    public override void DoInfluenceAni(InfluenceParam influPara)
    {
        base.DoInfluenceAni(influPara);
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.ClickFrame);
    }

    public override void OnDropOutStart(Callback finishCallBack)
    {
        Singleton<WwiseAudioManager>.Instance.PostEvent(WwiseAudioManager.EventType.SpecialObtain);
        base.OnDropOutStart(finishCallBack);
    }
}
