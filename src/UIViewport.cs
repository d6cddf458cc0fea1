using UnityEngine;

/// <summary>
/// This script lets you manipulate the existing camera
/// to show the specified rectangular region. It's useful for displaying mini-map views.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 x = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 y = sourceCamera.WorldToScreenPoint(bottomRight.position);

			x.x /= Screen.width;
			y.x /= Screen.width;
			x.y /= Screen.height;
			y.y /= Screen.height;

			// Screen y grows upward, so the bottom-right point gives the lower edge and the
			// top-left gives the height. For example, y values of 0.7 and 0.2 give y 0.2 and
			// height 0.5.
			Rect rect = new Rect(x.x, y.y, (y.x - x.x), (x.y - y.y));

			float size = fullSize * rect.height;

			// Assigning only on change leaves the camera untouched on frames where nothing moved.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
