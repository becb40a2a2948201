/*
 * Loads each named table from the lobby config folder on first request, parses it with
 * ReadTable.Read, and caches the dictionary by name, so later calls return the same object.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConfigManager : Singleton<ConfigManager>
{
	private Dictionary<string, object> tables = new Dictionary<string, object>();

	public Dictionary<K, V> GetConfigData<K, V>(string name) where V : new()
	{
		object table;
		if (!tables.TryGetValue(name, out table))
		{
			string text = SingletonBehaviour<ResourceManager>.Instance.GetResource<TextAsset>(ResourceSource.lobby, "config/", name).text;
			table = ReadTable.Read<Dictionary<K, V>>(text, 1);
			tables[name] = table;
		}
		// Reading one name with different K or V types than its first read throws
		// InvalidCastException here.
		return (Dictionary<K, V>)table;
	}
}
