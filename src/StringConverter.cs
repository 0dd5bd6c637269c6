/*
 * Parses strings into bool, int, hex int, int arrays, ulong, float, Unity Color and enum values.
 * Each method returns a default instead of throwing on null, empty or unparsable text. The array
 * methods split the string and pass each piece to the matching single-value parser, so one bad
 * piece becomes defaultValue in its place.
 */
using UnityEngine;
using System;

public static class StringConverter
{
    /// <summary>
    /// Convert.ToBoolean accepts only "true" or "false" in any letter case. Other text, such as "1"
    /// or "yes", throws, is caught and gives defaultValue.
    /// </summary>
    public static bool StringToBool(string str, bool defaultValue = false)
    {
        if (string.IsNullOrEmpty(str))
            return defaultValue;

        try {
            return Convert.ToBoolean(str);
        }
        catch {
            return defaultValue;
        }
    }
    
    /// <summary>
    /// TryParse uses the current culture and rejects out-of-range text, so "3000000000" gives
    /// defaultValue.
    /// </summary>
    public static int StringToInt(string str, int defaultValue = 0)
    {
        if (string.IsNullOrEmpty(str))
            return defaultValue;

        int value;
        if (int.TryParse(str, out value)) {
            return value;
        }

        return defaultValue;
    }

    /// <summary>
    /// Accepts an optional "0x" prefix. Eight-digit values above 7FFFFFFF come back negative, so
    /// "FFFFFFFF" gives -1.
    /// </summary>
    public static int StringToHexInt(string str, int defaultValue = 0)
    {
        if (string.IsNullOrEmpty(str))
            return defaultValue;

        try {
            return Convert.ToInt32(str, 16);
        }
        catch {
            return defaultValue;
        }
    }

    /// <summary>
    /// Empty pieces also get defaultValue, so "1##2" gives [1, 0, 2].
    /// </summary>
    public static int[] StringToIntArray(string str, char splitChar = '#', int defaultValue = 0)
    {
        if (string.IsNullOrEmpty(str))
            return new int[0];
        
        string[] stringArray = str.Split(splitChar);
        if (stringArray.IsNullOrEmpty())
            return new int[0];

        int[] intArray = new int[stringArray.Length];
        for (int i = 0; i < stringArray.Length; i++) {
            intArray[i] = StringConverter.StringToInt(stringArray[i], defaultValue);
        }

        return intArray;
    }

    public static int[] StringToHexIntArray(string str, char splitChar = '#', int defaultValue = 0)
    {
        if (string.IsNullOrEmpty(str))
            return new int[0];
        
        string[] stringArray = str.Split(splitChar);
        if (stringArray.IsNullOrEmpty())
            return new int[0];

        int[] intArray = new int[stringArray.Length];
        for (int i = 0; i < stringArray.Length; i++) {
            intArray[i] = StringConverter.StringToHexInt(stringArray[i], defaultValue);
        }
        
        return intArray;
    }

    public static ulong StringToULong(string str, ulong defaultValue = 0)
    {
        if (string.IsNullOrEmpty(str))
            return defaultValue;

        ulong value;
        if (ulong.TryParse(str, out value)) {
            return value;
        }
        
        return defaultValue;
    }

    /// <summary>
    /// The invariant culture makes '.' the decimal point and ',' the group separator on any device,
    /// so "1,000.5" parses as 1000.5.
    /// </summary>
    public static float StringToFloat(string str, float defaultValue = 0)
    {
        if (string.IsNullOrEmpty(str))
            return defaultValue;

        float value;
        if (float.TryParse(str, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out value)) {
            return value;
        }

        return defaultValue;
    }

    /// <summary>
    /// Reads a 24-bit RGB hex value and scales each channel to 0..1, leaving alpha at 1. For
    /// example, "FF8000" gives Color(1, 0.502, 0). A leading '#' is not stripped, so "#FF8000"
    /// returns defaultValue.
    /// </summary>
    public static Color StringToColor(string str, Color defaultValue)
    {
        if (string.IsNullOrEmpty(str))
            return defaultValue;

        int color = 0;
        str = str.ToLower().Trim();
        if (str.StartsWith("0x")) {
            str = str.Substring(2);
        }

        if (int.TryParse(str, System.Globalization.NumberStyles.HexNumber, null, out color)) {
            int r = (color & 0xff0000) >> 16;
            int g = (color & 0x00ff00) >> 8;
            int b =  color & 0x0000ff;

            return new Color(r / 255f, g / 255f, b / 255f);
        }
        else {
            return defaultValue;
        }
        
    }


    /// <summary>
    /// Matching ignores case. Null or unknown names throw and yield default(T), the enum's zero
    /// value.
    /// </summary>
    public static T StringToEnum<T>(string str) where T : struct, IConvertible
    {
        try {
            return (T)Enum.Parse(typeof(T), str, true);
        }
        catch {
            return default(T);
        }
    }
}
