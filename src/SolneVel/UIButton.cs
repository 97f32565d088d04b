/*
 * Also raises OnSelected when the EventSystem selects it and OnEnter when the pointer enters it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SolneVel
{
	/// <summary>
	/// A button fed by the EventSystem: a click or a submit raises OnClick.
	/// </summary>
	public class UIButton : AUIBehaviour, IPointerClickHandler, IPointerEnterHandler, ISelectHandler, ISubmitHandler
	{
		public readonly AEvent<UIButton> OnClick = new AEvent<UIButton>();
		public readonly AEvent<UIButton> OnSelected = new AEvent<UIButton>();
		public readonly AEvent<UIButton> OnEnter = new AEvent<UIButton>();

		public RectTransform RectTransform
		{
			// Null if the transform is not a RectTransform.
			get { return Transform as RectTransform; }
		}

		protected virtual void Awake()
		{
		}

		/// <summary>
		/// Pointer click and submit both land here, so an override such as UILevelButton's extends
		/// both paths.
		/// </summary>
		protected virtual void HandleClick()
		{
			OnClick.Invoke(this);
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			HandleClick();
		}

		public void OnSubmit(BaseEventData eventData)
		{
			HandleClick();
		}

		public void OnSelect(BaseEventData eventData)
		{
			OnSelected.Invoke(this);
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			OnEnter.Invoke(this);
		}
	}
}
