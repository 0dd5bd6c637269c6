/*
 * Base class for objects built from CSV rows. A subclass fills its own fields in ParseData by
 * calling the protected Read helpers with column header names. Each helper gets the raw cell
 * string through GetFieldValueWithFieldName, which finds the header's position and reads the cell
 * at that same position in values. The helper then converts that string or falls back to a
 * default.
 */
using System;
using LumenWorks.Framework.IO.Csv;

namespace TalbeDex
{
	public abstract class CSVData
	{
		/// <summary>
		/// The headers and values arrays are position-aligned: values[i] belongs to the column
		/// named headers[i].
		/// </summary>
		public abstract void ParseData( long index, int fieldCount, string[] headers, string[] values );
		public abstract string GetPrimaryKeyValue();

		// static
		private static string GetFieldValueWithFieldName( string fieldName, string[] headers, string[] values )
		{
			// Returns null when there are no headers, the name is empty, the header is not found,
			// or its position lies past the end of values. Every Read helper then passes that null
			// to its converter or default handling.
			if( ArrayExtend.IsNullOrEmpty( headers ) || string.IsNullOrEmpty( fieldName ) ) return null;

			int index = ArrayExtend.Find<string>( headers, fieldName );
			// A row shorter than the header list gives null, not an exception. For example, with 3
			// values and the header at index 4, the cell counts as missing.
			if( index >= 0 && index < values.Length )
			{
				return values[ index ];
			}

			return null;
		}

		protected static bool ReadBool( string fieldName, string[] headers, string[] values, bool defaultValue = false )
		{
			string s = GetFieldValueWithFieldName( fieldName, headers, values );
			return StringConverter.StringToBool( s, defaultValue );
		}

		protected static int ReadInt( string fieldName, string[] headers, string[] values, int defaultValue = 0 )
		{
			string s = GetFieldValueWithFieldName( fieldName, headers, values );
			return StringConverter.StringToInt( s, defaultValue );
		}
		
		protected static int ReadHexInt( string fieldName, string[] headers, string[] values, int defaultValue = 0 )
		{
			string s = GetFieldValueWithFieldName( fieldName, headers, values );
			return StringConverter.StringToHexInt( s, defaultValue );
		}

		protected static ulong ReadULong( string fieldName, string[] headers, string[] values, ulong defaultValue = 0 )
		{
			string s = GetFieldValueWithFieldName( fieldName, headers, values );
			return StringConverter.StringToULong( s, defaultValue );
		}

		protected static float ReadFloat( string fieldName, string[] headers, string[] values, float defaultValue = 0 )
		{
			string s = GetFieldValueWithFieldName( fieldName, headers, values );
			return StringConverter.StringToFloat( s, defaultValue );
		}

		protected static string ReadString( string fieldName, string[] headers, string[] values, string defaultValue = null )
		{
			string s = GetFieldValueWithFieldName( fieldName, headers, values );
			// An empty or missing cell yields defaultValue. Otherwise the two-character sequence
			// backslash-n typed in the sheet becomes a real line break.
			if( !string.IsNullOrEmpty( s ) )
				return s.Replace( "\\n", "\n" );
			else
				return defaultValue;
		}

		/// <summary>
		/// Takes no default parameter, so what a missing column yields depends on StringToEnum.
		/// </summary>
		protected static T ReadEnum<T>( string fieldName, string[] headers, string[] values ) where T : struct, IConvertible
		{
			string s = GetFieldValueWithFieldName( fieldName, headers, values );
			return StringConverter.StringToEnum<T>( s );
		}
	}
}
