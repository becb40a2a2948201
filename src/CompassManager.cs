/*
 * Keeps the latest compass heading reported through the platform wrapper and exposes it through
 * GetDegree. StartCompass and StopCompass switch native updates, and destruction stops them first
 * if they are running.
 */
using UnityEngine;
/// <summary>
/// 指南针管理器
/// </summary>
public class CompassManager : SingletonBehaviour<CompassManager>
{
    /// <summary>
    /// 指南针接口
    /// </summary>
    protected Compass mCompass;

    protected float mDegree = 0;

    protected bool mIsStart = false;

    protected override void DoInit()
    {
        RuntimePlatform platform = GameHelper.GetPlatform();
        if (platform == RuntimePlatform.Android)
        {
            mCompass = new Compass_Andorid();
        }
        else if (platform == RuntimePlatform.IPhonePlayer)
        {
            mCompass = new Compass_IOS();
        }
        else
        {
            mCompass = new Compass_PC();
        }
        mCompass.OnInit(this.transform);
    }

    protected override void DoDestory()
    {
        if (mIsStart)
        {
            StopCompass();
        }
        mCompass.OnDestroy();
    }

    public void OnCompassUpdate(string degree)
    {
        // Readings arrive as text; when parsing fails, TryParse sets the value to 0, so "abc"
        // yields 0 while "87.5" yields 87.5.
        float.TryParse(degree, out mDegree);
    }

    public float GetDegree()
    {
        return mDegree;
    }

    public void StartCompass()
    {
        mIsStart = true;
        mCompass.OnStart();
    }

    public void StopCompass()
    {
        mIsStart = false;
        mCompass.OnStop();
    }

}
