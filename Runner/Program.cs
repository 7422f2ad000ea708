using System;
using System.IO;
using UnityEngine;

// The start: Unity would load the first scene and drive it; this program does that part and no
// more. It boots the game, then reads typed commands (see Commands) from standard input or from
// the file named on the command line.
public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Boot();
		EngineHost.RunSeconds(3);
		var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!Commands.Run(line, Console.Out)) break;
		}
		PlayerPrefs.Save();
		return 0;
	}
}
