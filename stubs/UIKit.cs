// Stand-in for the UI kit's widgets, which can't be had: only what the scripts call. A sprite's
// GetAtlasSprite() is its entry in its atlas, found by name.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteData
{
	public string name;
	public int x;
	public int y;
}

public class UIAtlas
{
	public Texture2D texture;
	public List<UISpriteData> spriteList = new List<UISpriteData>();
}

public class UISprite : MonoBehaviour
{
	public UIAtlas atlas;
	public string spriteName;
	public Color color;
	public int width;
	public int height;

	public UISpriteData GetAtlasSprite()
	{
		return atlas.spriteList.Find(s => s.name == spriteName);
	}
}

public class UILabel : MonoBehaviour
{
}
