/// <summary>
/// Inspector row holding one node type's start and per-item pop delays.
/// </summary>
[System.Serializable]
public class LastBonusDelayConfig
{
    public NodeType Type;

    //缓动时间根据模式不同写在PuzzlePatternGroup上
    [UnityEngine.Tooltip("开始一组爆炸时的延迟，-1表示要等盘面稳定")]
    public float StartDelay;

    [UnityEngine.Tooltip("单个元素爆破后的延迟")]
    public float PopItemDelay;
}
