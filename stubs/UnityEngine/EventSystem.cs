// Stand-in for UnityEngine.EventSystems: selection and the handler interfaces; the host sends clicks, submits and drags.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }

	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }

	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }

	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }

	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public Vector2 position { get; set; }

		public Vector2 delta { get; set; }

		public Vector2 pressPosition { get; set; }
	}

	public class EventSystem : MonoBehaviour
	{
		internal static readonly List<EventSystem> s_Systems = new List<EventSystem>();
		[NonSerialized] private GameObject m_Selected;

		public static EventSystem current => s_Systems.Count > 0 ? s_Systems[s_Systems.Count - 1] : null;

		public GameObject currentSelectedGameObject => m_Selected;

		private void OnEnable() => s_Systems.Add(this);

		private void OnDisable() => s_Systems.Remove(this);

		/// <summary>
		/// Sends only OnSelect; Unity also sends OnDeselect to the previously selected object.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected)
		{
			if (m_Selected != selected)
			{
				var data = new BaseEventData(this);
				m_Selected = selected;
				Execute<ISelectHandler>(selected, h => h.OnSelect(data));
			}
		}

		/// <summary>
		/// Reaches the object directly, with no raycast and no pointer down or up events, unlike
		/// Unity.
		/// </summary>
		public void Click(GameObject go)
		{
			var data = new PointerEventData(this);
			Execute<IPointerEnterHandler>(go, h => h.OnPointerEnter(data));
			Execute<IPointerClickHandler>(go, h => h.OnPointerClick(data));
		}

		public void Submit()
		{
			Execute<ISubmitHandler>(m_Selected, h => h.OnSubmit(new BaseEventData(this)));
		}

		/// <summary>
		/// Every active handler in the scene gets the drag, wherever it is; Unity targets only the
		/// object under the pointer.
		/// </summary>
		public void Drag(Vector2 from, Vector2 to)
		{
			var targets = new List<Component>();
			foreach (GameObject go in Engine.s_Objects)
				if (go.activeInHierarchy && !go.IsAsset)
					foreach (Component c in go.m_Components)
						if (c is IPointerDownHandler || c is IBeginDragHandler || c is IDragHandler || c is IEndDragHandler || c is IPointerUpHandler)
							targets.Add(c);
			var data = new PointerEventData(this) { position = from, pressPosition = from };
			Send<IPointerDownHandler>(targets, h => h.OnPointerDown(data));
			Send<IBeginDragHandler>(targets, h => h.OnBeginDrag(data));
			for (int i = 1; i <= 10; i++)
			{
				data.delta = (to - from) / 10f;
				data.position = from + (to - from) * (i / 10f);
				Send<IDragHandler>(targets, h => h.OnDrag(data));
			}
			data.delta = Vector2.zero;
			Send<IEndDragHandler>(targets, h => h.OnEndDrag(data));
			Send<IPointerUpHandler>(targets, h => h.OnPointerUp(data));
		}

		private static bool Receives(Component c) => !c.m_Destroyed && c.m_GameObject.activeInHierarchy;

		private static void Send<T>(List<Component> targets, Action<T> call)
		{
			foreach (Component c in targets)
				if (c is T handler && Receives(c))
					call(handler);
		}

		private static void Execute<T>(GameObject go, Action<T> call)
		{
			if (go)
				Send(new List<Component>(go.m_Components), call);
		}
	}
}
