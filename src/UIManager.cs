/*
 * Keeps UI objects under one persistent root, mMainUI, and tracks them by GameObject name in mUIs.
 * Each OpenUI overload loads a prefab through ResourceManager and hands its GameObject to
 * AttachToManager. AttachToManager registers the object, parents it under the root, sets its
 * anchors from the Anchor value and places it at a sibling index; AddUI does the same for an
 * existing object. Close_UI and OnRelease_UI destroy objects and drop them from mUIs. The static
 * CloseUI and OnReleaseUI wrappers reach these through the singleton instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 管理所有的UI
/// </summary>
public class UIManager : SingletonBehaviour<UIManager>
{
    protected GameObject mMainUI;
    /// <summary>
    /// Names act as keys: a second object with the same name is parented but not tracked.
    /// </summary>
    protected Dictionary<string, GameObject> mUIs = new Dictionary<string, GameObject>();
    /// <summary>
    /// Number of root children present once DoInit finishes; Top placement subtracts it from the
    /// current child count.
    /// </summary>
    protected int mBaseLayer;
    protected override void DoInit()
    {
        mMainUI = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.plug, "prefab/ui/", "mainui", true);
        DontDestroyOnLoad(mMainUI);

        //关闭主Panel
        SingletonUI<DownProgressPanel>.Instance.Close();
        SingletonUI<LoadProgressPanel>.Instance.Close();
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Close();

        mBaseLayer = mMainUI.transform.childCount;
    }

    /// <summary>
    /// 打开UI
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name">ui名称</param>
    /// <param name="loadfrom">资源加载来源</param>
    /// <param name="uilayer">ui层级</param>
    /// <param name="package_resource">资源是否包内加载</param>
    /// <returns></returns>
    public T OpenUI<T>(string name, ResourceSource loadfrom, Anchor anchor, UILayer uilayer = UILayer.Top, bool package_resource = false) where T : Object
    {
        T obj = SingletonBehaviour<ResourceManager>.Instance.GetResource<T>(loadfrom, "prefab/ui/", name, package_resource);

        // A failed load returns null with nothing attached.
        if (obj == null)
        {
            return null;
        }
        GameObject go = null;
        // T must be GameObject or a Component type; any other Object type makes the cast below
        // yield null.
        if (typeof(T) == typeof(GameObject))
        {
            go = obj as GameObject;
        }
        else
        {
            go = (obj as Component).gameObject;
        }

        // Example: mBaseLayer is 4 and two UIs are open, giving 6 children. The new UI gets index
        // 2, after both earlier UIs and before the four base children. Any other layer puts it at
        // index 0, beneath every child.
        if (uilayer == UILayer.Top)
            AttachToManager(go, anchor, mMainUI.transform.childCount - mBaseLayer);
        else
            AttachToManager(go, anchor, 0);
        return obj;
    }

    /// <summary>
    /// 打开UI 到指定层级
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name">ui名称</param>
    /// <param name="loadfrom">资源加载来源</param>
    /// <param name="uilayer">ui层级</param>
    /// <param name="package_resource">资源是否包内加载</param>
    /// <returns></returns>
    public T OpenUI<T>(string name, ResourceSource loadfrom, Anchor anchor, int uilayer, bool package_resource = false) where T : Object
    {
        T obj = SingletonBehaviour<ResourceManager>.Instance.GetResource<T>(loadfrom, "prefab/ui/", name, package_resource);

        if (obj == null)
        {
            return null;
        }
        GameObject go = null;
        if (typeof(T) == typeof(GameObject))
        {
            go = obj as GameObject;
        }
        else
        {
            go = (obj as Component).gameObject;
        }

        // uilayer is used directly as the sibling index.
        AttachToManager(go, anchor, uilayer);

        return obj;
    }

    /// <summary>
    /// 添加到游戏ui上
    /// </summary>
    /// <param name="ui"></param>
    public void AddUI(GameObject ui, Anchor anchor, UILayer uilayer = UILayer.Top)
    {
        if (uilayer == UILayer.Top)
            AttachToManager(ui, anchor, mMainUI.transform.childCount - mBaseLayer);
        else
            AttachToManager(ui, anchor, 0);
    }

    /// <summary>
    /// 添加UI 到指定层级
    /// </summary>
    /// <param name="ui"></param>
    public void AddUI(GameObject ui, Anchor anchor, int layer)
    {
        AttachToManager(ui, anchor, layer);
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    /// <param name="name">UI名称</param>
    protected void Close_UI(string name)
    {
        // There is nothing to close before DoInit has created the root.
        if (mMainUI == null)
        {
            return;
        }

        GameObject go;
        if (mUIs.ContainsKey(name))
        {
            go = mUIs[name];
            // The entry is removed even if its object was already destroyed.
            if (go)
            {
                Destroy(go);
            }
            mUIs.Remove(name);
        }
        else
        {
            // Untracked names fall back to a by-name lookup among the root's direct children, and
            // a match is destroyed without touching mUIs.
            Debug.LogError("关闭UI:" + name + "失败");

            //再次尝试关闭

            Transform t = mMainUI.transform.Find(name);

            if (t == null)
            {
                return;
            }
            else
            {
                Destroy(t.gameObject);
            }
        }
    }

    protected void Close_UI(GameObject ui)
    {

        if (mMainUI == null || ui == null)
        {
            return;
        }

        if (mUIs.ContainsKey(ui.name))
        {
            mUIs.Remove(ui.name);
        }
        else
        {
            Debug.LogError("run here");
        }

        // The object is destroyed whether or not it was tracked.
        Destroy(ui);
    }

    /// <summary>
    /// 关闭所有UI
    /// </summary>
    protected void OnRelease_UI()
    {
        // Values are copied first because Close_UI removes entries, and changing a Dictionary
        // while enumerating it throws.
        List<GameObject> mData = new List<GameObject>();
        foreach (var item in mUIs.Keys)
        {
            mData.Add(mUIs[item]);
        }

        for (int i = 0; i < mData.Count; i++)
        {
            Close_UI(mData[i]);
        }

        // Clears entries that Close_UI skipped, such as ones whose objects were already destroyed
        // and so compare equal to null.
        mUIs.Clear();
    }

    /// <summary>
    /// 将打开的UI 添加到Manager下
    /// </summary>
    /// <param name="ui"></param>
    protected void AttachToManager(GameObject ui, Anchor anchor, int layer)
    {
        if (ui == null)
        {
            Debug.LogError("UI Is Null");
            return;
        }

        if (mUIs.ContainsKey(ui.name))
        {
            Debug.LogError("已经存在了UI:" + ui.name);
        }
        else
        {
            mUIs.Add(ui.name, ui);
        }

        ui.transform.SetParent(mMainUI.transform);
        // ui must carry a RectTransform, because rect is used below without a check.
        RectTransform rect = ui.GetComponent<RectTransform>();
        Vector2 anchorMin = Vector2.zero, anchorMax = Vector2.zero;

        // Point anchors set min and max to the same normalized spot on the parent; for example,
        // Right_Top gives (1,1).
        if (anchor == Anchor.Left_Top)
        {
            anchorMin = new Vector2(0, 1);
            anchorMax = anchorMin;
        }
        else if (anchor == Anchor.Left_Center)
        {
            anchorMin = new Vector2(0, 0.5f);
            anchorMax = anchorMin;
        }
        else if (anchor == Anchor.Left_Bottom)
        {
            anchorMin = new Vector2(0, 0);
            anchorMax = anchorMin;
        }
        else if (anchor == Anchor.Center_Top)
        {
            anchorMin = new Vector2(0.5f, 1);
            anchorMax = anchorMin;
        }
        else if (anchor == Anchor.Center_Center)
        {
            anchorMin = new Vector2(0.5f, 0.5f);
            anchorMax = anchorMin;
        }
        else if (anchor == Anchor.Center_Bottom)
        {
            anchorMin = new Vector2(0.5f, 0f);
            anchorMax = anchorMin;
        }
        else if (anchor == Anchor.Right_Top)
        {
            anchorMin = new Vector2(1, 1);
            anchorMax = anchorMin;
        }
        else if (anchor == Anchor.Right_Center)
        {
            anchorMin = new Vector2(1, 0.5f);
            anchorMax = anchorMin;
        }
        else if (anchor == Anchor.Right_Bottom)
        {
            anchorMin = new Vector2(1, 0);
            anchorMax = anchorMin;
        }
        else if (anchor == Anchor.Full_Screen)
        {
            // Stretching both axes with a zero sizeDelta makes the rect exactly the parent's size.
            anchorMin = new Vector2(0, 0);
            anchorMax = new Vector2(1, 1);
            rect.sizeDelta = Vector2.zero;
        }
        else if (anchor == Anchor.Top_Horizontal_Full_Screen)
        {
            // Stretches the width only and keeps the height from sizeDelta.
            anchorMin = new Vector2(0, 1);
            anchorMax = new Vector2(1, 1);
            rect.sizeDelta = new Vector2(0, rect.sizeDelta.y);
        }
        else if (anchor == Anchor.Center_Horizontal_Full_Screen)
        {
            anchorMin = new Vector2(0, 0.5f);
            anchorMax = new Vector2(1, 0.5f);
            rect.sizeDelta = new Vector2(0, rect.sizeDelta.y);
        }
        // Anchor values not handled above leave both anchors at (0,0), the bottom-left corner.
        rect.anchorMin = anchorMin;
        rect.anchorMax = anchorMax;
        rect.SetSiblingIndex(layer);
        // After reparenting, the position is reset to the anchor point and the scale to one.
        rect.anchoredPosition = Vector3.zero;
        rect.localScale = Vector3.one;
    }

    public static void CloseUI(string name)
    {
        if (SingletonBehaviour<UIManager>.Instance)
        {
            SingletonBehaviour<UIManager>.Instance.Close_UI(name);
        }
    }

    public static void CloseUI(GameObject ui)
    {
        if (SingletonBehaviour<UIManager>.Instance)
        {
            SingletonBehaviour<UIManager>.Instance.Close_UI(ui);
        }
    }

    public static void OnReleaseUI()
    {
        if (SingletonBehaviour<UIManager>.Instance)
        {
            SingletonBehaviour<UIManager>.Instance.OnRelease_UI();
        }
    }
}
