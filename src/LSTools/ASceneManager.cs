using System.Collections.Generic;

namespace LSTools
{
	/// <summary>
	/// Owns the modules of a scene: each added module is initialized at once and uninitialized, in
	/// reverse order, before the manager itself.
	/// </summary>
	public abstract class ASceneManager : AModule
	{
		private readonly List<AModule> m_Modules = new List<AModule>();

		public void AddModule(AModule module)
		{
			if (module != null)
			{
				module.Initialize();
				m_Modules.Add(module);
			}
		}

		public override void Uninitialize()
		{
			if (IsInitialized)
			{
				for (int i = m_Modules.Count - 1; i >= 0; i--)
				{
					m_Modules[i].Uninitialize();
				}
				m_Modules.Clear();

				base.Uninitialize();
			}
		}
	}
}
