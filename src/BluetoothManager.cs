/*
 * Runs one Bluetooth beacon check at a time and reports the result through a callback that takes a
 * success flag and a device. A public ScanBlueTooch stores a ReadyScanParams and asks the platform
 * whether Bluetooth is on. The answer arrives in OnRequestBluetoothIsEnableCallBack, which either
 * asks the user to enable Bluetooth or opens the scanning panel and starts the scan. Found devices
 * arrive one by one in OnScanCallBack and are checked by a web request or against a given list.
 * Success, failure and the 15 second timeout in Update all end in StopScan, which also closes the
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BluetoothManager : SingletonBehaviour<BluetoothManager>
{
    protected class ReadyScanParams
    {
        public BluetoothManager.ValidateType mValidateType;
        public System.Action<bool, string> mScanOKCallBack;
        public string[] mScanDevices;

        public ReadyScanParams(BluetoothManager.ValidateType type, System.Action<bool,string> ok, string[] devices)
        {
            this.mValidateType = type;
            this.mScanOKCallBack = ok;
            this.mScanDevices = devices;
        }
    }
    public enum ValidateType
    {
        VT_Service,
        VT_Self,
    }
    /// <summary>
    /// SS_Begin means the scan was started but no callback has arrived yet; the first
    /// OnScanCallBack moves it to SS_Scaning, and StopScan sets SS_Stop.
    /// </summary>
    protected enum ScanStep
    {
        SS_Begin ,
        SS_Scaning ,
        SS_Stop,
    }

    private const string cServer = "http://www.campus-beacon.example/ydsc/campus/isInCampus?beaconSN=";
    /// <summary>  
    /// 蓝牙接口  
    /// </summary>  
    public Bluetooth mBluetooth;

    protected System.Action<bool, string> mScanOKCallBack;
     
    protected ValidateType mValidateType;
    /// <summary>
    /// Allowed entries for VT_Self mode, matched by substring against each found device.
    /// </summary>
    protected string[] mCurrentValidateDevices;

    protected ScanStep mScanStep = ScanStep.SS_Stop;
    /// <summary>
    /// Devices already seen in the current scan; BeginScan clears it, so each device is checked at
    /// most once per scan.
    /// </summary>
    protected List<string> mScanDevices = new List<string>();

    protected OpenBlueToochNoticePanel mBlueSettingPanel;

    //防止超时计时器  
    protected float mLastScanTime;

    protected ReadyScanParams mReadyScanParams;

    protected override void DoInit()
    {
        RuntimePlatform platform = GameHelper.GetPlatform();
        if (platform == RuntimePlatform.Android)
        {
            mBluetooth = new Bluetooth_Android();
        }
        else if (platform == RuntimePlatform.IPhonePlayer)
        {
            mBluetooth = new Bluetooth_IOS();
        }
        else
        {
            mBluetooth = new Bluetooth_PC();
        }
        mBluetooth.OnInit(this.transform);
    }
    protected override void DoDestory()
    {
        mBluetooth.OnDestroy();
    }

	private IEnumerator ValidateToService(string device)
    {
        // Both the device and the user's customID are URL-escaped before they are appended to the
        // query.
        WWW request = new WWW(cServer + EscapeQueryValue(device) + "&phoneNum=" + EscapeQueryValue(Singleton<GlobalDataManager>.Instance.global_user_info.customID));
        // The reply is checked only after it arrives, so the scan must still be running and the
        // device still in the seen list; after a timeout or an earlier success the reply is
        // ignored.
        yield return request;
        //只有result返回1才是正常的数据，并且成功扫描了蓝牙beacon
        if (mScanStep == ScanStep.SS_Scaning && mScanDevices.Contains(device) && request.text.Equals("1"))
        {
            ScanSuccess(device);
        }
    }

    private static string EscapeQueryValue(object value)
    {
        return WWW.EscapeURL(value == null ? string.Empty : value.ToString());
    }

    private void Update()
    {
        // Both running states share one deadline measured from BeginScan, in real time so that a
        // changed time scale does not stretch it. For example, a scan begun at 100.0 fails at the
        // first check at or after 115.0.
        if (mScanStep == ScanStep.SS_Scaning && Time.realtimeSinceStartup - mLastScanTime >= 15f)
        {
            ScanFail();
        }
        if (mScanStep == ScanStep.SS_Begin && Time.realtimeSinceStartup - mLastScanTime >= 15f)
        {
            ScanFail();
        }
    }

    private void ScanSuccess(string device)
    {
        if(mScanOKCallBack != null)
        {
            mScanOKCallBack(true,device);
            // Clearing the callback means the caller hears about a scan only once, even when a
            // success and a failure follow each other.
            mScanOKCallBack = null;
        }
        StopScan();
    }

    private void ScanFail()
    {
        Debug.LogError("蓝牙失败!");
        if (mScanOKCallBack != null)
        {
            mScanOKCallBack(false,string.Empty);
            mScanOKCallBack = null;
        }
        StopScan();
    }

    private void BeginScan(string flag,System.Action<bool, string> scanok, ValidateType vt = ValidateType.VT_Service)
    {
        mScanDevices.Clear();
        mLastScanTime = Time.realtimeSinceStartup;
        mScanStep = ScanStep.SS_Begin;
        mValidateType = vt;
        mScanOKCallBack = scanok;
        // State is set before the platform is told to scan, so an immediate reply such as the PC
        // variant's finds the callback already stored.
        mBluetooth.OnScanStart(flag);
    }

    private void StopScan()
    {
        mScanStep = ScanStep.SS_Stop;
		mBluetooth.OnScanStop();
        DestoryBlueSettingPanel();
    }


    #region 功能测试入口


    //得到数据之后返回到回调  
    private void ScanBlueToochWithService(System.Action<bool, string> scanok)
    {
        BeginScan("1",scanok);
    }

    private void ScanBlueToochWithSelf(string[] device, System.Action<bool, string> scanok)
    {
        mCurrentValidateDevices = device;
        BeginScan("1", scanok, ValidateType.VT_Self);
    }


    /// <summary>
    /// 打开蓝牙设置窗口
    /// </summary>
    private void OpenBlueToochNoticePanel()
    {
        mBlueSettingPanel = (Instantiate(Resources.Load("OpenBlueToochNoticePanel")) as GameObject).GetComponent<OpenBlueToochNoticePanel>();
        UIManager.Instance.AddUI(mBlueSettingPanel.gameObject, Anchor.Center_Center, UILayer.Top);
        // OK on this panel asks the platform to open its Bluetooth settings; cancel stops the
        // scan.
        mBlueSettingPanel.Open(SetOpenBlueToochOKCallBack,  StopScan);
    }

    /// <summary>
    /// 打开蓝牙设置窗口
    /// </summary>
    private void OpenScanBlueToochPanel()
    {
        mBlueSettingPanel = (Instantiate(Resources.Load("OpenBlueToochNoticePanel")) as GameObject).GetComponent<OpenBlueToochNoticePanel>();
        UIManager.Instance.AddUI(mBlueSettingPanel.gameObject, Anchor.Center_Center, UILayer.Top);
        mBlueSettingPanel.Open(StopScan);
    }
    #endregion

    private void DestoryBlueSettingPanel()
    {
        if (mBlueSettingPanel)
        {
            UIManager.CloseUI(mBlueSettingPanel.gameObject);
        }
    }

    private void SetOpenBlueToochOKCallBack()
    {
        mBluetooth.OpenBlueTooch();
    }

    public void ScanBlueTooch(System.Action<bool, string> scanok)
    {
        mReadyScanParams = new ReadyScanParams(ValidateType.VT_Service, scanok, null);
        mBluetooth.RequestBluetoothIsEnable();
    }

    public void ScanBlueTooch(string[] device, System.Action<bool, string> scanok)
    {
        mReadyScanParams = new ReadyScanParams(ValidateType.VT_Self, scanok, device);
        mBluetooth.RequestBluetoothIsEnable();
    }

    protected void OnRequestBluetoothIsEnableCallBack(string enable)
    {
        if (mReadyScanParams == null)
        {
            Debug.LogError("run here");
            return;
        }
        // "0" means disabled; any other string is treated as enabled.
        if (enable.Equals("0"))
        {
            OpenBlueToochNoticePanel();
        }
        else
        {
            if (mReadyScanParams.mValidateType == ValidateType.VT_Self)
            {
                OpenScanBlueToochPanel();
                ScanBlueToochWithSelf(mReadyScanParams.mScanDevices, mReadyScanParams.mScanOKCallBack);
            }
            else
            {
                OpenScanBlueToochPanel();
                ScanBlueToochWithService(mReadyScanParams.mScanOKCallBack);
            }
        }
    }

    /// <summary>
    /// Starts the stored scan like the enabled branch above, but reuses the open notice panel by
    /// switching it to its scanning look instead of creating a new one.
    /// </summary>
    protected void OnBluetoothEnableCallBack()
    {
        if (mReadyScanParams == null)
        {
            Debug.LogError("run here");
            return;
        }
        if (mBlueSettingPanel)
        {
            mBlueSettingPanel.EnterScanState();
        }
        if(mReadyScanParams.mValidateType == ValidateType.VT_Self)
        {
            ScanBlueToochWithSelf(mReadyScanParams.mScanDevices, mReadyScanParams.mScanOKCallBack);
        }
        else
        {
            ScanBlueToochWithService(mReadyScanParams.mScanOKCallBack);
        }
	}
    
	protected void OnScanCallBack(string device)
    {
        if (mScanStep == ScanStep.SS_Stop)
        {
            return;
        }
        // Any callback, even one with an empty device, shows the scan is running.
        if (mScanStep == ScanStep.SS_Begin)
        {
            mScanStep = ScanStep.SS_Scaning;
        }

        if (device.Equals(string.Empty))
        {
            return;
        }

        if (mScanDevices.Contains(device))
        {
            return;
        }
        mScanDevices.Add(device);
        if (mValidateType == ValidateType.VT_Service)
        {
            StartCoroutine(ValidateToService(device));
        }
        else
        {
            for (int i = 0;i < mCurrentValidateDevices.Length;++i)
            {
                // Matching is by substring, and the list entry rather than the found name is
                // reported: the entry "AB12-X" matches the found device "AB12". After the first
                // match the callback is already cleared, so later matches only repeat StopScan.
                if(mCurrentValidateDevices[i].Contains(device))
                {
                    ScanSuccess(mCurrentValidateDevices[i]);
                }
            }
        }
    }
}
