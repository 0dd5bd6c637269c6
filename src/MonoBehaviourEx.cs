using UnityEngine;

/// <summary>
/// 游戏里视图对象的公共基类（棋盘场景、格子、节点、输入）。
/// </summary>
public class MonoBehaviourEx : MonoBehaviour
{
}
