// Stand-in helper shared by the billing and ad plug-in stand-ins: a hidden object that runs their answers on the next frame, as the real SDKs answer later.
using System;
using System.Collections;
using UnityEngine;

namespace PluginStandIns
{
	internal class Later : MonoBehaviour
	{
		static Later runner;

		public static void Run(Action answer)
		{
			if (runner == null)
			{
				GameObject go = new GameObject("PluginStandIn");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<Later>();
			}
			runner.StartCoroutine(NextFrame(answer));
		}

		// Sends a message to the named object, as a native plug-in reports to Unity; nothing happens if it is gone.
		public static void Send(string objectName, string method, string arg)
		{
			Run(delegate
			{
				GameObject go = GameObject.Find(objectName);
				if (go != null)
					go.SendMessage(method, arg);
			});
		}

		static IEnumerator NextFrame(Action answer)
		{
			yield return null;
			answer();
		}
	}
}
