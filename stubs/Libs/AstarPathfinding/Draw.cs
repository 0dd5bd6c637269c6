// Stand-in for the A* Pathfinding Project's Pathfinding.Util.Draw (editor gizmo lines).
using UnityEngine;

namespace Pathfinding.Util
{
	public class Draw
	{
		public static readonly Draw Gizmos = new Draw();

		// Gizmos are drawn only in the editor's scene view; there is none here.
		public void Line(Vector3 a, Vector3 b, Color color)
		{
		}
	}
}
