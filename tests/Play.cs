// Test helper: starts a scene as the example does, against the server stand-in with the given replies.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    public readonly GameServer Server;

    /// <summary>
    /// The replies JSON is parsed before Launcher starts, so the server can answer the scene's
    /// first request; a malformed string throws before any scene starts.
    /// </summary>
    public Play(string scene, string replies = "{}", string platform = null, int? seed = null)
    {
        Server = new GameServer(JObject.Parse(replies));
        Launcher.Start(scene, Server.Address, platform, seed);
    }

    public string Screen { get { return Launcher.Screen(); } }
    public void Do(params string[] commands) { foreach (string c in commands) Launcher.Command(c); }
    public GameObject Find(string path) { return Launcher.FindPath(path); }
    /// <summary>
    /// Counts every request this Play's server recorded under exactly this path.
    /// </summary>
    public int Asked(string path) { return Server.Requests.Count(r => r.Path == path); }
    /// <summary>
    /// False when the path finds nothing as well as when the object or any parent is inactive.
    /// </summary>
    public bool Shown(string path) { GameObject go = Find(path); return go && go.activeInHierarchy; }
    public void Dispose() { Server.Dispose(); }
}
