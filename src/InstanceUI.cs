/*
 * One instance per UI type: Awake stores it, and otherwise Instance finds one with
 * FindObjectOfType, also after the stored one is destroyed.
 */
using UnityEngine;

public class InstanceUI<T> : MonoBehaviour where T : InstanceUI<T>
{
	private static T mInstance;

	public static T Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType<T>();
			}
			return mInstance;
		}
	}

	protected virtual void Awake()
	{
		mInstance = this as T;
	}
}
