/*
 * Sets this camera's viewport to the screen area between two marker transforms, as seen through a
 * source camera. In each LateUpdate it projects both corners to the screen and normalises them to
 * a 0..1 rectangle. The orthographic size follows the rectangle's height, and a value is written
 * only when it changes.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start()
	{
		mCam = this.GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// On a 1000x1000 screen, a top-left of (100,500) and a bottom-right of (300,200) give
			// a rect of (0.1, 0.2, 0.2, 0.3).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			float hw = fullSize * rect.height;
			if(rect != mCam.rect) mCam.rect = rect;
			if(mCam.orthographicSize != hw) mCam.orthographicSize = hw;
		}
	}
}
