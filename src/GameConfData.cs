/*
 * Loads app settings once, on first access to Instance, from a bundled config text asset holding a
 * fixed sequence of length-prefixed strings. Fields that are not read keep their empty defaults,
 * and m_VersionCode stays 1.
 */
using System;
using System.IO;
using Random = System.Random;
using UnityEngine;


class GameConfData
{
	public string m_AppName = string.Empty;
	public string m_BundleAndroid = string.Empty;
	public string m_BundleIOS = string.Empty;
	public string m_ItunesID = string.Empty;

	public int m_VersionCode = 1;

	public string m_BundleVersion = string.Empty;

	public string m_Public_key = string.Empty;
	public string m_AdMob_iOS = string.Empty;
	public string m_AdMob_Android = string.Empty;
	public string m_AppLovin = string.Empty;
	public string m_PushwoodAppId = string.Empty;
	public string m_PushwoodProjectId = string.Empty;
	public string m_MATadvertiserId = string.Empty;
	public string m_MATconversionKey = string.Empty;
	public string m_MatIdAndroid = string.Empty;
	public string m_MatIdIOS = string.Empty;
	public string m_AppLovinKey = string.Empty;
	public string m_GoogleAnalytics = string.Empty;
	public string m_AndroidAdMobBanner = string.Empty;
	public string m_AndroidAdMobInter = string.Empty;
	public string m_VungleAppId = string.Empty;
	public string m_ChartboostAppId = string.Empty;
	public string m_ChartboostAppSignature = string.Empty;
	public string m_ExtraLabelShift = string.Empty;


	public PriceManager m_priceManager = new PriceManager();
	
	static GameConfData m_Instance = null;

	public static GameConfData Instance {
		get {
			if (m_Instance != null)
				return m_Instance;
			
			// The instance is stored before Read runs, so if Read throws, later calls return it
			// partly filled without reading again.
			m_Instance = new GameConfData(); 
			
			m_Instance.Read();
			
			return m_Instance;
		}
	}

	void Read()
	{
		TextAsset config = null;

		// Outside play mode nothing is loaded and every field keeps its default.
		if (Application.isPlaying) {
			config = (TextAsset)Resources.Load("config", typeof(TextAsset));
			
			if (config != null) {

				// Each ReadString takes a 7-bit-encoded byte length followed by UTF-8 bytes, so
				// fields must be read in exactly the order they were written. A shorter file
				// throws EndOfStreamException, and trailing bytes are ignored.
				using (MemoryStream stream = new MemoryStream(config.bytes)) {

					using (BinaryReader reader = new BinaryReader(stream)) {

						m_AppName = reader.ReadString();
						m_BundleAndroid = reader.ReadString();
						m_BundleIOS = reader.ReadString();
						m_ItunesID = reader.ReadString();
						m_BundleVersion = reader.ReadString();
						// The version code is stored as text, so a non-numeric value makes
						// int.Parse throw FormatException.
						m_VersionCode = int.Parse(reader.ReadString());
						

						m_Public_key = reader.ReadString();
						m_AdMob_iOS = reader.ReadString();
						m_AdMob_Android = reader.ReadString();
						m_AppLovin = reader.ReadString();
						m_PushwoodAppId = reader.ReadString();
						m_PushwoodProjectId = reader.ReadString();
						m_MATadvertiserId = reader.ReadString();
						m_MATconversionKey = reader.ReadString();
						m_MatIdAndroid = reader.ReadString();
						m_MatIdIOS = reader.ReadString();
						m_AppLovinKey = reader.ReadString();
						// The read order differs from the declaration order here; the file's
						// order, not the declarations, decides which string lands in which field.
						m_VungleAppId = reader.ReadString();
						m_ChartboostAppId = reader.ReadString();
						m_ChartboostAppSignature = reader.ReadString();
						m_GoogleAnalytics = reader.ReadString();
						m_AndroidAdMobBanner = reader.ReadString();
						m_AndroidAdMobInter = reader.ReadString();
						m_ExtraLabelShift = reader.ReadString();
					}
				}
			} else  {
				Debug.Log("------------------------->>> config==null!!!");
			}
		}
	}
}
