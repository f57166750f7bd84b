// Stand-in for UnityEngine's assets and built-in components: blank holders of their fields (no audio, rendering or physics).
using System;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;
		/// <summary>
		/// Play, Stop and PlayOneShot do nothing here; Unity's play or stop the sound.
		/// </summary>
		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// Keeps the size of a PNG; other data is refused
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			return true;
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader, where Unity returns null for an unknown name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; }
	}

	public class Light : Behaviour { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { using (var r = new System.IO.StreamReader(new System.IO.MemoryStream(bytes), true)) return r.ReadToEnd(); } }
	}
}
