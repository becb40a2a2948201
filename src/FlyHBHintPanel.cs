/*
 * Deactivates every direct child while the panel itself stays active.
 */
using UnityEngine;

public class FlyHBHintPanel : InstanceUI<FlyHBHintPanel>
{
	public void HideAllUI()
	{
		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(false);
		}
	}
}
