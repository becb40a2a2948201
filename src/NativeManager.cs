/*
 * Base singleton for talking to the host app. DoInit calls SetUnityReceiver, which platform
 * subclasses override to register with their native side; the other virtuals here do nothing.
 * Incoming native messages arrive at MessageEvent as JSON and are dispatched by their msgTable
 * value to handlers that addAction registers and removeAction detaches. The two CallBack_ methods
 * store what the host sends: parsed user info goes to GlobalDataManager and the server address to
 * GameConfig. NativeInfo is a separate serializable data class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 原生调用管理
/// </summary>
public class NativeManager : SingletonBehaviour<NativeManager>
{
    /// <summary>
    /// Maps a msgTable name to the combined handlers for that table.
    /// </summary>
    private Dictionary<string, Action<string>> tableActions = new Dictionary<string, Action<string>>();

    protected override void DoInit()
    {
        SetUnityReceiver();
    }

    protected virtual void SetUnityReceiver()
    {
    }

    public virtual void GetNativeInfo()
    {
    }

    /// <summary>
    /// 退出插件 退出插件app页面原路返回 退出app游戏默认关闭一级页
    /// </summary>
    public virtual void QuitPlug(bool isExit = false)
    {
    }

    /// <summary>
    /// 通知原生跳转H5
    /// </summary>
    /// <param name="url"></param>
    public virtual void CallH5(string url)
    {
    }

    /// <summary>
    /// 向app传入对应的游戏数据插件
    /// </summary>
    /// <param name="jsondata"></param>
    public virtual void CallARData(string jsondata)
    {
    }

    /// <summary>
    /// 分享
    /// </summary>
    /// <param name="title"></param>
    /// <param name="info"></param>
    /// <param name="url"></param>
    /// <param name="shareType"></param>
    public virtual void Share(string title, string info, string url, ShareType shareType)
    {
    }

    /// <summary>
    /// 获取原生传入 接口
    /// </summary>
    /// <param name="info"></param>
    protected void CallBack_NativeInfo(string info)
    {
        // Parses into user_info, not NativeInfo. Invalid JSON makes JsonUtility throw, which
        // leaves the previous value in place.
        Singleton<GlobalDataManager>.Instance.global_user_info = JsonUtility.FromJson<user_info>(info);
        Debug.LogError("CallBack: native info received");
    }

    /// <summary>
    /// 获取数据服 地址
    /// </summary>
    /// <param name="address"></param>
    protected void CallBack_ServerAddress(string address)
    {
        GameConfig.cServerAddress = address;
    }

    /// <summary>
    /// 消息事件执行统一入口
    /// </summary>
    /// <param name="msg"></param>
    public void MessageEvent(string msg)
    {
        Debug.LogError("Android_Log ---> [msgTable] : " + msg);
        FJsonData jsonData = FJsonData.CreateData(msg);
        string msgTable = jsonData.GetValueOfString("msgTable");
        string msgValue = jsonData.GetValueOfString("msgValue");
        Debug.LogError("Android_Log ---> [msgTable] : " + msgTable + "[msgValue] : " + msgValue);

        // Handlers run only when msgTable is non-null and registered; unknown tables are dropped.
        // Example: {"msgTable":"x","msgValue":"y"} invokes every handler under "x" with "y".
        if (msgTable != null && tableActions.ContainsKey(msgTable))
        {
            // The ?. is needed because removeAction can leave a registered key whose delegate
            // became null when its last handler was removed.
            tableActions[msgTable]?.Invoke(msgValue);
        }
    }

    /// <summary>
    /// 添加监听事件
    /// </summary>
    /// <param name="table"></param>
    /// <param name="action"></param>
    public void addAction(string table, Action<string> action)
    {
        if (tableActions.ContainsKey(table))
        {
            // Delegates combine, so adding the same handler twice makes it run twice per message.
            tableActions[table] += action;
        }
        else
        {
            tableActions.Add(table, action);
        }
    }

    /// <summary>
    /// 移除监听事件
    /// </summary>
    /// <param name="table"></param>
    /// <param name="action"></param>
    public void removeAction(string table, Action<string> action)
    {
        if (tableActions.ContainsKey(table))
        {
            // The key stays in the table even when this removes its last handler.
            tableActions[table] -= action;
        }
    }


}

[Serializable]
public class NativeInfo
{
    public string phoneNum;
    public string orgID;
    public string isScSelmelin;
    public string customerLongitude;
    public string customerLatitude;
    public int userID;


    public string bundleid;
    public string vip;
    public int enterSceneID;
}
