// The start: `dotnet run --project host [prefs file]` runs the game with typed commands, one a line.
using System;
using System.IO;

static class Program
{
	static void Main(string[] args)
	{
		string root = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(root, "src", "Resources")))
		{
			root = Path.GetDirectoryName(root.TrimEnd('/'));
		}
		string prefs = args.Length > 0 ? args[0] : Path.Combine(root, "host", "player.prefs");
		// SLOTS_HOSTS="otherapps.example=127.0.0.1:8080,...": the servers' host names mapped onto this machine.
		foreach (string pair in (Environment.GetEnvironmentVariable("SLOTS_HOSTS") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] kv = pair.Split('=');
			UnityEngine.Simulation.HostMap[kv[0].Trim()] = kv[1].Trim();
		}
		GameHost.Start(Path.Combine(root, "src", "Resources"), prefs);
		Console.WriteLine(GameHost.Commands);
		Console.Write(GameHost.Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			bool go = GameHost.Execute(line);
			Console.Write("> " + line + "\n" + GameHost.Screen());
			if (!go)
			{
				break;
			}
		}
	}
}
