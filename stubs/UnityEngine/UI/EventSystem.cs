// Stand-in for UnityEngine.EventSystems.EventSystem (Unity UI package): whether the pointer lies over a raycast-target UI Graphic.
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get { return FindObjectOfType<EventSystem>(); } }

		public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }

		public bool IsPointerOverGameObject(int pointerId)
		{
			Vector2 p = Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
			foreach (var g in FindObjectsOfType<Graphic>())
			{
				if (g.isActiveAndEnabled && g.raycastTarget && g.rectTransform != null && g.GetComponentInParent<Canvas>() != null
					&& g.rectTransform.screenRect.Contains(p)) return true;
			}
			return false;
		}
	}
}
