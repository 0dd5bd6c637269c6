// Stand-in for Wwise's Unity integration: AkSoundEngine, AkBankManager and AKRESULT (no sound device here).
using System.Collections.Generic;
using UnityEngine;

public enum AKRESULT
{
	AK_Success = 1,
}

// The sound engine plays nothing; it records what the game posts so a test can read it, and answers
// as the engine does when a call succeeds. EngineLoop.Reset clears the records.
public static class AkSoundEngine
{
	public static readonly List<(string eventName, GameObject gameObject)> PostedEvents = new List<(string, GameObject)>();
	public static readonly List<(string switchGroup, string switchState, GameObject gameObject)> Switches = new List<(string, string, GameObject)>();
	public static readonly List<(string stateGroup, string state)> States = new List<(string, string)>();
	public static bool Suspended;

	private static uint _lastPlayingId;

	static AkSoundEngine()
	{
		EngineLoop.Resetting += () =>
		{
			PostedEvents.Clear();
			Switches.Clear();
			States.Clear();
			Suspended = false;
		};
	}

	public static uint PostEvent(string in_pszEventName, GameObject in_gameObjectID)
	{
		PostedEvents.Add((in_pszEventName, in_gameObjectID));
		return ++_lastPlayingId;
	}

	public static AKRESULT SetSwitch(string in_pszSwitchGroup, string in_pszSwitchState, GameObject in_gameObjectID)
	{
		Switches.Add((in_pszSwitchGroup, in_pszSwitchState, in_gameObjectID));
		return AKRESULT.AK_Success;
	}

	public static AKRESULT SetState(string in_pszStateGroup, string in_pszState)
	{
		States.Add((in_pszStateGroup, in_pszState));
		return AKRESULT.AK_Success;
	}

	public static AKRESULT Suspend()
	{
		Suspended = true;
		return AKRESULT.AK_Success;
	}

	public static AKRESULT WakeupFromSuspend()
	{
		Suspended = false;
		return AKRESULT.AK_Success;
	}

	public static AKRESULT RenderAudio()
	{
		return AKRESULT.AK_Success;
	}
}

// Banks are reference counted, as in the integration: each LoadBank adds one entry and each
// UnloadBank takes one away.
public static class AkBankManager
{
	public static readonly List<string> LoadedBanks = new List<string>();

	static AkBankManager()
	{
		EngineLoop.Resetting += () => LoadedBanks.Clear();
	}

	public static void LoadBank(string name, bool decodeBank, bool saveDecodedBank)
	{
		LoadedBanks.Add(name);
	}

	public static void UnloadBank(string name)
	{
		LoadedBanks.Remove(name);
	}
}
