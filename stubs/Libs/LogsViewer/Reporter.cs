// Stand-in for the Unity Logs Viewer's Reporter component (an on-screen log window).
using UnityEngine;

// The first Reporter is kept across scenes and marks itself created; a later one removes itself.
public class Reporter : MonoBehaviour
{
	public static bool created;

	static Reporter()
	{
		EngineLoop.Resetting += () => created = false;
	}

	private void Awake()
	{
		if (created)
		{
			DestroyImmediate(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		created = true;
	}

	// Draws the log window with IMGUI; there is no screen here.
	public void OnGUIDraw()
	{
	}
}
