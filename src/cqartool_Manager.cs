/************************
 * cqartool_Manager
 */
using UnityEngine;
using EasyAR;
/// <summary>
/// Sets up AR image tracking. On Start it attaches the exit listener and starts EasyAR
/// initialisation, handing over CreateArTarget, which registers one image target per ARData entry.
/// </summary>
public class cqartool_Manager : MonoBehaviour
{
    [Header("识别图路径")]
    public cq_ARData[] ARData;


	// Use this for initialization
	void Start ()
    {
        gameObject.AddComponent<cqartool_ExitListener>();

        startGame();
    }

    /// <summary>
    /// 初始化AR场景
    /// </summary>
    public void startGame()
    {
        // CreateArTarget is passed as a callback rather than called here, so when targets are
        // created is left to InitAR.
        EasyARTools.InitAR(CreateArTarget, 0.5f);

    }

    /// <summary>
    /// 游戏结束，销毁AR
    /// </summary>
    public void overGame()
    {
        SingletonBehaviour<GlobalManager>.Instance.ExitPlug();
 
    }

    /// <summary>
    /// 创建AR识别点
    /// </summary>
    void CreateArTarget()
    {
        Debug.Log( "AR Init!");
        // Creates one target per entry, named with ARName so that Onlock can report which image
        // was found. All targets share the same found and lost handlers.
        foreach (cq_ARData ardata in ARData)
        {
            var target = EasyARTools.CreateTarget<ImageTargetBehaviour>(ardata.ARImagePath, Vector2.zero, ResourceSource.lobby);
            target.Name = ardata.ARName;
            target.TargetFound += Onlock;
            target.TargetLost += OnLost;
        }
      
    }

    /// <summary>
    /// AR锁定回调
    /// </summary>
    /// <param name="target"></param>
    public void Onlock(TargetAbstractBehaviour target)
    {
        // Packs the found target's name and the current location into JSON and passes it to
        // NativeManager.CallARData. Latitude and longitude go out as strings produced by ToString.
        jsondata_ardata data = new jsondata_ardata();
        data.ar_name = (target as ImageTargetBehaviour).Name;
        data.latitude = LocationManager.gLocation.latitude.ToString();
        data.longitude = LocationManager.gLocation.longitude.ToString();
        string json = JsonUtility.ToJson(data);
        Debug.Log("AR Lock! -----------------" + json);
        SingletonBehaviour<NativeManager>.Instance.CallARData( json);
    }

    /// <summary>
    /// AR丢失回调
    /// </summary>
    /// <param name="target"></param>
    public void OnLost(TargetAbstractBehaviour target)
    {
        Debug.Log("AR Lost" + (target as ImageTargetBehaviour).Name);
    }

}

/// <summary>
/// AR图片配置
/// </summary>
[System.Serializable]
public class cq_ARData
{
    public string ARImagePath;
    public string ARName;
}

/// <summary>
/// JsonUtility writes these field names as the JSON keys, so renaming a field changes the message
/// sent to the native side.
/// </summary>
[System.Serializable]
public class jsondata_ardata
{
    public string ar_name;
    public string longitude;
    public string latitude;
}
