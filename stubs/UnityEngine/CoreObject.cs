// Stand-in for Unity's object model (Unity engine): Object, GameObject, Component, Behaviour, MonoBehaviour,
// with messages found by name as Unity finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        internal bool destroyed;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return id; }

        public static void Destroy(Object obj, float t = 0) { if (obj) Engine.destroyQueue.Add((obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        /// <summary>
        /// This marks the root of whatever hierarchy the object sits in. Unity instead acts only on
        /// root GameObjects or components on them, and warns without marking anything when given a
        /// child.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, false); }
        public static Object Instantiate(Object original) { return Engine.Clone(original, null, false); }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool template, keep, activeSelfValue = true, wasActive;
        Transform trans;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            template = Engine.buildingTemplate;
            trans = new Transform();
            Attach(trans);
            if (!template) { Engine.objects.Add(this); wasActive = true; }
            foreach (Type t in types) AddComponent(t);
        }

        internal void Attach(Component c) { c.go = this; components.Add(c); }
        internal void ReplaceTransform(Transform t)
        {
            components.Remove(trans);
            trans = t;
            t.go = this;
            components.Insert(0, t);
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return !template && !destroyed && activeSelfValue && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            Engine.RefreshActive(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                var rt = new RectTransform { localPosition = trans.localPosition, localRotation = trans.localRotation, localScale = trans.localScale };
                // This stub throws once the object has a parent or children. Unity swaps the
                // Transform for a RectTransform on a placed GameObject too.
                if (trans.parent != null || trans.childCount > 0) throw new InvalidOperationException("a RectTransform replaces a Transform only before the object is placed");
                ReplaceTransform(rt);
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (!template)
            {
                if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
                if (activeInHierarchy) Engine.Activate(c);
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.template) return;
            list.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, list);
        }
        /// <summary>
        /// Parents are walked without checking activity, so inactive GameObjects are searched too.
        /// Unity's GetComponentInParent without includeInactive returns only components on active
        /// GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = trans; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string method) { SendMessage(method, null); }
        /// <summary>
        /// A component type with no matching method is skipped silently here. Unity's SendMessage
        /// requires a receiver by default and logs an error when none exists.
        /// </summary>
        public void SendMessage(string method, object value)
        {
            foreach (Component c in components.ToArray())
                Engine.CallMessage(c, method, value == null ? new object[0] : new[] { value });
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in Engine.objects.Where(o => o && o.transform.parent == null && o.name == parts[0]))
                {
                    Transform t = root.transform.Find(parts[1]);
                    if (t && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.objects.FirstOrDefault(o => o && o.activeInHierarchy && o.name == name);
        }
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o && o.activeInHierarchy && o.tag == tag); }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string method, object value) { go.SendMessage(method, value); }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        internal bool awoken, started, onEnableCalled;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (go != null && go.activeInHierarchy) Engine.SetEnabled(this, value);
            }
        }
        public bool isActiveAndEnabled { get { return enabledValue && go != null && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string method, object value)
        {
            var routine = (IEnumerator)Engine.CallMessage(this, method, value == null ? new object[0] : new[] { value });
            return Engine.StartCoroutine(this, routine, method);
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
        public void StopCoroutine(string method) { foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.method == method) c.stopped = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.stopped = true; }
        public void Invoke(string method, float time) { Engine.invokes.Add((this, method, Time.time + time)); }
        public static void print(object message) { Debug.Log(message); }
    }

    // The engine's bookkeeping: live objects, message dispatch, activation and destruction.
    internal static partial class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        internal static bool buildingTemplate;
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

        // The most derived class that declares the method (any visibility) is the one Unity calls.
        internal static MethodInfo FindMessage(Type type, string name, int args = -1)
        {
            if (messageCache.TryGetValue((type, name + args), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && (args < 0 || m.GetParameters().Length == args));
            return messageCache[(type, name + args)] = found;
        }

        internal static object CallMessage(Component c, string name, object[] args)
        {
            MethodInfo m = FindMessage(c.GetType(), name, args.Length) ?? (args.Length == 1 ? FindMessage(c.GetType(), name, 0) : null);
            if (m == null) return null;
            if (m.GetParameters().Length == 0) args = new object[0];
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        static void Message(Behaviour b, string name)
        {
            object result = CallMessage(b, name, new object[0]);
            if (result is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine, null);
        }

        internal static void Activate(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && !b.onEnableCalled) { b.onEnableCalled = true; Message(b, "OnEnable"); }
        }

        internal static void SetEnabled(Behaviour b, bool on)
        {
            if (on) Activate(b);
            else if (b.onEnableCalled) { b.onEnableCalled = false; Message(b, "OnDisable"); }
        }

        // Brings every object of the subtree to its current activeInHierarchy: Awake/OnEnable or OnDisable.
        internal static void RefreshActive(GameObject go)
        {
            if (go.template) return;
            bool now = go.activeInHierarchy;
            if (now != go.wasActive)
            {
                go.wasActive = now;
                foreach (Component c in go.components.ToArray())
                {
                    if (now) Activate(c);
                    else if (c is Behaviour b && b.onEnableCalled) { b.onEnableCalled = false; Message(b, "OnDisable"); }
                    if (!now && c is MonoBehaviour mb) foreach (Coroutine r in coroutines) if (r.owner == mb) r.stopped = true;
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) RefreshActive(child.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                // Destroying a Transform here destroys its whole GameObject. Unity refuses to
                // destroy a Transform component and logs an error, leaving the object in place.
                if (c is Transform) DestroyNow(c.gameObject);
                else { DestroyComponent(c); c.gameObject.components.Remove(c); }
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.onEnableCalled) { b.onEnableCalled = false; Message(b, "OnDisable"); }
                if (b.awoken) Message(b, "OnDestroy");
            }
            if (c is MonoBehaviour mb) behaviours.Remove(mb);
            c.destroyed = true;
        }
    }
}
