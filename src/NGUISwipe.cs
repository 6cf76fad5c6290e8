/*
 * Turns NGUI drags into left or right swipe messages sent to target. A press arms the detector,
 * and a swipe or the release disarms it, so one press sends at most one swipe message.
 */
using UnityEngine;

public class NGUISwipe : MonoBehaviour {
	public GameObject target;
	public string OnSwipeLeft = "OnSwipeLeft";
	public string OnSwipRight = "OnSwipRight";

	bool swipeOk = true;
	public void OnPress (bool isPressed)
	{
		if (isPressed) {
					swipeOk = true;
				} else {
			swipeOk = false;
				}
		}


	public void OnDrag(Vector2 delta)
	{
	
		if (!swipeOk)
			return;
		

		
		
		// A drag step counts as a swipe when it moves more than 16 horizontally and less than 10
		// vertically; message names one character long or empty are treated as unset.
		if(delta.x  > 16 && Mathf.Abs(delta.y) < 10 && target!=null && OnSwipRight.Length>1 )  
			{
			target.SendMessage((OnSwipRight), gameObject, SendMessageOptions.DontRequireReceiver);
			swipeOk = false;
			}
		if(delta.x  < -16 && Mathf.Abs(delta.y) < 10 && target!=null && OnSwipeLeft.Length>1)  {
			target.SendMessage((OnSwipeLeft), gameObject, SendMessageOptions.DontRequireReceiver);
			swipeOk = false;
		}
	}

}
