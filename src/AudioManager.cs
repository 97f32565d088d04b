/*
 * Plays sound effects by looking up the audio source listed for each type, and passes music
 * fade-out on to the scene's music player. Calls with an unlisted type, or with no music player
 * set, do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's music player and one audio source per sound effect.
/// </summary>
public class AudioManager : MonoBehaviour
{
	[System.Serializable]
	public class SFXEntry
	{
		public ESFXType Type;
		public AudioSource Source;
	}

	// -------------------------------------------------- FIELDS
	[SerializeField]
	private MusicPlayer m_MusicPlayer = null;

	[SerializeField]
	private List<SFXEntry> m_SFX = new List<SFXEntry>();

	// -------------------------------------------------- PROPERTIES
	public MusicPlayer MusicPlayer { get { return m_MusicPlayer; } }

	// -------------------------------------------------- AUDIO
	public void PlaySFX(ESFXType type)
	{
		AudioSource source = GetSource(type);

		if (source != null)
		{
			source.Play();
		}
	}

	public void StopSFX(ESFXType type)
	{
		AudioSource source = GetSource(type);

		if (source != null)
		{
			source.Stop();
		}
	}

	public void FadeOutMusic()
	{
		if (m_MusicPlayer != null)
		{
			m_MusicPlayer.FadeOut();
		}
	}

	private AudioSource GetSource(ESFXType type)
	{
		// A linear scan that returns the source of the first entry with a matching type, so later
		// entries with the same type are never played; it returns null when no entry matches.
		for (int i = 0; i < m_SFX.Count; i++)
		{
			if (m_SFX[i].Type == type)
			{
				return m_SFX[i].Source;
			}
		}
		return null;
	}
}
