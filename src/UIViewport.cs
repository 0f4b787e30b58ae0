using UnityEngine;

/// <summary>
/// Attaching this script to a camera will create a viewport rectangle on the screen and clip the camera's view accordingly.
/// It's useful for displaying mini-maps or reflections, for example.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;

	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;

		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom-right corner supplies the rect's bottom edge
			// and tl.y - br.y is its height.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			// Orthographic size follows the height fraction, e.g. fullSize 1 and height 0.25 give
			// 0.25.
			float scale = fullSize * rect.height;

			// Assign only on change to avoid resetting the camera each frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != scale)  mCam.orthographicSize = scale;
		}
	}
}
