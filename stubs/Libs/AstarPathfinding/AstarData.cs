// Stand-in for the A* Pathfinding Project's AstarData and Pathfinding.Serialization.SerializeSettings.
using System.Collections.Generic;
using System.IO;
using Pathfinding.Ionic.Zip;
using Pathfinding.Serialization;
using UnityEngine;

namespace Pathfinding
{
	// Graphs are saved as a zip holding one "graph<i>_nodes.binary" entry per point graph: the node
	// count, then each node's guid, position and walkability, then each node's connections as
	// (node index, cost) pairs. Deserializing replaces the graphs held.
	[System.Serializable]
	public class AstarData
	{
		public NavGraph[] graphs = new NavGraph[0];

		public byte[] SerializeGraphs(SerializeSettings settings)
		{
			ZipFile zip = new ZipFile();
			for (int i = 0; i < graphs.Length; i++)
			{
				// This stub casts every graph to PointGraph and writes only its nodes. The library
				// serializes every graph type and also stores each graph's settings and a meta
				// entry in the zip.
				PointNode[] nodes = settings.nodes ? ((PointGraph)graphs[i]).nodes : new PointNode[0];
				MemoryStream ms = new MemoryStream();
				using (BinaryWriter w = new BinaryWriter(ms))
				{
					Dictionary<PointNode, int> index = new Dictionary<PointNode, int>();
					w.Write(nodes.Length);
					foreach (PointNode node in nodes)
					{
						index[node] = index.Count;
						w.Write(node.Guid ?? string.Empty);
						w.Write(node.worldPosition.x);
						w.Write(node.worldPosition.y);
						w.Write(node.worldPosition.z);
						w.Write(node.Walkable);
					}
					foreach (PointNode node in nodes)
					{
						w.Write(node.connections.Count);
						foreach (var c in node.connections)
						{
							w.Write(index[c.node]);
							w.Write(c.cost);
						}
					}
				}
				zip.AddEntry("graph" + i + "_nodes.binary", ms.ToArray());
			}
			MemoryStream output = new MemoryStream();
			zip.Save(output);
			return output.ToArray();
		}

		/// <summary>
		/// This stub reads only the node entries. The library reads the zip's meta entry to learn
		/// which graphs there are and of what type.
		/// </summary>
		public void DeserializeGraphs(byte[] bytes)
		{
			ZipFile zip = ZipFile.Read(new MemoryStream(bytes));
			List<NavGraph> list = new List<NavGraph>();
			for (int i = 0; zip.ContainsEntry("graph" + i + "_nodes.binary"); i++)
			{
				MemoryStream ms = new MemoryStream();
				zip["graph" + i + "_nodes.binary"].Extract(ms);
				ms.Position = 0;
				PointGraph graph = new PointGraph();
				using (BinaryReader r = new BinaryReader(ms))
				{
					PointNode[] nodes = new PointNode[r.ReadInt32()];
					for (int n = 0; n < nodes.Length; n++)
					{
						nodes[n] = new PointNode { Guid = r.ReadString() };
						nodes[n].worldPosition = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
						nodes[n].Walkable = r.ReadBoolean();
					}
					foreach (PointNode node in nodes)
					{
						int count = r.ReadInt32();
						for (int c = 0; c < count; c++)
							node.AddConnection(nodes[r.ReadInt32()], r.ReadUInt32());
					}
					graph.nodes = nodes;
				}
				list.Add(graph);
			}
			graphs = list.ToArray();
		}
	}
}

namespace Pathfinding.Serialization
{
	public class SerializeSettings
	{
		public bool nodes = true;
	}
}
