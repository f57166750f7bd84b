/*
 * StartLoad only raises OnResourcesLoaded; prefabs load from Resources under prefabs/, as null if
 * absent or not a GameObject.
 */
using UnityEngine;

public class ResourcesManager
{
	public delegate void Event();
	public static event Event OnResourcesLoaded;

	public static readonly ResourcesManager instance = new ResourcesManager();

	public void StartLoad()
	{
		if (OnResourcesLoaded != null)
			OnResourcesLoaded();
	}

	public GameObject LoadPrefab(string name)
	{
		return Resources.Load("prefabs/" + name) as GameObject;
	}
}
