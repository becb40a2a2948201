/*
 * Launches the scan game. It copies treasureIds into the shared static treasures list, then enters
 * the "scanscanscan" game scene using mould as its mould id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ScanGameParams : MonoBehaviour
{
    public int[] treasureIds;
    public string mould;

    public static List<int> treasures = new List<int>();

    public void EnterScanScanScanGame()
    {
        treasures.Clear();
        // An empty array leaves treasures cleared and enters no scene.
        if (treasureIds.Length > 0)
        {
            treasures.AddRange(treasureIds);
            SingletonBehaviour<GloSceneManager>.Instance.EnterScene(new enter_scene_info { enter_scene_mould_id = mould, enter_scene_name = "scanscanscan", return_type = 1 }, SceneType.Game);
        }
        
    }
}
