/*
 * Asks ResourcesDownloader for the atlas named like the sprite's current atlas and, if the
 * callback's sender is a UIAtlas, puts it on the sprite.
 */
using System;
using UnityEngine;

public class UICachedAtlasDownloader : MonoBehaviour
{
	public void Download()
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null && sprite.atlas != null)
			ResourcesDownloader.Download(sprite.atlas.name, EResourceType.atlas, OnAtlasDownloaded);
	}

	void OnAtlasDownloaded(object sender, EventArgs e)
	{
		if (sender is UIAtlas)
			GetComponent<UISprite>().atlas = (UIAtlas)sender;
	}
}
