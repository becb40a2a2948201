/*
 * Shows the list of activity stores for a region. View_Init adds a BulletinController to this
 * object and points it at the configured prefab and parent. ShowBanner stores the region, clears
 * old banners, shows a loading panel and requests the stores for that region. When the reply's
 * flag is 1, the showBanner coroutine opens the game hint, toggles the empty-list tip and adds one
 * banner per store at shrinking intervals. Each banner gets its store record through
 * BannerConfig.other.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using EasyGameTemplate;
using System.Collections.Generic;
using System.Collections;
using BulletinTool;

/// <summary>
/// 活动门店列表
/// </summary>
public class map_ActivityListView : GameViewAbstract
{
    /// <summary>
    /// Name of the BannerConfig used as the template for every store banner.
    /// </summary>
    public string BannerTabel = "activityList";

    public Text title;
    public Text NoActivitTip;
    public string Region;
    public Button closeButton;
    public RectTransform smoke;
    public Transform bannerPrent;
    public BulletinConfig bulletinConfig;
    public BulletinBanner bannerPrefab;
    BulletinController bulletinController;
    public override void View_Init()
    {
        base.View_Init();
        closeButton.onClick.AddListener(OnClick_CloseBtn);
        // The controller is added only once; later View_Init calls keep the existing one and its
        // settings.
        if (bulletinController == null)
        {
            bulletinController = gameObject.AddComponent<BulletinController>();
            bulletinController.SetInfo(bulletinConfig, bannerPrefab, bannerPrent);
        }
    }
    void Update() {

    }
    public override void View_Enable()
    {
        base.View_Enable();
        NoActivitTip.gameObject.SetActive(false);
    }
    /// <summary>
    /// 展示banner
    /// </summary>
    /// <param name="name"></param>
    public void ShowBanner(string name = null)
    {

        // A null name still blanks the title and Region before returning, without sending any
        // request.
        title.text = name;
        Region = name;
        if (name == null)
            return;

        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate(name);
        // Stopping by string works only because the coroutine is started with the same string
        // form. The banners are then cleared so the new region starts empty.
        StopCoroutine("showBanner");
        bulletinController.ClearBanner();
        SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0.3f, false);
        map_GameManager.Instance.httpManager.Http_getStore(data =>
        {
            SingletonUI<LoadingPanel>.Instance.Close();
            FJsonData jsonData = FJsonData.CreateData(data);
           
            var activityData = new List<map_ActivityBannerData>();
            jsonData.GetValueOfList("result").ForEach(oa => {
                var storeData = new map_ActivityBannerData(oa);
                activityData.Add(storeData);
            });
            // Stores are parsed before the flag check. With any other flag no coroutine starts,
            // and the list stays empty after the earlier clear.
            if (jsonData.flag == "1")
            {
                StartCoroutine("showBanner", activityData);
            }
        }, map_GameManager.Instance.httpErr, name , string.Empty);

    }

    /// <summary>
    /// banner 弹出动画
    /// </summary>
    /// <param name="bannerTitleList"></param>
    /// <returns></returns>
    IEnumerator showBanner(List<map_ActivityBannerData> bannerTitleList)
    {
        /// 弹出福袋介绍
        var _GameHintView = map_GameManager.Instance.gameViewManager.OpenView<map_GameHintView>();
        _GameHintView.Init("提示", false);
        _GameHintView.gameInfo.text = _GameHintView.gameInfo.text.Replace("xxx区", Region);

        if (bannerTitleList != null && bannerTitleList.Count > 0)
            NoActivitTip.gameObject.SetActive(false);
        else
            NoActivitTip.gameObject.SetActive(true);

        if (bulletinConfig.IsBanner(BannerTabel))
        {
            // The delay starts at count × 0.01 + 0.1, capped at 0.25, and moves halfway toward
            // 0.05 after each banner. For 5 stores it runs 0.15, 0.1, 0.075, 0.0625, 0.05625; for
            // 20 stores it starts at the cap of 0.25.
            float dTime = bannerTitleList.Count * 0.01f + 0.1f;
            dTime = dTime > 0.25f ? 0.25f : dTime;


            foreach (map_ActivityBannerData data in bannerTitleList)
            {
                // Every banner reuses the same BannerConfig object, with other overwritten before
                // each AddBanner. This works because the banner behaviour reads other
                // synchronously inside Init, before the next overwrite.
                BannerConfig bannerConfig = bulletinConfig.GetBannerConfig(BannerTabel);
                bannerConfig.other = data;
                bulletinController.AddBanner(bannerConfig);
                yield return new WaitForSeconds(dTime);
                dTime = Mathf.Lerp(dTime, 0.05f, 0.5f);
            }
            (bannerPrent.transform as RectTransform).sizeDelta = new Vector2(0, (bannerPrefab.transform as RectTransform).sizeDelta.y) * bannerTitleList.Count;
        }
        yield return 0;
    }

    /// <summary>
    ///关闭按钮功能
    /// </summary>
    public void OnClick_CloseBtn()
    {
        map_GameManager.Instance.gameViewManager.OpenViewAndCloseOther(MapView.MainView.ToString());
    }
}
