// Stand-in for UnityEngine's device and player parts: Time, Debug, Application, Screen, Input, SystemInfo, Gizmos, Android bridge, attributes.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Simulation.dt; } }
		public static float time { get { return (float)Simulation.time; } }
		/// <summary>
		/// The same simulated clock as time, unlike Unity, where it is real time unaffected by
		/// timeScale.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)Simulation.time; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		public static string persistentDataPath { get { return Simulation.PersistentDataPath; } }
		/// <summary>
		/// OpenURL only prints the URL and Quit only sets a flag, while Unity opens the URL and
		/// closes the player.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { Simulation.QuitRequested = true; }
	}

	public static class Screen
	{
		public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown = true, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		/// <summary>
		/// A settable field here; Unity's mousePosition is a read-only property giving the
		/// pointer's position.
		/// </summary>
		public static Vector3 mousePosition;
		public static bool GetKeyDown(KeyCode key) { return Simulation.keysDown.Contains(key); }
	}

	public static class SystemInfo
	{
		static string id;
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (id == null)
					try { id = System.IO.File.ReadAllText("/etc/machine-id").Trim(); }
					catch (Exception) { id = Environment.MachineName; }
				return id;
			}
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static Matrix4x4 matrix;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	// Java bridge without a Java side: objects where an object is asked for, default values otherwise
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return Make<T>(); }
		public T CallStatic<T>(string methodName, params object[] args) { return Make<T>(); }
		public T Get<T>(string fieldName) { return Make<T>(); }
		public T GetStatic<T>(string fieldName) { return Make<T>(); }
		public void Dispose() { }
		static T Make<T>()
		{
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(null) : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
