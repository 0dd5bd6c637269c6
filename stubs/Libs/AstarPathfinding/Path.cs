// Stand-in for the A* Pathfinding Project's Path, ABPath, PathCompleteState and OnPathDelegate.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	public enum PathCompleteState
	{
		NotCalculated = 0,
		Error = 1,
		Complete = 2,
	}

	public abstract class Path
	{
		public PathCompleteState CompleteState;
		public List<Vector3> vectorPath = new List<Vector3>();
		internal OnPathDelegate callback;

		internal void Fail(string reason)
		{
			CompleteState = PathCompleteState.Error;
			vectorPath.Clear();
			Debug.LogWarning("Path Failed : " + reason);
		}

		internal void Return()
		{
			if (callback != null)
				callback(this);
		}
	}

	public class ABPath : Path
	{
		public Vector3 startPoint;
		public Vector3 endPoint;

		/// <summary>
		/// This stub makes a new path on each call, while the library takes ABPath objects from its
		/// path pool.
		/// </summary>
		public static ABPath Construct(Vector3 start, Vector3 end, OnPathDelegate callback = null)
		{
			return new ABPath { startPoint = start, endPoint = end, callback = callback };
		}
	}
}
