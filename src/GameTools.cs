/*
 * True only when an EventSystem exists and the pointer is over a UI object.
 */
using UnityEngine.EventSystems;

public class GameTools
{
	public static bool IsClickOnUI()
	{
		return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject();
	}
}
