/*
 * Gives each component type T one shared instance. Instance returns the one claimed in Awake or
 * found in the scene, or else creates a new GameObject kept across scene loads. Subclasses hook
 * Awake, Update and OnDestroy through DoInit, DoUpdate with deltaTime, and DoDestory.
 */
using UnityEngine;

/// <summary>
/// 单例组件基类: 场景中的实例, 或者新建并跨场景保留
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            if (instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                instance = go.AddComponent<T>();
            }
            return instance;
        }
    }

    void Awake()
    {
        // A second copy leaves the first one as Instance, but still runs DoInit.
        if (instance == null)
        {
            instance = this as T;
        }
        DoInit();
    }

    void Update()
    {
        DoUpdate(Time.deltaTime);
    }

    void OnDestroy()
    {
        DoDestory();
    }

    protected virtual void DoInit() { }

    protected virtual void DoUpdate(float delta) { }

    protected virtual void DoDestory() { }
}
