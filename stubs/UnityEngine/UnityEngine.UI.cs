/*
 * Stand-in for the engine's UI library (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems):
 * texts, images, the input field and buttons, holding their values; nothing is drawn.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		internal List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour { public Color color = Color.white; }

	public class Text : Graphic { public string text = ""; }

	public class Image : Graphic { public Sprite sprite; }

	public class InputField : MonoBehaviour { public string text = ""; }

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>
		/// Listeners added by code are copied to the clone here; Unity's Instantiate copies only
		/// the listeners set up in the editor.
		/// </summary>
		internal override Component CloneFor(GameObject go)
		{
			var b = (Button)base.CloneFor(go);
			b.onClick = new ButtonClickedEvent();
			b.onClick.listeners.AddRange(onClick.listeners);
			return b;
		}
	}
}
