// The scenes' root objects, as the scene files would hold them: cameras, Canvas, the entry component with its
// inspector fields, configs loaded with Resources.Load.
using System;
using EasyGameTemplate;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Names given on the command line map to these builders; Launcher.Start registers them before
    /// Host.LoadScene looks one up.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("map", Map);
        Host.RegisterScene("flyhb", FlyHB);
        Host.RegisterScene("flyhb2", FlyHB2);
        Host.RegisterScene("scanscanscan", ScanScanScan);
        Host.RegisterScene("cqartool", CqARTool);
        Host.RegisterScene("mapnative", MapNative);
    }

    // An object whose component gets its inspector fields before Awake, as a scene file gives them.
    public static T Make<T>(string name, Action<T> fields = null, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        // Kept inactive so Awake does not run until the fields below are set; SetActive(true) then
        // runs it.
        go.SetActive(false);
        // && binds before ||, so a RectTransform is added first when T is RectTransform itself, or
        // when T is a Behaviour placed under a RectTransform parent, as UI elements are.
        if (typeof(T) == typeof(RectTransform) || typeof(T).IsSubclassOf(typeof(Behaviour)) && parent is RectTransform) go.AddComponent<RectTransform>();
        if (parent != null) go.transform.SetParent(parent, false);
        // GetComponent comes first because the RectTransform added above is already on the object.
        T c = go.GetComponent<T>() ?? go.AddComponent<T>();
        fields?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    public static Camera MainCamera()
    {
        // The MainCamera tag is what makes Camera.main return this camera, which Launcher's screen
        // dump uses.
        return Make<Camera>("Main Camera", c => c.tag = "MainCamera");
    }

    public static RectTransform Canvas()
    {
        RectTransform canvas = Stretched("Canvas", null);
        canvas.gameObject.AddComponent<Canvas>();
        return canvas;
    }

    public static RectTransform Stretched(string name, Transform parent)
    {
        // Anchors at 0 and 1 with a zero size delta make the rect fill its parent exactly.
        return Make<RectTransform>(name, r => { r.anchorMin = Vector2.zero; r.anchorMax = Vector2.one; r.sizeDelta = Vector2.zero; }, parent);
    }

    static void Map()
    {
        MainCamera();
        RectTransform uiParent = Stretched("UIparent", Canvas());
        Make<map_GameManager>("GameManager", m =>
        {
            m.viewConfig = Resources.Load<GameViewConfig>("lobby/config/GameViewConfig");
            m.GameHintConfig = Resources.Load<map_GameHintConfig>("lobby/config/map_GameHintConfig");
            m.AwardConfig = Resources.Load<common_AwardConfig>("lobby/config/common_AwardConfig");
            m.UIparent = uiParent;
        });
    }
}
