/*
 * Banner behaviour for one store in the activity list. onInitBanner takes the store record from
 * bannerConfig.other and fills the title and address texts. A click records the store number and
 * asks the server again for that store in the list view's region. The reply leads to one of three
 * outcomes: a tip when no store came back, the game count check when the first store is within the
 * main view's localtionDistance, or a too-far tip whose button opens the map at that store.
 * getGameCount then opens the game hint when attempts remain, otherwise a sharing or used-up tip.
 */
using UnityEngine;
using BulletinTool;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

public class map_activityListBanner_behaviour : BannerInterface
{
    //container
    public BulletinBanner banner;
    public Text title;
    public Text storeInfo;
    map_ActivityBannerData activityBannerData;
    public void onClickBanner()
    {

        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate(activityBannerData.store_num);

        // OpenView is used here to reach the list view and read the Region that ShowBanner stored.
        string region = map_GameManager.Instance.gameViewManager.OpenView<map_ActivityListView>(MapView.ActivityListView.ToString()).Region;
        map_GameManager.Instance.httpManager.Http_getStore(data =>
        {

            FJsonData jsonData = FJsonData.CreateData(data);
            var activityData = new List<map_ActivityBannerData>();
            jsonData.GetValueOfList("result").ForEach(oa => {
                var storeData = new map_ActivityBannerData(oa);
                activityData.Add(storeData);
            });
            /// 固定显示第一位门店
            if (activityData.Count == 0)
            {
                map_GameManager.Instance.gameViewManager.OpenView<map_TipView>(MapView.TipView.ToString()).ShowSingeCloseTip("当前位置没有发现活动地点");
            }
            else if (activityData[0].distance <= map_GameManager.Instance.gameViewManager.GetView<map_MainView>(MapView.MainView.ToString()).localtionDistance)
            { /// 获取游戏次数
                getGameCount();
            }
            else
            {
                map_GameManager.Instance.gameViewManager.OpenView<map_TipView>(MapView.TipView.ToString()).ShowTip("当前位置距离活动点太远，请前往活动点附近参与", true,null,   () =>
                {
                    // Opens the map with an empty region and the first store's number.
                    map_GameManager.Instance.OpenMap(string.Empty, activityData[0].store_num);
                },null, "地图指引");
            }
        }, map_GameManager.Instance.httpErr, region, activityBannerData.store_num);
        

    }
    public void onInitBanner(BulletinBanner banner)
    {
        this.banner = banner;
        init();
    }
    void init()
    {
        // The cast requires other to hold a map_ActivityBannerData; ShowBanner sets it just before
        // AddBanner.
        activityBannerData = (map_ActivityBannerData)banner.bannerConfig.other;
        // Expects the banner prefab to contain TextPanel/Text and StoreInfo children.
        title = banner.transform.FindChild("TextPanel").FindChild("Text").GetComponent<Text>();
        storeInfo = banner.transform.FindChild("StoreInfo").GetComponent<Text>();
        if (title != null)
            title.text = activityBannerData.store_name;
        if (storeInfo != null)
            storeInfo.text = activityBannerData.address;
    }
    /// 获取游戏次数
    void getGameCount()
    {
        map_GameManager.Instance.httpManager.Http_gameCount((data) =>
        {
            FJsonData jsonData = FJsonData.CreateData(data);
            // Flag 1 with a result above 0 opens the game hint, and flag 1 with 0 or less offers
            // sharing. Any other flag shows the used-up tip, whose confirm callback records
            // clickNoCount.
            if (jsonData.flag == "1") //大于0可进入游戏
            {
                if (jsonData.GetValueOfInt("result") > 0)
                    map_GameManager.Instance.gameViewManager.OpenView<map_GameHintView>().Init("抓红包",true);
                else
                    map_GameManager.Instance.gameViewManager.OpenView<map_TipView>(MapView.TipView.ToString()).ShowTip("你已经参与过该活动了，分享活动后可额外获得一次机会哦", true, null, () =>
                    {
                        map_GameManager.Instance.gameViewManager.OpenView<map_ShareView>(MapView.ShareView.ToString());
                    },null , "分享");
            }
            else
            {
                map_GameManager.Instance.gameViewManager.OpenView<map_TipView>(MapView.TipView.ToString()).ShowSingeokBtnAndClose( "您今日的活动参与次数已用完，请明日再来！", "确认",false, () =>{SingletonBehaviour<OpcodeManager>.Instance.RecordOperate("clickNoCount");});
            }
        }, map_GameManager.Instance.httpErr);
    }
}
