/*
 * Serializable reply with content, flag and msg fields, whose result nests a class holding scene,
 * channel, version and customer fields.
 */
using System;

[Serializable]
public class jsondata_plug_data
{
    public string content;
    public int flag;
    public string msg;
    public jsondata_enter_plug_data result;
}

[Serializable]
public class jsondata_enter_plug_data
{
    public string scene_info;
    public int channel_id;
    public int server_version;
    public string customerId;
}
