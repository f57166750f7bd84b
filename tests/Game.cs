// Starts the game as the host does, on in-memory PlayerPrefs, with the game's static state fresh.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;

static class Game
{
	public static readonly string Resources = Path.GetFullPath(Path.Combine(System.AppContext.BaseDirectory, "../../../../src/Resources"));

	public static void Start(string prefs = null)
	{
		WindowManager.clear_window_list();
		WindowManager.modal_window = null;
		UISpinButton.m_autoMode = false;
		ClearStaticEvents();
		GameHost.Start(Resources, prefs);
	}

	// Static events outlive the objects that subscribed to them (World never leaves ResourcesManager's): drop them as a new process would.
	static void ClearStaticEvents()
	{
		foreach (Assembly a in new[] { typeof(World).Assembly, typeof(Vungle).Assembly })
			foreach (System.Type t in a.GetTypes())
				foreach (EventInfo e in t.GetEvents(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					FieldInfo f = t.GetField(e.Name, BindingFlags.Static | BindingFlags.NonPublic);
					if (f != null && !t.ContainsGenericParameters) f.SetValue(null, null);
				}
	}

	public static void Run(string commands)
	{
		foreach (string line in commands.Split(';'))
		{
			GameHost.Execute(line);
		}
	}

	public static readonly byte[] Png = System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

	// A server on 127.0.0.1 at a free port, which the game reaches as host through the host-name setting.
	public static HttpListener Serve(string host)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string address = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpListener server = new HttpListener();
		server.Prefixes.Add("http://" + address + "/");
		server.Start();
		Simulation.HostMap[host] = address;
		return server;
	}

	public static float Coins { get { return World.player.get_monets(); } }
}
