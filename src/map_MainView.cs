using System;
using System.Collections.Generic;
using EasyGameTemplate;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main map screen with gift, scan and exit buttons. Each frame it tilts the map with the
/// accelerometer, and it exits on the first Escape press. The scan flow checks the scan count over
/// HTTP, then fetches nearby stores. The first store's distance decides whether the scan hint
/// opens, or a tip offers map guidance to that store. Two obsolete methods handle an H5 reward
/// choice and claim. The gift and scan buttons log their clicks through OpcodeManager before
/// acting.
/// </summary>
public class map_MainView : GameViewAbstract
{

    public Button giftButton;
    public Button scanButton;
    public Button exitButton;
    public RectTransform mapRectTransform;

    /// <summary>
    /// Set by the first Escape press and never cleared here, so later presses do nothing.
    /// </summary>
    bool isBack;
    /// <summary>
    /// Distance threshold compared with the first store's distance in isLocaltion; 200 or less
    /// counts as on site.
    /// </summary>
    public int localtionDistance = 200;


    public bool FristAndFromH5 = true;

    public override void View_Init()
    {

        giftButton.onClick.AddListener(openGift);
        scanButton.onClick.AddListener(openScan);
        exitButton.onClick.AddListener(exit);

    }
    public override void View_Enable()
    {
        // The global flag makes the main tip open only on the first enable while the flag stays
        // set.
        if (!map_GlobaMessage.instance.isMaptip)
        {
            map_GameManager.Instance.gameViewManager.OpenView("MainTipView");
            map_GlobaMessage.instance.isMaptip = true;
        }
        // Re-centres the map, which Update then drifts again with the tilt.
        mapRectTransform.anchoredPosition = Vector2.zero;

    }

    public void isFristJoin()
    {
        // PlayerPrefs persists between launches, so this tip appears only while the "isOpen" key
        // has never been written.
        if (!PlayerPrefs.HasKey("isOpen"))
        {
            PlayerPrefs.SetString("isOpen", "onOpen");
            map_GameManager.Instance.gameViewManager.OpenView("MainTipView");
        }

    }

    [Obsolete]
    public void isFromH5()
    {

        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0.3f, false);

        map_GameManager.Instance.httpManager.Http_fromH5(
           (HttpRespondData data) =>
           {
               SingletonUI<LoadingPanel>.Instance.Close();
               string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);

               FJsonData jsondata = FJsonData.CreateData(result);

               if (jsondata != null && jsondata.flag == "1")
               {
                   List<object> codes = jsondata.GetValueOfList("result");

                   List<common_awardData> awardDatas = new List<common_awardData>();

                   // Each code returned by the server is mapped to award data through the award
                   // configuration.
                   codes.ForEach((object da) =>
                   {

                       awardDatas.Add(map_GameManager.Instance.AwardConfig.getAwardData(da.ToString()));
                   });
                   Debug.Log(codes.ToString());
                   // The back button claims awardDatas[0] and the OK button claims awardDatas[1],
                   // so the reply needs at least two codes.
                   map_GameManager.Instance.gameViewManager.OpenView<map_TipView>(MapView.TipView.ToString()).ShowTip("您已在H5活动上获得100M流量，前往营业厅领取可升级为1G流量奖励，请选择一个奖励领取", false,
                     () =>
                     {

                         getAward(awardDatas[0].award_Id);

                     },
                     () =>
                     {

                         getAward(awardDatas[1].award_Id);

                     }, awardDatas[0].award_Name, awardDatas[1].award_Name);
               }
           }, map_GameManager.Instance.httpErr);


    }

    [Obsolete]
    void getAward(string parizeId)
    {
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0.3f, false);
        map_GameManager.Instance.httpManager.Http_getAward(
        (HttpRespondData data) =>
        {
            SingletonUI<LoadingPanel>.Instance.Close();
            string result = SingletonBehaviour<EncryManager>.Instance.Decrypt(data.respond, EncryType.DES);
            // Unlike the other replies, this one is parsed with JsonUtility into a generic base
            // data type; only flag "1" counts as success.
            jsonData_baseData<string> jsondata = JsonUtility.FromJson<jsonData_baseData<string>>(result);
            string resultText = string.Empty;

            if (jsondata != null && jsondata.flag == "1")
            {
                resultText = "领取奖励成功！";
            }
            else
            {
                resultText = "领取奖励出现异常，请重新打开软件在试！";

            }

            map_GameManager.Instance.gameViewManager.OpenView<map_TipView>(MapView.TipView.ToString()).ShowSingeokBtn(resultText, "确定", null); ;


        }, map_GameManager.Instance.httpErr, parizeId);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !isBack)
        {
            isBack = true;
            exit();
        }

        //位置选择
        Vector2 pos = Vector2.zero;
        // Target offset is acceleration times 70, and each frame moves 30% of the way there:
        // acceleration (0.5, -0.2) targets (35, -14), and the first frame from zero reaches (10.5,
        // -4.2). The step is per frame, so faster frame rates settle sooner.
        pos.y = Input.acceleration.y;
        pos.x = Input.acceleration.x;
        mapRectTransform.anchoredPosition = Vector2.Lerp(mapRectTransform.anchoredPosition, pos * 70, 0.3f);
    }
    void openGift()
    {
        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate("clickGift");
        map_GameManager.Instance.gameViewManager.OpenView(MapView.GiftView.ToString());
    }

    void openScan()
    {
        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate("clickScan");

        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0.3f, false);
        map_GameManager.Instance.httpManager.Http_GetScanCount(
            (HttpRespondData data) =>
            {
                SingletonUI<LoadingPanel>.Instance.Close();

                // This reply is parsed without DES decryption, unlike the gift and H5 replies.
                FJsonData jsondata = FJsonData.CreateData(data);
                if (jsondata != null && jsondata.flag == "1")
                {
                    isLocaltion();
                }
                else
                {
                    // On failure the server's "msg" text is shown in a tip with only the close
                    // button.
                    map_GameManager.Instance.gameViewManager.OpenView<map_TipView>().ShowSingeCloseTip(jsondata.GetValueOfString("msg"));
                }


            }, map_GameManager.Instance.httpErr);
    }

    /// <summary>
    /// Runs without a loading panel. It builds banner data from each "result" entry and examines
    /// only the first entry's distance and store.
    /// </summary>
    public void isLocaltion()
    {

        map_GameManager.Instance.httpManager.Http_getStore(
        (HttpRespondData data) =>
        {
            FJsonData jsondata = FJsonData.CreateData(data);
            List<map_ActivityBannerData> _banners = new List<map_ActivityBannerData>();
            jsondata.GetValueOfList("result").ForEach((object oa) =>
            {

                map_ActivityBannerData banner = new map_ActivityBannerData(oa);
                _banners.Add(banner);
            });
            if (_banners.Count == 0)
            {
                map_GameManager.Instance.gameViewManager.OpenView<map_TipView>(MapView.TipView.ToString()).ShowSingeCloseTip("当前位置没有发现活动地点");
            }
            else if (_banners[0].distance <= localtionDistance)
            {
                // "扫一扫" is passed as the hint name looked up in the hint configuration.
                map_GameManager.Instance.gameViewManager.OpenView<map_GameHintView>(MapView.GameHintView.ToString()).Init("扫一扫");
            }
            else
            {
                Debug.Log("距离: " + _banners[0].distance);
                string cText = string.Format("当前位置没有发现活动地点\n最近活动点: {0} \n 距离约: {1} 米", _banners[0].store_name, _banners[0].distance);
                // The back button does nothing beyond closing; the OK button opens the map for the
                // first store's number.
                map_GameManager.Instance.gameViewManager.OpenView<map_TipView>(MapView.TipView.ToString()).ShowTip(cText, false,
                  () =>
                  {

                  },
                  () =>
                  {
                      map_GameManager.Instance.OpenMap(string.Empty, _banners[0].store_num);
                  }, "返回", "地图指引");
            }
        },
         map_GameManager.Instance.httpErr, string.Empty, string.Empty);
    }
    public void clickMap(string name)
    {
        var tView = map_GameManager.Instance.gameViewManager.OpenViewAndCloseOther(MapView.ActivityListView.ToString()) as map_ActivityListView;
        // The suffix "区" is appended to the map area name before it is passed as the banner key.
        tView.ShowBanner(name + "区");
    }

    public void exit()
    {
        SingletonBehaviour<GlobalManager>.Instance.ExitPlug();
    }

    public void shareTest()
    {
        map_GameManager.Instance.gameViewManager.OpenView<map_ShareView>();
    }
}
