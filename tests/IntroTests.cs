/*
 * Drives the intro as the console host does, through Intro.Build and Intro.Command, and captures
 * the console to check what is sent to the phone's activity and where the cursor sits on the
 * board. The engine's object list, input, Global.H and the quit flag are static and shared, so the
 * assembly attribute runs the tests one at a time. Run rebuilds the scene before each set of
 * commands, and Global's object survives that rebuild.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the scene itself does, run from the start with its typed commands.
public class IntroTests
{
	/// <summary>
	/// Holds everything printed in a test, across several Runs, so EndsWith looks only at the
	/// latest calls.
	/// </summary>
	StringWriter mOut = new StringWriter();

	// The start's scene after its first frame, with no tilt left from an earlier test.
	void Run(params string[] commands)
	{
		Console.SetOut(mOut);
		Intro.Build();
		Global.H.onSensorChanged("0:0:0");
		Engine.Frame(Intro.FRAME);
		foreach (string c in commands) Intro.Command(c);
	}

	static void AssertCursorAt(float x, float y)
	{
		Vector3 p = GameObject.Find("cursor").transform.localPosition;
		// Positions are in board pixels and may differ by up to half a pixel.
		Assert.Equal(x, p.x, 0.5f);
		Assert.Equal(y, p.y, 0.5f);
	}

	[Fact]
	public void StartMakesOneGlobalAndSendsTheStartColourAndBrightness()
	{
		Run();
		// A second build must not add a second GLOBAL.
		Run();
		GameObject global = Assert.Single(GameObject.sAll, g => g.name == "GLOBAL");
		Assert.NotNull(global.GetComponent<AudioListener>());
		Assert.Same(Global.H, global.GetComponent<Global>());
		Assert.Same(GameObject.Find("debugtxt").GetComponent<UILabel>(), Global.H.mDebugLb);
		Assert.EndsWith("currentActivity.OnColor(123, 0, 131)\ncurrentActivity.OnBright(0.5)\n", mOut.ToString());
	}

	[Fact]
	public void TiltMovesTheCursorRightAndDown()
	{
		// 0.5 rad is 29 degrees: 29 / 128 world units, 145 screen pixels, a second; 61 frames here.
		Run("send GLOBAL onSensorChanged 0:0.5:0.5", "wait 1");
		// The send command runs one frame and "wait 1" runs sixty more, so the cursor moves 145 ×
		// 61 / 60 ≈ 147.4 pixels: 340 + 147.4 across and −350 − 147.4 down.
		AssertCursorAt(487.4f, -497.4f);
		Assert.EndsWith("currentActivity.OnColor(177, 0, 77)\ncurrentActivity.OnBright(0.28320938)\n", mOut.ToString());
		// A phone set to a language that writes 0,5 still sends 0.5.
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		Global.H.onSensorChanged("0:0.5:0.5");
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The comma culture still gives 29, so parsing does not follow the current culture.
		Assert.Equal(29, Global.rotateData.pitch);
	}

	[Fact]
	public void TiltHasADeadZoneAndStopsAtTheBoardsEdges()
	{
		Run("send GLOBAL onSensorChanged 0:0.07:-0.07", "wait 1");
		// About four degrees of tilt stays inside the dead zone, so the cursor stays at the
		// centre.
		AssertCursorAt(340, -350);
		Run("send GLOBAL onSensorChanged 0:1.5:1.5", "wait 5");
		// The cursor's parent sits at (−340, 350), so the board spans 0 to 680 across and −10 (340
		// − 350) to −690 down.
		AssertCursorAt(680, -690);
		Intro.Command("send GLOBAL onSensorChanged 0:-1.5:-1.5");
		Intro.Command("wait 5");
		AssertCursorAt(0, -10);
		// Called directly, the parse errors reach the caller; sent through SendMessage they would
		// only be logged.
		Assert.Throws<IndexOutOfRangeException>(() => Global.H.onSensorChanged("0:1"));
		Assert.Throws<FormatException>(() => Global.H.onSensorChanged("0:a:1"));
	}

	[Fact]
	public void ColourIsTheAtlasPixelUnderTheCursorAndOffAtlasColumnsAreSkipped()
	{
		Run();
		UISprite board = GameObject.Find("hueboard").GetComponent<UISprite>();
		Cursor cursor = GameObject.Find("cursor").GetComponent<Cursor>();
		// Column 100 + 340 * 0.731 = 348.
		board.GetAtlasSprite().x = 100;
		cursor.ColorUpdate();
		Color c = board.atlas.texture.GetPixel(348, 0);
		Assert.Equal(c, cursor.mSpr.color);
		string sent = $"currentActivity.OnColor({(int)(c.r * 255)}, 0, {(int)(c.b * 255)})\n";
		Assert.EndsWith(sent, mOut.ToString());
		// Both offsets put the column outside the 512-pixel texture, so the colour and the last
		// OnColor stay as before.
		board.GetAtlasSprite().x = 300;
		cursor.ColorUpdate();
		board.GetAtlasSprite().x = -300;
		cursor.ColorUpdate();
		Assert.Equal(c, cursor.mSpr.color);
		Assert.EndsWith(sent, mOut.ToString());
	}

	[Fact]
	public void ResetButtonPutsTheBrightnessBackToFull()
	{
		Run("click bt_reset_br");
		AssertCursorAt(340, -10);
		Assert.EndsWith("currentActivity.OnBright(1)\n", mOut.ToString());
	}

	[Fact]
	public void DragMovesTheCursorOnlyWhenThePressLandsOnIt()
	{
		Run("press 100 1000", "drag 200 900", "release");
		// The cursor's 60-pixel box spans screen 330 to 390 and 610 to 670, so a press at (100,
		// 1000) misses it. A press at (370, 650) lands on it and drags it by (100, −100); the drag
		// after the release is ignored.
		AssertCursorAt(340, -350);
		Run("press 370 650", "drag 470 550", "release", "drag 600 300", "wait 0.1");
		AssertCursorAt(440, -450);
	}

	[Fact]
	public void OtherButtonsOpenTheStorePage()
	{
		Run("click bt_store");
		Assert.Contains("OpenURL http://market.studio.example/", mOut.ToString());
	}

	[Fact]
	public void BackKeysQuitTheStart()
	{
		Console.SetOut(mOut);
		// Escape quits during its frame, so Main stops before it reads the click.
		Console.SetIn(new StringReader("key Escape\nclick bt_store\n"));
		Intro.Main();
		Assert.DoesNotContain("OpenURL", mOut.ToString());
		Run("key Backspace");
		Assert.True(Application.mQuit);
	}
}
