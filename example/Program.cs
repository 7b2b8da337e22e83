using System;
using System.IO;

// The start: boots the menu scene, then runs one command a line (stdin, or the file named first).
public static class Program
{
	public static void Main(string[] args)
	{
		Host.Boot();
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		bool echo = args.Length > 0 || Console.IsInputRedirected;
		string line;
		while ((line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			if (echo)
				Console.WriteLine("> " + line);
			// The engine already writes the game's log lines to the console; print only the command's own output.
			string output = Host.Command(line);
			if (output.Length > 0)
				Console.WriteLine(output);
			if (line == "quit")
				break;
		}
	}
}
