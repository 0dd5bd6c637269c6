/*
 * Thin wrappers over Unity's console logging. The Assert and Warning helpers log only when the
 * condition is false, and the Assert forms follow their message with the current stack trace.
 */
namespace PelviRio
{
public class GameDebug
{ 
	public static void Log(object log)
	{
		UnityEngine.Debug.Log(log);
	}
	
	public static void Log(string title, string category, object value)
	{
		// The output reads as "[category]  [title]  value", so Log("Hp", "Combat", 5) prints
		// "[Combat]  [Hp]  5".
		UnityEngine.Debug.Log("[" + category + "]" + "  [" + title + "]"+"  "+value);
	}

	public static void LogError(object log)
	{
		UnityEngine.Debug.LogError(log);
	}
	
	public static void LogWarning(object log)
	{
		UnityEngine.Debug.LogWarning(log);
	}

					
	public static void Assert(bool cond)
	{
		if(!cond)
		{
			UnityEngine.Debug.LogError(UnityEngine.StackTraceUtility.ExtractStackTrace());
		}
	}
	
	public static void Assert(bool cond, string log)
	{
		if(!cond)
		{
			UnityEngine.Debug.LogError(log);
			UnityEngine.Debug.LogError(UnityEngine.StackTraceUtility.ExtractStackTrace());
		}
	}
	
	public static void Assert(bool cond, string format, params object[] args)
	{
		if(!cond)
		{
			// The format string is built only when the assertion fails.
			UnityEngine.Debug.LogError(string.Format(format, args));
			UnityEngine.Debug.LogError(UnityEngine.StackTraceUtility.ExtractStackTrace());
		}
	}

	public static void Warning(bool cond, string log)
	{
		if (!cond)
		{
			UnityEngine.Debug.LogWarning(log);
		}
	}
}
}
