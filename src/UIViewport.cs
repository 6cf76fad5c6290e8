using UnityEngine;

/// <summary>
/// Attaching this script to a camera will keep its viewport in sync with the specified target transforms.
/// sourceCamera의 transform.position값을 이용.
/// </summary>
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof (Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	private Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			if (topLeft.gameObject.activeInHierarchy)
			{
				//화면에서 topLeft.position을 world -> screen position 으로 이동하였을때 screen연산을수행한다.
				Vector3 pos = sourceCamera.WorldToScreenPoint(topLeft.position);
				Vector3 bPos = sourceCamera.WorldToScreenPoint(bottomRight.position);
				// Converts to normalized viewport coordinates; screen y grows upward, so the
				// bottom edge comes from bottomRight. E.g. on 1000x1000, (100,500) and (300,200)
				// give (0.1, 0.2, 0.2, 0.3).
				Rect rect = new Rect(pos.x / Screen.width, bPos.y / Screen.height, (bPos.x - pos.x) / Screen.width, (pos.y - bPos.y) / Screen.height);
				// A rect height of 0.3 with fullSize 1 gives size 0.3.
				float size = fullSize * rect.height;

				if (rect != mCam.rect)
					mCam.rect = rect;
				
				if (mCam.orthographicSize != size)
					mCam.orthographicSize = size;

				mCam.enabled = true;
			}
			else mCam.enabled = false;
		}
	}
}
