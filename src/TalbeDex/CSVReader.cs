/*
 * Turns CSV text into a list of CSVData subclasses. A path is looked up first as a Unity Resources
 * TextAsset, then as a ".csv" file on disk; raw content is wrapped directly in a StringReader.
 * Both feed ParseCSVFileInternal, which takes headers from the first row, discards the next row,
 * and builds one T per remaining record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LumenWorks.Framework.IO.Csv;
using UnityEngine;
using UnityEngine.Rendering;


namespace TalbeDex
{
	public static class CSVReader
	{
		public static List<T> ParseCSVFile<T>( string path ) where T : CSVData
		{
			// If no source is found the reader is null, using accepts null, and the result is a
			// null list that callers must handle.
			using( TextReader reader = GetTextReaderForCSV( path ) )
			{
				return ParseCSVFileInternal<T>( reader );
			}
		}

		public static List<T> ParseCSVFileWithContent<T>( string content ) where T : CSVData
		{
			using( TextReader reader = new StringReader( content ) )
			{
				return ParseCSVFileInternal<T>( reader );
			}
		}

		private static List<T> ParseCSVFileInternal<T>( TextReader reader ) where T : CSVData
		{
			if( reader == null ) return null;
			LumenCsvReader csvReader = new LumenCsvReader( reader, true );
			int fieldCount = csvReader.FieldCount;
			string[] headers = csvReader.GetFieldHeaders();	// 弹出 Header 不用做任何处理

			// 去除第二行没用的数据
			csvReader.ReadNextRecord();

			// 实际内容数据
			List<T> datas = new List<T>();
			while( csvReader.ReadNextRecord() )
			{
				long recordIndex = csvReader.CurrentRecordIndex;
				// Each record gets a fresh array sized by the header count, so elements never
				// share values.
				string[] values = new string[ fieldCount ];
				csvReader.CopyCurrentRecordTo( values );

				// T needs a public parameterless constructor for Activator.CreateInstance to
				// succeed.
				T element = (T) Activator.CreateInstance( typeof( T ) );
				element.ParseData( recordIndex, fieldCount, headers, values );
				datas.Add( element );
			}

			return datas;
		}

		private static TextReader GetTextReaderForCSV( string csvPath )
		{
			if( string.IsNullOrEmpty( csvPath ) )
				return null;

			var textAsset = Resources.Load<TextAsset>( csvPath );
			if( textAsset != null )
			{
				return new StringReader( textAsset.text );
			}

			// For example, "Data/items" is tried as a Resources asset first, then as the file
			// "Data/items.csv".
			var fileInfo = new FileInfo( csvPath + ".csv" );
			if( fileInfo.Exists )
			{
				return fileInfo.OpenText();
			}

			// if not found
			Debug.LogError( "Can not find csv at " + csvPath );
			return null;
		}
	}
}
