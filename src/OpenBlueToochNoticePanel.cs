/*
 * Drives the Bluetooth notice panel in two modes: a prompt whose OK button runs the set callback,
 * and a scanning view with a loading indicator. Either Open overload stores a cancel callback.
 * Cancel runs that callback only once the panel is in scanning mode, and then closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

//打开蓝牙的界面提示
public class OpenBlueToochNoticePanel : SingletonUI<OpenBlueToochNoticePanel>
{
    public GameObject mLoading;
    public GameObject mOKBtn;
    public GameObject mCancelBtn;
    public Text mText;

    private System.Action setCallback;
    private System.Action cancelScanCallback;

    protected bool mIsSearching;

    public void Open(System.Action set ,System.Action cancelScan)
    {
        setCallback = set;
        cancelScanCallback = cancelScan;
    }

    public void Open(System.Action cancelScan)
    {
        // The set callback is cleared, so OK does nothing in scanning mode.
        this.setCallback = null;
        this.cancelScanCallback = cancelScan;
        EnterScanState();
    }

    public void OK()
    {
        if(this.setCallback != null)
        {
            this.setCallback.Invoke();
        }
    }


    public void EnterScanState()
    {
        mIsSearching = true;
        this.mLoading.SetActive(true);
        this.mOKBtn.SetActive(false);
        this.mCancelBtn.transform.localPosition = new Vector3(0, -100, 0);
        this.mText.transform.localPosition = new Vector3(0, -20, 0);
        this.mText.text = "正在请求进入";
    }
    
    
    public void Cancel()
    {
        if (mIsSearching)
        {
            this.cancelScanCallback();
        }
        Close();
    }

    private void Close()
    {
        UIManager.CloseUI(this.gameObject);
    }
}
