/*
 * Gives each component type T one lazily created instance. On first access, or after the instance
 * was destroyed, the GameObject of every existing T in the scene is destroyed. A new GameObject
 * named after the type is then created with T added to it.
 */
using UnityEngine;

/// <summary>
/// 单例模式基类
/// </summary>

namespace EasyGameTemplate
{
    public class SingletonTemplate<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static object syncRoot = new Object();
        private static volatile T instance = null;
        public static T Instance
        {
            get
            {
                // The lock serializes the check and creation when several threads read Instance.
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        T[] ts = GameObject.FindObjectsOfType<T>();
                        if (ts != null)
                        {
                            for (int i = 0; i < ts.Length; i++)
                            {
                                GameObject.Destroy(ts[i].gameObject);
                            }
                        }
                        GameObject singleton = new GameObject();
                        singleton.name = typeof(T).Name;
                        instance = singleton.AddComponent<T>();
                    }

                }

                return instance;
            }
        }
    }
}
