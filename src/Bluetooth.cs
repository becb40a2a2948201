/*
 * Wraps the platform's Bluetooth beacon scanning behind one base class with Android, iOS and PC
 * variants. The base methods do nothing except OnInit, which stores the transform. Each subclass
 * forwards calls to a Java singleton or to native iOS functions. Results never come back as return
 * values. The native side, or the PC stub through SendMessage, calls methods on the GameObject
 * whose transform was passed to OnInit, so OnInit must run before any other call.
 */
using UnityEngine;
using System.Runtime.InteropServices;  

public class Bluetooth {

    
    /// <summary>
    /// Set by OnInit; the PC variant sends its simulated replies to this transform's GameObject.
    /// </summary>
    protected Transform mTransform;
    

    public virtual void OnInit(Transform trans)
    {
        mTransform = trans;
    }
    public virtual void OnDestroy()
    {

    }

    public virtual void OnScanStart(string flag)
    {

    }

    public virtual void OnScanStop()
    {

    }

    public virtual void RequestBluetoothIsEnable()
    {

    }

    /// <summary>
    /// 打开蓝牙设置界面
    /// </summary>
    public virtual void OpenBlueTooch()
    {

    }
}

public class Bluetooth_Android : Bluetooth
{
    private AndroidJavaObject mNativeObject;

    
    public override void OnInit(Transform trans)
    {
        base.OnInit(trans);
        AndroidJavaClass cls = new AndroidJavaClass("com.alrano.ibeacon.BeaconManager");
        mNativeObject = cls.CallStatic<AndroidJavaObject>("getInstance");
        // The GameObject's name is passed to the Java object so that its replies can be addressed
        // to that object by name.
        mNativeObject.Call("onInit", trans.name);
    }

    public override void OnDestroy()
    {
        mNativeObject.Call("onDestroy");
    }

    public override void OnScanStart(string flag)
    {
        mNativeObject.Call("OnScanStart", flag);
    }

    public override void OnScanStop()
    {
        mNativeObject.Call("OnScanStop");
    }

    public override void RequestBluetoothIsEnable()
    {
        mNativeObject.Call("RequestBluetoothIsEnable");
    }

    public override void OpenBlueTooch()
    {
        mNativeObject.Call("OpenBluetooth");
    }
}

public class Bluetooth_IOS : Bluetooth
{
    #region Bluetooth_IOS

    [DllImport("__Internal")]
    private static extern void IOS_Bluetooth_OnInit(string receiver);
    [DllImport("__Internal")]
    private static extern void IOS_Bluetooth_OnDestroy();
    [DllImport("__Internal")]
    private static extern void IOS_Bluetooth_OnScanStart(string flag);
    [DllImport("__Internal")]
    private static extern void IOS_Bluetooth_OnScanStop();
    [DllImport("__Internal")]
    private static extern void IOS_Bluetooth_RequestBluetoothIsEnable();
    [DllImport("__Internal")]
    private static extern void IOS_Bluetooth_OpenBlueTooch();

    public override void OnInit(Transform trans)
    {
        base.OnInit(trans);
        IOS_Bluetooth_OnInit(trans.name);
    }

    public override void OnDestroy()
    {
        IOS_Bluetooth_OnDestroy();
    }

    public override void OnScanStart(string flag)
    {
        IOS_Bluetooth_OnScanStart(flag);
    }

    public override void OnScanStop()
    {
        IOS_Bluetooth_OnScanStop();
    }

    public override void RequestBluetoothIsEnable()
    {
        IOS_Bluetooth_RequestBluetoothIsEnable();
    }

    public override void OpenBlueTooch()
    {
        IOS_Bluetooth_OpenBlueTooch();
    }
    #endregion
}

public class Bluetooth_PC : Bluetooth
{

    public override void RequestBluetoothIsEnable()
    {
        // Answers at once with "1", which the manager treats as Bluetooth already enabled, so the
        // scan path also runs on desktop.
        mTransform.SendMessage("OnRequestBluetoothIsEnableCallBack","1");
    }

    public override void OnScanStart(string flag)
    {
        // Reports success with an empty device string straight away; no timeout or device list is
        // involved.
        mTransform.SendMessage("ScanSuccess", string.Empty);
    }
}
