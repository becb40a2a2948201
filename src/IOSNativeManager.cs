/*
 * Forwards the NativeManager calls to native functions linked into the iOS app through
 * DllImport("__Internal"). Arguments pass unchanged, except the share type, which crosses as an
 * int.
 */
using UnityEngine;
using System.Runtime.InteropServices;
/// <summary>
/// ios原生接口管理
/// </summary>
public class IOSNativeManager : NativeManager
{
    //设置Unity接收消息的对象
    [DllImport("__Internal")]
    static extern void IOS_SetUnityReceiver(string objName);
    //退出插件
    [DllImport("__Internal")]
    static extern void IOS_QuitPlug();
    //启用手机的浏览器打开H5界面
    [DllImport("__Internal")]
    static extern void IOS_CallH5(string url);

    //分享
    [DllImport("__Internal")]
    static extern void IOS_Share(string title, string info, string url, int type);

    //传入对应游戏数据,获取游戏数据
    [DllImport("__Internal")]
    static extern void IOS_CallARData(string jsondata);

    protected override void SetUnityReceiver()
    {
        IOS_SetUnityReceiver(gameObject.name);
    }

    public override void QuitPlug(bool isExit = false)
    {
        // isExit is ignored here. The logic state returns to "Init" before the native side is told
        // to quit.
        SingletonBehaviour<LogicManager>.Instance.GoToState("Init");
        IOS_QuitPlug();
    }

    public override void CallH5(string url)
    {
        IOS_CallH5(url);
    }

    public override void Share(string title, string info, string url, ShareType shareType)
    {
        // The enum is passed as its underlying int value, so both sides must agree on that
        // numbering.
        IOS_Share(title, info, url, (int)shareType);
    }

    /// <summary>
    /// 传入游戏ID给ios端，ios返回该游戏信息给unity端
    /// </summary>
    /// <param name="jsondata"></param>
    public override void CallARData(string jsondata)
    {
        IOS_CallARData(jsondata);
    }
}
