// Starts the game as the host does, on in-memory PlayerPrefs, with the game's static state fresh.
using System.IO;
using UnityEngine;

static class Game
{
	public static readonly string Resources = Path.GetFullPath(Path.Combine(System.AppContext.BaseDirectory, "../../../../src/Resources"));

	public static void Start(string prefs = null)
	{
		WindowManager.clear_window_list();
		WindowManager.modal_window = null;
		UISpinButton.m_autoMode = false;
		GameHost.Start(Resources, prefs);
	}

	public static void Run(string commands)
	{
		foreach (string line in commands.Split(';'))
		{
			GameHost.Execute(line);
		}
	}

	public static float Coins { get { return World.player.get_monets(); } }
}
