// The example host's part: starts the game as the phone app does and carries out the host's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Launcher
{
    /// <summary>
    /// Parses with the invariant culture, so "1.5" reads the same on any machine; text that is not
    /// a number throws FormatException, which Program prints as an error line.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // GlobalManager first (it lives across scenes and creates the platform's NativeManager), then the server
    // address as the phone app sends it, then the scene.
    public static void Start(string scene, string serverAddress, string platform = null, int? seed = null)
    {
        Host.Reset();
        // Seeding before any scene code runs makes UnityEngine.Random draws repeat from run to run
        // for the same seed.
        if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
        // The name must match a RuntimePlatform member exactly, such as "Android" or
        // "IPhonePlayer". This must come before GlobalManager is created, because its DoInit picks
        // the NativeManager component from GameHelper.GetPlatform.
        if (platform != null) Application.SetPlatform((RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform));
        Scenes.Register();
        SingletonBehaviour<GlobalManager>.Instance.ToString();
        // The "NativeManager" object found here is the one GlobalManager.DoInit created on the
        // line before, so this step depends on that order.
        if (serverAddress != null) GameObject.Find("NativeManager").SendMessage("CallBack_ServerAddress", serverAddress);
        Host.LoadScene(scene);
    }

    public static void Command(string line)
    {
        // Splits on single spaces, so extra spaces between words give empty tokens and shift the
        // arguments; a missing argument throws IndexOutOfRangeException.
        string[] a = line.Trim().Split(' ');
        switch (a[0])
        {
            case "wait": Host.Run(F(a[1])); break;
            case "click": Click(a[1]); break;
            case "tap":
                // One began-touch at screen point (x, y), as in "tap 100 200", followed by one
                // frame so scripts reading Input see it.
                Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(F(a[1]), F(a[2])) });
                Host.Step();
                break;
            case "touch":
                var touches = new List<Touch>();
                // Reads whole triples of phase, x and y after the command word. "touch Began 10 20
                // Moved 30 40" gives fingers 0 and 1, and a trailing incomplete triple is dropped.
                for (int i = 1; i + 2 < a.Length; i += 3)
                    touches.Add(new Touch { fingerId = touches.Count, phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), a[i]), position = new Vector2(F(a[i + 1]), F(a[i + 2])) });
                Input.SetTouches(touches.ToArray());
                Host.Step();
                break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1])); Host.Step(); break;
            // Gyro and tilt only set the value and run no frame; a later wait or frame-stepping
            // command lets scripts read it.
            case "gyro": Input.SetGyro(new Quaternion(F(a[1]), F(a[2]), F(a[3]), F(a[4]))); break;
            case "tilt": Input.SetAcceleration(new Vector3(F(a[1]), F(a[2]), F(a[3]))); break;
            case "send":
                GameObject target = GameObject.Find(a[1]) ?? throw new ArgumentException("no object " + a[1]);
                // Everything after the method name is rejoined, so "send Obj Method a b" passes "a
                // b"; with no argument tokens the method is called without a parameter.
                string arg = string.Join(" ", a.Skip(3));
                if (a.Length > 3) target.SendMessage(a[2], arg); else target.SendMessage(a[2]);
                break;
            // Rejoining the tokens keeps a picture path with spaces whole; "camera none" clears
            // the picture.
            case "camera": EasyAR.ARHost.CameraPicture = a[1] == "none" ? null : Path.GetFullPath(string.Join(" ", a.Skip(1))); break;
            case "screen": Console.Write(Screen()); break;
            default: throw new ArgumentException("unknown command " + a[0]);
        }
    }

    public static GameObject FindPath(string path)
    {
        // Splits once at the first slash: "Canvas/UIparent/Open" gives root name "Canvas" and
        // child path "UIparent/Open" for Transform.Find.
        string[] parts = path.Split(new[] { '/' }, 2);
        // Several roots may share a name; each is tried in order, the first whose child path
        // exists wins, and null comes back when none matches.
        foreach (GameObject root in Host.Roots.Where(r => r.name == parts[0]))
        {
            if (parts.Length == 1) return root;
            Transform t = root.transform.Find(parts[1]);
            if (t) return t.gameObject;
        }
        return null;
    }

    // As Unity's event system: only an active, interactable Button takes the click.
    public static void Click(string path)
    {
        GameObject go = FindPath(path);
        Button button = go ? go.GetComponent<Button>() : null;
        // Throws when the path is missing, the object has no Button, or the Button is inactive or
        // not interactable.
        if (!button || !button.isActiveAndEnabled || !button.interactable) throw new ArgumentException("no active button " + path);
        button.onClick.Invoke();
        // One frame after the listeners, so their effects show in the next screen dump.
        Host.Step();
    }

    public static string Screen()
    {
        var text = new System.Text.StringBuilder();
        // Dumps every root's tree in Host.Roots order, one line for each active object.
        foreach (GameObject root in Host.Roots) Dump(root.transform, root.name, text);
        return text.ToString();
    }

    static void Dump(Transform t, string path, System.Text.StringBuilder text)
    {
        // activeInHierarchy is false for anything under an inactive parent, so returning here
        // skips the whole subtree.
        if (!t.gameObject.activeInHierarchy) return;
        text.Append(path);
        if (t.GetComponent<Button>()) text.Append(" [button]");
        Text label = t.GetComponent<Text>();
        if (label) text.Append(" \"" + label.text + "\"");
        TextMesh mesh = t.GetComponent<TextMesh>();
        if (mesh) text.Append(" \"" + mesh.text + "\"");
        RawImage raw = t.GetComponent<RawImage>();
        if (raw && raw.texture) text.Append(" texture " + raw.texture.width + "x" + raw.texture.height);
        // Only objects with a Collider get a position, and only when a main camera exists; the
        // world position is printed in screen pixels rounded to whole numbers, such as " at 540
        // 960".
        if (t.GetComponent<Collider>() && Camera.main)
        {
            Vector3 p = Camera.main.WorldToScreenPoint(t.position);
            text.Append(string.Format(CultureInfo.InvariantCulture, " at {0:0} {1:0}", p.x, p.y));
        }
        text.AppendLine();
        // Child paths extend the parent's with a slash, matching the form FindPath and Click take.
        foreach (Transform child in t) Dump(child, path + "/" + child.name, text);
    }
}
