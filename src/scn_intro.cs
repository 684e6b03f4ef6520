/*
 * Drives the intro scene: Escape or Backspace quits, and a mouse press on a 2D object tagged
 * CURSOR lets the user drag the cursor. The press picks the object with a 2D raycast, later frames
 * pass world positions to the cursor while the button is held, and release ends the drag.
 */
using UnityEngine;

public class scn_intro : scn_base {
	public bool isInit = false;
	public UISprite mHueBoard;
	public Cursor	mCursor;
	
	public Vector2 HUESIZE;

	private bool	isMove = false;
	private bool 	isSelectedCursor = false;
	
	private Vector3	pressPos;
	
	
	void Start () 
	{
		HUESIZE = new Vector2(mHueBoard.width,mHueBoard.height);
		Global.H.mDebugLb=GameObject.Find("debugtxt").GetComponent<UILabel>();
	}

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace))		{
			Application.Quit();
			return;
		}

		// isMove is set even when nothing is hit, so the release branch still clears both flags.
		if (Input.GetMouseButtonDown(0)){
			pressPos = Input.mousePosition;
			GameObject target =	GetClickedObjectLen2D(Input.mousePosition,Camera.main);
			
			if(target!=null){
				Debug.Log("target1 = "+target);
				if(target.tag.Equals("CURSOR"))
				{
					isSelectedCursor = true;
					mCursor.MoveStart(Camera.main.ScreenToWorldPoint(Input.mousePosition));
				}
				else{
					isSelectedCursor = false;
				}
			}
			
			isMove = true;
		}
		else if(isMove && Input.GetMouseButtonUp(0)){
			isMove = false;
			isSelectedCursor = false;	
		}
		else if(isMove && isSelectedCursor)
		{
			mCursor.MovingByWorld(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		}
	}

	public void OnClickButton(GameObject go){
		if(go.name.Equals("bt_reset_br"))
		{
			mCursor.SetBright(1);	
		}
		else{
			Application.OpenURL("http://market.studio.example/an/com.studio.motionlight");
		}
	}

	public static GameObject GetClickedObjectLen(out RaycastHit hit,Vector3 pos,Camera cam,float distance)
	{
		GameObject target = null;
		Ray ray = cam.ScreenPointToRay(pos);
		// When nothing is hit within distance, null is returned.
		if (Physics.Raycast(ray,out hit, distance))
		{
			target = hit.collider.gameObject;
		}
		return target;
	}

	public static GameObject GetClickedObjectLen2D(Vector3 pos,Camera cam)
	{
		GameObject target = null;
		Ray ray = cam.ScreenPointToRay(pos);
		RaycastHit2D hit2d = Physics2D.GetRayIntersection (ray, Mathf.Infinity);
		// A ray crossing no 2D collider leaves collider null, so null is returned.
		if (null != hit2d.collider)
		{
			target = hit2d.collider.gameObject;
		}
		return target;
	}
	


}
