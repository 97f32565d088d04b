// Stand-in for PowerConsole: base of a named command; subclasses declare a public Command method.
namespace ProceduralLevel.PowerConsole
{
	public abstract class AConsoleCommand
	{
		public ConsoleInstance Console { get; }
		public string Name { get; }

		protected AConsoleCommand(ConsoleInstance console, string name, string description, bool isHidden)
		{
			Console = console;
			Name = name;
		}
	}
}
