/*
 * Position is measured in elements: at 1, the second element sits at the content's origin. Each
 * drag step raises OnDragPositionUpdated with the fractional position, and OnDragFinished follows
 * once the snap target is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SolneVel
{
	/// <summary>
	/// Lays its elements out one per position, m_ElementSpacing apart, and slides the content to
	/// Position. Position follows TargetPosition, or the pointer while dragged; a released drag
	/// snaps to the nearest element.
	/// </summary>
	public class UICarousel : AUIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public readonly AEvent<float> OnDragPositionUpdated = new AEvent<float>();
		public readonly AEvent OnDragFinished = new AEvent();

		[SerializeField]
		private RectTransform m_Content = null;

		[SerializeField]
		private float m_ElementSpacing = 1920f;

		/// <summary>
		/// Speed is in elements per second: at 4, sliding from 0 to 2 takes 0.5 seconds.
		/// </summary>
		[SerializeField]
		private float m_Speed = 4f;

		private readonly List<AUICarouselElement> m_Elements = new List<AUICarouselElement>();
		private bool m_IsDragging;

		public float Position { get; private set; }
		public float TargetPosition { get; private set; }

		public void AddElement(AUICarouselElement element)
		{
			element.Transform.SetParent(m_Content, false);
			// Each element sits one spacing further along x, so index 2 sits at 3840 with the
			// default spacing.
			element.Transform.localPosition = new Vector3(m_Elements.Count * m_ElementSpacing, 0f, 0f);
			m_Elements.Add(element);
		}

		public override void Uninitialize()
		{
			// Only the list is cleared, so the next AddElement starts again at x 0.
			m_Elements.Clear();
			m_IsDragging = false;
			base.Uninitialize();
		}

		public void ForcePosition(float position)
		{
			TargetPosition = position;
			SetPosition(position);
		}

		public void SetTargetPosition(float position)
		{
			// Not clamped; Update slides toward it on later frames.
			TargetPosition = position;
		}

		private void Update()
		{
			// No movement while dragging, so the pointer alone drives Position.
			if (!m_IsDragging && Position != TargetPosition)
			{
				SetPosition(Mathf.MoveTowards(Position, TargetPosition, m_Speed * Time.deltaTime));
			}
		}

		private void SetPosition(float position)
		{
			Position = position;

			if (m_Content != null)
			{
				Vector3 pos = m_Content.localPosition;
				// Position 1 moves the content to -1920, bringing element 1 to the origin.
				pos.x = -Position * m_ElementSpacing;
				m_Content.localPosition = pos;
			}
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			m_IsDragging = true;
		}

		public void OnDrag(PointerEventData eventData)
		{
			// Dragging 192 pixels right lowers Position by 0.1 with the default spacing. It is not
			// clamped during the drag.
			SetPosition(Position - eventData.delta.x / m_ElementSpacing);
			OnDragPositionUpdated.Invoke(Position);
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			m_IsDragging = false;
			// Position 1.6 rounds to 2; with two elements it clamps to 1. With no elements the
			// range is 0 to 0.
			TargetPosition = Mathf.Clamp(Mathf.Round(Position), 0f, Mathf.Max(0, m_Elements.Count - 1));
			OnDragFinished.Invoke();
		}
	}
}
