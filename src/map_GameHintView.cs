/*
 * Popup describing one game or activity, looked up by name in the hint configuration. Init fills
 * the title, text and icon prefabs and labels the join button by whether a scene is configured.
 * Pressing join either just closes the popup, when there is no scene, or logs "clickActivity" and
 * asks the scene manager to load that scene as a game.
 */
using UnityEngine;
using UnityEngine.UI;
public class map_GameHintView : map_baseBackView
{
    public Button joinBtn;
    public Text gameInfo;
    public Text gameTitle;
    public Transform imageParent;
    [HideInInspector] public map_GameHintInfo map_GameHintInfo;
    public override void View_Init()
    {
        base.View_Init();
        joinBtn.onClick.AddListener(EnterCatScene);
    }
    /// <summary>
    /// Call after the view is opened; the close button's visibility follows isClosebtn.
    /// </summary>
    public void Init(string GameName, bool isClosebtn = true)
    {
        close_Button.gameObject.SetActive(isClosebtn);
        map_GameHintInfo = map_GameManager.Instance.GameHintConfig.getGameHintInfo(GameName);
        // An unknown name hides the join button and returns before UpdataInfo, so the title, text
        // and icons from the previous hint stay on screen.
        if(map_GameHintInfo == null)
        {
            joinBtn.gameObject.SetActive(false);
            return;
        }
        else
        {
            joinBtn.gameObject.SetActive(true);
        }
        if (map_GameHintInfo.GameScene != null && map_GameHintInfo.GameScene != string.Empty)
            joinBtn.transform.FindChild("Text").GetComponent<Text>().text = "立即参与";
        else
            joinBtn.transform.FindChild("Text").GetComponent<Text>().text = "确定";
        UpdataInfo();
    }

    #region 更新信息
    /// <summary>
    /// Every existing child is destroyed before the new icons are added; an empty or null array
    /// hides the icon container instead.
    /// </summary>
    void creatImage(GameObject[] sprites)
    {     

        for (int i = imageParent.childCount - 1; i >= 0; i--)
        {
            Destroy(imageParent.GetChild(i).gameObject);
        }
        if (sprites == null || sprites.Length == 0)
        {
            imageParent.gameObject.SetActive(false);
            return;
        }
        else
        {
            imageParent.gameObject.SetActive(true);
        }
        foreach (var item in sprites)
        {
            Instantiate(item, imageParent);
        }
    }
    void UpdataInfo()
    {
        gameInfo.text = map_GameHintInfo.GameInfo;
        gameTitle.text = map_GameHintInfo.GameTitle;
        creatImage(map_GameHintInfo.GameIcons);
    }
    #endregion
    /// <summary>
    /// Reached only through joinBtn, which Init hides when no hint was found, so map_GameHintInfo
    /// is set when this runs.
    /// </summary>
    public void EnterCatScene()
    {
        if (map_GameHintInfo.GameScene == string.Empty || map_GameHintInfo.GameScene == null)
        {
            View_Destory();
            return;
        }
        SingletonBehaviour<OpcodeManager>.Instance.RecordOperate("clickActivity");
        enter_scene_info info = new enter_scene_info();
        info.enter_scene_mould_id = "mould1";
        info.enter_scene_name = map_GameHintInfo.GameScene;
        // The scene info is built fresh here with the fixed mould id "mould1" and return_type 1,
        // rather than copied from the hint.
        info.return_type = 1;
        SingletonBehaviour<GloSceneManager>.Instance.EnterScene(info, SceneType.Game);
    }

}
