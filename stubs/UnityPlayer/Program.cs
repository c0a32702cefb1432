// Stand-in for the Unity player's start: runs the game in a console, one command a line from standard input or from the file named on the command line.
using System;
using System.IO;

namespace UnityPlayer
{
	static class Program
	{
		static void Main(string[] args)
		{
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			var player = new Player(null, true);
			string line;
			while (!player.Quit && (line = input.ReadLine()) != null)
				Console.Write(player.Do(line));
		}
	}
}
