/*
 * Fades an AudioSource's volume between from and to. The source is looked up lazily, first on this
 * object and then on its children, and the tweener disables itself if none is found. Begin starts
 * the fade from the current volume.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Volume")]
public class TweenVolume : UITweener
{
	public float from;

    AudioSource mSource;
	
	public float to = 1f;

    public AudioSource audioSource
    {
        get
        {
            if (mSource == null)
            {
                mSource = audio;

                if (mSource == null)
                {
                    mSource = GetComponentInChildren<AudioSource>();

                    if (mSource == null)
                    {
                        if (Utils.debug)
                            Debug.LogError("TweenVolume needs an AudioSource to work with", this);
                        enabled = false;
                    }
                }
            }
            return mSource;
        }
    }

    public float volume
    {
        get
        {
            return audioSource.volume;
        }
        set
        {
            audioSource.volume = value;
        }
    }

	protected override void OnUpdate (float factor)
	{
		volume = from * (1f - factor) + to * factor;
		// Switching the source off at or below 0.01 silences a faded-out sound, and it comes back
		// on once a fade-in passes that level.
		mSource.enabled = mSource.volume > 0.01f;
	}

    static public TweenVolume Begin(GameObject go, float duration, float targetVolume)
    {
        TweenVolume comp = Begin<TweenVolume>(go, duration);
        comp.from = comp.volume;
        comp.to = targetVolume;
        return comp;
    }
}
