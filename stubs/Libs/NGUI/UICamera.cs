// Stand-in for NGUI's UICamera (the event camera). Input is sent to objects by the host here.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public float tooltipDelay = 1f;

	public Camera cachedCamera
	{
		get { return GetComponent<Camera>(); }
	}
}
