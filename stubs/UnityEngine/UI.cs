// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): no
// renderer, the components only keep their state; a Button's onClick is invoked by the host.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction mCall) { listeners.Add(mCall); }

		public void Invoke()
		{
			foreach (UnityAction tmpCall in listeners.ToArray())
			{
				tmpCall();
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class Graphic : EventSystems.UIBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Button : EventSystems.UIBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
