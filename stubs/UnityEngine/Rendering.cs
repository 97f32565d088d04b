// Stand-in for UnityEngine: camera, sprites, animator and particle systems, holding the state that is read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Sprite : Object
	{
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);

		public float orthographicSize { get; set; } = 5f;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class Animator : Behaviour
	{
		private readonly Dictionary<string, bool> m_Parameters = new Dictionary<string, bool>();

		public bool isInitialized => m_Awoken && isActiveAndEnabled;

		public void SetTrigger(string name) => m_Parameters[name] = true;

		public void Rebind() => m_Parameters.Clear();
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] private bool m_Playing;
		[NonSerialized] private bool m_HasParticles;
		private bool m_Emitting = true;

		public bool isPlaying => m_Playing;

		public EmissionModule emission => new EmissionModule(this);

		public void Play()
		{
			m_Playing = true;
			m_HasParticles |= m_Emitting;
		}

		public void Stop() => m_Playing = false;

		public void Clear() => m_HasParticles = false;

		public struct EmissionModule
		{
			private readonly ParticleSystem m_System;

			internal EmissionModule(ParticleSystem system)
			{
				m_System = system;
			}

			public bool enabled
			{
				set { m_System.m_Emitting = value; }
			}
		}
	}
}
