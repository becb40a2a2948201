using System; 

/// <summary>
/// 游戏配置信息
/// </summary>
[Serializable]
public class jsondata_activity_data
{
    //活动标识 【2】
    public int activityId;
    //游戏id 【1】                            
    public int gameId;
    /// <summary>
    /// 排序
    /// </summary>
    public int operatingPositionNo;
    //游戏名称 【摇一摇】
    public string gameName;
    //游戏资源路径名 ar_cjb
    public string gameSourceName;
    /// <summary>
    /// 内容展示 描述的游戏模板名称【custom-cjb】- signle
    /// </summary>
    public string mouldName;
    /// <summary>
    /// 配置信息
    /// </summary>
    public string activityData;

    /// <summary>
    /// Copies every field from the given record; a null argument throws.
    /// </summary>
    public void Clone(jsondata_activity_data data)
    {
        activityId = data.activityId;
        gameId = data.gameId;
        operatingPositionNo = data.operatingPositionNo;
        gameName = data.gameName;
        gameSourceName = data.gameSourceName;
        mouldName = data.mouldName;
        activityData = data.activityData;
    }
}
