/*
 * Runs an AR red-envelope round: it loads the flyhb_data and award tables, asks the server for
 * envelopes, and spawns a flying model and an off-screen pointer for each eligible one. The player
 * opens an envelope by holding it inside the lock area. Server calls chain in a fixed order: find
 * envelopes, report the chosen one, then fetch its award. Each reply is DES-decrypted and parsed
 * with JsonUtility, and each failure offers a retry of the same step. openHBWaitTime doubles as a
 * frame-stepped phase counter for the aim, fly-in, open and report sequence. flyingHongBaoList and
 * tipuiList are filled in pairs and cleared together, so index i is one envelope and its pointer,
 * and several award panels call GetFindEnvelop on close to start the next round.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class HongBaoLogicManager2 : SingletonBehaviour<HongBaoLogicManager>
{


    /// <summary>
    /// Static, so it is shared by every instance and replaced each time InitConfig runs.
    /// </summary>
    public static Dictionary<string, Data_FlyhbData> flyhbData;       //动态表
    /// <summary>
    /// Keyed by the prizeId from the award reply; OpenAward and OpenEmsUI look prizes up here.
    /// </summary>
    public static Dictionary<int, Data_Award> mAward;                 //获取奖励配置
    /// <summary>
    /// minRange and maxRange bound the horizontal distance from the camera at which models spawn
    /// (see randomTargetPos); dropDistance is their height above the camera.
    /// </summary>
    public float minRange = 15f;                                          //dis  min
    public float maxRange = 18f;                                           //dis max
    public float dropDistance = 1;
    public float moveIntervalTime = 3;
    public float moveRange = 2f;
    bool isRandMoveing = true;
    /// <summary>
    /// Starts each round at 1; Update lowers it by 0.01 per aimed frame and jumps it to 9, 50 and
    /// 100 to mark phases, so it counts frames, not seconds.
    /// </summary>
    public float openHBWaitTime = 1f;
    public Animator uiAnimator;
    public RectTransform lockArea;
    public GameObject lockGo;

    bool canUpdate = true;
    bool isFlyingHBInScreen;
    bool isFlyingHBInLockArea;
    bool isFlyingHBOpening;
    List<DateTime> _timeEnds = new List<DateTime>();                 //countdowns
    List<GameObject> flyingHongBaoList = new List<GameObject>();
    List<GameObject> tipuiList = new List<GameObject>();
    List<int> inlockHBList = new List<int>();

    private bool sendEnvelopFlag;
    private string url;
    private int prizeId;
    private jsondata_flyhb_findEnvelop envelop;
    private jsondata_flyhb_findEnvelop_data envlop_data;
    /// <summary>
    /// The entry chosen in Update; ReportEnvelop sends its envelopID and id, and a report retry
    /// reuses it.
    /// </summary>
    private jsondata_flyhb_findEnvelop_data selectFindEnvelopData;
    private void Awake()
    {
        EasyAR.EasyARTools.InitAR(setCamera);
    }
    void setCamera()
    {
        // Clearing only depth keeps whatever was rendered before this camera visible behind the
        // models.
        Camera.main.clearFlags = CameraClearFlags.Depth;
    }
    void Start()
    {
        // Tables load before the first request because replies end in OpenAward, which reads
        // mAward.
        InitConfig();
        GetFindEnvelop();

    }
    void Update()
    {
        if (flyingHongBaoList.Count > 0)
        {
            for (int i = 0; i < flyingHongBaoList.Count; i++)
            {
                if (checkTargetInScreen(flyingHongBaoList[i]))
                {
                    // A model's pointer is hidden while the model is on screen and shown
                    // otherwise.
                    tipuiList[i].SetActive(false);
                    if (checkTargetInLockArea(flyingHongBaoList[i], lockArea))
                    {
                        print("flying in lock");

                        uiAnimator.Play("aimed");
                        // While aimed and below 100, the counter drops 0.01 per frame. From 1 it
                        // goes negative after about 100 frames, and the fly-in starts.
                        if (openHBWaitTime < 100f)
                            openHBWaitTime -= 0.01f;
                        if (openHBWaitTime < 0)
                        {
                            // Setting 9 starts the fly-in phase. The gyro is turned off to freeze
                            // the view, running tweens are completed, and the model turns back
                            // toward the camera and moves 5 units in front of it over 1 s.
                            openHBWaitTime = 9;

                            Camera.main.gameObject.GetComponent<GyroController>().enabled = false;
                            lockGo.SetActive(false);
                            DOTween.CompleteAll();
                            flyingHongBaoList[i].transform.DORotateQuaternion(Camera.main.transform.rotation * Quaternion.Euler(Vector3.up * 180), 1);
                            flyingHongBaoList[i].transform.DOMove(Camera.main.transform.position + Camera.main.transform.forward*5,1);

                        }
                        // From 9 it takes about 51 more aimed frames to fall under 8.5. Jumping to
                        // 50 keeps this branch from firing twice and plays the open animation and
                        // sound once.
                        if (openHBWaitTime>7 && openHBWaitTime < 8.5f)
                        {
                            openHBWaitTime = 50f;
                            flyingHongBaoList[i].transform.Find("FLY RP@fly").GetComponent<Animator>().Play("open");
                            SingletonBehaviour<SoundManager>.Instance.PlaySound(ResourceSource.game, "hongbao-open");
                        }
                        // From 50 it takes about 101 frames to fall under 49. At 100 the under-100
                        // test fails, so the counter stops and CheckAward runs once until a reset
                        // to 1.
                        if (openHBWaitTime > 48f && openHBWaitTime <49)
                        {
                            openHBWaitTime = 100f;
                            print("envop  id ="+flyingHongBaoList[i].name.Substring( 5));
                            // The name is "flyhb" plus the list index, so Substring(5) on "flyhb3"
                            // gives 3, selecting envelop.result[3].
                            CheckAward(envelop.result[int.Parse(flyingHongBaoList[i].name.Substring(5))]);
                        }


                    }
                    else if (!TargetInLockArea())
                    {
                        // Reached only when no model at all is in the lock area, so moving off one
                        // envelope does not reset while another is aimed; the counter restarts
                        // from 1.
                        uiAnimator.Play("idle");
                        openHBWaitTime = 1;
                    }
                }
                else
                {
                    tipuiList[i].SetActive(true);
                }
            }
        }


    }





    void InitConfig()
    {
        TextAsset flyhb_data_content = SingletonBehaviour<ResourceManager>.Instance.GetResource<TextAsset>(ResourceSource.game, "config/", "flyhb_data");
        HongBaoLogicManager2.flyhbData = ReadTable.Read<Dictionary<string, Data_FlyhbData>>(flyhb_data_content.text, 1);

        TextAsset award_content = SingletonBehaviour<ResourceManager>.Instance.GetResource<TextAsset>(ResourceSource.game, "config/", "award");
        mAward = ReadTable.Read<Dictionary<int, Data_Award>>(award_content.text, 1);
    }

    public void hongbaoExit()
    {
        // Sends the game-over event; used as the close callback of the limit panel.
        SingletonBehaviour<LogicManager>.Instance.SentEvent(LogicMsg.cGameOver);
    }

    public void GetFindEnvelop()
    {
        print("发送获取红包请求!");
        // The loading panel opened here is closed by both the success and the failure handler.
        SingletonUI<LoadingPanel>.Instance.Open();
        SingletonBehaviour<MessageManager>.Instance.HttpSend(MsgUrl.MSG_Flyhb_FindEnvelop, SendFindEnvelopOK, SendFindEnvelopFaild, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }

    public void SendFindEnvelopOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();

        string respondstring = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("收到红包请求" + respondstring);
        jsondata_flyhb_findEnvelop myEnvelop = JsonUtility.FromJson<jsondata_flyhb_findEnvelop>(respondstring);
        // Any flag other than "1" is handled like a network failure, offering a retry.
        if (myEnvelop.flag == "1")
        {
            // An empty list shows the "award_crazylimit" panel, and closing it ends the game.
            if (myEnvelop.result.Count ==0)
            {
                OpenPrizePanel("award_crazylimit", string.Empty, hongbaoExit);
                return;
            }
            // Resets the round: counter to 1, gyro back on (the fly-in turns it off), old models
            // removed before the new reply spawns its own.
            openHBWaitTime = 1;
            Camera.main.gameObject.GetComponent<GyroController>().enabled = true;
            isRandMoveing = true;
            clearFlyHongBao();
            envelop = myEnvelop;
            sendEnvelopFlag = true;
            checkHongBaoState(1);
        }
        else
        {
            SendFindEnvelopFaild(respond);
        }
    }
    private void SendFindEnvelopFaild(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        // The retry callback sends the same find request again.
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", GetFindEnvelop);
    }

    public void ReportEnvelop()
    {
        SingletonUI<LoadingPanel>.Instance.Open();
        Debug.Log("selectFindEnvelopData.id" + selectFindEnvelopData.id + "selectFindEnvelopData.envelopID" + selectFindEnvelopData.envelopID);
        // Reports the chosen envelope with the user's customID, envelopID and id.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(MsgUrl.MSG_Flyhb_ReportEnvelop, ReportEnvelopOK, ReportEnvelopFaild, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID, selectFindEnvelopData.envelopID, selectFindEnvelopData.id);
    }
    public void ReportEnvelopOK(HttpRespondData respond)
    {
        string respondstring = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        SingletonUI<LoadingPanel>.Instance.Close();
        Debug.Log("reportok:" + respondstring);
        jsondata_hongbao_result myResult = JsonUtility.FromJson<jsondata_hongbao_result>(respondstring);
        // Only flag "1" goes on to the award request; other flags stop here with the loading panel
        // closed.
        if (myResult.flag == "1")
        {
            CheckAward();
        }
    }
    private void ReportEnvelopFaild(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        // The retry re-reports the same selectFindEnvelopData.
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", ReportEnvelop);
    }

    /// <summary>
    /// Entry point from Update: stores the chosen entry, then reports it.
    /// </summary>
    public void CheckAward(jsondata_flyhb_findEnvelop_data _selectFindEnvelopData)
    {
        SingletonUI<LoadingPanel>.Instance.Open();
        selectFindEnvelopData = _selectFindEnvelopData;
        ReportEnvelop();
    }

    public void CheckAward()
    {
        SingletonUI<LoadingPanel>.Instance.Open();
        // The award request carries only customID.
        SingletonBehaviour<MessageManager>.Instance.HttpSend(MsgUrl.MSG_Flyhb_EnvelopAward, CheckAwardOK, CheckAwardFaild, EncryType.DES, Singleton<GlobalDataManager>.Instance.global_user_info.customID);
    }



    void CheckAwardOK(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        string respondstring = SingletonBehaviour<EncryManager>.Instance.Decrypt(respond.respond, EncryType.DES);
        Debug.Log("FlyHB CheckAwardOK " + respondstring);
        jsondata_award award = JsonUtility.FromJson<jsondata_award>(respondstring);
        // The camera rotation is reset to identity before the award shows, then every model and
        // pointer is removed.
        Camera.main.transform.rotation = Quaternion.Euler(Vector3.zero);
        OpenAward(award);
        clearFlyHongBao();
    }

    void CheckAwardFaild(HttpRespondData respond)
    {
        SingletonUI<LoadingPanel>.Instance.Close();
        SingletonUI<NoticePanel>.Instance.Open("网络异常,请检查网络,重试!", CheckAward);
    }

    /// <summary>
    /// Spawns type "1" entries always and type "2" entries only once countDown is zero or below,
    /// and only when isfromserver is 1. The index passed along is the entry's position in
    /// envelop.result.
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
    void showFlyingHongBao(int hongbaoid, string type)
    {
        // Shows the lock overlay, which the fly-in hides again.
        lockGo.SetActive(true);
        GameObject target_go = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/model/", "flyhb_model");
        // Update relies on this "flyhb" plus index naming to find the entry again.
        target_go.name = "flyhb" + hongbaoid;
        target_go.transform.Find("Dialog/TipText").GetComponent<TextMesh>().text = "";
        target_go.transform.position = randomTargetPos(minRange, maxRange, dropDistance, Camera.main.transform.position);
        target_go.transform.localScale = Vector3.one*5;
        // Faces the camera, then keeps only yaw so the model stays upright.
        target_go.transform.LookAt(Camera.main.transform.position);
        Vector3 rotationLocal = target_go.transform.localEulerAngles;
        target_go.transform.localEulerAngles = new Vector3(0, rotationLocal.y, 0);
        flyingHongBaoList.Add(target_go);

        GameObject tipui = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/ui/", "tipui");
        tipui.name = "tipui" + hongbaoid;
        GameObject canvas = GameObject.Find("Canvas");
        // Parented to the canvas before Init, because PointToTargetInUI.Init reads its parent
        // RectTransform.
        tipui.transform.SetParent(canvas.transform);
        tipui.transform.localScale = Vector3.one;
        tipui.GetComponent<PointToTargetInUI>().Init(Camera.main, target_go);
        tipuiList.Add(tipui);
    }
    Vector3 randomTargetPos(float minR, float maxR, float dropDis, Vector3 posZero)
    {
        Vector3 pos;

        bool lockMaybe = false;
        do
        {
            // insideUnitCircle times 3 (18 minus 15) gives, say, a length of 1.2. Stretching its
            // direction to 15 + 1.2 puts the model 16.2 units from the camera horizontally, so
            // distances fall between minR and maxR.
            Vector2 randPos = UnityEngine.Random.insideUnitCircle * (maxR - minR);
            Vector2 pos2D = randPos.normalized * (minR + randPos.magnitude);

            // The height is the camera's y plus dropDis, 1 by default.
            pos = new Vector3(pos2D.x, dropDis, pos2D.y) + posZero;
            Debug.Log(pos + "posZero" + posZero);

        } while (lockMaybe);

        return pos;
    }
    bool checkTargetInScreen(GameObject theTarget)
    {
        if (theTarget == null)
        {
            // A missing target counts as on screen, so its pointer is hidden.
            return true;
        }



        Vector3 vec = Camera.main.WorldToScreenPoint(theTarget.transform.position);
        if (vec.x > Screen.width || vec.y > Screen.height || vec.x < 0 || vec.y < 0)
        {
            return false;
        }

        //判断物体是否在相机前面
        Vector3 dir = theTarget.transform.position - Camera.main.transform.position;
        // Screen x and y alone cannot tell a point behind the camera from one in front, so the
        // offset is turned into camera space and a negative z is rejected.
        dir = Quaternion.Inverse(Quaternion.Euler(Camera.main.transform.eulerAngles)) * dir;
        if (dir.z < 0.0f)
        {
            return false;
        }

        return true;
    }
    bool TargetInLockArea()
    {
        for (int i = 0; i < flyingHongBaoList.Count; i++)
        {
            if (checkTargetInLockArea(flyingHongBaoList[i], lockArea))
            {
                // Also records the answer in isFlyingHBInLockArea.
                isFlyingHBInLockArea = true;
                return true;
            }
        }
        isFlyingHBInLockArea = false;
        return false;
    }
    bool checkTargetInLockArea(GameObject theTarget, RectTransform area)
    {
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(theTarget.transform.position);//预制体坐标转换成屏幕坐标
        // Treats the lock area's rect as pixel offsets from the screen centre. A centred 200x200
        // area on a 1080-wide screen accepts x between 440 and 640, exclusive.
        float xMin = Screen.width / 2 + area.rect.left;
        float xMax = Screen.width / 2 + area.rect.right;
        float yMin = Screen.height / 2 + area.rect.top;
        float yMax = Screen.height / 2 + area.rect.bottom;
        if (screenPoint.x > xMin && screenPoint.x < xMax && screenPoint.y > yMin && screenPoint.y < yMax)
        {
            return true;
        }
        return false;
    }
    string GetTimeString(TimeSpan _ts)
    {

        string timeString = string.Empty;
        // Pads each part to two digits and drops the larger units when zero: 1 h 5 min 3 s gives
        // "剩余01小时：05分：03秒", and 42 s gives "剩余42秒".
        if (_ts.Hours >= 1)
        {
            timeString = string.Format("剩余{0}小时：{1}分：{2}秒",
                                        _ts.Hours >= 10 ? _ts.Hours.ToString() : "0" + _ts.Hours,
                                        _ts.Minutes >= 10 ? _ts.Minutes.ToString() : "0" + _ts.Minutes,
                                        _ts.Seconds >= 10 ? _ts.Seconds.ToString() : "0" + _ts.Seconds);
        }
        else if (_ts.Minutes >= 1)
        {
            timeString = string.Format("剩余{0}分：{1}秒",
                                        _ts.Minutes >= 10 ? _ts.Minutes.ToString() : "0" + _ts.Minutes,
                                        _ts.Seconds >= 10 ? _ts.Seconds.ToString() : "0" + _ts.Seconds);
        }
        else
        {
            timeString = string.Format("剩余{0}秒", _ts.Seconds >= 10 ? _ts.Seconds.ToString() : "0" + _ts.Seconds);
        }
        return timeString;
    }

    void clearFlyHongBao()
    {
        // Destroys every model and pointer, then empties both lists together so their indices stay
        // paired.
        InstanceUI<FlyHBHintPanel>.Instance.HideAllUI();
        for (int i = 0; i < flyingHongBaoList.Count; i++)
        {
            Destroy(flyingHongBaoList[i]);
        }
        for (int i = 0; i < tipuiList.Count; i++)
        {
            Destroy(tipuiList[i]);
        }
        flyingHongBaoList.Clear();
        tipuiList.Clear();
    }

    #region  Award
    public void OpenAward(jsondata_award award)
    {
        Data_Award dataAward;
        // TryGetValue leaves dataAward null for an unknown prizeId, which leads to the miss panel.
        mAward.TryGetValue(award.result.prizeId, out dataAward);
        // Kept for OpenEmsUI, which reads the same table entry after the panel closes.
        prizeId = award.result.prizeId;
        if (award.flag == "1" && dataAward != null)
        {
            Debug.Log("dataaward:desc:" + dataAward.award_desc + " descurl:" + dataAward.award_desc_url + " id:" + dataAward.award_id + " res:" + dataAward.award_res + " type:" + dataAward.award_type);
            Debug.Log("prizeId = " + award.result.prizeId + "dataAward.award_res" + dataAward.award_res);
            // Type "3" goes to OpenEmsUI, "4" stores url for OpenUrl, and "5" stores url for the
            // native H5 call.
            if (dataAward.award_type == "3")//ems
            {
                print("award type = 3");
                OpenPrizePanel(dataAward.award_res,string.Empty,OpenEmsUI);
            }
            else if (dataAward.award_type == "4")
            {
                url = award.result.url;
                print("award type = 4:"+url);
                OpenPrizePanel(dataAward.award_res,string.Empty,OpenUrl);
            }
            else if (dataAward.award_type == "5")
            {
                url = award.result.url;
                OpenPrizePanel(dataAward.award_res,string.Empty,CallBackH5);
            }
            else if (dataAward != null && award.result.prizeId != 0)
            {
                // Types "1" and "2" also need a nonzero prizeId.
                if (dataAward.award_type == "2")
                {

                    print("award type = 2");

                    // award_desc is a format string whose {0} receives prizeValue, so 1.5 is
                    // inserted as "1.5".
                    OpenPrizePanel(dataAward.award_res, string.Format(dataAward.award_desc, award.result.prizeValue.ToString()),GetFindEnvelop);
                }
                else if (dataAward.award_type == "1")
                {
                    print("award type = 1");
                    OpenPrizePanel(dataAward.award_res,string.Empty,GetFindEnvelop);
                }
            }
        }
        else
        {
            // A flag other than "1" or a prize missing from the table shows "award_miss" and
            // starts a new round on close.
            OpenPrizePanel("award_miss", string.Empty, GetFindEnvelop);
        }
    }

    public void OpenEmsUI(System.Action complete, string desc, string url)
    {
    }
    public void OpenEmsUI()
    {
        // The indexer is reached only after OpenAward found prizeId in mAward.
        OpenEmsUI(GetFindEnvelop, mAward[prizeId].award_desc, mAward[prizeId].award_desc_url);
    }
    public void OpenEmsConfirmUI(System.Action complete, string name, string phonenum, string address)
    {
    }
    public void OpenUrl()
    {
        // Requests the next round before opening the stored url.
        GetFindEnvelop();
        Debug.Log("test web: add url="+url);
        SingletonBehaviour<WebManager>.Instance.Open(url, true);
    }
    public void CallBackH5()
    {
        SingletonBehaviour<NativeManager>.Instance.CallH5(url);
    }
    public void OpenPrizePanel(string awardRes, string value, System.Action complete)
    {
        // Opens the "prizepanel" UI first, then PrizePanel.Open fills it.
        SingletonBehaviour<UIManager>.Instance.OpenUI<GameObject>("prizepanel", ResourceSource.game, Anchor.Center_Center, UILayer.Top, false);
        InstanceUI<PrizePanel>.Instance.Open(awardRes, value, complete);
    }
    #endregion
}
