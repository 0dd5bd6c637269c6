// Stand-in for the A* Pathfinding Project's Seeker component.
using UnityEngine;

namespace Pathfinding
{
	// Hands a path request to the scene's AstarPath and calls back when it comes back. A newer
	// request replaces the one still pending, whose callback is then not called.
	public class Seeker : MonoBehaviour
	{
		private Path _path;
		private OnPathDelegate _callback;

		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			ABPath p = ABPath.Construct(start, end, OnPathComplete);
			_path = p;
			_callback = callback;
			if (AstarPath.active == null)
			{
				Debug.LogError("There is no AstarPath object in the scene or it has not been initialized yet");
				p.Fail("No AstarPath object in the scene");
				p.Return();
				return p;
			}
			AstarPath.active.Enqueue(p);
			return p;
		}

		private void OnPathComplete(Path p)
		{
			if (this == null || p != _path)
				return;
			OnPathDelegate callback = _callback;
			_callback = null;
			if (callback != null)
				callback(p);
		}
	}
}
