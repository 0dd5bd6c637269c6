// Stand-in for the A* Pathfinding Project's AstarPath component (the scene's pathfinding core).
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

// Paths asked for by Seekers wait in a queue and are calculated and handed back in the next Update,
// as the library returns them in its own Update. Search is Dijkstra over the point graphs' connection
// costs; only walkable nodes are entered.
public class AstarPath : MonoBehaviour
{
	public static AstarPath active;

	// The library's default for how far from the graph a start or end point may lie.
	private const float MaxNearestNodeDistance = 100f;

	public AstarData data = new AstarData();

	private readonly Queue<Path> _queue = new Queue<Path>();

	public NavGraph[] graphs
	{
		get { return data.graphs; }
	}

	private void Awake()
	{
		active = this;
	}

	private void OnDestroy()
	{
		if (active == this)
			active = null;
	}

	internal void Enqueue(Path p)
	{
		_queue.Enqueue(p);
	}

	private void Update()
	{
		while (_queue.Count > 0)
		{
			Path p = _queue.Dequeue();
			Calculate((ABPath)p);
			p.Return();
		}
	}

	private void Calculate(ABPath p)
	{
		PointNode start = GetNearest(p.startPoint);
		PointNode end = GetNearest(p.endPoint);
		if (start == null || end == null)
		{
			p.Fail(start == null ? "Couldn't find a node close to the start point" : "Couldn't find a node close to the end point");
			return;
		}

		Dictionary<PointNode, float> cost = new Dictionary<PointNode, float>();
		Dictionary<PointNode, PointNode> parent = new Dictionary<PointNode, PointNode>();
		HashSet<PointNode> closed = new HashSet<PointNode>();
		PriorityQueue<PointNode, float> open = new PriorityQueue<PointNode, float>();
		cost[start] = 0f;
		open.Enqueue(start, 0f);
		while (open.Count > 0)
		{
			PointNode node = open.Dequeue();
			if (!closed.Add(node))
				continue;
			if (node == end)
				break;
			foreach (var c in node.connections)
			{
				if (!c.node.Walkable || closed.Contains(c.node))
					continue;
				float g = cost[node] + c.cost;
				float old;
				if (!cost.TryGetValue(c.node, out old) || g < old)
				{
					cost[c.node] = g;
					parent[c.node] = node;
					open.Enqueue(c.node, g);
				}
			}
		}

		if (!closed.Contains(end))
		{
			p.Fail("Searched whole area but could not find target");
			return;
		}
		for (PointNode n = end; n != null; n = parent.TryGetValue(n, out PointNode prev) ? prev : null)
			p.vectorPath.Insert(0, n.worldPosition);
		p.CompleteState = PathCompleteState.Complete;
	}

	private PointNode GetNearest(Vector3 position)
	{
		PointNode best = null;
		float bestSqr = MaxNearestNodeDistance * MaxNearestNodeDistance;
		foreach (NavGraph g in data.graphs)
		{
			PointGraph pg = g as PointGraph;
			if (pg == null)
				continue;
			foreach (PointNode node in pg.nodes)
			{
				if (!node.Walkable)
					continue;
				float sqr = (node.worldPosition - position).sqrMagnitude;
				if (sqr < bestSqr)
				{
					bestSqr = sqr;
					best = node;
				}
			}
		}
		return best;
	}
}
