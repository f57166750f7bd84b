// Stand-in for UnityEngine's Resources: registered prefabs, else a TextAsset read from the folder Simulation.ResourcesPath.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			GameObject prefab;
			if (Simulation.prefabs.TryGetValue(path, out prefab) && systemTypeInstance.IsInstanceOfType(prefab)) return prefab;
			// Any type other than TextAsset gives null in this stub, unlike Unity, which loads
			// every asset type kept under Resources folders.
			if (Simulation.ResourcesPath == null || !systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			var dir = Path.Combine(Simulation.ResourcesPath, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Path.GetFileName(path);
			foreach (var f in Directory.GetFiles(dir))
				if (string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta"))
					return new TextAsset { name = file, bytes = File.ReadAllBytes(f) };
			return null;
		}
	}
}
