/*
 * Supplies user info locally instead of from a native host. DoInit skips base.DoInit, so no
 * receiver is registered, and passes a fixed JSON string to CallBack_NativeInfo.
 */
using UnityEngine;

/// <summary>
/// 内部原生接口管理
/// </summary>
public class WindowsNativeManager : NativeManager
{
    protected override void DoInit()
    {
        GetNativeInfo();
    }

    public override void GetNativeInfo()
    {
        // Random.Range(0, 9999) yields 0 to 9998, padded to four digits; for example, 42 gives the
        // token 10000000042.
        string token = "1000000" + Random.Range(0, 9999).ToString("0000");
        CallBack_NativeInfo("{\"token\":\"" + token + "\",\"vip\":\"1\",\"enterSceneID\":\"1007\",\"packageID\":\"com.test.map\"}");
    }

    public override void QuitPlug(bool isExit = false)
    {
        Application.Quit();
    }
}
