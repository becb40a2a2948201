using UnityEngine;

public class AndoridNativeManager : NativeManager
{
    AndroidJavaClass mAndroidJC;
    AndroidJavaObject mAndroidJO;

    protected override void DoInit()
    {
        mAndroidJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mAndroidJO = mAndroidJC.GetStatic<AndroidJavaObject>("currentActivity");
        base.DoInit();
    }

    protected override void SetUnityReceiver()
    {
#if UNITY_EDITOR
#else
        mAndroidJO.Call("SetUnityReceiver", gameObject.name);
#endif
    }

    public override void QuitPlug(bool isExit = false)
    {
#if UNITY_EDITOR
        Application.Quit();
#else
        mAndroidJO.Call("QuitPlug", isExit);
#endif
    }

    public override void CallH5(string url)
    {
#if UNITY_EDITOR
#else
        mAndroidJO.Call("CallH5", url);
#endif
    }

    public override void CallARData(string jsondata)
    {
#if UNITY_EDITOR
#else
        mAndroidJO.Call("CallARData", jsondata);
#endif
    }
    public override void Share(string title, string info, string url, ShareType shareType)
    {
#if UNITY_EDITOR
#else
        mAndroidJO.Call("ShareSdk",title,info,url,(int)shareType);
#endif
    }
}
