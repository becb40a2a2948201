using UnityEngine;
/// <summary>
/// unity全局定义
/// </summary>
public class GameDefine
{

    #region 包信息
    /// <summary>
    /// 通用资源配置文件
    /// </summary>
    public const string cCommonResourceBundle = "commonconf.txt";
    /// <summary>
    /// 插件自身bundle文件
    /// </summary>
    public const string cPlugResourceBundle = "plugconf.txt";
    #endregion


}


/// <summary>
/// Logic message names. Each value equals its constant name without the leading "c". Senders and
/// receivers must use the same string, so keep every value unique.
/// </summary>
public class LogicMsg
{
    /// <summary>
    /// 进入初始化
    /// </summary>
    public const string cEnterInit = "EnterInit";
    /// <summary>
    /// 初始化完成
    /// </summary>
    public const string cInitOver = "InitOver";
    /// <summary>
    /// 版本不一致
    /// </summary>
    public const string cVersionDif = "VersionDif";
    /// <summary>
    /// 进入插件
    /// </summary>
    public const string cEnterPlug = "EnterPlug";

    /// <summary>
    /// 进入大厅
    /// </summary>
    public const string cEnterLobby = "EnterLobby";
    /// <summary>
    /// 进入一个游戏场景成功
    /// </summary>
    public const string cEnterGame = "EnterGame";
    /// <summary>
    /// 游戏结束
    /// </summary>
    public const string cGameOver = "GameOver";
    /// <summary>
    /// 在线下载插件资源
    /// </summary>
    public const string cDownPlugResource = "DownPlugResource";
    /// <summary>
    /// 在线下载主界面资源
    /// </summary>
    public const string cDownLobbiesResource = "DownLobbiesResource";
    /// <summary>
    /// 在线下载游戏资源
    /// </summary>
    public const string cDownGameResource = "DownGameResource";
    /// <summary>
    /// 加载程序插件资源
    /// </summary>
    public const string cLoadPlugResource = "LoadPlugResource";
    /// <summary>
    /// 加载主界面资源
    /// </summary>
    public const string cLoadLobbyResource = "LoadLobbyResource";
    /// <summary>
    /// 加载游戏资源
    /// </summary>
    public const string cLoadGameResource = "LoadGameResource";
}
