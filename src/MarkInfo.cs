/*
 * Holds a reel symbol read from JSON, plus its optional animation data, and attaches each to a
 * UIAtlas either by download or from the slot controller's shared atlases. DownloadAtlas stores
 * the callback and requests the atlas. OnAtlasDownloaded keeps the atlas only when the names
 * match, starts the animation atlas download, and then invokes the callback whether or not an
 * atlas arrived.
 */
using UnityEngine;

[System.Serializable]
public class MarkInfo
{
	public int id;
	public string spriteName = string.Empty;
	public string atlas_name = string.Empty;
	public UIAtlas spriteAtlas;
	public AnimationInfo animationInfo;
	public RationInfo rationInfo;
	public EExtraMarkType markType;
	public float chance;
	/// <summary>
	/// Defaults to 1 when JSON has no multiple, so the mark leaves a line's product unchanged.
	/// </summary>
	public int multiple = 1;
	private System.Action OnEndInit;
	public MarkInfo(OnePF.JSON json)
	{
		id = json.ToInt("id");
		spriteName = json.ToString("name");
		atlas_name = json.ToString("atlas");
		if(json.fields.ContainsKey("extra"))
		{
			markType = (EExtraMarkType)System.Enum.Parse(typeof(EExtraMarkType), json.ToString("extra"), true); 
		}
		if(json.fields.ContainsKey("chance"))
		{
			chance = json.ToFloat("chance");
		}
		if(json.fields.ContainsKey("multiple"))
		{
			multiple = json.ToInt("multiple");
		}
	
	}

	public bool have_animation { get { return !(animationInfo == null); } }

	public bool CanInsert()
	{
		// A chance of 0.25 passes about a quarter of the time, and 1 or more always passes.
		return (Random.Range(0f, 1f) <= chance);
	}

	public void DownloadAtlas(System.Action OnEndInit)
	{
		this.OnEndInit = OnEndInit;
		ResourcesDownloader.Download(GetAtlasName(), EResourceType.atlas, OnAtlasDownloaded);
	}

	void OnAtlasDownloaded(object sender, System.EventArgs e)
	{
		if(sender is UIAtlas)
		{
			if(((UIAtlas)sender).name == GetAtlasName())
			{
				spriteAtlas = (UIAtlas)sender;
			}
			if(have_animation)
			{
				animationInfo.DownloadAtlas();
			}
		}
		// The callback does not wait for the animation atlas download.
		if(OnEndInit != null)
			OnEndInit.Invoke();
	}

	string GetAtlasName()
	{
		return atlas_name;
	}

	public void SetAtlas()
	{
		spriteAtlas = UISlotController.instance.marksAtlas;
		if(have_animation)
		{
			animationInfo.SetAtlas();
		}
	}
}

public class AnimationInfo
{
	public int id;
	public string sprite = string.Empty;
	public string atlas_name = string.Empty;
	public UIAtlas atlas;
	public string prefix = string.Empty;
	public float dy;
	public AnimationInfo(OnePF.JSON json)
	{
		id = json.ToInt("id");
		sprite = json.ToString("sprite");
		atlas_name = json.ToString("atlas");
		prefix = json.ToString("prefix");
	}

	public void DownloadAtlas()
	{
		// An empty atlas name skips the download and leaves atlas unset.
		if(atlas_name != string.Empty)
		{
			ResourcesDownloader.Download(atlas_name, EResourceType.atlas, OnAtlasDownloaded);
		}
	}

	void OnAtlasDownloaded(object sender, System.EventArgs e)
	{
		if(!(sender is UIAtlas)) return;

		if(((UIAtlas)sender).name == atlas_name)
		{
			atlas = (UIAtlas)sender;
		}
	}

	public void SetAtlas()
	{
		atlas = UISlotController.instance.bonusAtlas;
	}
}
