namespace SolneVel
{
	/// <summary>
	/// A panel shown and hidden by activating its GameObject. Initialize sets the state given by
	/// m_InitializeVisible.
	/// </summary>
	public abstract class AUIPanel : AUIBehaviour
	{
		protected readonly AEventBinder m_Binder = new AEventBinder();

		protected virtual bool m_InitializeVisible
		{
			get { return true; }
		}

		protected virtual void Awake()
		{
		}

		protected virtual void Update()
		{
		}

		public override void Initialize()
		{
			base.Initialize();

			if (m_InitializeVisible)
			{
				Show(false, true);
			}
			else
			{
				Hide(false, true);
			}
		}

		public override void Uninitialize()
		{
			m_Binder.Unbind();
			base.Uninitialize();
		}

		public void Show(bool animate = true, bool force = false)
		{
			gameObject.SetActive(true);
			HandleShow();
		}

		public void Hide(bool animate = true, bool force = false)
		{
			gameObject.SetActive(false);
		}

		protected virtual void HandleShow()
		{
		}
	}
}
