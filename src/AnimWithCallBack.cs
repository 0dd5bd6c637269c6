/// <summary>
/// 带完成回调的动画（例如节点死亡时的淡出）。
/// </summary>
public delegate void AnimWithCallBack(PelviRio.Callback finishCallback);
