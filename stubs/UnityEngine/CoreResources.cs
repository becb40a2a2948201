// Stand-in for Unity's Resources, assets and Instantiate (Unity engine): loads the Resources folder beside the
// program (.txt, .wav, .png, and .prefab/.asset files in the stand-in's JSON format) and copies objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        /// <summary>
        /// This only constructs the instance. Unity's CreateInstance also sends Awake and OnEnable
        /// to the new ScriptableObject, which this stub never does.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
    }

    public static class Resources
    {
        public static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            foreach (string ext in Engine.Extensions(type))
            {
                string file = Path.Combine(Root, path + ext);
                if (!File.Exists(file)) continue;
                if (!Engine.assets.TryGetValue(file, out Object asset)) Engine.assets[file] = asset = Engine.LoadAsset(file, ext);
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                if (asset is Texture2D tex && type == typeof(Sprite)) return Sprite.FromTexture(tex);
                return type.IsInstanceOfType(asset) ? asset : null;
            }
            return null;
        }
    }

    internal static partial class Engine
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static string[] Extensions(Type type)
        {
            if (type == typeof(TextAsset)) return new[] { ".txt", ".json", ".bytes" };
            if (type == typeof(AudioClip)) return new[] { ".wav" };
            if (typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite)) return new[] { ".png" };
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return new[] { ".asset" };
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return new[] { ".prefab" };
            return new[] { ".prefab", ".asset", ".txt", ".json", ".bytes", ".wav", ".png" };
        }

        internal static Object LoadAsset(string file, string ext)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            byte[] data = File.ReadAllBytes(file);
            Object asset;
            switch (ext)
            {
                case ".wav": asset = AudioClip.FromWav(name, data); break;
                case ".png": asset = Texture2D.FromPng(name, data); break;
                case ".prefab": asset = BuildPrefab(JObject.Parse(File.ReadAllText(file))); break;
                case ".asset":
                    JObject j = JObject.Parse(File.ReadAllText(file));
                    asset = ScriptableObject.CreateInstance(FindType((string)j["type"], typeof(ScriptableObject)));
                    SetFields(asset, j, null);
                    break;
                default: asset = new TextAsset { bytes = data }; break;
            }
            asset.name = name;
            return asset;
        }

        internal static Type FindType(string name, Type baseType)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in SafeTypes(a))
                    if ((t.Name == name || t.FullName == name) && baseType.IsAssignableFrom(t)) return t;
            throw new ArgumentException("no type " + name);
        }
        static Type[] SafeTypes(Assembly a) { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } }

        // A prefab is a template outside the scene: no messages, not found by Find.
        static GameObject BuildPrefab(JObject j)
        {
            bool outer = buildingTemplate;
            buildingTemplate = true;
            var pending = new List<(Component, JObject)>();
            try
            {
                GameObject root = BuildObject(j, null, pending);
                foreach (var (c, cj) in pending) SetFields(c, cj, root);
                return root;
            }
            finally { buildingTemplate = outer; }
        }

        static GameObject BuildObject(JObject j, Transform parent, List<(Component, JObject)> pending)
        {
            var go = new GameObject((string)j["name"] ?? "GameObject");
            go.activeSelfValue = (bool?)j["active"] ?? true;
            go.tag = (string)j["tag"] ?? "Untagged";
            if (j["layer"] != null) go.layer = j["layer"].Type == JTokenType.Integer ? (int)j["layer"] : LayerMask.NameToLayer((string)j["layer"]);
            if (j["rect"] is JObject r)
            {
                var rt = new RectTransform();
                go.ReplaceTransform(rt);
                if (r["anchorMin"] != null) rt.anchorMin = (Vector2)Convert(r["anchorMin"], typeof(Vector2), null);
                if (r["anchorMax"] != null) rt.anchorMax = (Vector2)Convert(r["anchorMax"], typeof(Vector2), null);
                if (r["sizeDelta"] != null) rt.sizeDelta = (Vector2)Convert(r["sizeDelta"], typeof(Vector2), null);
                if (r["anchoredPosition"] != null) rt.anchoredPosition = (Vector2)Convert(r["anchoredPosition"], typeof(Vector2), null);
                if (r["pivot"] != null) rt.pivot = (Vector2)Convert(r["pivot"], typeof(Vector2), null);
            }
            Transform t = go.transform;
            if (parent != null) t.SetParent(parent, false);
            if (j["position"] != null) t.localPosition = (Vector3)Convert(j["position"], typeof(Vector3), null);
            if (j["euler"] != null) t.localEulerAngles = (Vector3)Convert(j["euler"], typeof(Vector3), null);
            if (j["scale"] != null) t.localScale = (Vector3)Convert(j["scale"], typeof(Vector3), null);
            foreach (JObject cj in (j["components"] as JArray ?? new JArray()).Cast<JObject>())
                pending.Add((go.AddComponent(FindType((string)cj["type"], typeof(Component))), cj));
            foreach (JObject child in (j["children"] as JArray ?? new JArray()).Cast<JObject>()) BuildObject(child, t, pending);
            return go;
        }

        static void SetFields(object target, JObject j, GameObject root)
        {
            foreach (var p in j.Properties())
            {
                if (p.Name == "type") continue;
                Type type = target.GetType();
                FieldInfo f = null;
                PropertyInfo prop = null;
                for (Type t = type; t != null && f == null && prop == null; t = t.BaseType)
                {
                    f = t.GetField(p.Name, Fields | BindingFlags.DeclaredOnly);
                    prop = f == null ? t.GetProperty(p.Name, Fields | BindingFlags.DeclaredOnly) : null;
                }
                Type memberType = f?.FieldType ?? prop?.PropertyType ?? throw new ArgumentException(type.Name + " has no field " + p.Name);
                object current = f != null ? f.GetValue(target) : prop.GetValue(target);
                if (current != null && current.GetType().GetMethod("AddPersistentCall") is MethodInfo add)
                {
                    foreach (JObject call in p.Value.Cast<JObject>())
                        add.Invoke(current, new object[] { Convert(call["target"], typeof(GameObject), root), (string)call["method"], call["arg"]?.ToObject<object>() });
                    continue;
                }
                object value = Convert(p.Value, memberType, root);
                if (f != null) f.SetValue(target, value); else prop.SetValue(target, value);
            }
        }

        static object Convert(JToken v, Type type, GameObject root)
        {
            if (v.Type == JTokenType.Null) return null;
            if (v.Type == JTokenType.String && typeof(Object).IsAssignableFrom(type))
            {
                string s = (string)v;
                if (s.StartsWith("res:")) return Resources.Load(s.Substring(4), type);
                Transform t = s == "@" ? root.transform : root.transform.Find(s.Substring(1));
                if (t == null) throw new ArgumentException("no object " + s);
                return type == typeof(GameObject) ? t.gameObject : (object)t.GetComponent(type);
            }
            if (type.IsEnum) return v.Type == JTokenType.String ? Enum.Parse(type, (string)v) : Enum.ToObject(type, (int)v);
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color))
            {
                float[] n = v.Select(x => (float)x).ToArray();
                float at(int i, float d) => i < n.Length ? n[i] : d;
                if (type == typeof(Vector2)) return new Vector2(at(0, 0), at(1, 0));
                if (type == typeof(Vector3)) return new Vector3(at(0, 0), at(1, 0), at(2, 0));
                return new Color(at(0, 0), at(1, 0), at(2, 0), at(3, 1));
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (JToken item in v) list.Add(Convert(item, element, root));
                if (!type.IsArray) return list;
                Array array = Array.CreateInstance(element, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (v is JObject o && !type.IsPrimitive && type != typeof(string))
            {
                object instance = Activator.CreateInstance(type, true);
                SetFields(instance, o, root);
                return instance;
            }
            return v.ToObject(type);
        }

        // Instantiate: a new object of each component type, serialized state copied, references inside the copy remapped.
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // A null original reaches original.GetType() below and throws NullReferenceException,
            // where Unity's Instantiate throws ArgumentException for a null object.
            if (source == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(), original.GetType());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>();
            GameObject clone = CloneObject(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, c.GetType());
            foreach (var pair in map.ToArray())
                if (pair.Key is Transform t) CopyTransform(t, (Transform)pair.Value);
            foreach (object o in map.Values) if (o is GameObject g) g.template = false;
            if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
            RefreshActive(clone);
            return (Object)map[original];
        }

        static GameObject CloneObject(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelfValue = source.activeSelfValue, template = true, wasActive = false };
            if (source.transform is RectTransform) go.ReplaceTransform(new RectTransform());
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                if (copy is MonoBehaviour mb) behaviours.Add(mb);
                if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneObject(child.gameObject, map);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        static void CopyTransform(Transform from, Transform to)
        {
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (from is RectTransform a && to is RectTransform b)
            {
                b.anchorMin = a.anchorMin; b.anchorMax = a.anchorMax; b.sizeDelta = a.sizeDelta;
                b.anchoredPosition = a.anchoredPosition; b.pivot = a.pivot;
            }
        }

        // The project's classes keep their serialized fields (public or [SerializeField]); the stand-ins keep all their state.
        static void CopyFields(object from, object to, Dictionary<object, object> map, Type type)
        {
            for (Type t = type; t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                {
                    bool stub = t.Assembly == typeof(Object).Assembly;
                    if (f.IsNotSerialized || !stub && (f.IsInitOnly || !Serialized(f))) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, stub));
                }
        }

        static bool Serialized(FieldInfo f)
        {
            Type t = f.FieldType;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && (!t.IsGenericType || t.GetGenericTypeDefinition() == typeof(List<>));
        }

        static object CopyValue(object v, Dictionary<object, object> map, bool stub)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (v is Delegate) return stub ? v : null;
            if (v is IList list && (v is Array || v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)))
            {
                var copy = v is Array a ? (IList)Array.CreateInstance(a.GetType().GetElementType(), a.Length) : (IList)Activator.CreateInstance(v.GetType());
                for (int i = 0; i < list.Count; i++)
                {
                    object item = CopyValue(list[i], map, stub);
                    if (copy is Array) copy[i] = item; else copy.Add(item);
                }
                return copy;
            }
            Type type = v.GetType();
            if (v is System.Runtime.CompilerServices.ITuple tuple && !type.IsValueType)
                return Activator.CreateInstance(type, Enumerable.Range(0, tuple.Length).Select(i => CopyValue(tuple[i], map, stub)).ToArray());
            // A field holding a project class without [Serializable] ends up sharing the
            // original's instance here. Unity does not serialize such a field, so its clone keeps
            // whatever its own construction put there.
            if (type.IsValueType || !(type.IsSerializable || type.Assembly == typeof(Object).Assembly)) return v;
            object clone = Activator.CreateInstance(type, true);
            CopyFields(v, clone, map, type);
            return clone;
        }
    }
}
