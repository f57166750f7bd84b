// Stand-in for NGUI's Localization: reads "key = value" lines from the text asset Resources/Localization/<language>; a key it lacks is returned as it is.
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInstance;

	public string startingLanguage = "English";
	Dictionary<string, string> mDictionary;

	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject go = GameObject.Find("Localization");
				if (go == null) go = new GameObject("Localization");
				mInstance = go.GetComponent<Localization>();
				if (mInstance == null) mInstance = go.AddComponent<Localization>();
			}
			return mInstance;
		}
	}

	public string Get(string key)
	{
		if (mDictionary == null)
		{
			mDictionary = new Dictionary<string, string>();
			// Reads only startingLanguage, once, on the first Get; NGUI's Localization can switch
			// language later, which this stub cannot.
			TextAsset asset = Resources.Load("Localization/" + startingLanguage) as TextAsset;
			if (asset != null)
			{
				foreach (string line in asset.text.Split('\n'))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
			}
		}
		string val;
		return mDictionary.TryGetValue(key, out val) ? val : key;
	}
}
