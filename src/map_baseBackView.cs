/*
 * Base popup with a close button and an optional scale transition. View_Init wires the close
 * button to View_Destory. With isAutoAnimation on, enabling plays the enlarge animation forward
 * and closing plays it in reverse; closeView runs at the animation's end. Without it, the view
 * closes at once. closeView removes its own end listener, calls View_Disable, and deactivates the
 * GameObject, so subclasses overriding these methods must call base.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyAnimation;
using EasyGameTemplate;
/// <summary>
/// 含有返回首页的界面
/// </summary>
public class map_baseBackView : GameViewAbstract
{
    [Header("关闭按钮")]
    public Button close_Button;
    /// <summary>
    /// 是否自动开启动画
    /// </summary>
    [Header("是否开启自动过渡动画")]
    public bool isAutoAnimation;
    /// <summary>
    /// 控制父对象
    /// </summary>
    [Header("过渡动画控制对象")]
    public GameObject animationObject;
    private EasyAnimation_Enlarge easyAnimation;

    public override void View_Init()
    {

        // Subclasses that override View_Init must call base, or the close button does nothing.
        close_Button.onClick.AddListener(View_Destory);
    }
    public override void View_Enable()
    {

        if (isAutoAnimation)
        {
            playAinmation(true);
        }

    }
    public override void View_Destory()
    {
        if (isAutoAnimation)
        {
            playAinmation(false);
        }
        else
        {
            closeView();
        }
    }
    void playAinmation(bool isOpen)
    {
        if (animationObject == null)
        {
            // With no animation object set, the view's own GameObject is animated.
            animationObject = gameObject;
        }
        // The component is reused if present, so each play only resets its settings instead of
        // stacking components.
        easyAnimation = animationObject.GetComponent<EasyAnimation_Enlarge>();
        if (easyAnimation == null)
        {
            easyAnimation = animationObject.AddComponent<EasyAnimation_Enlarge>();
        }
        easyAnimation.animationTime = 0.25f;
        easyAnimation.easetype = EaseActionMethod.BackEaseOut;

        if (isOpen)
        {
            easyAnimation.isReverse = false;
        }

        else
        {
            // Only the closing play registers closeView, so opening does not close the view when
            // the animation ends.
            easyAnimation.addListener(closeView, PlayActionType.On_End);
            easyAnimation.isReverse = true;
        }

        easyAnimation.rPlay();
    }
    void closeView()
    {
        if (easyAnimation != null)
        {
            // Removing the end listener keeps the next closing play from calling closeView once
            // for each earlier close.
            if (isAutoAnimation)
                easyAnimation.removeListener(closeView, PlayActionType.On_End);
        }
        View_Disable();
        gameObject.SetActive(false);
    }
}
