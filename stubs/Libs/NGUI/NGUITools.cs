// Stand-in for NGUI's NGUITools helpers.
using UnityEngine;

public static class NGUITools
{
	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		return comp;
	}

	public static bool GetActive(GameObject go)
	{
		return go && go.activeInHierarchy;
	}
}
