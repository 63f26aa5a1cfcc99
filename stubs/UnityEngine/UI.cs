// Stand-in for UnityEngine.Events, UnityEngine.UI and UnityEngine.EventSystems: UI components keep
// their state; a pointer click from the start (EventSystem.Click) runs the object's handlers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		private readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}

	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => calls.Add(call);
		public void Invoke(T0 arg) { foreach (var c in calls.ToArray()) c(arg); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public class UIBehaviour : MonoBehaviour { }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position;
		public int pointerId = -1;
		public GameObject pointerPress, pointerEnter;
	}

	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }

	public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
	{
		public class TriggerEvent : Events.UnityEvent<BaseEventData> { }

		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		private void Run(EventTriggerType id, BaseEventData data)
		{
			foreach (var e in triggers.Where(t => t.eventID == id).ToArray()) e.callback.Invoke(data);
		}

		public void OnPointerEnter(PointerEventData d) => Run(EventTriggerType.PointerEnter, d);
		public void OnPointerExit(PointerEventData d) => Run(EventTriggerType.PointerExit, d);
		public void OnPointerDown(PointerEventData d) => Run(EventTriggerType.PointerDown, d);
		public void OnPointerUp(PointerEventData d) => Run(EventTriggerType.PointerUp, d);
		public void OnPointerClick(PointerEventData d) => Run(EventTriggerType.PointerClick, d);
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		private void OnEnable() => current = this;

		internal static bool overUI;

		/// <summary>
		/// Unity casts a ray from the pointer position against the UI. This stub only returns the
		/// flag that Click sets, and the overload below ignores pointerId.
		/// </summary>
		public bool IsPointerOverGameObject() => overUI;

		public bool IsPointerOverGameObject(int pointerId) => overUI;

		/// <summary>The start's pointer click: runs the handlers of the object (or of its nearest parent
		/// that has one), as a press and release over it would, and keeps the pointer over UI for that frame.</summary>
		public static void Click(GameObject target)
		{
			var data = new PointerEventData(current) { pointerPress = target, pointerEnter = target };
			overUI = true;
			Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
			Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
			Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
			Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
			Send<IPointerExitHandler>(target, h => h.OnPointerExit(data));
		}

		private static void Send<T>(GameObject target, Action<T> run) where T : class, IEventSystemHandler
		{
			for (var t = target.transform; t != null; t = t.parent)
			{
				var handlers = t.gameObject.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();
				if (handlers.Length == 0) continue;
				foreach (var h in handlers) run(h);
				return;
			}
		}
	}
}

namespace UnityEngine
{
	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool interactable = true;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : Events.UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// Unity also checks which button was pressed and whether a parent CanvasGroup blocks
			// interaction. This stub checks neither and relies only on interactable and
			// isActiveAndEnabled.
			if (interactable && isActiveAndEnabled) onClick.Invoke();
		}
	}

	public class Slider : Selectable
	{
		public float minValue, maxValue = 1f;
		private float v;
		/// <summary>
		/// Unlike Unity's Slider, changing minValue or maxValue here does not re-clamp the stored
		/// value. Only assigning value clamps it.
		/// </summary>
		public float value { get => v; set => v = Mathf.Clamp(value, minValue, maxValue); }
	}

	public class InputField : Selectable
	{
		public string text = "";
	}
}
