/*
 * A loading overlay whose content and mask appear either at once or after a delay. Open stops any
 * pending delayed show and hides both parts before scheduling, so reopening restarts the timer.
 * Close also stops it, so a late show cannot bring the content back.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadingPanel : SingletonUI<LoadingPanel>
{
	public GameObject content;
	public Text tipText;
	public GameObject mask;

	public void Open()
	{
		Open(string.Empty, 0, true);
	}

	public void Open(string tip, float delay, bool useMask)
	{
		StopAllCoroutines();
		gameObject.SetActive(true);
		content.SetActive(false);
		mask.SetActive(false);
		if (delay > 0)
		{
			StartCoroutine(Show(tip, delay, useMask));
		}
		else
		{
			Show(tip, useMask);
		}
	}

	private IEnumerator Show(string tip, float delay, bool useMask)
	{
		yield return new WaitForSeconds(delay);
		Show(tip, useMask);
	}

	private void Show(string tip, bool useMask)
	{
		tipText.text = tip;
		content.SetActive(true);
		mask.SetActive(useMask);
	}

	public override void Close()
	{
		StopAllCoroutines();
		base.Close();
	}
}
