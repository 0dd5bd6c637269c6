// Stand-in for FXMaker's NcUvAnimation (scrolls a renderer's texture offset); it holds its offsets here.
using UnityEngine;

public class NcUvAnimation : MonoBehaviour
{
	public float m_fOffsetX;
	public float m_fOffsetY;
}
