using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// General tip dialog with a text, an optional close button, and up to two buttons. buttons[0] is
/// back and buttons[1] is OK. Each ShowTip shows a button only when its action is non-null. The
/// single-button helpers substitute the empty ActionSet, so the OK button still appears.
/// View_Enable clears both stored actions, so callbacks from an earlier tip cannot fire. onClickBtn
/// closes the view first and then runs the chosen action, which can open another view.
/// </summary>
public class map_TipView : map_baseBackView
{

    public Text tipText;
    [Header("0 左键 1 右键")]
    public Button[] buttons;
    private Action okAction;
    private Action backAction;


    public override void View_Init()
    {
        base.View_Init();
    }

    public override void View_Enable()
    {
        base.View_Enable();
        // Cleared on enable because ShowTip only overwrites an action that is non-null.
        backAction = null;
        okAction = null;
    }
    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="tip">提示文本</param>
    /// <param name="closeShow">是是否显示右上角关闭按钮</param>
    /// <param name="backAction">返回执行</param>
    /// <param name="okAction">确认执行</param>
    /// <param name="backText">Back自定义文本</param>
    /// <param name="okText">Ok自定义文本</param>
    public void ShowTip(string tip, bool closeShow = false, Action backAction = null, Action okAction = null, string backText = null, string okText = null)
    {

        tipText.text = tip;
        buttons[0].transform.FindChild("Text").GetComponent<Text>().text = backText ?? "取消";
        buttons[1].transform.FindChild("Text").GetComponent<Text>().text = okText ?? "确定";
        close_Button.gameObject.SetActive(closeShow);
        // Both buttons start hidden; a tip with no actions and closeShow false has no way to
        // dismiss it but code.
        buttons[0].gameObject.SetActive(false);
        buttons[1].gameObject.SetActive(false);

        if (okAction != null)
        {
            this.okAction = okAction;
            buttons[1].gameObject.SetActive(true);
        }
        if (backAction != null)
        {
            this.backAction = backAction;
            buttons[0].gameObject.SetActive(true);
        }


    }

    public void ShowSingeCloseTip(string text)
    {
        // Close button only, with no action buttons.
        ShowTip(text, true);
    }
    public void ShowSingeokBtn(string text, string btnText, Action btnAction = null)
    {


        // An empty action is substituted so the OK button is shown even when the caller passes
        // none.
        if (btnAction == null)
            btnAction = ActionSet;
        ShowTip(text, false, null, btnAction, null, btnText);
    }
    public void ShowSingeokBtnAndClose(string text, string btnText, bool isClosebtn = true, Action btnAction = null)
    {


        if (btnAction == null)
            btnAction = ActionSet;
        ShowTip(text, isClosebtn, null, btnAction, null, btnText);
    }
    /// <summary>
    /// Any key other than 0 runs the OK action; the actions are read after View_Destory, which does
    /// not clear them.
    /// </summary>
    public void onClickBtn(int btnKey)
    {
        View_Destory();
        if (btnKey == 0)
        {
            if (backAction != null)
                backAction();
        }
        else
        {
            if (okAction != null)
                okAction();
        }
    }

    private void ActionSet()
    {

    }
}
