/// <summary>
/// Plain data holders and string constants: a message record with an id and URL, configuration
/// table names, and user-facing notice texts for network, server, disk and exit prompts.
/// </summary>
public class Data_Msg
{
    public int msg_id;
    public string msg_url;
}
public class ConfigList
{
    public const string ActivityConfig = "activitylist";
    public const string ItemConfig = "item";
    public const string TreasureConfig = "treasure";

}
public class Const_Notice
{
    /// <summary>
    /// The notice strings are shown to users as-is, so edits to them change on-screen wording
    /// directly.
    /// </summary>
    public const string cNetError = "网络异常,请检查网络,重试!";
    public const string cServerError = "服务器正在维护,请稍后重试!";
    public const string cExitPlug = "是否退出程序?";
    public const string cDownError = "磁盘空间已满,请先清理磁盘!";
    public const string cEnterGameError = "活动不存在!";
    public const string cNotNet = "网络未开启,请先检查网络!";
    public const string cNetError2 = "网络异常,发送记录失败\n请检查网络,重试!";

}
