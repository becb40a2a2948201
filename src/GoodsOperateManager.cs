/*
 * Sends the goods query, add and reduce requests through MessageManager.HttpSend with DES
 * encryption. Each request puts the current user's customID from GlobalDataManager first and the
 * caller's parms last, and the outcome arrives on the ok or fail callback. The names after '?' in
 * each URL constant line up, in order, with the values the matching method passes; for example,
 * add sends customID, addnum, activityid and goodsID.
 */
using UnityEngine;

//url配置文件类
public class GoodsOperateUrl
{
    public const string MSG_Goods_Query = "/ZHBSManage/activityConfiguration/activityCurrencyQuery?customerId;goodsType";
    public const string MSG_Goods_Add = "/ZHBSManage/activityConfiguration/activityCurrencyAdd?customerId;numberCurrency;gameId;goodsType";
    public const string MSG_GoodsReduce = "/ZHBSManage/activityConfiguration/activityCurrencyReduce?customerId;numberCurrency;gameId;goodsType;prizeId";
}

public class GoodsOperateManager : Singleton<GoodsOperateManager>
{
    public void RequestQueryGoods(int goodsID, System.Action<HttpRespondData> ok, System.Action<HttpRespondData> fail, params object[] parms)
    {
        SingletonBehaviour<MessageManager>.Instance.HttpSend(GoodsOperateUrl.MSG_Goods_Query, ok, fail, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, goodsID, parms);
    }

    public void RequestAddGoods(int goodsID, int addnum, int activityid, System.Action<HttpRespondData> ok, System.Action<HttpRespondData> fail, params object[] parms)
    {
        SingletonBehaviour<MessageManager>.Instance.HttpSend(GoodsOperateUrl.MSG_Goods_Add, ok, fail, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, addnum, activityid, goodsID, parms);
    }

    public void RequestReduceGoods(int goodsID, int reducenum, int activityid, System.Action<HttpRespondData> ok, System.Action<HttpRespondData> fail, params object[] parms)
    {
        // The reduce URL also names prizeId after goodsType, but no named argument fills that
        // slot, so any value for it can only come from parms.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(GoodsOperateUrl.MSG_GoodsReduce, ok, fail, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, reducenum, activityid, goodsID, parms);
    }
}
