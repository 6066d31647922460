// The example host: dotnet run --project example -- SCENE [SCRIPT] [--prefs FILE] [--seed N]; commands from SCRIPT or standard input.
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Parses the options, builds a Host, loads the named scene and steps one frame, then runs each
/// script line from the given file or standard input; returns 2 on a usage error.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		List<string> rest = new List<string>();
		string prefs = "playerprefs.txt";
		int? seed = null;
		for (int i = 0; i < args.Length; i++)
		{
			// A trailing "--prefs" or "--seed" with no value after it falls through and counts as
			// a positional argument.
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
			else rest.Add(args[i]);
		}
		if (rest.Count == 0) { Console.Error.WriteLine("usage: example SCENE [SCRIPT] [--prefs FILE] [--seed N]"); return 2; }
		Host host = new Host(prefs, seed);
		// Checked here so an unknown name prints the known scenes instead of the exception Load
		// would throw.
		if (!host.Scenes.ContainsKey(rest[0])) { Console.Error.WriteLine("unknown scene " + rest[0] + "; known: " + string.Join(", ", host.Scenes.Keys)); return 2; }
		host.Load(rest[0]);
		host.Frame();
		using (TextReader r = rest.Count > 1 ? new StreamReader(rest[1]) : Console.In) host.RunScript(r);
		return 0;
	}
}
