// Stand-in for NGUI's input side: UICamera (the current camera and touch), UIEventListener (OnClick, which the
// Player delivers by SendMessage, calls onClick), RealTime, UIScrollView and UIDragScrollView.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static Camera currentCamera { get { return Camera.main; } }

	// Made by NGUIHost, so that its reset (a fresh touch for each run) is registered before a touch is used.
	public static MouseOrTouch currentTouch = NGUIHost.NewTouch();
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}
}

public class RealTime : MonoBehaviour
{
	public static float time { get { return Time.realtimeSinceStartup; } }
}

public class UIScrollView : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}
