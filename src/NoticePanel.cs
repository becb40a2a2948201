/*
 * Shows a one-button message panel. Pressing OK hides it and then runs the callback given to Open,
 * once.
 */
using System;
using UnityEngine.UI;

public class NoticePanel : SingletonUI<NoticePanel>
{
	public Text msgText;
	public Button okButton;

	private Action mOk;

	protected override void Awake()
	{
		base.Awake();
		okButton.onClick.AddListener(OnOK);
	}

	public void Open(string msg, Action ok = null)
	{
		gameObject.SetActive(true);
		msgText.text = msg;
		mOk = ok;
	}

	private void OnOK()
	{
		Action ok = mOk;
		// The callback is cleared before it runs, so if it reopens the panel, the new callback set
		// by Open survives.
		mOk = null;
		Close();
		if (ok != null)
		{
			ok();
		}
	}
}
