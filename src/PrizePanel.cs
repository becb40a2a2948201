/*
 * PrizePanel loads a prize prefab by name from prefab/award/, parents it under itself, centres it
 * and sets its value text. PrizeItem on that prefab closes the panel when its image is tapped.
 * Closing hides the panel by scaling it to zero, closes the "prizepanel" UI and then runs the
 * callback given to Open.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrizeItem : MonoBehaviour
{
    public Text textValue;
    public Text textIntroduce;
    public Image awardImage;
    public string URL;

    void Start()
    {
        awardImage.GetComponent<Button>().onClick.AddListener(Close);
    }
    public void SetText(string value)
    {
        textValue.text = value;
    }
    public void SetInfo(string introduce,string url)
    {
        // A missing introduction text leaves only URL updated.
        if(textIntroduce !=null)
        textIntroduce.text = introduce;
        URL = url;
    }
    public void ToWeb()
    {
        SingletonBehaviour<WebManager>.Instance.Open(URL, true);
    }
    void Close()
    {
        InstanceUI<PrizePanel>.Instance.Close();
    }
}
public class PrizePanel : InstanceUI<PrizePanel>
{
    bool open = false;
    public bool _Open
    {
        get { return open; }
        set { open = value; }
    }
    System.Action complete;
    GameObject award;
    /// <summary>
    /// The callback is stored to run later, when the panel closes.
    /// </summary>
    public void Open(string resAward, string value, System.Action _complete)
    {
        open = true;
        complete = _complete;
        award = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game, "prefab/award/", resAward);
        award.transform.SetParent(gameObject.transform);
        award.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        award.transform.localScale = Vector3.one;
        award.GetComponent<PrizeItem>().SetText(value);
        transform.localScale = Vector3.one;
    }
    public void Open(string resAward, string value, string url,string introduce,System.Action _complete)
    {
        open = true;
        complete = _complete;
        award = SingletonBehaviour<ResourceManager>.Instance.GetResource<GameObject>(ResourceSource.game,"prefab/award/", resAward);
        award.transform.SetParent(gameObject.transform);
        award.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        award.transform.localScale = Vector3.one;
        award.GetComponent<PrizeItem>().SetText(value);
        if (introduce != null)
        {
            // Backticks become spaces and carets become newlines, so "a`b^c" shows as "a b" over
            // "c".
            introduce = introduce.Replace('`', ' ');
            introduce = introduce.Replace('^', '\n');
        }
        award.GetComponent<PrizeItem>().SetInfo(introduce,url);
        transform.localScale = Vector3.one;
    }
    public void Close()
    {
        open = false;
        transform.localScale = Vector3.zero;
        UIManager.CloseUI("prizepanel");
        // The callback runs last, so it can start the next round or open another panel after this
        // one is gone.
        if (complete != null)
            complete();
    }
}
