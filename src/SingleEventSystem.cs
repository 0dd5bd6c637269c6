/*
 * Gives SingleEventSystem a static Instance of its own type, returning the shared
 * Singleton<SingleEventSystem> instance.
 */
using PelviRio;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class SingleEventSystem : Singleton<SingleEventSystem>
{
    /// <summary>
    /// 获取默认事件处理系统
    /// </summary>
    public new static SingleEventSystem Instance
    {
        get
        {
            return Singleton<SingleEventSystem>.Instance;
        }
    }
}
