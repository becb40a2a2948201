/*
 * Builds two scenes. Scanscanscan gets a main camera and ScanMainLogic with the scan award config.
 * Cqartool gets a main camera, LocationManager and cqartool_Manager with two AR image entries.
 */
using UnityEngine;

public static partial class Scenes
{
    static void ScanScanScan()
    {
        MainCamera();
        Make<ScanMainLogic>("ScanMainLogic", m => m.awardConfig = Resources.Load<common_AwardConfig>("game/config/scan_AwardConfig"));
    }

    static void CqARTool()
    {
        MainCamera();
        Make<LocationManager>("LocationManager");
        Make<cqartool_Manager>("cqartool_Manager", m => m.ARData = new[]
        {
            new cq_ARData { ARImagePath = "ar1.png", ARName = "ar1" },
            new cq_ARData { ARImagePath = "ar2.png", ARName = "ar2" }
        });
    }
}
