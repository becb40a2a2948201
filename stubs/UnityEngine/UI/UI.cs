// Stand-in for UnityEngine.UI (Unity UI package): Canvas, Graphic, Image, RawImage, Text, Selectable, Button; state only, nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine
{
	public sealed class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public bool raycastTarget = true;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
