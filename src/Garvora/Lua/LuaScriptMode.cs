namespace Garvora.Lua
{
    /// <summary>
    /// Lua脚本的存放方式: 明文 / DES加密 / xLua签名
    /// </summary>
    public enum LuaScriptMode
    {
        PlainText,
        DESCrypto,
        XLuaSign,
    }
}
