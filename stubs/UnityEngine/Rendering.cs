// Stand-in for UnityEngine: camera, sprites, animator and particle systems, holding the state that is read back.
using System;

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
		public bool isInitialized => m_Awoken && isActiveAndEnabled;

		/// <summary>
		/// SetTrigger and Rebind do nothing here; Unity sets the trigger and rebinds animated
		/// properties.
		/// </summary>
		public void SetTrigger(string name) { }

		public void Rebind() { }
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] private bool m_Playing;

		public bool isPlaying => m_Playing;

		public EmissionModule emission => new EmissionModule();

		public void Play() => m_Playing = true;

		public void Stop() => m_Playing = false;

		public void Clear() { }

		public struct EmissionModule
		{
			public bool enabled
			{
				set { }
			}
		}
	}
}
