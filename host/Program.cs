using System;

public static class Program
{
	public static int Main(string[] args)
	{
		GameHost.Boot(args);
		string line;
		while (!GameHost.Quit && (line = Console.ReadLine()) != null)
			GameHost.Run(line);
		return 0;
	}
}
