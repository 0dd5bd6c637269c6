// Stand-in for the A* Pathfinding Project's graphs and nodes (NavGraph, PointGraph, GraphNode, PointNode,
// Int3), with the members this game adds: PointGraph.FindNode and PointNode.Guid, worldPosition, IsStartPoint.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public abstract class NavGraph
	{
	}

	public class PointGraph : NavGraph
	{
		public PointNode[] nodes = new PointNode[0];

		public PointNode AddNode(Int3 position)
		{
			PointNode node = new PointNode { worldPosition = (Vector3)position };
			System.Array.Resize(ref nodes, nodes.Length + 1);
			nodes[nodes.Length - 1] = node;
			return node;
		}

		public PointNode FindNode(string guid)
		{
			foreach (PointNode node in nodes)
			{
				if (node.Guid == guid)
					return node;
			}
			return null;
		}
	}

	public abstract class GraphNode
	{
		public bool Walkable = true;
	}

	public class PointNode : GraphNode
	{
		public Vector3 worldPosition;
		public string Guid;
		public bool IsStartPoint;
		internal readonly List<(PointNode node, uint cost)> connections = new List<(PointNode, uint)>();

		// Costs are in the library's integer units, a thousandth of a world unit.
		public void AddConnection(GraphNode node, uint cost)
		{
			for (int i = 0; i < connections.Count; i++)
			{
				if (connections[i].node == node)
				{
					connections[i] = ((PointNode)node, cost);
					return;
				}
			}
			connections.Add(((PointNode)node, cost));
		}
	}

	// A position in integer thousandths of a world unit.
	public struct Int3
	{
		public const int Precision = 1000;

		public int x;
		public int y;
		public int z;

		public Int3(int x, int y, int z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static explicit operator Int3(Vector3 v)
		{
			return new Int3((int)System.Math.Round(v.x * Precision), (int)System.Math.Round(v.y * Precision), (int)System.Math.Round(v.z * Precision));
		}

		public static explicit operator Vector3(Int3 v)
		{
			return new Vector3(v.x / (float)Precision, v.y / (float)Precision, v.z / (float)Precision);
		}
	}
}
