/*
 * On init, loads GameConfig and builds a "NativeManager" object that survives scene loads. It
 * carries the Android or iOS manager on those platforms and the Windows one elsewhere. ExitPlug
 * goes through that manager.
 */
using UnityEngine;

public class GlobalManager : SingletonBehaviour<GlobalManager>
{
	protected override void DoInit()
	{
		GameConfig.LoadConf();
		GameObject go = new GameObject("NativeManager");
		DontDestroyOnLoad(go);
		RuntimePlatform platform = GameHelper.GetPlatform();
		if (platform == RuntimePlatform.Android)
		{
			go.AddComponent<AndoridNativeManager>();
		}
		else if (platform == RuntimePlatform.IPhonePlayer)
		{
			go.AddComponent<IOSNativeManager>();
		}
		else
		{
			go.AddComponent<WindowsNativeManager>();
		}
	}

	public void ExitPlug()
	{
		SingletonBehaviour<NativeManager>.Instance.QuitPlug();
	}
}
