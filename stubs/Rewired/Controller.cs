// Stand-in for Rewired: a controller, known by its type.
namespace Rewired
{
	public enum ControllerType
	{
		Keyboard,
		Mouse,
		Joystick,
		Custom
	}

	public class Controller
	{
		public readonly ControllerType type;

		public Controller(ControllerType type)
		{
			this.type = type;
		}
	}
}
