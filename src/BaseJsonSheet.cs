using System;

/// <summary>
/// 配置表基类：由JsonFX从 {"DataArray":[...]} 读出，再建查找字典
/// </summary>
[Serializable]
public abstract class BaseJsonSheet
{
    public abstract void InitDictionary();

    public virtual void Init()
    {
    }
}
