// The start: plays the engine's part. Builds the intro scene's objects in code, as the scene holds
// them, then reads one command a line from standard input and runs a frame after each.
using System;
using System.Linq;
using UnityEngine;

public static class Intro
{
	public const float FRAME = 1 / 60f;

	public static void Main()
	{
		Build();
		Engine.Frame(FRAME);
		string line;
		while (!Application.mQuit && (line = Console.ReadLine()) != null) Command(line);
	}

	public static void Build()
	{
		Engine.NewScene();
		Application.mQuit = false;
		Screen.width = 720;
		Screen.height = 1280;

		GameObject cam = new GameObject("Camera", typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.localPosition = new Vector3(0, 0, -10);
		cam.GetComponent<Camera>().orthographicSize = 1;

		// One local unit of the UI root is one screen pixel.
		Transform root = new GameObject("UI Root").transform;
		root.localScale = new Vector3(2f / Screen.height, 2f / Screen.height, 1);

		// The board's art is missing: a placeholder gradient, another colour in each column.
		Texture2D tex = new Texture2D(512, 1);
		for (int x = 0; x < 512; x++) tex.SetPixel(x, 0, new Color(x / 511f, 0, 1 - x / 511f));
		UIAtlas atlas = new UIAtlas { texture = tex };
		atlas.spriteList.Add(new UISpriteData { name = "hue", x = 0, y = 3 });
		UISprite board = Child("hueboard", root, 0, 0, typeof(UISprite)).GetComponent<UISprite>();
		board.atlas = atlas;
		board.spriteName = "hue";
		board.width = 680;
		board.height = 680;

		// The cursor's parent sits at the board's top-left; the cursor starts at the board's centre.
		Transform pos = Child("cursor_pos", root, -340, 350).transform;
		GameObject go = Child("cursor", pos, 340, -350, typeof(UISprite), typeof(BoxCollider2D), typeof(Cursor));
		go.tag = "CURSOR";
		go.GetComponent<BoxCollider2D>().size = new Vector3(60, 60);
		Cursor cursor = go.GetComponent<Cursor>();
		cursor.mSpr = go.GetComponent<UISprite>();
		cursor.mSprBoard = board;

		Child("debugtxt", root, 0, 600, typeof(UILabel));
		Child("bt_reset_br", root, -200, -500);
		Child("bt_store", root, 200, -500);
		scn_intro intro = Child("scn_intro", root, 0, 0, typeof(scn_intro)).GetComponent<scn_intro>();
		intro.mHueBoard = board;
		intro.mCursor = cursor;
	}

	static GameObject Child(string name, Transform parent, float x, float y, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	public static void Command(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		switch (w.FirstOrDefault())
		{
			case "send":
				GameObject.Find(w[1]).SendMessage(w[2], w[3]);
				break;
			case "press":
				Input.mMouseDown = true;
				Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]));
				break;
			case "drag":
				Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]));
				break;
			case "release":
				Input.mMouseUp = true;
				break;
			case "key":
				Input.mKeyDown = Enum.Parse<KeyCode>(w[1]);
				break;
			// As the UI kit's button does: the button's object is sent to the scene's handler.
			case "click":
				GameObject.Find("scn_intro").SendMessage("OnClickButton", GameObject.Find(w[1]));
				break;
			case "wait":
				frames = (int)MathF.Round(float.Parse(w[1]) / FRAME);
				break;
		}
		for (int i = 0; i < frames && !Application.mQuit; i++) Engine.Frame(FRAME);
	}
}
