/*
 * Holds one JSON object as nested dictionaries, lists and plain values, with its "flag" entry
 * copied out. A reply is decrypted, parsed, then converted by ToObject. If parsing fails or the
 * root is not an object, data stays empty and flag is null. The getters coerce values and return
 * defaults for missing keys.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class FJsonData
{
	public string flag;
	private Dictionary<string, object> data = new Dictionary<string, object>();

	public static FJsonData CreateData(HttpRespondData respond)
	{
		return CreateData(SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, respond.encryType));
	}

	public static FJsonData CreateData(string text)
	{
		FJsonData json = new FJsonData();
		try
		{
			// DateParseHandling.None keeps date-like strings as strings, so GetValueOfString
			// returns them unchanged.
			JToken token = JsonConvert.DeserializeObject<JToken>(text, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
			if (token is JObject)
				json.data = (Dictionary<string, object>)ToObject(token);
		}
		catch (Exception e)
		{
			Debug.LogError("FJsonData: " + e.Message);
		}
		json.flag = json.GetValueOfString("flag");
		return json;
	}

	private static object ToObject(JToken token)
	{
		if (token is JObject obj)
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			foreach (JProperty p in obj.Properties())
				dict[p.Name] = ToObject(p.Value);
			return dict;
		}
		if (token is JArray array)
		{
			List<object> list = new List<object>();
			foreach (JToken item in array)
				list.Add(ToObject(item));
			return list;
		}
		return ((JValue)token).Value;
	}

	public bool ContainsKey(string key)
	{
		return data.ContainsKey(key);
	}

	public string GetValueOfString(string key)
	{
		object v;
		if (!data.TryGetValue(key, out v) || v == null)
			return null;
		if (v is bool b)
			return b ? "true" : "false";
		if (v is Dictionary<string, object> || v is List<object>)
			return JsonConvert.SerializeObject(v);
		return Convert.ToString(v, CultureInfo.InvariantCulture);
	}

	public int GetValueOfInt(string key)
	{
		string s = GetValueOfString(key);
		int i;
		double d;
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			return i;
		// For example, "12" gives 12, "12.7" fails the integer parse and truncates to 12, and a
		// missing or non-numeric value gives 0.
		return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
	}

	public List<object> GetValueOfList(string key)
	{
		object v;
		data.TryGetValue(key, out v);
		// Never null: a missing key or a non-list value gives a new empty list.
		return v as List<object> ?? new List<object>();
	}
}
