// Stand-in for the LumenWorks CSV reader (LumenWorks.Framework.IO.Csv.CsvReader, renamed LumenCsvReader in this game).
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LumenWorks.Framework.IO.Csv
{
	// Reads comma-separated records with the library's defaults: '"' quotes fields and doubles itself
	// inside them, quoted fields may hold commas and line breaks, lines starting with '#' are comments,
	// empty lines are skipped, unquoted fields are trimmed, and a record with a different field count
	// than the first one is an error.
	public class LumenCsvReader
	{
		private const char Delimiter = ',';
		private const char Quote = '"';
		private const char Comment = '#';

		private readonly TextReader _reader;
		private readonly bool _hasHeaders;
		private bool _initialized;
		private string[] _headers;
		private string[] _current;
		private string[] _pending;
		private int _fieldCount;
		private long _recordIndex = -1;

		public LumenCsvReader(TextReader reader, bool hasHeaders)
		{
			_reader = reader;
			_hasHeaders = hasHeaders;
		}

		public int FieldCount
		{
			get { EnsureInitialized(); return _fieldCount; }
		}

		public long CurrentRecordIndex
		{
			get { return _recordIndex; }
		}

		public string[] GetFieldHeaders()
		{
			EnsureInitialized();
			return _headers == null ? new string[0] : (string[])_headers.Clone();
		}

		public bool ReadNextRecord()
		{
			EnsureInitialized();
			string[] record = _pending ?? ReadRecord();
			_pending = null;
			if (record == null)
			{
				_current = null;
				return false;
			}
			if (record.Length != _fieldCount)
				throw new InvalidDataException("CSV record " + (_recordIndex + 1) + " has " + record.Length + " fields, expected " + _fieldCount + ".");
			_current = record;
			_recordIndex++;
			return true;
		}

		public void CopyCurrentRecordTo(string[] array)
		{
			_current.CopyTo(array, 0);
		}

		private void EnsureInitialized()
		{
			if (_initialized)
				return;
			_initialized = true;
			string[] first = ReadRecord();
			if (first == null)
				return;
			_fieldCount = first.Length;
			if (_hasHeaders)
				_headers = first;
			else
				_pending = first;
		}

		// One record, or null at the end of the input.
		private string[] ReadRecord()
		{
			while (true)
			{
				int c = _reader.Peek();
				if (c < 0)
					return null;
				if (c == '\r' || c == '\n')
				{
					ReadLineEnd();
					continue;
				}
				if (c == Comment)
				{
					_reader.ReadLine();
					continue;
				}
				break;
			}

			List<string> fields = new List<string>();
			while (true)
			{
				bool endOfRecord;
				fields.Add(ReadField(out endOfRecord));
				if (endOfRecord)
					return fields.ToArray();
			}
		}

		private string ReadField(out bool endOfRecord)
		{
			StringBuilder sb = new StringBuilder();
			while (_reader.Peek() == ' ' || _reader.Peek() == '\t')
				sb.Append((char)_reader.Read());

			if (_reader.Peek() == Quote)
			{
				_reader.Read();
				sb.Clear();
				while (true)
				{
					int c = _reader.Read();
					if (c < 0)
						throw new InvalidDataException("CSV quoted field is not closed.");
					if (c == Quote)
					{
						if (_reader.Peek() == Quote)
						{
							_reader.Read();
							sb.Append(Quote);
							continue;
						}
						break;
					}
					sb.Append((char)c);
				}
				// Anything between the closing quote and the delimiter is dropped.
				while (true)
				{
					int c = _reader.Peek();
					if (c < 0 || c == '\r' || c == '\n')
					{
						ReadLineEnd();
						endOfRecord = true;
						return sb.ToString();
					}
					_reader.Read();
					if (c == Delimiter)
					{
						endOfRecord = false;
						return sb.ToString();
					}
				}
			}

			while (true)
			{
				int c = _reader.Peek();
				if (c < 0 || c == '\r' || c == '\n')
				{
					ReadLineEnd();
					endOfRecord = true;
					return sb.ToString().Trim(' ', '\t');
				}
				_reader.Read();
				if (c == Delimiter)
				{
					endOfRecord = false;
					return sb.ToString().Trim(' ', '\t');
				}
				sb.Append((char)c);
			}
		}

		private void ReadLineEnd()
		{
			int c = _reader.Read();
			if (c == '\r' && _reader.Peek() == '\n')
				_reader.Read();
		}
	}
}
