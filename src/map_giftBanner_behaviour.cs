/*
 * Banner behaviour for one gift voucher. onInitBanner reads the gift record from
 * bannerConfig.other and looks up its award in the manager's AwardConfig by prize_id. It then
 * wires the map button and fills the name and expiry texts, showing a mask when enable is 0. A
 * click acts only when enable is 1: award types other than 1 open a QR code view with the gift
 * code, and type 1 opens a claim tip that sends the open-gift request and then refreshes the gift
 * view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using BulletinTool;
public class map_giftBanner_behaviour : BannerInterface {
    map_GiftBannerData bannerData;
    common_awardData common_AwardData;
    public void onClickBanner()
    {
        if (bannerData.enable == "1")//已经领取过的奖品
        {
            // The award is looked up again by the same prize_id instead of reusing
            // common_AwardData.
            if (map_GameManager.Instance.AwardConfig.getAwardData(bannerData.prize_id).award_Type != 1)
            {
                qrAward();
            }
            else
            {
                normalAward();
            }
        }
    }

    public void onInitBanner(BulletinBanner banner)
    {
        // The map button is wired on every banner but shown only for awards whose type is not 1.
        banner.transform.FindChild("BtnGroup").FindChild("mapButton").GetComponent<Button>().onClick.AddListener(() => {
            map_GameManager.Instance.OpenMap();
        });
        //设置按钮信息
        bannerData = banner.bannerConfig.other as map_GiftBannerData;
        common_AwardData = map_GameManager.Instance.AwardConfig.getAwardData(bannerData.prize_id);
        banner.transform.FindChild("BtnGroup").FindChild("mapButton").gameObject.SetActive(common_AwardData.award_Type != 1);


        banner.transform.FindChild("giftBorder").FindChild("Text").GetComponent<Text>().text = common_AwardData.award_Name + " 兑换券"; 
        banner.transform.FindChild("LastTime").GetComponent<Text>().text = "有效日期: " + bannerData.last_time;
        // Only 0 turns the mask on; other values leave it as the prefab has it.
        if (bannerData.enable == "0")
        {
            banner.transform.FindChild("mask").gameObject.SetActive(true);
        }
        

    }
    /// <summary>
    /// 转盘领取奖品
    /// </summary>
    public void qrAward()
    {
        map_GameManager.Instance.gameViewManager.OpenView<map_GiftQRCodeView>
            (MapView.GiftQRCodeView.ToString()).setQRcode(bannerData.code);
    }

    public void normalAward()
    {
        // Confirming the tip opens a loading panel and sends the open-gift request for this prize.
        // The reply closes the panel and shows the server's msg, whose button then refreshes the
        // gift view.
        map_GameManager.Instance.gameViewManager.OpenView<map_TipView>().ShowSingeokBtnAndClose(common_AwardData.award_Info, "领取",true, () =>
                    {
                        SingletonUI<LoadingPanel>.Instance.Open("奖励领取中，请耐心等候...", 0.3f, true);
                        map_GameManager.Instance.httpManager.Http_OpenGiftAward((data) =>
                        {
                            FJsonData jsonData = FJsonData.CreateData(data);
                            SingletonUI<LoadingPanel>.Instance.Close();
                          
                            map_GameManager.Instance.gameViewManager.OpenView<map_TipView>().ShowSingeokBtn(jsonData.GetValueOfString("msg"),
                                "确定",
                                () =>
                                {
                                    // The gift list is rebuilt only after the user confirms the
                                    // result message.
                                    map_GameManager.Instance.gameViewManager.GetView<map_GiftView>(MapView.GiftView.ToString()).updateBanner(); 
                                });

                        }, map_GameManager.Instance.httpErr, bannerData.prize_id);
                    });
    }
    
}
