/*
 * Forwards each OnGUI call to the Reporter component on this GameObject.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour
{
	
	Reporter reporter;
	
	void Awake()
	{
		reporter = gameObject.GetComponent<Reporter>();	
	}
	
	void OnGUI()
	{
		reporter.OnGUIDraw();
	}
}
