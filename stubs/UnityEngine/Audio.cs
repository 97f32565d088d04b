// Stand-in for UnityEngine: audio clips and sources; playing and stopping print one line.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public AudioClip(string name)
		{
			m_Name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		[NonSerialized] private bool m_Playing;

		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		/// <summary>
		/// Unlike Unity, this never clears when the clip ends.
		/// </summary>
		public bool isPlaying => m_Playing;

		public void Play()
		{
			if (clip != null && isActiveAndEnabled)
			{
				m_Playing = true;
				Console.WriteLine("[audio] play " + clip.name);
			}
		}

		public void Stop()
		{
			if (m_Playing)
			{
				m_Playing = false;
				Console.WriteLine("[audio] stop " + clip?.name);
			}
		}

		private void OnDisable() => m_Playing = false;
	}
}
