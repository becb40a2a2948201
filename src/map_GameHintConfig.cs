/*
 * Serializable hint entries per game, each holding a name, a scene class name, intro text, reward
 * icons and a title with a default, plus an asset that finds an entry by GameName.
 */
using UnityEngine;
using System;
/// <summary>
/// 游戏大厅提示信息
/// </summary>
[Serializable]
public class map_GameHintInfo{
    [Header("游戏名称")]
    public string GameName;
    [Header("游戏场景类名")]
    public string GameScene;
    [Header("游戏简介")]
    public string GameInfo;
    [Header("游戏奖励图标")]
    public GameObject[] GameIcons;
    [Header("游戏提示")]
    public string GameTitle = "提示";
}
public class map_GameHintConfig : ScriptableObject {

    public string ConfigName;
    public string ConfigInfo;
    public map_GameHintInfo[] GameHintInfoArray;
    public map_GameHintInfo getGameHintInfo(string gameName)
    {
        // Returns null for a null name or a null or empty array. Otherwise it returns the first
        // entry whose GameName equals gameName, or null when none does.
        if (GameHintInfoArray != null&&GameHintInfoArray.Length>0 && gameName != null)
        {
            foreach (map_GameHintInfo hintInfo in GameHintInfoArray)
            {
                if (hintInfo.GameName.Equals(gameName))
                {
                    return hintInfo;
                }
            }
        }
        return null;
    }
}
