/*
 * Holds the server and download addresses plus the plug configuration. LoadConf replaces the
 * default json_plug_conf with one parsed from the "config" text asset in the plug resources, so
 * any code reading gPlug_Conf before LoadConf runs sees the field initialisers below.
 */
using System;
using UnityEngine;

public class GameConfig
{

    public const string cServerListAddress = "http://203.0.113.42:6957";
    public static string cDownAddress = "http://plugin-resources.example/plugin/exhibit/";


    public static string cServerAddress = "http://192.168.0.20:8080/ZHBSManage";
    public static json_plug_conf gPlug_Conf = new json_plug_conf();


    #region 加载
    public static void LoadConf()
    {

        // The resource manager must already be able to serve the plug "config/config" TextAsset
        // here, or the .text access fails.
        gPlug_Conf = ReadKeyValue.Read<json_plug_conf>(SingletonBehaviour<ResourceManager>.Instance.GetResource<TextAsset>(ResourceSource.plug, "config/", "config", true).text);

    }
    #endregion
}

[Serializable]
public class json_plug_conf
{
    public int channel_id;
    public int server_code_version;
    public int sdk_code_version;
    public int sdk_bundle_version;
    public bool use_logiclog;
    public bool show_package_version;
    /// <summary>
    /// Initialisers apply only to the default instance; a parsed instance takes whatever the reader
    /// produces.
    /// </summary>
    public int downthread_count = 7;
    public bool is_native_package = true;
    public bool need_request_serverlist = true;

}
