using System.IO;
using OnePF;
using UnityEngine;

public class PromoController
{
	public const string Extension = ".png";

	public static JSON[] promos_array = new JSON[0];

	// The folder of the promo icons, one file per app named after its package.
	public static string FullPath
	{
		get
		{
			string path = Path.Combine(Application.persistentDataPath, "promo");
			Directory.CreateDirectory(path);
			return path;
		}
	}
}
