/*
 * Sends message to target when a press begins; releases are ignored.
 */
using UnityEngine;

public class TouchPanel : MonoBehaviour {
	
	public GameObject target;
	public string message="OnTouch";

	public void OnPress(bool isPressed)
	{
		if(isPressed)
		target.SendMessage(message,gameObject,SendMessageOptions.DontRequireReceiver);
	}

}
