/*
 * Runs the tween, FPS counter, config and airplane components, mostly on a freshly reset
 * Simulation, and advances time with Simulation.Run before reading labels, sliders, audio sources,
 * the airplane's path and the receiver's lists. ValueReceiver is the target for tweens that report
 * plain values, so a test can see both the sequence of values and how often finishing was
 * signalled.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Keeps each value given to SetValue in order and counts OnValueFinish calls, so a test can tell
/// that finishing was signalled exactly once.
/// </summary>
class ValueReceiver : MonoBehaviour
{
	public List<object> got = new List<object>();
	public int finished;

	void SetValue(object v) { got.Add(v); }
	void OnValueFinish(int v) { finished++; }
}

[Collection("engine")]
public class CallerJobsTests
{
	[Fact]
	public void FpsCounterOnTheSlotsScreenWritesFramesPerSecond()
	{
		Game.Start();
		Game.Run("wait 2");
		Assert.Contains("slots/FPS/label: 30.00", GameHost.Screen());
	}

	[Fact]
	public void TweenValueWritesLabelAndSliderSendsOtherKindsAndContinuesFromItsLastValue()
	{
		Simulation.Reset();
		UILabel label = new GameObject("label").AddComponent<UILabel>();
		TweenValue.BeginUILabel(label.gameObject, label.transform, 1f, 0f, 250f, "{0:0}");
		UISlider slider = new GameObject("slider").AddComponent<UISlider>();
		TweenValue.BeginUISlider(slider.gameObject, slider.transform, 1f, 0f, 0.5f);
		ValueReceiver receiver = new GameObject("receiver").AddComponent<ValueReceiver>();
		TweenValue plain = TweenValue.Begin(new GameObject("plain"), 1f, 10f);
		plain.target = receiver.transform;
		List<object> actions = new List<object>();
		plain.ActionValue = v => actions.Add(v);
		List<float> ex = new List<float>();
		TweenValueEx.Begin(new GameObject("ex"), 1f, 8f).setValueFunction = ex.Add;
		Simulation.Run(0.5f);
		// Halfway through a one-second tween from 0 to 250, the label must read between 100 and
		// 150, which leaves room for easing.
		Assert.InRange(float.Parse(label.text), 100, 150);
		// By 1.5 seconds every tween is over, so each has its exact end value and the plain tween
		// is disabled.
		Simulation.Run(1f);
		Assert.Equal("250", label.text);
		Assert.Equal(0.5f, slider.sliderValue);
		Assert.Equal(10f, (float)receiver.got[receiver.got.Count - 1]);
		// ActionValue must get the same values, in the same order, as the target.
		Assert.Equal(receiver.got, actions);
		Assert.Equal(8f, ex[ex.Count - 1]);
		Assert.False(plain.enabled);
		// The restarted tween heads for 4 starting from its last value of 10, so 0.1 seconds in it
		// must lie between 4 and 10.
		TweenValue.Begin(plain.gameObject, 1f, 4f);
		Simulation.Run(0.1f);
		Assert.InRange((float)receiver.got[receiver.got.Count - 1], 4f, 10f);
	}

	[Fact]
	public void TweenValueIntSendsEachNumberOnceAndFinishesOnce()
	{
		Simulation.Reset();
		ValueReceiver receiver = new GameObject("receiver").AddComponent<ValueReceiver>();
		TweenValueInt.Begin(new GameObject("int"), 1f, 3, 7).target = receiver.transform;
		Simulation.Run(2f);
		// Going from 3 to 7 sends each integer once, in order, with no repeats between frames, and
		// signals finishing once.
		Assert.Equal(new object[] { 3, 4, 5, 6, 7 }, receiver.got);
		Assert.Equal(1, receiver.finished);
	}

	[Fact]
	public void TweenVolumeFadesOutSwitchingTheSourceOffAndBackOn()
	{
		Simulation.Reset();
		GameObject go = new GameObject("music");
		AudioSource source = new GameObject("source").AddComponent<AudioSource>();
		source.transform.parent = go.transform;
		TweenVolume.Begin(go, 1f, 0f);
		// Halfway through fading to 0 the source is still on; once it reaches 0 it is switched
		// off, and fading back up to 0.8 switches it on again.
		Simulation.Run(0.5f);
		Assert.True(source.enabled);
		Simulation.Run(1f);
		Assert.Equal(0f, source.volume);
		Assert.False(source.enabled);
		TweenVolume.Begin(go, 1f, 0.8f);
		Simulation.Run(1.5f);
		Assert.Equal(0.8f, source.volume, 4);
		Assert.True(source.enabled);
	}

	[Fact]
	public void AndroidConfigAnswersAndEncryptsTheUserIdByPassword()
	{
		AndroidConfig config = new AndroidConfig();
		config.getNetworkTypeName();
		Assert.False(config.isConnected());
		config.isTablet();
		// The same password gives the same id from a new instance, a different password gives a
		// different id, and the raw device id never appears in the output.
		string id = config.getEncryptedUserId("one");
		Assert.Equal(id, new AndroidConfig().getEncryptedUserId("one"));
		Assert.NotEqual(id, config.getEncryptedUserId("two"));
		Assert.DoesNotContain(SystemInfo.deviceUniqueIdentifier, id);
	}

	[Fact]
	public void AirplaneFliesTheBezierLineDrawingItAndCallsBackOnce()
	{
		Simulation.Reset();
		GameObject root = new GameObject("UI Root");
		root.AddComponent<UIRoot>();
		// The plane is given a UI Root with an Anchor child to fly under.
		new GameObject("Anchor").transform.parent = root.transform;
		BezierLine line = new GameObject("line").AddComponent<BezierLine>();
		line.AddPoint(new Vector3(100, 0, 0));
		line.AddPoint(new Vector3(100, 100, 0));
		UIAtlas atlas = new GameObject("atlas").AddComponent<UIAtlas>();
		atlas.texture = new Texture2D(64, 64);
		atlas.spriteList.Add(new UIAtlas.Sprite { name = "dot", outer = new Rect(0, 0, 16, 16) });
		UIBezierLineSprite sprite = new GameObject("trail").AddComponent<UIBezierLineSprite>();
		sprite.atlas = atlas;
		sprite.spriteName = "dot";
		AirPlaneController plane = new GameObject("plane").AddComponent<AirPlaneController>();
		int finished = 0;
		// Flies the line from point 0 to point 1; the callback must not run mid-flight and must
		// run exactly once when the plane reaches the end.
		plane.StartFly(sprite, line, 0, 1, () => finished++);
		Simulation.Run(2f);
		Assert.Equal(0, finished);
		Assert.True(plane.transform.localPosition.x > 0 && plane.transform.localPosition.x < 100);
		Simulation.Run(10f);
		Assert.Equal(1, finished);
		Assert.Equal(new Vector3(100, 100, 0), plane.transform.localPosition);
		// The trail holds 2 * 49 * 4 = 392 vertices, each with a uv, and its last vertex ends
		// within 10 units of the final point.
		Assert.Equal(2 * 49 * 4, sprite.verts.size);
		Assert.Equal(sprite.verts.size, sprite.uvs.size);
		Assert.True((sprite.verts.buffer[sprite.verts.size - 1] - new Vector3(100, 100, 0)).magnitude < 10f);
	}
}
