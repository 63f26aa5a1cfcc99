/*
 * Writes and reads flat key:value records where every entry ends in a comma. Arrays are written as
 * [a,b], strings as 'x', and integers as bare numbers.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class StringMakeData
{
	/// <summary>
	/// Numbers use the invariant culture so getDoubleA parses them alike on any locale; e.g. id "p"
	/// with {1.5,2} appends "p:[1.5,2],".
	/// </summary>
	public static string setDoubleA(string source, string id, double[] data)
	{
		string text = "[";
		if (0 < data.Length)
		{
			text += data[0].ToString(CultureInfo.InvariantCulture);
		}
		for (int i = 1; i < data.Length; i++)
		{
			text = text + "," + data[i].ToString(CultureInfo.InvariantCulture);
		}
		source = source + id + ":" + text + "],";
		return source;
	}

	public static string setIntA(string source, string id, int[] data)
	{
		string text = "[";
		if (0 < data.Length)
		{
			text += data[0];
		}
		for (int i = 1; i < data.Length; i++)
		{
			text = text + "," + data[i];
		}
		source = source + id + ":" + text + "],";
		return source;
	}

	public static string setInt(string source, string id, int data)
	{
		source = source + id + ":" + data + ",";
		return source;
	}

	/// <summary>
	/// The value is not escaped, so text containing "'," ends early when read back.
	/// </summary>
	public static string setStr(string source, string id, string data)
	{
		source = source + id + ":'" + data + "',";
		return source;
	}

	/// <summary>
	/// A missing key or an empty array yields len zeros, e.g. len 3 gives {0,0,0}.
	/// </summary>
	public static double[] getDoubleA(string source, string id, int len = 0)
	{
		string h = StringMakeData.getH(source, id);
		if (h == string.Empty)
		{
			return new double[len];
		}
		string[] array = h.Split(new char[]
		{
			','
		});
		double[] array2 = new double[array.Length];
		for (int i = 0; i < array2.Length; i++)
		{
			array2[i] = double.Parse(array[i], CultureInfo.InvariantCulture);
		}
		return array2;
	}

	public static int[] getIntA(string source, string id)
	{
		string h = StringMakeData.getH(source, id);
		if (h == string.Empty)
		{
			return new int[0];
		}
		string[] array = h.Split(new char[]
		{
			','
		});
		int[] array2 = new int[array.Length];
		for (int i = 0; i < array2.Length; i++)
		{
			array2[i] = int.Parse(array[i]);
		}
		return array2;
	}

	public static string getStr(string source, string id)
	{
		string h = StringMakeData.getH(source, id);
		return h;
	}

	/// <summary>
	/// A missing key gives an empty string, which int.Parse rejects with a FormatException.
	/// </summary>
	public static int getInt(string source, string id)
	{
		string h = StringMakeData.getH(source, id);
		return int.Parse(h);
	}

	/// <summary>
	/// Looks for the first ",find:", so a key is found only when a comma precedes it, such as at
	/// the start of the record. The comma also stops "id" from matching the tail of a longer key
	/// like "xid". The value's first character chooses where it ends.
	/// </summary>
	private static string getH(string source_str, string find)
	{
		string text = StringMakeData.indenxOfAndsubString(source_str, "," + find + ":");
		if (text == string.Empty)
		{
			return text;
		}
		string text2 = text.Substring(0, 1);
		if (text2 == "[")
		{
			// The length is IndexOf minus 1 because the opening bracket is skipped; "[1,2],x:3,"
			// gives "1,2".
			text = text.Substring(1, text.IndexOf("],") - 1);
			return text;
		}
		if (text2 == "'")
		{
			text = text.Substring(1, text.IndexOf("',") - 1);
			return text;
		}
		// Bare values end at the next comma, which every writer appends.
		text = text.Substring(0, text.IndexOf(","));
		return text;
	}

	private static string indenxOfAndsubString(string source_str, string find)
	{
		int num = source_str.IndexOf(find);
		if (num == -1)
		{
			return string.Empty;
		}
		return source_str.Substring(num + find.Length);
	}
}
