/*
 * Reports Application.platform; GlobalManager picks its native manager from it.
 */
using UnityEngine;

public class GameHelper
{
	public static RuntimePlatform GetPlatform()
	{
		return Application.platform;
	}
}
