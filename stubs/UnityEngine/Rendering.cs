// Stand-in for UnityEngine: camera, sprites, animator and particle systems, holding the state that is read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		public Sprite(string name)
		{
			m_Name = name;
		}
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);

		public bool orthographic { get; set; }

		public float orthographicSize { get; set; } = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.s_Objects)
					if (go.activeInHierarchy && !go.IsAsset && go.GetComponent<Camera>() is Camera cam && cam.enabled)
						return cam;
				return null;
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;
	}

	public class Animator : Behaviour
	{
		private readonly Dictionary<string, bool> m_Parameters = new Dictionary<string, bool>();

		public bool isInitialized => m_Awoken && isActiveAndEnabled;

		public void SetTrigger(string name) => m_Parameters[name] = true;

		public void SetBool(string name, bool value) => m_Parameters[name] = value;

		public bool GetBool(string name) => m_Parameters.TryGetValue(name, out bool value) && value;

		public void Rebind() => m_Parameters.Clear();
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] private bool m_Playing;
		[NonSerialized] private bool m_HasParticles;
		private bool m_Emitting = true;

		public bool isPlaying => m_Playing;

		public int particleCount => m_HasParticles ? 1 : 0;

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
				get { return m_System.m_Emitting; }
				set { m_System.m_Emitting = value; }
			}
		}
	}
}
