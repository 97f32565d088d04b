/*
 * Side menu button filled from a data asset: an icon, a gamepad hint sprite and an optional label.
 * It also has a highlight that Awake hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenuSideButton : UIMainMenuButton
{
	[SerializeField]
	private Image				m_GamepadIcon = null;
	[SerializeField]
	private Image				m_Highlight = null;

	protected override void Awake()
	{
		base.Awake();
		SetHighlight(false);
	}

	public void SetData(UIMainMenuSideButtonData data)
	{
		SetIcon(data.Icon);
		SetGamepad(data.Gamepad);

		// A null or empty label key hides the label entirely instead of setting its text.
		if (!string.IsNullOrEmpty(data.LabelKey))
		{
			SetLabelText(data.LabelKey);
			SetLabelActive(true);
		}
		else
		{
			SetLabelActive(false);
		}
	}

	public void SetHighlight(bool set)
	{
		if (m_Highlight != null)
		{
			m_Highlight.gameObject.SetActive(set);
		}
	}

	public void SetGamepad(Sprite gamepadIcon)
	{
		if (m_GamepadIcon != null)
		{
			m_GamepadIcon.sprite = gamepadIcon;
		}
	}
}
