/*
 * Share popup for QQ or WeChat. View_Init subscribes shareSuccess to the native "share" callback,
 * and OnDestroy unsubscribes it. A button press closes the popup, logs "clickShare", and hands
 * title, text and URL to the native share. The native result "1" reports the share to the server
 * and shows a success tip; any other result shows a failure tip.
 */
using EasyGameTemplate;
using UnityEngine;
using UnityEngine.UI;
public class map_ShareView : map_baseBackView
{
    public string ShareTitle;
    public string ShareInfo;
    public string ShareUrl;
    public Button qqShareBtn;
    public Button weChatShareBtn;
    public override void View_Init()
    {
        base.View_Init();
        SingletonBehaviour<NativeManager>.Instance.addAction("share", shareSuccess);
        qqShareBtn.onClick.AddListener(onClick_QQ);
        weChatShareBtn.onClick.AddListener(onClickWeChat);
    }
    private void OnDestroy()
    {
        // Removing the handler keeps native callbacks from reaching a destroyed view.
        SingletonBehaviour<NativeManager>.Instance.removeAction("share", shareSuccess);
    }
    public override void View_Enable()
    {
        base.View_Enable();

    }

    private void onClick_QQ()
    {
        // The popup is closed before sharing, so the result tip later opens on its own.
        View_Destory();
        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate("clickShare");
        SingletonBehaviour<NativeManager>.Instance.Share(ShareTitle, ShareInfo, ShareUrl, ShareType.ShareQQ);
    }

    private void onClickWeChat()
    {
        View_Destory();
        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate("clickShare");
        SingletonBehaviour<NativeManager>.Instance.Share(ShareTitle, ShareInfo, ShareUrl, ShareType.ShareWX);
    }

    private void shareSuccess(string msg)
    {
        if (msg == "1")
        {
            // Reports the share with both callbacks null, so its reply and errors are not handled
            // here.
            map_GameManager.Instance.httpManager.Http_share(null, null);
            map_GameManager.Instance.gameViewManager.OpenView<map_TipView>(MapView.TipView.ToString()).ShowSingeokBtn("分享成功!", "确定", null);
        }
        else
        {
            map_GameManager.Instance.gameViewManager.OpenView<map_TipView>(MapView.TipView.ToString()).ShowSingeokBtn("分享失败!", "确定", null);

        }

    }

}
