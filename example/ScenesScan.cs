using UnityEngine;

public static partial class Scenes
{
    static void ScanScanScan()
    {
    }
    static void CqARTool()
    {
    }
}
