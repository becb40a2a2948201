/*
 * Runs the AR scan game. Start loads the treasure config, starts EasyAR with CreateArTargets as
 * its callback, and opens the scan panel, linking it back here. Each config entry becomes an image
 * target. When a target's ability fires, isMark is set, tracking stops and an HTTP award request
 * is sent; its reply fills in and shows the award panel.
 */
using UnityEngine;
using EasyAR;
using System.Collections.Generic;

public class ScanMainLogic : MonoBehaviour
{
    /// <summary>
    /// Maps the server's result code to the award data used for the reward text.
    /// </summary>
    public common_AwardConfig awardConfig;

    /// <summary>
    /// Treasure config keyed by int; each entry gives a scan image name and a model name.
    /// </summary>
    private Dictionary<int, Data_MapTreasure> treasureDic;

    private ScanScanScanPanel ScanPanel;

    /// <summary>
    /// Set once an award is claimed, after which found and lost events no longer toggle the scan
    /// panel; nothing in this class clears it.
    /// </summary>
    private bool isMark = false;

    private ImageTargetType1 target;

    /// <summary>
    /// InitConfig must run first, because CreateArTargets, which is handed to EasyAR, iterates
    /// treasureDic.
    /// </summary>
    private void Start()
    {
        InitConfig();
        InitEasyAR();
        InitUI();
    }

    private void InitUI()
    {
        // Opens the panel centred on the top layer and gives it this object, so its buttons can
        // stop, start or exit the scan.
        var UI = SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("scanscanscanpanel", ResourceSource.game, Anchor.Center_Center, UILayer.Top, false);
        ScanPanel = UI.GetComponent<ScanScanScanPanel>();
        ScanPanel.ScanManager = this;
    }

    private void OnDestroy()
    {
        UIManager.CloseUI("scanscanscanpanel");
    }

    private void InitConfig()
    {
        treasureDic = Singleton<ConfigManager>.Instance.GetConfigData<int, Data_MapTreasure>("treasure");
    }

    private void InitEasyAR()
    {
        EasyARTools.InitAR(CreateArTargets, 0.5f);

    }

    /// <summary>
    /// Decrypts the DES reply and parses it, then creates the targets, closing the loading panel
    /// before and after.
    /// </summary>
    private void GetEasyARKey_Ok(HttpRespondData respones)
    {
        SingletonUI<LoadingPanel>.Instance.Close();

        var data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respones.respond, EncryType.DES);

        var response = JsonUtility.FromJson<jsondata_easyar_key>(data);

        CreateArTargets();

        SingletonUI<LoadingPanel>.Instance.Close();
    }

    private void GetEasyARKey_Error(HttpRespondData respones)
    {
        SingletonUI<NoticePanel>.Instance.Open("网络错误，请重试", ExitGame);
    }

    /// <summary>
    /// 把获取出来的scan目标创建到Scene
    /// </summary>
    private void CreateArTargets()
    {
        // Builds one target per treasure entry, and each gets the same three handlers, so any
        // target can trigger the award.
        foreach (var tar in treasureDic)
        {
           
            var target = CreateTargets(tar.Value.data_maptreasure_scanstate, tar.Value.arTarget);
            target.AblityTrigger += GetCatAward;
            target.TargetFound += TargetFound;
            target.TargetLost += TargetLost;
        }
    }

    /// <summary>
    /// Loads the model prefab, binds it to the scene's image tracker, and sets it up from the scan
    /// image's absolute path, named after the image, with size 8 by 8.
    /// </summary>
    private ImageTargetType1 CreateTargets(string scanPicName, string modelName)
    {
        var its = Object.FindObjectOfType<ImageTrackerBehaviour>();
        var target = SingletonBehaviour<ResourceManager>.Instance.GetResource<ImageTargetType1>(ResourceSource.game, "prefab/model/", modelName, false);
        target.Bind(its);
        target.SetupWithImage(EasyAR.EasyARTools.GetARDataPath(scanPicName, ResourceSource.game), StorageType.Absolute, scanPicName, new Vector2(8f, 8f));
        return target;
    }

    private ImageTargetType1 InitTarget(string scanPicName, string modelName)
    {
        return EasyAR.EasyARTools.CreateTarget<ImageTargetType1>(scanPicName, new Vector3(8f, 8f), ResourceSource.game);
    }

    private void GetCatAward()
    {
        //打开界面，发送事件奖品网络拿去
        ShowCreature();
    }

    /// <summary>
    /// isMark is set before StopScan so that later found or lost events cannot bring the scan panel
    /// back.
    /// </summary>
    private void ShowCreature()
    {
        isMark = true;

        StopScan();

        //发送消息去获取
        Message_GetCreature();
    }

    /// <summary>
    /// Shows the loading panel, hides the tip and scan views, then posts the award request with the
    /// user's customer id using DES.
    /// </summary>
    private void Message_GetCreature()
    {
        SingletonUI<LoadingPanel>.Instance.Open("打开奖品中,请耐心等待...", 0.5f, true);
        ScanPanel.DisAbleView();
        SingletonBehaviour<MessageManager>.Instance.HttpSend("/scanner/award?customerId", (data) =>
        {
            SingletonUI<LoadingPanel>.Instance.Close();
            FJsonData jsonData = FJsonData.CreateData(data);
            string info = string.Empty;
            string msg = jsonData.GetValueOfString("msg");
            common_awardData awardData = awardConfig.getAwardData(jsonData.GetValueOfString("result"));
            // A win needs award data for the result code, flag "1" and a result other than
            // "10000"; for example, a result of "10000" always gives the consolation text.
            if (awardData != null && jsonData !=null &&  jsonData.flag == "1" && jsonData.GetValueOfString("result") != "10000")
            {
                //成功获得奖品
                info = "恭喜你获得 " + awardData.award_Name;
            }
            else
            {
                //没有获得奖品
                info = "抱歉，差一点就中奖了！";
            }
            // The reply's msg becomes the award panel's url, so closing the panel opens it when it
            // is not empty.
            showAwardPanel(info, msg);
        }, (data) =>
        {
            SingletonUI<LoadingPanel>.Instance.Close();
            // The notice callback reissues the same request.
            SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", Message_GetCreature);
        }, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    /// <summary>
    /// Fills in the CatAwardPanel's text and url, then shows it at scale one, because the scan
    /// panel starts it at scale zero.
    /// </summary>
    private void showAwardPanel(string name,string url="")
    {

        ScanPanel.AwardPanel.GetComponent<CatAwardPanel>().DescText.text = name;
        ScanPanel.AwardPanel.GetComponent<CatAwardPanel>().url = url;
        
        ScanPanel.AwardPanel.SetActive(true);
     
        ScanPanel.AwardPanel.transform.localScale = Vector3.one;

    }

    private void MessageGetCreatureOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();

        var data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);

        Debug.Log("data" + data);

        ScanPanel.AwardPanel.transform.localScale = Vector3.one;
     
    }

    private void MessageGetCreatureError(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!");

    }

    public void StartScan()
    {
        ScanPanel.ScanPanel.SetActive(true);
        EasyAR.EasyARTools.StartTrack();
    }

    public void StopScan()
    {
        ScanPanel.ScanPanel.SetActive(false);
        EasyAR.EasyARTools.StopTrack();
    }

    /// <summary>
    /// Hides the scan hint while a target is tracked, unless an award has already been claimed.
    /// </summary>
    private void TargetFound(TargetAbstractBehaviour tar)
    {
        if (isMark)
            return;
        ScanPanel.ScanPanel.SetActive(false);
    }

    private void TargetLost(TargetAbstractBehaviour tar)
    {
        if (isMark)
            return;
        ScanPanel.ScanPanel.SetActive(true);
    }


    /// <summary>
    /// Sends cGameOver; used by the exit button and by the key error notice.
    /// </summary>
    public void ExitGame()
    {
        SingletonBehaviour<LogicManager>.Instance.SentEvent(LogicMsg.cGameOver);
    }
}
