using System.IO;
using UnityEngine;

namespace SimpleGame
{
	// One icon of the promo window: the file is named after the app's package, and a tap opens
	// its store page.
	public class PromoItem : MonoBehaviour
	{
		public UITexture icon;

		string package;

		public void Init(string file)
		{
			package = Path.GetFileNameWithoutExtension(file);
			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(File.ReadAllBytes(Path.Combine(PromoController.FullPath, file)));
			icon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			icon.material.mainTexture = texture;
		}

		void OnClick()
		{
			NotificationUtils.OpenInMarket(package);
		}
	}
}
