// Stand-in for Simple Localization: a TMP text that shows its key's text in the current language.
using TMPro;
using UnityEngine;

namespace Assets.SimpleLocalization
{
	public class LocalizedTMP_Text : TMP_Text
	{
		[SerializeField]
		private string m_LocalizationKey = null;

		public void SetKey(string localizationKey)
		{
			m_LocalizationKey = localizationKey;
			Localize();
		}

		public void SetText(string text, bool isKey)
		{
			if (isKey)
			{
				SetKey(text);
			}
			else
			{
				m_LocalizationKey = null;
				this.text = text;
			}
		}

		private void Start()
		{
			Localize();
		}

		private void Localize()
		{
			if (this != null && !string.IsNullOrEmpty(m_LocalizationKey))
				text = LocalizationManager.Localize(m_LocalizationKey);
		}
	}
}
