using UnityEngine;

// The game's own ads that CustomAdDownloader loads. The banner lies on the current screen and
// its tap (OnClick on the banner object) reaches the screen's on_castom_banner.
public class CustomAdsHandlar : MonoBehaviour
{
	public static bool active;
	public static string bannerUrl;
	public static string interstitialUrl;

	internal static byte[] bannerImage;
	internal static byte[] interstitialImage;

	static GameObject banner;

	public static void ShowBanner()
	{
		if (banner == null)
		{
			ScreenBase screen = ScreenManager.get_current_screen();
			if (screen == null)
			{
				return;
			}
			banner = new GameObject("CustomBanner");
			banner.transform.parent = screen.transform;
			banner.transform.localPosition = new Vector3(0, -300, -100);
			banner.transform.localScale = Vector3.one;
			UITexture texture = banner.AddComponent<UITexture>();
			texture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			texture.material.mainTexture = LoadTexture(bannerImage);
			texture.MakePixelPerfect();
			banner.AddComponent<BoxCollider>();
			banner.AddComponent<CustomAdsHandlar>();
		}
		banner.SetActive(true);
	}

	public static void HideBanner()
	{
		if (banner != null)
		{
			banner.SetActive(false);
		}
	}

	// Window_Banner destroys the texture it shows on close, so each showing gets a new one.
	public static void ShowInterstitial()
	{
		WindowManager.show_window(EGameWindow.wnd_banner, new Banner { texture = LoadTexture(interstitialImage), url = interstitialUrl });
	}

	static Texture2D LoadTexture(byte[] image)
	{
		Texture2D texture = new Texture2D(2, 2);
		texture.LoadImage(image);
		return texture;
	}

	void OnClick()
	{
		transform.parent.gameObject.SendMessage("on_castom_banner");
	}
}
