namespace LSTools
{
	/// <summary>
	/// A part of a scene that its scene manager initializes and uninitializes, each once.
	/// </summary>
	public abstract class AModule : CachedMonoBehaviour
	{
		public bool IsInitialized { get; private set; }

		public void Initialize()
		{
			if (!IsInitialized)
			{
				IsInitialized = true;
				HandleInitialization();
			}
		}

		public virtual void Uninitialize()
		{
			if (IsInitialized)
			{
				IsInitialized = false;
				HandleUninitialization();
			}
		}

		protected virtual void HandleInitialization()
		{
		}

		protected virtual void HandleUninitialization()
		{
		}
	}
}
