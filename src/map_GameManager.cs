/*
 * Entry point for the map module. Awake publishes this instance through the static Instance. Start
 * removes every child of UIparent, creates the HTTP helper, adds LocationManager and
 * GameViewManager, initialises the view manager with viewConfig under UIparent and opens the main
 * view. The other map scripts reach configs, views and HTTP calls through Instance, so they depend
 * on this Awake having run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EasyGameTemplate;

/// <summary>
/// 地图模块管理
/// </summary>
public class map_GameManager : MonoBehaviour
{
    /// <summary>
    /// map_GameManager 2017-04-12
    /// 地图模块管理器：
    /// 〇地图页面“公交机构公司”游戏集合入口
    /// 〇游戏信息可读取活动配置“map_GameHintConfig.cs”进行配置
    /// 〇webview二次跳转通过“UIwebview.cs”管理器开启网页，半透明背景，点击关闭按钮返回
    /// </summary>
    
    private static map_GameManager _instance; //当前脚本类对象

    [Header("ui页面配置表")]
    public GameViewConfig viewConfig;
    [Header("游戏介绍页面配置表")]
    public map_GameHintConfig GameHintConfig;
    [Header("活动奖品配置表")]
    public common_AwardConfig AwardConfig;
    public static map_GameManager Instance { get { return _instance; } }

    [HideInInspector]
    public GameViewManager gameViewManager;
    [HideInInspector]
    public LocationManager locationManager;
    public map_HttpManager httpManager;
    public Transform UIparent;

    /// <summary>
    /// 初始化游戏场景
    /// </summary>
    void Awake()
    {
        // Set in Awake, before any Start runs, so other scripts can use Instance from their Start.
        // If there are several managers, the last one to awake replaces the earlier ones.
        _instance = this;
    }

    void Start()
    {
        // The child count is read before init adds new views, so only the views already in the
        // scene are removed. Their destruction is deferred to the end of the frame.
        clearUIParent();
        init();
        gameViewManager.OpenView(MapView.MainView.ToString());
    }

    /// <summary>
    /// 初始化游戏环境
    /// </summary>
    void init()
    {
        httpManager = new map_HttpManager();
        locationManager = gameObject.AddComponent<LocationManager>();

        gameViewManager = gameObject.AddComponent<GameViewManager>();
        gameViewManager.Init(viewConfig, UIparent);
    }

    void clearUIParent(){
        // Walks backwards so the remaining indices stay valid while children are removed.
        for (int i = UIparent.transform.childCount-1; i >= 0; i--)
        {
            Destroy(UIparent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 打开地图网页
    /// </summary>
    public void OpenMap(string name = "", string storeID = "")
    {
        // The query string is built by plain concatenation; with the defaults, both region and
        // storeId are empty.
        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate("clickGuide");
        SingletonBehaviour<WebManager>.Instance.Open(GameConfig.cServerAddress + "/map.html?region=" + name + "&storeId=" + storeID,true);
    }
    
    /// <summary>
    /// http返回错误
    /// </summary>
    public void httpErr(HttpRespondData data = null)
    {
        // Shared error callback for HTTP requests. It closes the loading panel and opens the tip
        // view with a network error message; the data argument is not read.
        SingletonUI<LoadingPanel>.Instance.Close();
        gameViewManager.OpenView<map_TipView>(MapView.TipView.ToString()).ShowTip("<color=red>网络错误，请检测网络连接后重新进入</color>", false, null, null, null, null);
    }


}
