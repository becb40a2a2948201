// Stand-in for Unity's player loop (Unity engine): Time, coroutines and yield instructions, Invoke, scenes,
// plus Host, the stand-in's own API through which the example and the tests run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>
        /// This stub returns the scaled game time, so it stands still while timeScale is 0; Unity's
        /// realtimeSinceStartup counts real seconds since startup, whatever the timeScale.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool stopped, done, endOfFrame;
        internal object wait;
        internal float resumeAt;
        internal int frame;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method) { this.owner = owner; this.method = method; stack.Push(routine); }
    }

    namespace SceneManagement
    {
        public struct Scene
        {
            public string name { get; internal set; }
        }

        public static class SceneManager
        {
            public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
            public static void LoadScene(string name) { Engine.pendingScene = name; }
        }
    }

    internal static partial class Engine
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string sceneName = "", pendingScene;

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var c = new Coroutine(owner, routine, method);
            if (routine == null) { c.done = true; return c; }
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the coroutine until it yields something to wait for, or ends.
        static void Advance(Coroutine c)
        {
            c.wait = null;
            c.endOfFrame = false;
            c.frame = Time.frameCount;
            while (!c.stopped && c.owner)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; c.stack.Clear(); }
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) break;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                c.endOfFrame = y is WaitForEndOfFrame;
                c.wait = y;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.time >= c.resumeAt - 1e-4f;
                case Coroutine other: return other.done || other.stopped;
                case CustomYieldInstruction custom: return !custom.keepWaiting;
                default: return true;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.stopped || !c.owner) { c.done = true; coroutines.Remove(c); continue; }
                if (c.endOfFrame == endOfFrame && (endOfFrame || Time.frameCount > c.frame) && Ready(c)) Advance(c);
            }
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b && b.isActiveAndEnabled) yield return b;
        }

        internal static void Frame(float dt)
        {
            WWW.WaitPending();
            if (pendingScene != null) LoadPendingScene();
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (MonoBehaviour b in Live()) if (!b.started) { b.started = true; CallStart(b); }
            foreach (MonoBehaviour b in Live()) if (b.started && b) CallMessage(b, "Update", new object[0]);
            foreach (var i in invokes.ToArray())
            {
                if (i.time > Time.time + 1e-4f) continue;
                invokes.Remove(i);
                if (i.owner) CallMessage(i.owner, i.method, new object[0]);
            }
            RunCoroutines(false);
            foreach (MonoBehaviour b in Live()) if (b.started && b) CallMessage(b, "LateUpdate", new object[0]);
            RunCoroutines(true);
            foreach (var d in destroyQueue.ToArray())
                if (d.time <= Time.time + 1e-4f) { destroyQueue.Remove(d); DestroyNow(d.obj); }
            Input.EndFrame();
        }

        static void CallStart(MonoBehaviour b)
        {
            object result = CallMessage(b, "Start", new object[0]);
            if (result is IEnumerator routine) StartCoroutine(b, routine, null);
        }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
                if (go && go.transform.parent == null && !go.keep) DestroyNow(go);
            sceneName = name;
            if (scenes.TryGetValue(name, out Action build)) build();
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
        }
    }

    // The stand-in host's API: what the Unity player does around the scripts, for example/ and tests/ only.
    public static class Host
    {
        public static void RegisterScene(string name, Action build)
        {
            Engine.scenes[name] = build;
        }
        // Loads a scene now, as the player does for its first scene.
        public static void LoadScene(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
            Step(0);
        }
        public static void Step(float dt = 1 / 30f) { Engine.Frame(dt); }
        public static void Run(float seconds, float dt = 1 / 30f)
        {
            for (int i = (int)Math.Ceiling(seconds / dt - 1e-4); i > 0; i--) Step(dt);
        }
        public static IEnumerable<GameObject> Roots { get { return Engine.objects.Where(o => o && o.transform.parent == null).ToList(); } }
        public static void Reset()
        {
            foreach (GameObject go in Engine.objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            Engine.objects.Clear();
            Engine.behaviours.Clear();
            Engine.coroutines.Clear();
            Engine.invokes.Clear();
            Engine.destroyQueue.Clear();
            Engine.scenes.Clear();
            Engine.sceneName = "";
            Engine.pendingScene = null;
            Engine.assets.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Input.Reset();
            Application.Reset();
            PlayerPrefs.DeleteAll();
            AndroidJavaObject.Reset();
            LayerMask.Reset();
            RenderTexture.Reset();
            WebCamTexture.Reset();
            Random.InitState(Environment.TickCount);
            foreach (Action reset in resets) reset();
        }
        // Stand-ins of other namespaces (SDKs) register their own Reset here.
        public static readonly List<Action> resets = new List<Action>();
    }
}
