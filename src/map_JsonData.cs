/*
 * Data types for server replies: a generic flag, msg and result wrapper, a store record built from
 * a decoded JSON dictionary, and a gift record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 接口返回基础数据
/// </summary>
public class jsonData_baseData<T>
{
    public string flag;
    public string msg;
    public T result;
}

/// <summary>
/// 活动门店信息
/// </summary>
[Serializable]
public class map_ActivityBannerData
{
    public string address;
    public int distance;
    public string phone;
    public string store_num;
    public string store_name;
    public string store_loc;

    /// <summary>
    /// Expects oa to be a Dictionary&lt;string, object&gt; holding all six keys. distance is parsed
    /// as a float and then truncated toward zero, so 152.8 becomes 152.
    /// </summary>
    public map_ActivityBannerData(object oa)
    {
        Dictionary<string, object> dict = oa as Dictionary<string, object>;
        address = dict["address"].ToString();
        distance = (int)float.Parse(dict["distance"].ToString());
        phone = dict["phone"].ToString();
        store_loc = dict["store_loc"].ToString();
        store_name = dict["store_name"].ToString();
        store_num = dict["store_num"].ToString();
    }

    /// <summary>
    /// 门店坐标
    /// </summary>
    public Vector2 getLocaltion()
    {
        // Expects store_loc as two comma-separated numbers; for example, 12.5,30.25 gives (12.5,
        // 30.25). float.Parse uses the current culture's number format.
        string[] parts = store_loc.Split(',');
        return new Vector2(float.Parse(parts[0]), float.Parse(parts[1]));
    }
}

/// <summary>
/// 奖品banner信息
/// </summary>
public class map_GiftBannerData
{
    public string code;
    public string prize_id;
    public string enable;
    public string last_time;
    public string customer_id;
}
