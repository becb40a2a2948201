using UnityEngine;	
using System.Runtime.InteropServices;

/**
 * 各个系统管理用户位置GPS的基类
 * */
public class Location
{
    protected Transform mTransform;
    public virtual void OnInit(Transform trans)
    { mTransform = trans; }
    public virtual void OnDestroy()
    {

    }
    public virtual bool OpenGPS()
    { return true; }
    public virtual bool CloseGPS()
    { return true; }
}

/**
 * Android用来管理用户位置GPS的类
 * */
public class Location_Android : Location
{
    private AndroidJavaObject mNativeObject;

    public override void OnInit(Transform trans)
    {
        base.OnInit(trans);
        AndroidJavaClass jc = new AndroidJavaClass("com.alrano.location.ARLocationManager");
        mNativeObject = jc.CallStatic<AndroidJavaObject>("getInstance");
        mNativeObject.Call("onInit", trans.name);
    }
    public override void OnDestroy()
    {
        mNativeObject.Call("onDestroy");
    }
    public override bool OpenGPS()
    {
        return mNativeObject.Call<bool>("OpenGPS");
    }
    public override bool CloseGPS()
    {
        return mNativeObject.Call<bool>("StopGPS");
    }
}

/**
 * iPhone用来管理用户位置GPS的类
 * */
public class Location_IOS : Location
{
#if UNITY_IOS
    [DllImport("__Internal")] extern private static void IOS_Location_OnInit(string receiver);
    [DllImport("__Internal")] extern private static void IOS_Location_OnDestroy();
    [DllImport("__Internal")] extern private static bool IOS_Location_OpenGPS();
    [DllImport("__Internal")] extern private static bool IOS_Location_CloseGPS();
#endif

    public override void OnInit(Transform trans)
    {
        base.OnInit(trans);
#if UNITY_IOS 
        IOS_Location_OnInit(trans.name);
#endif
    }
    public override void OnDestroy()
    {
#if UNITY_IOS 
        IOS_Location_OnDestroy();
#endif
    }
    public override bool OpenGPS()
    {
#if UNITY_IOS
        return IOS_Location_OpenGPS();
#endif
        return false;
    }
    public override bool CloseGPS()
    {
#if UNITY_IOS
        return IOS_Location_CloseGPS();
#endif
        return false;
    }
}

public class Location_PC : Location
{
    public override bool OpenGPS()
    {
        SingletonBehaviour<LocationManager>.Instance.OnLocation("{\"longitude\":\"104.0672153234\",\"latitude\":\"30.5456120001\"}");
        return true;
    }
}
