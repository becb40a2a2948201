/*
 * Puts the device compass behind one base class with Android, iOS and PC variants. OnInit passes
 * the transform's name to the native side so that readings can be sent back to that GameObject.
 * OnStart and OnStop switch updates on and off. The PC variant overrides nothing, so every call
 * except OnInit does nothing there.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class Compass {
    
	protected Transform mTransform;
    
    public virtual void OnInit(Transform trans)
    {
        mTransform = trans;
    }
    public virtual void OnDestroy()
    {

    }

    public virtual void OnStart()
    {

    }

    public virtual void OnStop()
    {

    }
}

public class Compass_Andorid : Compass
{
    private AndroidJavaObject mNativeObject;

    public override void OnInit(Transform trans)
    {
        base.OnInit(trans);
        AndroidJavaClass cls = new AndroidJavaClass("com.alrano.compass.CompassManager");
        mNativeObject = cls.CallStatic<AndroidJavaObject>("getInstance");
        mNativeObject.Call("onInit", trans.name);
    }

    public override void OnDestroy()
    {
        mNativeObject.Call("onDestroy");
    }

    public override void OnStart()
    {
        mNativeObject.Call("onStart");
    }

    public override void OnStop()
    {
        mNativeObject.Call("onStop");
    }
}

public class Compass_IOS : Compass
{
    #region Compass_IOS
    [DllImport("__Internal")]
    private static extern void IOS_Compass_OnInit(string receiver);
    [DllImport("__Internal")]
    private static extern void IOS_Compass_OnDestroy();
    [DllImport("__Internal")]
    private static extern void IOS_Compass_OnStart();
    [DllImport("__Internal")]
    private static extern void IOS_Compass_OnStop();

    public override void OnInit(Transform trans)
    {
        base.OnInit(trans);
        IOS_Compass_OnInit(trans.name);
    }

    public override void OnDestroy()
    {
        IOS_Compass_OnDestroy();
    }

    public override void OnStart()
    {
        IOS_Compass_OnStart();
    }

    public override void OnStop()
    {
        IOS_Compass_OnStop();
    }
    #endregion
}

/// <summary>
/// With no overrides, no readings arrive on desktop, and CompassManager keeps reporting its last
/// value, which starts at 0.
/// </summary>
public class Compass_PC : Compass
{

}
