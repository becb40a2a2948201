/*
 * Holds request path constants for server messages. Each value is a path, then '?', then the
 * expected parameter names separated by semicolons, such as customerId and opCode for the user
 * operation record.
 */
using UnityEngine;

public class MsgUrl
{
    //启动游戏
    public const string MSG_Login = "/activityConfiguration/activityToConfigure?enterSceneID;token;vip";

    // 保存用户操作记录
    public const string MSG_UserOperate = "/plugout/saveUserOperate?customerId;opCode";

// #########################红包宝箱#########################
    //红包宝箱 获取开奖条件
    public const string MSG_Flyhb_GetPrizeCondition = "/game/getPrizeCondition?actId;customerId";
    //红包宝箱 活动抽奖，获取活动信息
    public const string MSG_Flyhb_FindEnvelop = "/util/findEnvelopMsg?customerId";
    //红包宝箱 上报解析成功的二维码
    public const string MSG_Flyhb_ReportEnvelop = "/util/reportEnvelopeMsg?customerId;eId;pid";
    //红包宝箱 最终提交开奖数据
    public const string MSG_GetPrizeInfo = "/game/getPrizeInfo?actId;gameData;customerId;eId";
    //红包宝箱 统计是否中奖
    public const string MSG_Flyhb_EnvelopCount = "/game/envelopCount?customerId";
    //红包宝箱 当已中奖，提交信息，领取奖品
    public const string MSG_Flyhb_EnvelopAward = "/redPocket/openRedPocket?customerId";
}
