/*
 * Drives an EasyAR image target: once the image is found, it waits waitTime seconds, then shows
 * the qiandai object reset through its Move component. Tapping a collider named "qiandai" plays
 * the open animation, hides it 1.2 s later and invokes AblityTrigger. IsTriggered makes this
 * one-shot. Before the trigger, losing the image hides the object and cancels a pending show.
 */
using UnityEngine;
using System;
using System.Collections;
using EasyAR;

public class ImageTargetType1 : EasyAR.ImageTargetBaseBehaviour
{
    #region Custom变量

    public float waitTime = 8;
    public Action AblityTrigger;
    bool IsTriggered;
    public GameObject goQianDai;
    Coroutine showQianDaiRoutine;

    IEnumerator ShowQianDai()
    {
        yield return new WaitForSeconds(waitTime);

        goQianDai.GetComponent<Move>().ResetPosition();
        goQianDai.SetActive(true);
    }

    IEnumerator ShowQianDaiAni()
    {
        goQianDai.GetComponent<Move>().OpenQianDai();
        yield return new WaitForSeconds(1.2f);
        goQianDai.GetComponent<Move>().HideQianDai();
        AblityTrigger();
    }
    #endregion //Custom变量

    #region EasyAR函数
    protected override void Awake()
    {
        // Subscribing here routes found and lost events to the handlers below.
        TargetFound += OnTargetFound;
        TargetLost += OnTargetLost;
        Storage = EasyAR.StorageType.Absolute;
    }
    #endregion //EasyAR函数

    #region Unity标准事件函数
    protected override void Update()
    {
        if (Input.GetMouseButtonDown(0))
            CheckClick();
    }



    #endregion //Unity标准事件函数

    #region 事件响应函数

    private void OnTargetFound(TargetAbstractBehaviour tar)//找到Target事响应
    {
        if (!IsTriggered)
            showQianDaiRoutine = StartCoroutine(ShowQianDai());
        Debug.Log("识别成功:" + tar.name);
    }

    private void OnTargetLost(TargetAbstractBehaviour tar)//找不到Target时响应
    {
        Debug.Log("识别丢失:" + tar.name);
        if (!IsTriggered)
        {
            goQianDai.SetActive(false);
            if (showQianDaiRoutine != null)
                StopCoroutine(showQianDaiRoutine);
        }
    }

    private void OnAblityTrigger()//功能触发
    {
        Debug.Log("功能触发:" );
        // Needs a subscriber. IsTriggered is set right after the coroutine starts, so further taps
        // during the 1.2 s do nothing.
        if (AblityTrigger != null && !IsTriggered)
        {

            StartCoroutine(ShowQianDaiAni());
            IsTriggered = true;
        }
    }
    #endregion //事件响应函数

    #region 私有函数

    void CheckClick()
    {


        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);


        RaycastHit hit;
        // Casts up to 1000 units and matches the hit collider by its exact name.
        if (Physics.Raycast(ray, out hit, 1000))
        {
            if (hit.collider.name.Equals("qiandai"))
            {
                OnAblityTrigger();
            }

        }
    }
    #endregion //私有函数
}
