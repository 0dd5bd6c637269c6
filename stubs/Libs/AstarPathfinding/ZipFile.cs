// Stand-in for the Ionic zip library that the A* Pathfinding Project carries as Pathfinding.Ionic.Zip.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Pathfinding.Ionic.Zip
{
	public class ZipFile
	{
		private readonly Dictionary<string, ZipEntry> _entries = new Dictionary<string, ZipEntry>();

		public ZipEntry this[string fileName]
		{
			// In this stub a missing name throws KeyNotFoundException, whereas DotNetZip's indexer
			// returns null.
			get { return _entries[fileName]; }
		}

		public bool ContainsEntry(string name)
		{
			return _entries.ContainsKey(name);
		}

		public void AddEntry(string entryName, byte[] byteContent)
		{
			_entries[entryName] = new ZipEntry(byteContent);
		}

		public void Save(Stream outputStream)
		{
			using (ZipArchive archive = new ZipArchive(outputStream, ZipArchiveMode.Create, true))
			{
				foreach (var pair in _entries)
				{
					using (Stream s = archive.CreateEntry(pair.Key).Open())
						s.Write(pair.Value.bytes, 0, pair.Value.bytes.Length);
				}
			}
		}

		public static ZipFile Read(Stream zipStream)
		{
			ZipFile zip = new ZipFile();
			using (ZipArchive archive = new ZipArchive(zipStream, ZipArchiveMode.Read))
			{
				foreach (ZipArchiveEntry entry in archive.Entries)
				{
					MemoryStream ms = new MemoryStream();
					using (Stream s = entry.Open())
						s.CopyTo(ms);
					zip.AddEntry(entry.FullName, ms.ToArray());
				}
			}
			return zip;
		}
	}

	public class ZipEntry
	{
		internal readonly byte[] bytes;

		internal ZipEntry(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public void Extract(Stream stream)
		{
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
