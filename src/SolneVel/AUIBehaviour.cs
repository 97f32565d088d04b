/*
 * Empty Initialize and Uninitialize hooks for UI components to override.
 */
using LSTools;

namespace SolneVel
{
	public abstract class AUIBehaviour : CachedMonoBehaviour
	{
		public virtual void Initialize()
		{
		}

		public virtual void Uninitialize()
		{
		}
	}
}
