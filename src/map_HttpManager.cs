using System;
using UnityEngine;
/// <summary>
/// HTTP请求------接口文档：域名ip/swagger-ui.html
/// 
/// </summary>

public class map_HttpManager
{
   

    #region Lobby 地图模块HTTP请求
    /// <summary>
    /// 福袋活动领取次数
    /// 每次活动开始后进入时查询
    /// 返回数据[LobbyRespondData.redPocketCount]剩余次数
    /// </summary>
    readonly string URL_LuckyBagCount = "/redPocket/getTime?customerId";
    /// <summary>
    /// 福袋活动分享
    /// 每次活动结束后调用次接口增加一次次数
    /// </summary>
    readonly string URL_Share = "/redPocket/share?customerId;isShare";
    /// <summary>
    /// 福袋活动开奖
    /// 每次抓福袋结束后调用此接口
    /// 返回数据[LobbyRespondData.addPocket] 福袋是个数
    /// 返回数据[LobbyRespondData.pocketCount] 补发福袋次数
    /// </summary>
    readonly string URL_OpenAward = "/redPocket/openRedPocket?customerId;gameId";
    /// <summary>
    /// 红哨聊天记录上传，红哨首次调用
    /// </summary>
    readonly string URL_FromH5 = "/H5Award/fromH5?customerId";
    /// <summary>
    /// 请求奖品，领取红哨聊天礼，领取福袋奖励，领取红哨抓满5次团造型奖励调用
    /// 返回数据[LobbyRespondData.result]领取成功统一为1
    /// </summary>
    readonly string URL_GetAward = "/H5Award/getAward?customerId;prizeId";

    /// <summary>
    /// 活动首次进入提醒
    /// 游戏首次进入调用，返回data为true时必须跳出提示窗
    /// </summary>
    readonly string URL_FristJoin = "/activityConfiguration/reminder?customerId";
    /// <summary>
    /// 验票奖品
    /// 获取所有可参加活动的所有到店奖品
    /// 返回数据[LobbyRespondData.openGiftAward]
    /// </summary>
    readonly string URL_GetPocket = "/pocket/allPocket?customerId";
    /// <summary>
    /// 获取门店信息
    /// 返回数据[LobbyRespondData.storeInfo]门店信息列表
    /// </summary>
    readonly string URL_GetStore = "/scanner/location?long;lat;region;storeId";
    /// <summary>
    /// 获取通过锁开启的奖品次数
    /// 返回数据[LobbyRespondData.gift_openLockCount] 领取次数
    /// </summary>
    readonly string URL_GetScanCount = "/scanner/getTime?customerId";
    /// <summary>
    /// 开启通过锁奖品接口
    /// 调用后领取验票奖品
    /// </summary>
    readonly string URL_OpenGiftAward = "/pocket/putThrough?customerId;prizeId";




    /// <summary>
    /// 开启奖品
    /// </summary>
    /// <param name="action"></param>
    /// <param name="err"></param>
    /// <param name="prizeId"></param>
    public void Http_OpenGiftAward(Action<HttpRespondData> action, Action<HttpRespondData> err, string prizeId)
    {
        // Values after EncryType.DES follow the order of names listed after "?" in the URL
        // template: customer id, then prizeId. Every request here is sent with DES.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(URL_OpenGiftAward, action, err, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, prizeId);
    }
    /// <summary>
    /// 获取门店扫码次数
    /// </summary>
    /// <param name="action"></param>
    /// <param name="err"></param>
    public void Http_GetScanCount(Action<HttpRespondData> action, Action<HttpRespondData> err)
    {
        // Sends only the customer id, matching "customerId".
        SingletonBehaviour<MessageManager>.Instance.HttpSend(URL_GetScanCount, action, err, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    /// <summary>
    /// 发送聊天记录
    /// </summary>
    /// <param name="action"></param>
    /// <param name="err"></param>
    public void Http_fromH5(Action<HttpRespondData> action, Action<HttpRespondData> err)
    {
        // Sends only the customer id.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(URL_FromH5, action, err, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID); 
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="action"></param>
    /// <param name="err"></param>
    public void Http_getAward(Action<HttpRespondData> action, Action<HttpRespondData> err, string prizeId)
    {
        // Customer id, then prizeId, matching "customerId;prizeId".
        SingletonBehaviour<MessageManager>.Instance.HttpSend(URL_GetAward, action, err, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, prizeId);
    }
    /// <summary>
    /// 领取可验票的奖品
    /// </summary>
    /// <param name="action"></param>
    /// <param name="err"></param>
    public void Http_getAllPocket(Action<HttpRespondData> action, Action<HttpRespondData> err)
    {
        // Sends only the customer id.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(URL_GetPocket, action, err, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }
    /// <summary>
    /// 获取门店信息
    /// </summary>
    /// <param name="action"></param>
    /// <param name="err"></param>
    /// <param name="region"></param>
    /// <param name="storeId"></param>
    public void Http_getStore(Action<HttpRespondData> action, Action<HttpRespondData> err, string region, string storeId = "")
    {
        // Order matches "long;lat;region;storeId": longitude, then latitude, then region and
        // storeId. No customer id is sent. storeId defaults to an empty string.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(URL_GetStore, action, err, EncryType.DES, LocationManager.gLocation.longitude, LocationManager.gLocation.latitude, region, storeId);
    }
    /// <summary>
    /// 抓奖开奖
    /// </summary>
    /// <param name="action"></param>
    /// <param name="err"></param>
    /// <param name="gameId"></param>
    public void Http_openAward(Action<HttpRespondData> action, Action<HttpRespondData> err ,int gameId)
    {
        // Customer id, then gameId passed as an int.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(URL_OpenAward, action, err, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, gameId);
    }
    /// <summary>
    /// 领取次数
    /// </summary>
    /// <param name="action"></param>
    /// <param name="err"></param>
    public void Http_gameCount(Action<HttpRespondData> action, Action<HttpRespondData> err)
    {
        // Sends only the customer id. The caller treats a result above 0 as a remaining attempt.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(URL_LuckyBagCount, action, err, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    /// <summary>
    /// 福袋分享
    /// </summary>
    /// <param name="action"></param>
    /// <param name="err"></param>
    public void Http_share(Action<HttpRespondData> action, Action<HttpRespondData> err)
    {
        // isShare is always sent as the constant 1.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(URL_Share, action, err, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, 1 );
    }

    /// <summary>
    /// 活动首次提示
    /// </summary>
    /// <param name="action"></param>
    /// <param name="err"></param>
     [Obsolete("方法弃用，判断首次进入使用本地判断")]
    public void Http_fristJoin(Action<HttpRespondData> action, Action<HttpRespondData> err)
    {
        // Marked Obsolete. Calls still compile but raise a warning.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(URL_FristJoin, action, err, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }
    #endregion
}
