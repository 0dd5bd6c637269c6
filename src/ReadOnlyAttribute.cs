using UnityEngine;

/// <summary>
/// Inspector中只读显示的字段
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute
{
}
