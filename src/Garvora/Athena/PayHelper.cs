namespace Garvora.Athena
{
	// Exported to Lua (XLuaCommonExport); the pay calls themselves are in the hidden scripts.
	public static class PayHelper
	{
	}
}
