using System;

/// <summary>
/// 旧的Excel配置表基类
/// </summary>
[Serializable]
public abstract class BaseExcelSheet
{
    public virtual void Init()
    {
    }
}
