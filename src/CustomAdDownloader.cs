using System.Collections;
using OnePF;
using UnityEngine;

// Asks the ads server once for the game's own banner and interstitial:
// {"banner":{"image":URL,"url":URL},"interstitial":{"image":URL,"url":URL}}, then loads both
// pictures. The ads turn active only when all of it has loaded.
public class CustomAdDownloader : MonoBehaviour
{
	void Start()
	{
		StartCoroutine(Load());
	}

	IEnumerator Load()
	{
		string url = "https://otherapps.example/ads2.json?platform=Android&package=" + GameConfData.Instance.m_BundleAndroid + "&ad_type=custom";
		WWW www = new WWW(url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log(www.error);
			yield break;
		}

		JSON json = new JSON(www.text);
		JSON banner = json.ToJSON("banner");
		JSON interstitial = json.ToJSON("interstitial");
		WWW bannerImage = new WWW(banner.ToString("image"));
		WWW interstitialImage = new WWW(interstitial.ToString("image"));
		yield return bannerImage;
		yield return interstitialImage;
		if (!string.IsNullOrEmpty(bannerImage.error) || !string.IsNullOrEmpty(interstitialImage.error))
		{
			Debug.Log(bannerImage.error + " " + interstitialImage.error);
			yield break;
		}

		CustomAdsHandlar.bannerUrl = banner.ToString("url");
		CustomAdsHandlar.interstitialUrl = interstitial.ToString("url");
		CustomAdsHandlar.bannerImage = bannerImage.bytes;
		CustomAdsHandlar.interstitialImage = interstitialImage.bytes;
		CustomAdsHandlar.active = true;
	}
}
