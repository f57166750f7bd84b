/*
 * Shows frames per second on an NGUI label, recomputed each time updateInterval seconds of
 * unscaled real time have passed.
 */
using System.Reflection;
using UnityEngine;

[Obfuscation(Exclude = true)]
public class FPSCounter : MonoBehaviour
{
    public float updateInterval = 0.5f;
    private double lastInterval;
    private int frames = 0;
    private float fps;
	
	public UILabel label;

    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }
	
	void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // 31 frames over 0.52 s give 59.615, which f2 formats as "59.62".
            fps = frames / (timeNow - (float)lastInterval);
            frames = 0;
            lastInterval = timeNow;
			label.text = fps.ToString("f2");
		}
    }
}
