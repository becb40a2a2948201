/*
 * Serializable shapes for decrypted server replies, which HongBaoLogicManager2 parses with
 * JsonUtility. JsonUtility matches by field name, so each field must keep its JSON key's spelling.
 * Every reply has msg and flag, where "1" means success to the manager, plus a result whose shape
 * depends on the request.
 */
using System.Collections.Generic;

[System.Serializable]
public class jsondata_flyhb_findEnvelop
{
    public string msg;
    public List<jsondata_flyhb_findEnvelop_data> result;
    public string flag;
}
[System.Serializable]
public class jsondata_flyhb_envelopCount
{
    public string msg;
    public int result;
    public string flag;
}
[System.Serializable]
public class jsondata_flyhb_findEnvelop_data
{
    /// <summary>
    /// countDown only matters for type "2", which spawns only when it is zero or below; the entry's
    /// list position, not id, goes into its model's name.
    /// </summary>
    public int countDown;
    public string type;
    public string envelopID;
    public string id;
}
[System.Serializable]
public class jsondata_hongbao_result
{
    public string msg;
    public string flag;
    public string result;
}
[System.Serializable]
public class jsondata_award
{
    public string msg;
    public jsondata_award_result result;
    public string flag;
}
[System.Serializable]
public class jsondata_award_result
{
    public string prizeName;
    public string prizeType;
    public int prizeId;
    public string url;
    public int orgId;
    public float prizeValue;
}
[System.Serializable]
public class jsondata_award2
{
    public string msg;
    public jsondata_award_info result;
    public string flag;
}
[System.Serializable]
public class jsondata_award_info
{
    public string awardId;
    public string data;
    public string reminder;
    public string url;
}
