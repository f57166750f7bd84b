// Stand-in for NGUI's widgets: they hold their data and build their geometry on MarkAsChanged; nothing is drawn (a widget's size is its transform's scale, as in NGUI 2).
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public BetterList<Vector3> verts;
	public BetterList<Vector2> uvs;
	public BetterList<Color> cols;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	/// <summary>
	/// Rebuilds the geometry at once into fresh lists; NGUI only marks the widget changed and its
	/// panel rebuilds later.
	/// </summary>
	public void MarkAsChanged()
	{
		verts = new BetterList<Vector3>();
		uvs = new BetterList<Vector2>();
		cols = new BetterList<Color>();
		OnFill(verts, uvs, cols);
	}

	public virtual void MakePixelPerfect() {}

	public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols) {}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
	protected Rect mOuterUV;

	public UIAtlas.Sprite sprite
	{
		get { return atlas != null ? atlas.GetSprite(spriteName) : null; }
		set { spriteName = value != null ? value.name : null; }
	}

	public override void MakePixelPerfect()
	{
		UIAtlas.Sprite s = sprite;
		if (s != null) transform.localScale = new Vector3(s.outer.width, s.outer.height, 1f);
	}
}

/// <summary>
/// Fills no geometry here, while NGUI's label builds glyph quads from its font.
/// </summary>
public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public UIFont font;
	public string text = "";
	public Effect effectStyle;
	public Color effectColor = Color.black;
}

public class UITexture : UIWidget
{
	public Material material;

	public override void MakePixelPerfect()
	{
		Texture t = material != null ? material.mainTexture : null;
		if (t != null) transform.localScale = new Vector3(t.width, t.height, 1f);
	}
}

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name;
		public Rect outer;
	}

	public Texture texture;
	public List<Sprite> spriteList = new List<Sprite>();

	public Sprite GetSprite(string name)
	{
		return spriteList.Find(s => s.name == name);
	}
}

public class UIFont : MonoBehaviour {}

public class BetterList<T>
{
	public T[] buffer;
	public int size;

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) System.Array.Resize(ref buffer, size < 16 ? 32 : size * 2);
		buffer[size++] = item;
	}
}

public static class NGUIMath
{
	public static Rect ConvertToTexCoords(Rect rect, int width, int height)
	{
		if (width == 0 || height == 0) return rect;
		return new Rect(rect.x / width, 1f - rect.yMax / height, rect.width / width, rect.height / height);
	}
}

public static class NGUITools
{
	/// <summary>
	/// Plays on an object of its own named NGUITools Sound, not on the scene's AudioListener object
	/// as NGUI does.
	/// </summary>
	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		if (clip == null || volume < 0.01f) return null;
		GameObject go = GameObject.Find("NGUITools Sound");
		if (go == null) go = new GameObject("NGUITools Sound");
		AudioSource source = go.GetComponent<AudioSource>();
		if (source == null) source = go.AddComponent<AudioSource>();
		source.pitch = pitch;
		source.PlayOneShot(clip, volume);
		return source;
	}
}
