/*
 * Locates one UI panel of type T. It searches the children of the "mainui" object, including
 * inactive ones, and then the whole scene. Awake also claims the instance, and Close hides the
 * panel's GameObject.
 */
using UnityEngine;

public class SingletonUI<T> : MonoBehaviour where T : SingletonUI<T>
{
	private static T mInstance;

	public static T Instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject root = GameObject.Find("mainui");
				if (root == null && SingletonBehaviour<UIManager>.Instance)
				{
					root = GameObject.Find("mainui");
				}
				if (root != null)
				{
					mInstance = root.GetComponentInChildren<T>(true);
				}
				if (mInstance == null)
				{
					// FindObjectOfType finds only active objects, so an inactive panel outside
					// mainui gives null here.
					mInstance = FindObjectOfType<T>();
				}
			}
			return mInstance;
		}
	}

	protected virtual void Awake()
	{
		mInstance = this as T;
	}

	public virtual void Close()
	{
		gameObject.SetActive(false);
	}
}
