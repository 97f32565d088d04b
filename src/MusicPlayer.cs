using UnityEngine;

/// <summary>
/// Plays one music clip at a time and fades it out on request.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
	// -------------------------------------------------- FIELDS
	[SerializeField]
	private AudioSource m_Source = null;

	[SerializeField]
	private float m_FadeDuration = 1.0f;

	private bool m_IsFading;

	// -------------------------------------------------- MUSIC
	/// <summary>
	/// The clip already playing goes on untouched, unless it is fading out.
	/// </summary>
	public void PlayClip(AudioClip clip)
	{
		if (m_Source == null || clip == null)
		{
			return;
		}

		if (m_Source.clip == clip && m_Source.isPlaying && !m_IsFading)
		{
			return;
		}

		m_IsFading = false;
		m_Source.volume = 1.0f;
		m_Source.clip = clip;
		m_Source.Play();
	}

	public void FadeOut()
	{
		m_IsFading = m_Source != null && m_Source.isPlaying;
	}

	private void Update()
	{
		if (m_IsFading)
		{
			m_Source.volume = Mathf.MoveTowards(m_Source.volume, 0.0f, Time.deltaTime / m_FadeDuration);

			if (m_Source.volume <= 0.0f)
			{
				m_IsFading = false;
				m_Source.Stop();
			}
		}
	}
}
