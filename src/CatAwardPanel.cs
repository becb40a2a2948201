/*
 * Award popup whose buttons are wired in Start. Both buttons end the game, but the close button
 * first opens url through WebManager when url is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class CatAwardPanel : MonoBehaviour
{

    public Button CloseBtn;
    public Button CheckGiftButton;
    public Text DescText;

    public Image icon;
    public string url;


    private void Start()
    {
        CloseBtn.onClick.AddListener(OnCloseBtn);
        CheckGiftButton.onClick.AddListener(OnCheckGiftButtonBtn);
    }

    public void OnCloseBtn()
    {
   
        // A null or empty url skips the web page, and either way cGameOver is sent.
        if (url != null && url != string.Empty)
        {
            SingletonBehaviour<WebManager>.Instance.Open(url, true);
            SingletonBehaviour<LogicManager>.Instance.SentEvent(LogicMsg.cGameOver);
        }
        else
        {
            SingletonBehaviour<LogicManager>.Instance.SentEvent(LogicMsg.cGameOver);
        }

    }

    private void OnCheckGiftButtonBtn()
    {
        SingletonBehaviour<LogicManager>.Instance.SentEvent(LogicMsg.cGameOver);
    }
}
