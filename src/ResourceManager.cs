/*
 * Loads an asset from Resources at source/path+name, logging an error and returning null if it is
 * missing. A prefab is instantiated and renamed to name. For a component type, the prefab is
 * loaded and the component is taken from the copy.
 */
using UnityEngine;

public class ResourceManager : SingletonBehaviour<ResourceManager>
{
	public T GetResource<T>(ResourceSource source, string path, string name, bool package_resource = false) where T : Object
	{
		string full = source + "/" + path + name;
		bool component = typeof(Component).IsAssignableFrom(typeof(T));
		Object res = Resources.Load(full, component ? typeof(GameObject) : typeof(T));
		if (res == null)
		{
			Debug.LogError("ResourceManager: missing " + full);
			return null;
		}
		GameObject go = res as GameObject;
		if (go == null)
		{
			return res as T;
		}
		go = Instantiate(go);
		go.name = name;
		return component ? go.GetComponent(typeof(T)) as T : go as T;
	}
}
