/*
 * Parses tab-separated text into a dictionary type T whose values are row objects. The first line
 * names the public fields to fill, and data rows start at index start. Each cell is converted with
 * Parse, and the row is keyed by its first cell converted to the dictionary's key type.
 * ReadKeyValue reuses SetField and Parse.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;

public class ReadTable
{
	public static T Read<T>(string text, int start) where T : new()
	{
		T table = new T();
		IDictionary dict = (IDictionary)table;
		Type[] types = typeof(T).GetGenericArguments();
		string[] lines = text.Replace("\r", "").Split('\n');
		string[] names = lines[0].Split('\t');
		for (int i = start; i < lines.Length; i++)
		{
			if (lines[i].Trim().Length == 0)
				continue;
			string[] cells = lines[i].Split('\t');
			object row = Activator.CreateInstance(types[1]);
			for (int c = 0; c < names.Length && c < cells.Length; c++)
				SetField(row, names[c], cells[c]);
			// A repeated key replaces the earlier row.
			dict[Parse(cells[0].Trim(), types[0])] = row;
		}
		return table;
	}

	internal static void SetField(object target, string name, string value)
	{
		FieldInfo field = target.GetType().GetField(name.Trim());
		if (field != null)
			field.SetValue(target, Parse(value.Trim(), field.FieldType));
	}

	internal static object Parse(string s, Type type)
	{
		if (type == typeof(string))
			return s;
		if (type == typeof(string[]))
			return s.Length == 0 ? new string[0] : s.Split(',');
		if (type == typeof(bool))
			return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
		// An empty cell becomes the type's default, for example 0 for int. For a string it stays
		// empty, and for string[] it becomes an empty array.
		if (s.Length == 0)
			return Activator.CreateInstance(type);
		if (type.IsEnum)
			return Enum.Parse(type, s);
		return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
	}
}
