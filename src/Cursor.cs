/*
 * Moves a cursor across a colour board and reports what lies under it. The cursor is moved by
 * device tilt from Global.rotateData in Update, or by the drag calls. After every move its
 * position is clamped to the board, the texture pixel under it becomes the cursor colour, and the
 * colour and a brightness from its height go to Global.H. Start has to run before any move,
 * because it fills the texture and the bounds.
 */
using UnityEngine;

public class Cursor : MonoBehaviour 
{
	private Vector3 grabOffset;
	public UISprite mSpr;
	public UISprite mSprBoard;
	private Texture2D t2d;

	public Vector2 minPos;
	public Vector2 maxPos;

	void Start () 
	{
		t2d = mSprBoard.atlas.texture as Texture2D;

		// Built in Start, minPos is the top-left corner and maxPos the bottom-right, so its y is
		// the larger one; checkMinMax relies on this.
		minPos = transform.TransformVector(new Vector3(-340, 340));
		maxPos= transform.TransformVector(new Vector3(340, -340));

		ColorUpdate();
		BrightUpdate();
	}

	void Update () 
	{
		float p = Mathf.Abs(Global.rotateData.pitch);
		float r = Mathf.Abs(Global.rotateData.roll);
		// Tilt of 4 degrees or less on an axis is treated as no tilt.
		float gap = 4;

		if (p > gap)
			p = Global.rotateData.pitch/128*Time.deltaTime;
		else
			p = 0;

		if (r > gap)
			r = Global.rotateData.roll / 128 * Time.deltaTime;
		else
			r = 0;

		if (p == 0 && r == 0) return;

		transform.Translate(new Vector3(r, -p, 0), Space.Self);
		transform.position = checkMinMax(transform.position);

		ColorUpdate();
		BrightUpdate();
	}


	public void ColorUpdate()
	{
		// The column is the sprite's atlas x plus the scaled local x: atlas x 100 and local x 200
		// give 100 + 146.2, which is column 246. The row stays fixed at the sprite's atlas y minus
		// 3.
		int x = (int)(mSprBoard.GetAtlasSprite().x + (transform.localPosition.x * 0.731f));
		int y = mSprBoard.GetAtlasSprite().y-3;

		if (x < 0 || x>=512) return;

		Color c = t2d.GetPixel(x, y);
		mSpr.color = c;
		
		Global.H.OnColor(c);
	}
	
	public void BrightUpdate()
	{
		// Local y of -10 gives 1 and local y of -690 gives 0; SetBright applies the inverse.
		float v = 1 + ((transform.localPosition.y + 10) / 680);
		Global.H.OnBright(v);
	}
	
	public void MoveStart(Vector3 pos)
	{
		// The drag calls add this offset so that the cursor keeps its distance from the pointer.
		grabOffset = transform.position - pos;
		grabOffset = checkMinMax(grabOffset);

		ColorUpdate();
		BrightUpdate();
	}

	public void MovingByWorld(Vector3 pos)
	{
		transform.position = checkMinMax(pos+ grabOffset);

		ColorUpdate();
		BrightUpdate();
	}
	
	public void MovingByLocal(Vector3 pos)
	{
		// The position is converted from the parent's local space to world space before the offset
		// is added.
		transform.position = checkMinMax(transform.parent.TransformPoint(pos) + grabOffset);
		
		ColorUpdate();
		BrightUpdate();
	}

	public Vector3 checkMinMax(Vector3 pos)
	{
		if(pos.x<minPos.x)
		{
			pos.x = minPos.x;
		}
		else if(pos.x>maxPos.x)
		{
			pos.x = maxPos.x;
		}

		// The y comparisons are reversed because minPos.y is the upper limit.
		if(pos.y>minPos.y)
		{
			pos.y = minPos.y;
		}
		else if(pos.y<maxPos.y)
		{
			pos.y = maxPos.y;
		}

		return pos;
	}

	public void SetBright(float v)
	{

		float t = 1 - v;
		Vector3 p = transform.localPosition;
		p.y = -10 - (t * 680);
		transform.localPosition = p;

		Global.H.OnBright(v);
	}
}
