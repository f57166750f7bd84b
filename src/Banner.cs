/*
 * An ad picture with its link, as handed to the banner window.
 */
using UnityEngine;

public class Banner
{
	public Texture2D texture;
	public string url;
}
