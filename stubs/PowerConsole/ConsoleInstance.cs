// Stand-in for PowerConsole: registered commands, run from a typed line "name arg1 arg2".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace ProceduralLevel.PowerConsole
{
	public class ConsoleInstance
	{
		private readonly Dictionary<string, AConsoleCommand> m_Commands = new Dictionary<string, AConsoleCommand>(StringComparer.OrdinalIgnoreCase);

		public void AddCommand(AConsoleCommand command)
		{
			m_Commands[command.Name] = command;
		}

		public void RemoveCommand(AConsoleCommand command)
		{
			AConsoleCommand registered;
			if (m_Commands.TryGetValue(command.Name, out registered) && registered == command)
				m_Commands.Remove(command.Name);
		}

		public Message Execute(string line)
		{
			string[] words = (line ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries);
			AConsoleCommand command;
			if (words.Length == 0 || !m_Commands.TryGetValue(words[0], out command))
				return Error("Unknown command: {0}", words.Length > 0 ? words[0] : "(empty)");

			MethodInfo[] methods = command.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == "Command").ToArray();
			MethodInfo method = methods.FirstOrDefault(m => m.GetParameters().Length == words.Length - 1);
			if (method == null)
				return Error("{0} expects {1} argument(s)", command.Name, methods.Length > 0 ? methods[0].GetParameters().Length : 0);

			ParameterInfo[] parameters = method.GetParameters();
			object[] args = new object[parameters.Length];
			for (int i = 0; i < args.Length; ++i)
			{
				try
				{
					args[i] = Convert.ChangeType(words[i + 1], parameters[i].ParameterType, CultureInfo.InvariantCulture);
				}
				catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
				{
					return Error("Cannot convert '{0}' to {1} for {2}", words[i + 1], parameters[i].ParameterType.Name, parameters[i].Name);
				}
			}

			try
			{
				return method.Invoke(command, args) as Message ?? new Message(EMessageType.NORMAL, string.Empty);
			}
			catch (TargetInvocationException e)
			{
				return Error("{0} failed: {1}", command.Name, e.InnerException.Message);
			}
		}

		private static Message Error(string format, params object[] args)
		{
			return new Message(EMessageType.ERROR, string.Format(format, args));
		}
	}
}
