/*
 * Loads the named prefab at once and passes its UIAtlas as the callback's sender; a missing prefab
 * or any other type gives null.
 */
using System;
using UnityEngine;

public class ResourcesDownloader
{
	public static void Download(string name, EResourceType type, EventHandler onDownloaded)
	{
		object resource = null;
		GameObject prefab = ResourcesManager.instance.LoadPrefab(name);
		if (prefab != null && type == EResourceType.atlas)
			resource = prefab.GetComponent<UIAtlas>();

		if (onDownloaded != null)
			onDownloaded(resource, EventArgs.Empty);
	}
}
