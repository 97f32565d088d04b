/*
 * Menu button with an optional label, icon and selection background. Each setter does nothing when
 * its part is unassigned, and setting an icon or label text also switches that part on.
 */
using Assets.SimpleLocalization;
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenuButton : UIGolfButton
{
	[SerializeField]
	private LocalizedTMP_Text	m_Label = null;
	[SerializeField]
	private Image				m_Icon = null;
	[SerializeField]
	private Image				m_SelectionBG = null;

	public virtual void SetIcon(Sprite icon)
	{
		if (m_Icon != null)
		{
			m_Icon.gameObject.SetActive(true);
			m_Icon.sprite = icon;
		}
	}

	/// <summary>
	/// isKey is forwarded unchanged to the localized label's SetText.
	/// </summary>
	public virtual void SetLabelText(string text, bool isKey = true)
	{
		if (m_Label != null)
		{
			m_Label.gameObject.SetActive(true);
			m_Label.SetText(text, isKey);
		}
	}

	public void SetSelection(bool set)
	{
		if (m_SelectionBG != null)
		{
			m_SelectionBG.gameObject.SetActive(set);
		}
	}

	public void SetIconActive(bool set)
	{
		if (m_Icon != null)
		{
			m_Icon.gameObject.SetActive(set);
		}
	}

	public void SetLabelActive(bool set)
	{
		if (m_Label != null)
		{
			m_Label.gameObject.SetActive(set);
		}
	}
}
