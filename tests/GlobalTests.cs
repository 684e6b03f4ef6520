/*
 * Each test rebuilds the intro scene in the constructor and then works on the object Global.H
 * points to, calling Global's methods directly and reading the sources and preferences they
 * change. Sound and settings are checked through the stub AudioSource and PlayerPrefs fields. The
 * viewport test adds its own camera object and runs one engine frame so that the UIViewport can
 * set that camera's rect and size.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Sound, settings, sensors and the viewport camera, on the start's scene.
public class GlobalTests
{
	Global g;

	public GlobalTests()
	{
		Intro.Build();
		g = Global.H;
	}

	[Fact]
	public void SoundPlaysAndStops()
	{
		// The source is added to Global's own object, so it has a gameObject like any scene
		// component.
		AudioSource own = g.gameObject.AddComponent<AudioSource>();
		AudioClip cl = new AudioClip();
		g.PlayClipVolume(own, cl, 0.3f);
		Assert.True(own.isPlaying);
		Assert.Equal(0.3f, own.volume);
		Assert.Same(cl, own.clip);
		g.StopClip(own);
		Assert.False(own.isPlaying);
		Assert.Null(own.clip);
		g.PlayClipWithTime(own, cl, 2);
		Assert.Equal(2, own.time);
		g.PlayClipBGM("BGM/theme", true);
		Assert.Equal("theme", g.mBGM.clip.name);
		Assert.True(g.mBGM.isPlaying && g.mBGM.loop);
		g.StopBGM();
		Assert.False(g.mBGM.isPlaying);
		Assert.Null(g.mBGM.clip);
	}

	[Fact]
	public void SoundFallsBackToTheSharedSourceAndLeavesPlayingMusic()
	{
		AudioClip cl = new AudioClip();
		g.PlayClip(null, cl);
		Assert.Same(cl, g.mSFX.clip);
		Assert.True(g.mSFX.isPlaying);
		g.PlayClipBGM("BGM/theme", true);
		AudioClip theme = g.mBGM.clip;
		// Asking again for the clip that is already playing keeps that clip and its looping, even
		// with loop false.
		g.PlayClipBGM("BGM/theme", false);
		Assert.Same(theme, g.mBGM.clip);
		Assert.True(g.mBGM.loop);
		// A path with no '/' throws from inside PlayClipBGM, while "BGM/theme" plays.
		Assert.Throws<IndexOutOfRangeException>(() => g.PlayClipBGM("theme", true));
	}

	[Fact]
	public void SettingsAreSavedToThePreferences()
	{
		PlayerPrefs.DeleteKey("useroption");
		PlayerPrefs.DeleteKey("userosetting");
		g.SaveOption();
		g.SaveSetting();
		Assert.True(PlayerPrefs.HasKey("useroption") && PlayerPrefs.HasKey("userosetting"));
		// On the freshly built scene the saved option string is empty.
		Assert.Equal("", PlayerPrefs.GetString("useroption"));
		g.LoadOption();
		g.LoadSetting();
	}

	[Fact]
	public void SensorsComeFromTheEngineAndConnectIsLogged()
	{
		Input.acceleration = new Vector3(0.1f, -0.2f, 0.9f);
		Input.location.lastData = new LocationInfo(37.5f, 127, 30);
		Assert.Equal(new Vector3(0.1f, -0.2f, 0.9f), g.GetAccelometor());
		Assert.Equal(new Vector3(37.5f, 127, 30), g.GetLocation());
		StringWriter o = new StringWriter();
		Console.SetOut(o);
		g.gameObject.SendMessage("OnConnect", "ok");
		Assert.Equal("OnConnect = ok\n", o.ToString());
	}

	[Fact]
	public void ViewportCameraFollowsItsCorners()
	{
		GameObject go = new GameObject("viewport", typeof(Camera), typeof(UIViewport));
		UIViewport vp = go.GetComponent<UIViewport>();
		vp.topLeft = new GameObject("tl").transform;
		vp.bottomRight = new GameObject("br").transform;
		// On the main camera's 720x1280 screen: (40, 960) and (680, 320).
		vp.topLeft.localPosition = new Vector3(-0.5f, 0.5f);
		vp.bottomRight.localPosition = new Vector3(0.5f, -0.5f);
		vp.fullSize = 2;
		// Discards what the frame prints.
		Console.SetOut(new StringWriter());
		Engine.Frame(Intro.FRAME);
		Rect r = go.GetComponent<Camera>().rect;
		// With orthographicSize 1 on 1280 pixels, one world unit is 640 pixels, so x is 40 / 720,
		// y is 320 / 1280 = 0.25, width is (680 − 40) / 720 and height is (960 − 320) / 1280 =
		// 0.5.
		Assert.Equal(40 / 720f, r.x, 0.0001f);
		Assert.Equal(0.25f, r.y, 0.0001f);
		Assert.Equal(640 / 720f, r.width, 0.0001f);
		Assert.Equal(0.5f, r.height, 0.0001f);
		Assert.Equal(1, go.GetComponent<Camera>().orthographicSize, 0.0001f);
	}
}
