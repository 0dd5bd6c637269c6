// Stand-in for NGUI's UIDraggableCamera, with the two-argument ConstrainToBounds this game adds.
using UnityEngine;

// Dragging moves the camera opposite to the pointer, by the drag delta times scale. No bounds are
// set here (NGUI takes them from rootForBounds), so there is nothing to constrain to; momentum and
// the wheel's scrolling are not simulated.
public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 scale = Vector2.one;

	public bool ConstrainToBounds(bool immediate, float margin)
	{
		return false;
	}

	public void Press(bool isPressed)
	{
	}

	public void Drag(Vector2 delta)
	{
		Vector2 offset = Vector2.Scale(delta, -scale);
		transform.localPosition += (Vector3)offset;
	}

	public void Scroll(float delta)
	{
	}
}
