// Stand-in for PowerConsole: the console's scene component, owning its instance.
using UnityEngine;

namespace ProceduralLevel.PowerConsole
{
	public class ConsoleView : MonoBehaviour
	{
		public ConsoleInstance Console { get; } = new ConsoleInstance();
	}
}
