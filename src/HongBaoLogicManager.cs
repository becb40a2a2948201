/*
 * Runs an AR envelope-hunting scene. Start wires the open button, loads the config tables and
 * spawns one envelope model at a random spot around the camera, along with an on-screen pointer.
 * Update then shows the pointer while the model is off screen and counts down openHBWaitTime while
 * it sits inside the central lock circle. When the countdown ends, envelop_Lock is set and two
 * coroutines pull the model in front of the camera, play the catch animation and reveal the open
 * button. Pressing the button plays the open animation and requests the award from the server;
 * every result path ends in the award panel, whose callback sends the game-over event.
 * GetFindEnvelop clears envelop_Lock and restarts the search.
 */
using DG.Tweening;
using EasyAR;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HongBaoLogicManager : SingletonBehaviour<HongBaoLogicManager>
{
    /// <summary>
    /// Hidden by GetFindEnvelop and shown by CaughtLuckybag as the backdrop of the catch sequence.
    /// </summary>
    public GameObject award_BG_Panel;
    public FlyHB_award_view AwardPanel;

    public common_AwardConfig awardConfig;

    /// <summary>
    /// While true, the lock countdown does not advance and the timer is reset as if the envelope
    /// had left the lock circle.
    /// </summary>
    public bool isStop = false;

    /// <summary>
    /// Filled by InitConfig from the config tables; mAward is indexed by prizeId in OpenEmsUI.
    /// </summary>
    public static Dictionary<string, Data_FlyhbData> flyhbData;
    public static Dictionary<int, Data_Award> mAward;
    /// <summary>
    /// minRange and maxRange bound the horizontal spawn distance from the camera (15 to 18 units by
    /// default); dropDistance is added to the camera's height.
    /// </summary>
    public float minRange = 15;
    public float maxRange = 18;
    public float dropDistance = 1;
    /// <summary>
    /// moveIntervalTime is the duration of each randomFlying tween, and moveRange is the largest
    /// vertical offset it picks.
    /// </summary>
    public float moveIntervalTime = 3;
    public float moveRange = 2;
    public Animator uiAnimator;
    public AnimationClip aimed;
    /// <summary>
    /// The lock circle's radius is derived from this rect's width and height in
    /// checkTargetInLockArea.
    /// </summary>
    public RectTransform lockArea;
    public GameObject lockGo;
    public Button openAwardBtn;
    public GameObject uiTextTip;

    private bool isFlyingHBInScreen = false;
    private bool isFlyingHBInLockArea = false;
    private bool isFlyingHBOpening = false;
    private bool sendEnvelopFlag = false;
    private bool envelop_Lock = false;
    private string url;

    private int prizeId;

    private bool isRandMoveing = true; 
    private GameObject flyingHongBao;

  
    private GameObject tipuiGo;
    jsondata_flyhb_findEnvelop envelop;
    jsondata_flyhb_findEnvelop_data envlop_data;
    jsondata_flyhb_findEnvelop_data selectFindEnvelopData;
    /// <summary>
    /// Seconds the envelope must stay in the lock circle. Leaving the circle resets it to a
    /// hard-coded 1, so an inspector value only applies to the first countdown.
    /// </summary>
    public float openHBWaitTime = 1;
    private bool canUpdate = true;

    bool randomHB = true; 
    List<DateTime> _timeEnds = new List<DateTime>();
    List<int> inlockHBList = new List<int>();
    private void Awake()
    {
        EasyARTools.InitAR(() =>
        {
            setCamera();
        }, 1);

    }

    void setCamera()
    {
        // Clearing only depth keeps the colour already drawn this frame, so 3D models render over
        // whatever was drawn before this camera.
        Camera.main.clearFlags = CameraClearFlags.Depth; 
    }

    void Start()
    { 
        // The button hides itself so it cannot fire twice. CheckAward is invoked by name 2.8
        // seconds later, giving the open animation time to play, so the string must match the
        // method name.
        openAwardBtn.onClick.AddListener(() =>
        {
            openAwardBtn.gameObject.SetActive(false);
            flyingHongBao.transform.Find("FLY RP@fly").GetComponent<Animator>().Play("isOpen", 0);
            Invoke("CheckAward", 2.8f);
        });
        // Tables are loaded before the first envelope is spawned.
        InitConfig();
        GetFindEnvelop();
    }

   
    void Update()
    {
        // Once envelop_Lock is set, all tracking stops until GetFindEnvelop clears it.
        if (!envelop_Lock)
        {
            if (flyingHongBao != null)
            {
                // On screen hides the pointer UI; off screen shows it again.
                if (checkTargetInScreen(flyingHongBao))
                {
                    if (tipuiGo != null && tipuiGo.activeSelf)
                    {
                        Debug.Log(321);
                        tipuiGo.SetActive(false);
                    }

                    // Each frame inside the circle subtracts the frame time; at 60 fps a wait of 1
                    // second lasts about 60 frames.
                    if (checkTargetInLockArea(flyingHongBao, lockArea) && !isStop)
                    {

                        openHBWaitTime -= Time.deltaTime;
                        if (!uiAnimator.GetBool("isLock"))
                        {
                            uiAnimator.SetBool("isLock", true);
                        }
                        if (openHBWaitTime <= 0)
                        {
                            // Setting envelop_Lock before starting the coroutine makes Update skip
                            // later frames, so the catch sequence starts once.
                            envelop_Lock = true;
                            uiAnimator.SetBool("isLock", true);
                            uiAnimator.SetBool("isLockEnd", true);
                            StartCoroutine(envelop_get_antmation());
                        }
                    }
                    else
                    {

                        // Comparing against 1 restricts the reset and the animator update to the
                        // first frame after leaving the circle.
                        if (openHBWaitTime != 1)
                        {
                            Debug.Log("重置锁定时间");
                            openHBWaitTime = 1;
                            if (uiAnimator.GetBool("isLock"))
                            {
                                uiAnimator.SetBool("isLock", false);
                            }
                        }
                    }
                }
                else
                {
                    if (tipuiGo != null && !tipuiGo.activeSelf)
                    {
                        tipuiGo.SetActive(true);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Sets the open flag on the envelope's animator and waits one second before clearing the UI
    /// lock flags. It then freezes the gyro camera, hides the lock marker and moves the envelope in
    /// front of the camera.
    /// </summary>
    IEnumerator envelop_get_antmation()
    {
        if (uiAnimator)
        {
            flyingHongBao.transform.Find("FLY RP@fly").GetComponent<Animator>().SetBool("isOpen", true);
            yield return new WaitForSeconds(1);
            uiAnimator.SetBool("isLockEnd", false);
            uiAnimator.SetBool("isLock", false);
        }

        Camera.main.gameObject.GetComponent<GyroController>().enabled = false;
        lockGo.SetActive(false);
        // Parenting to the camera keeps the envelope fixed relative to the view once the tweens
        // finish.
        flyingHongBao.transform.parent = Camera.main.transform;
        // Completing every running tween first stops a leftover randomFlying move from fighting
        // the new rotation and position tweens.
        DOTween.CompleteAll();
        // Turns the envelope to the camera's rotation plus 180 degrees about the up axis, so it
        // faces the viewer. It lands 10 units ahead and 1 unit below the camera over one second.
        flyingHongBao.transform.DORotateQuaternion(Camera.main.transform.rotation * Quaternion.Euler(Vector3.up * 180), 1);
        flyingHongBao.transform.DOMove(Camera.main.transform.position + Camera.main.transform.forward * 10 + new Vector3(0, -1, 0), 1);

        uiTextTip.SetActive(false);
        StartCoroutine(CaughtLuckybag());
        yield return 0;
    }
    /// <summary>
    /// Plays the catch animation after 0.5 s, then waits 5.5 s, so the open button appears about 6
    /// seconds after the panel. The final position is recomputed from the current camera pose.
    /// </summary>
    IEnumerator CaughtLuckybag()
    {
        award_BG_Panel.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        flyingHongBao.transform.Find("FLY RP@fly").GetComponent<Animator>().Play("Caught", 0);
        yield return new WaitForSeconds(5.5f);
        flyingHongBao.transform.position = Camera.main.transform.position + Camera.main.transform.forward * 10 + new Vector3(0, -1, 0);
        openAwardBtn.gameObject.SetActive(true);
        yield return 0;
    }
    void InitConfig()
    {
        // Both tables are parsed from text assets under config/ into dictionaries keyed by id.
        flyhbData = ReadTable.Read<Dictionary<string, Data_FlyhbData>>(SingletonBehaviour<ResourceManager>.Instance.GetResource<TextAsset>(ResourceSource.game, "config/", "flyhb_data", false).text, 1);
        mAward = ReadTable.Read<Dictionary<int, Data_Award>>(SingletonBehaviour<ResourceManager>.Instance.GetResource<TextAsset>(ResourceSource.game, "config/", "award", false).text, 1);
    }


    /// <summary>
    /// Passed as the completion callback to every award and miss panel, so closing any result ends
    /// the game.
    /// </summary>
    public void hongbaoExit()
    {
        SingletonBehaviour<LogicManager>.Instance.SentEvent(LogicMsg.cGameOver);

    }
    /// <summary>
    /// 获取红包
    /// </summary>
    public void GetFindEnvelop()
    {
        // Resets the UI to the searching state before spawning a new envelope. Start calls it, and
        // the network error notice calls it again on retry.
        award_BG_Panel.SetActive(false);
        openAwardBtn.gameObject.SetActive(false);
        uiTextTip.SetActive(true);
        AwardPanel.gameObject.SetActive(false);
        envelop_Lock = false;

        bool onlinFlag = false;
        if (onlinFlag)
        {
            SingletonUI<LoadingPanel>.Instance.Open(string.Empty, 0, true);
            SingletonBehaviour<MessageManager>.Instance.HttpSend(MsgUrl.MSG_Flyhb_EnvelopCount, SendFindEnvelopOK, SendFindEnvelopFaild, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
        }
        else
        {
            // The previous envelope and pointer are destroyed first, and the gyro is re-enabled
            // because the catch sequence disabled it.
            clearFlyHongBao();
            Camera.main.gameObject.GetComponent<GyroController>().enabled = true;
            showFlyingHongBao(1, "1");
            isFlyingHBInScreen = true;
        }

    }

    public void SendFindEnvelopOK(HttpRespondData respond)
    {

        SingletonUI<LoadingPanel>.Instance.Close();
        // The response is DES-decrypted before being parsed as JSON.
        string data = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("收到红包请求" + data);
        jsondata_flyhb_envelopCount getData = JsonUtility.FromJson<jsondata_flyhb_envelopCount>(data);
        // A result above zero spawns an envelope, and zero or less shows the miss panel. A flag
        // other than "1" only closes the loading panel.
        if (getData.flag == "1")
        {
            if (getData.result > 0)
            {
                clearFlyHongBao();
                Camera.main.gameObject.GetComponent<GyroController>().enabled = true;
                showFlyingHongBao(1, "1");
                isFlyingHBInScreen = true;
            }
            else
            {
                //没有红包
                AwardPanel.missAward(hongbaoExit);
            }
        }
    }

    void SendFindEnvelopFaild(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        // Confirming the notice retries GetFindEnvelop.
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", GetFindEnvelop);
    }

    public void CheckAward()
    {
        SingletonBehaviour<SoundManager>.Instance.PlaySound(ResourceSource.game, "hongbao-open");
    
        Debug.Log("红包打开中...");
        SingletonUI<LoadingPanel>.Instance.Open("福袋打开中,请耐心等待...", 0.5f, true);
        // The request carries the user's customID, and the outcome is routed to CheckAwardOK or
        // CheckAwardFaild.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(MsgUrl.MSG_Flyhb_EnvelopAward, CheckAwardOK, CheckAwardFaild, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }
    void CheckAwardFaild(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        // Confirming the notice retries the whole award request, including the sound and loading
        // panel.
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", CheckAward);
    }

    void CheckAwardOK(HttpRespondData respond)
    {
        Debug.Log("红包打开成功");
       
        SingletonUI<LoadingPanel>.Instance.Close();
        // Restores the camera to identity rotation, since the gyro stayed disabled after the
        // catch.
        Camera.main.transform.rotation = Quaternion.Euler(Vector3.zero);
        FJsonData jsondata = FJsonData.CreateData(respond);
        Debug.Log(jsondata.GetValueOfString("result"));
        AwardPanel.gameObject.SetActive(true);

        if (jsondata.flag == "1")
        {
            // The server's result string selects the award entry. A missing entry, or an award id
            // of "10000", is handled the same as a failed flag and shows the miss panel.
            common_awardData awardData= awardConfig.getAwardData(jsondata.GetValueOfString("result"));
            if(awardData!=null&& awardData.award_Id!= "10000")
            {
                showAward(awardData, jsondata.GetValueOfString("msg"));
            }
            else
            {
                AwardPanel.missAward(hongbaoExit);
            }
            
        }
        else
        {
            AwardPanel.missAward(hongbaoExit);
        }
        // The envelope and pointer are destroyed on every path once the result panel is chosen.
        clearFlyHongBao();
    }

    public void showAward(common_awardData awardData, string url)
    {
        AwardPanel.initAward(awardData, url, hongbaoExit);
    }

    /// <summary>
    /// Spawns an envelope for each entry of type "1", and for each entry of type "2" whose
    /// countDown has reached zero or below, but only when isfromserver is 1. Each spawn overwrites
    /// flyingHongBao and tipuiGo, so only the last one stays tracked by Update.
    /// </summary>
    void checkHongBaoState(int isfromserver)
    {
        for (int i = 0; i < envelop.result.Count; i++)
        {
            if (envelop.result[i].type == "1" && isfromserver == 1)
            {
                showFlyingHongBao(i, "1");
            }
            if (envelop.result[i].type == "2" && envelop.result[i].countDown <= 0 && isfromserver == 1)
            {
                showFlyingHongBao(i, "2");
            }
        }

        
    }
    /// <summary>
    /// Shows the lock marker and configures the model returned by ResourceManager: it empties its
    /// dialog text, places it on the spawn ring at scale 5 and registers a pointer UI under Canvas
    /// that tracks it.
    /// </summary>
    void showFlyingHongBao(int hongbaoid, string type)
    {
        lockGo.SetActive(true);

        GameObject flyhb = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/model/", "flyhb_model", false);
        flyhb.name = "flyhb" + hongbaoid;

        flyhb.transform.Find("Dialog/TipText").GetComponent<TextMesh>().text = string.Empty;
        flyhb.transform.position = randomTargetPos(minRange, maxRange, dropDistance, Camera.main.transform.position);
        flyhb.transform.localScale = Vector3.one * 5;

        // LookAt can tilt the model; keeping only the yaw leaves it upright while it faces the
        // camera.
        flyhb.transform.LookAt(Camera.main.transform);
        Vector3 tempVector = flyhb.transform.localEulerAngles;
        flyhb.transform.localEulerAngles = new Vector3(0f, tempVector.y, 0f);
        flyingHongBao = flyhb;

        GameObject tipui = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "tipui", false);
        tipui.name = "tipui" + hongbaoid;
        GameObject temPanel = GameObject.Find("Canvas");
        tipui.transform.SetParent(temPanel.transform);
        tipui.transform.localScale = Vector3.one;
        tipui.GetComponent<PointToTargetInUI>().Init(Camera.main, flyhb);
        tipuiGo=tipui;
    }



    Vector3 randomTargetPos(float minR, float maxR, float dropDis, Vector3 posZero)
    {
        Vector3 tempVector3;
        bool outrange = false;
        do
        {
            // A point inside the unit circle is scaled by maxR - minR, giving a length of 0 to 3
            // with the defaults. Normalising it and multiplying by minR plus that length pushes it
            // into the 15 to 18 ring. Example: the sample (0.5, 0) becomes (1.5, 0) and then
            // (16.5, 0).
            Vector2 tempRangeV2 = UnityEngine.Random.insideUnitCircle * (maxR - minR);
            Vector2 tempPositionV2 = tempRangeV2.normalized * (minR + tempRangeV2.magnitude);
            // The 2D point becomes x and z, with dropDis as the height, all offset by posZero.
            tempVector3 = new Vector3(tempPositionV2.x, dropDis, tempPositionV2.y) + posZero;
            Debug.Log(tempVector3 + "posZero" + posZero);
        } while (outrange);
        return tempVector3;
    }
    bool checkTargetInScreen(GameObject theTarget)
    {
        if (theTarget == null)
        {
            // A null target counts as on screen, so the pointer is not shown for it.
            return true;
        }
        Vector3 point = Camera.main.WorldToScreenPoint(theTarget.transform.position);
        if (point.x > Screen.width || point.y > Screen.height || point.x < 0 || point.y < 0)
        {
            return false;
        }
        else
        {
            Vector3 camToTarget = theTarget.transform.position - Camera.main.transform.position;
            // WorldToScreenPoint also maps points behind the camera into screen range. Rotating
            // into camera space and testing z rejects those points.
            camToTarget = Quaternion.Inverse(Quaternion.Euler(Camera.main.transform.eulerAngles)) * camToTarget;
            if (camToTarget.z < 0)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Same test as checkTargetInLockArea, but also caches the result in isFlyingHBInLockArea.
    /// </summary>
    bool TargetInLockArea()
    {
        if (checkTargetInLockArea(flyingHongBao, lockArea))
        {
            isFlyingHBInLockArea = true;
            return true;
        }
        else
        {
            isFlyingHBInLockArea = false;
            return false;
        }
    }

    bool checkTargetInLockArea(GameObject theTarget, RectTransform area)
    {
        // There is no behind-camera test here; Update only calls it after checkTargetInScreen has
        // passed.
        Vector2 temp = Camera.main.WorldToScreenPoint(theTarget.transform.position);
        Vector2 screenCenter = new Vector2(Screen.width / 2, Screen.height / 2);
        // Averages the rect's width and height and halves the result. Example: a 400 by 400 rect
        // gives (200 + 200) / 4 = 100 pixels around the screen centre.
        float radius = (area.rect.width / 2 + area.rect.height / 2) / 4;
        if ((screenCenter - temp).magnitude <= radius)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Picks the hours, minutes or seconds layout by the largest non-zero component and zero-pads
    /// each field to two digits. For example, 90 seconds gives minutes 1 and seconds 30.
    /// TimeSpan.Hours excludes whole days, so 25 hours shows as 01.
    /// </summary>
    string GetTimeString(System.TimeSpan _ts)
    {
        string str = string.Empty;
        if (_ts.Hours >= 1)
        {
            str = string.Format("剩余{0}小时：{1}分：{2}秒", _ts.Hours >= 10 ? _ts.Hours.ToString() : "0" + _ts.Hours, _ts.Minutes >= 10 ? _ts.Minutes.ToString() : "0" + _ts.Minutes, _ts.Seconds >= 10 ? _ts.Seconds.ToString() : "0" + _ts.Seconds);
        }
        else if (_ts.Minutes >= 1)
        {
            str = string.Format("剩余{0}分：{1}秒", _ts.Minutes >= 10 ? _ts.Minutes.ToString() : "0" + _ts.Minutes.ToString(), _ts.Seconds >= 10 ? _ts.Seconds.ToString() : "0" + _ts.Seconds.ToString());
        }
        else
        {
            str = string.Format("剩余{0}秒", _ts.Seconds >= 10 ? _ts.Seconds.ToString() : "0" + _ts.Seconds.ToString());
        }
        return str;
    }

    void clearFlyHongBao()
    {
        Debug.Log("清空红包");
        InstanceUI<FlyHBHintPanel>.Instance.HideAllUI();
        // Nulling the field makes Update stop tracking. The destroyed pointer compares equal to
        // null in Unity, so Update's tipuiGo checks skip it.
        Destroy(flyingHongBao);
        flyingHongBao = null;
        Destroy(tipuiGo);
    }

    void randomFlying()
    {
        var euler = new Vector3(0, UnityEngine.Random.Range(-30, 30), 0);
        // Rotates this manager's own position by a random yaw of -30 to 29 degrees (integer
        // Random.Range excludes 30) and adds a vertical offset within ±moveRange. The height is
        // then clamped to 0 to 6.
        var pos = Quaternion.Euler(euler) * transform.position + Vector3.up * UnityEngine.Random.Range(-1f * moveRange, moveRange);
        pos.y = (pos.y < 0) ? 0 : pos.y;
        pos.y = (pos.y > 6f) ? 6f : pos.y;

        flyingHongBao.transform.DOLookAt(Camera.main.transform.position, moveIntervalTime);
        flyingHongBao.transform.DOMove(pos, moveIntervalTime).OnComplete(() =>
        {
            // Marks the move finished once the envelope reaches its tween target.
            isRandMoveing = false;
        });
    }

    #region 测试分割线
    [Obsolete]
    public void OpenAward(jsondata_award2 award)
    {
        // Each known award id picks a resource name and appends a unit suffix to the value; 310004
        // clears the value and reminder. "-2", or any flag other than "1", selects the miss
        // resource, and unknown ids fall back to award_flux.
        string awardRes = award.result.awardId;
        string awardValue = award.result.data;
        string awardUrl = award.result.url;
        string awardReminder = award.result.reminder;

        if (award.flag == "1")
        {
            Debug.Log(award.result + " " + awardRes + " " + awardValue);
            switch (awardRes)
            {
                case "310001":
                    awardRes = "award_flux";
                    awardValue += " 金币";
                    break;
                case "310002":
                    awardRes = "award_flux";
                    awardValue += "元 话费";
                    break;
                case "310003":
                    awardRes = "award_flux";
                    awardValue += "M 流量";
                    break;
                case "310004":
                    awardValue = string.Empty;
                    awardReminder = string.Empty;
                    awardRes = "award_coupon";
                    break;
                case "-2":
                    awardRes = "award_miss";
                    break;
                default:
                    awardRes = "award_flux";
                    break;
            }
        }
        else
        {
            awardRes = "award_miss";
        }

        OpenPrizePanel(awardRes, awardValue, awardReminder, awardUrl, hongbaoExit);
    }

    [Obsolete]
    public void OpenEmsUI(System.Action complete, string desc, string url)
    {
    }

    [Obsolete]
    public void OpenEmsUI()
    {
        // Looks up prizeId in mAward, so a prizeId missing from the table throws
        // KeyNotFoundException.
        OpenEmsUI(GetFindEnvelop, mAward[prizeId].award_desc, mAward[prizeId].award_desc_url);
    }

    [Obsolete]
    public void OpenEmsConfirmUI(System.Action complete, string name, string phonenum, string address)
    {
    }

    [Obsolete]
    public void OpenUrl()
    {
        // Restarts the envelope search before opening the stored url in the web view.
        GetFindEnvelop();

        Debug.Log("test web: add url=" + url);

        SingletonBehaviour<WebManager>.Instance.Open(url, true);
    }
    [Obsolete]
    public void CallBackH5()
    {
        SingletonBehaviour<NativeManager>.Instance.CallH5(url);
    }
    [Obsolete]
    public void OpenPrizePanel(string awardRes, string value, System.Action complete)
    {
        // The prize panel UI is opened centred on the top layer before its component is filled
        // with the award arguments.
        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("prizepanel", ResourceSource.game, Anchor.Center_Center, UILayer.Top);
        InstanceUI<PrizePanel>.Instance.Open(awardRes, value, complete);
    }

    [Obsolete]
    public void OpenPrizePanel(string awardRes, string value, string reminder,string url, System.Action complete)
    {
        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("prizepanel", ResourceSource.game, Anchor.Center_Center, UILayer.Top);
        InstanceUI<PrizePanel>.Instance.Open(awardRes, value, url, reminder, complete);
    }
    #endregion
}
