/*
 * Holds the UI references for one item: icon, count, name and description.
 */
using UnityEngine.UI;
using UnityEngine;

public class CommonItemUI :MonoBehaviour
{

    public Image icon;

    public Text num;

    public Text itemName;

    public Text desc;



}
