/*
 * Shows either the award group, with name and info text, or the miss group, and keeps a link and a
 * close callback. The close button is hooked in Awake, so closeButton must be set by then. On
 * close it hides the view, opens the link through WebManager when one was given, then runs the
 * callback. Each show replaces the earlier link and callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FlyHB_award_view : MonoBehaviour
{
	public GameObject awardGroup;
	public GameObject missGroup;
	public Text nameText;
	public Text infoText;
	public Button closeButton;

	private string mUrl;
	private Action mClose;

	private void Awake()
	{
		closeButton.onClick.AddListener(OnClose);
	}

	public void initAward(common_awardData award, string url, Action close)
	{
		Show(true, url, close);
		nameText.text = award.award_Name;
		infoText.text = award.award_Info;
	}

	public void missAward(Action close)
	{
		Show(false, null, close);
	}

	private void Show(bool hasAward, string url, Action close)
	{
		mUrl = url;
		mClose = close;
		gameObject.SetActive(true);
		awardGroup.SetActive(hasAward);
		missGroup.SetActive(!hasAward);
	}

	private void OnClose()
	{
		gameObject.SetActive(false);
		if (!string.IsNullOrEmpty(mUrl))
		{
			SingletonBehaviour<WebManager>.Instance.Open(mUrl, true);
		}
		if (mClose != null)
		{
			mClose();
		}
	}
}
