/*
 * Asset holding award records, with a linear lookup by award_Id that returns the first match or
 * null.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
/// <summary>
/// 活动奖励配置
/// </summary>
public class common_AwardConfig : ScriptableObject
{
    public string configName;
    public string[] tipText;
    public List<common_awardData> common_AwardDatas;
    
    public common_awardData getAwardData(string awardID)
    {
        foreach (common_awardData data in common_AwardDatas)
        {
            if (data.award_Id.Equals(awardID))
                return data;
        }
        return null;
    }
 }

/// <summary>
/// 奖品信息
/// </summary>
[Serializable]
public class common_awardData
{
    public string award_Id;
    public string award_Name;
    public string award_Info;
    /// <summary>
    /// Defaults to 1. The gift banner treats 1 as a normal claimable award and any other value as a
    /// QR-code award.
    /// </summary>
    public int award_Type = 1;
}
