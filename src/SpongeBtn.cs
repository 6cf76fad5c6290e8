/*
 * Gives an NGUI element button feedback and forwards its clicks. Pressing tints the label, and
 * either tints and enlarges the sprite or swaps in the pressed sprite. Dragging off the collider
 * or releasing restores the resting look. Awake caches the collider, sprite, label, their starting
 * colours and the starting scale, and the restore path relies on these. A click sends message to
 * target and plays the button sound. setEnabled and setDisable both toggle the collider and dim
 * the sprite to half alpha.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;



public class SpongeBtn : MonoBehaviour {
	
	public GameObject target;
	
	
	public string message = "OnClick";
	public bool IsButton =true;
	public bool ButtonSize =true;
	public bool Disabled= false;
	
	private BoxCollider2D boxcollider;
	
	public Color originColor = Color.white;
	public Color focusedColor = Color.white;
	public Color pressedColor = Color.white;
	
		
	public UI2DSprite ui2DSprite;
	
	public Sprite pressed;
	public Sprite normal;
	public Sprite focused;

	private float scalerate = 1.06f;
	private float duration= 0.1f;
	
	

	private Vector3 scale;

	private bool focus;

	public bool ChangeTextColor=false;	
	public bool ChangeImageColor=false;

	private Color changedColor = Color.white; 
	
	public bool soundOn = true;
	UILabel label;
	public Color originalColor;
	
	


	public Dictionary <string,string> keep;

	void Awake ()
	{
		boxcollider = GetComponentInChildren <BoxCollider2D> ();

		if(ui2DSprite == null)
					ui2DSprite =  GetComponentInChildren <UI2DSprite> ();

		label = GetComponentInChildren<UILabel>();

		if (label != null)
				originalColor = label.color;

		if(ui2DSprite !=null)
						originColor = ui2DSprite.color;
						
		if(IsButton)
		{
		// The current sprite is saved as normal so the pressed-sprite swap can be undone. Scale is
		// recorded only for buttons, since only the button path scales.
		if(pressed != null && ui2DSprite !=null)
						normal = ui2DSprite.sprite2D;
				scale = transform.localScale;
				}


	}
	public void OnDrag(Vector2 delta)
	{
		if (IsButton)
		{


			// Casts from the current NGUI touch into 2D physics up to 10 units. If the hit is not
			// this object, the finger has left the button and the resting look is restored
			// mid-drag.
			Ray r = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
			RaycastHit2D res = Physics2D.GetRayIntersection(r, 10f);
			if (!(res.collider != null && res.collider.gameObject.Equals(gameObject)))
			{
				OnDragOut();
			}
		}
	}



	public void setEnabled(bool _enable)
	{
		
		// This is setDisable with the flag inverted. Both fall back to a sprite on this object
		// only, while Awake searches children.
		Disabled = !_enable;



		if(boxcollider==null)
						boxcollider = GetComponentInChildren <BoxCollider2D> ();
		boxcollider.enabled = _enable;

		if(ui2DSprite == null)
						ui2DSprite = GetComponent <UI2DSprite>();

		if(Disabled)
						ui2DSprite.alpha  = 0.5f;
				else
						ui2DSprite.alpha  = 1f;

						}

	public void setDisable(bool _disble)
	{

		Disabled = _disble;

		if(boxcollider==null)
						boxcollider = GetComponentInChildren <BoxCollider2D> ();
		boxcollider.enabled = !_disble;
		
		if(ui2DSprite == null)
						ui2DSprite = GetComponent <UI2DSprite>();
		
		
		if(Disabled)
						ui2DSprite.alpha  = 0.5f;
		else
						ui2DSprite.alpha  = 1f;

		
	}

	private void OnDragOut()
	{
		
		// With no pressed sprite, the tint is restored according to focus and the scale is reset.
		// Otherwise the normal sprite is put back. Alpha is reapplied each time because assigning
		// a colour overwrites it.
		if(label!=null){  label.color = originalColor;}
		
	
		if(pressed == null)
		{
			if(ui2DSprite!=null && ChangeImageColor)
			{
				if (focus)
								ui2DSprite.color = focusedColor;
						else
								ui2DSprite.color = originColor;
				if(Disabled)
								ui2DSprite.alpha  = 0.5f;
						else
								ui2DSprite.alpha  = 1f;
			}
					
			if(ButtonSize)
			{
				if(ui2DSprite!=null)
						ui2DSprite.transform.DOScale(scale,duration);
				else
					transform.DOScale(scale, duration);
		}

		}else{
			if(ui2DSprite!=null)
			{
				ui2DSprite.sprite2D = normal;
				if(Disabled)
					ui2DSprite.alpha  = 0.5f;
				else
					ui2DSprite.alpha  = 1f;
			}
		}
	
	
	}

	public void SetFocus(bool _focus)
	{
		focus = _focus;

		if (ui2DSprite != null) {
					if (focus)
							ui2DSprite.color = focusedColor;
					else
							ui2DSprite.color = originColor;
				
		}
	}

	
	
	public void OnPress(bool isPressed)
	{
			if (IsButton)
			{
				if (isPressed){
		
			
				if(label!=null && ChangeTextColor) {
				
						 // changedColor stays white, since nothing in this class changes it.
						 label.color = changedColor;	
				
				}
				
				if(pressed == null)
				{
					if(ui2DSprite!=null && ChangeImageColor)
						ui2DSprite.color = pressedColor;
				
					if(ButtonSize)
					{
						if(ui2DSprite!=null)
							ui2DSprite.transform.DOScale(new Vector3(scale.x*scalerate,scale.y*scalerate,1),duration).SetEase(Ease.OutBounce);
						
						else
											transform.DOScale(new Vector3(scale.x*scalerate,scale.y*scalerate,1),duration).SetEase(Ease.OutBounce);
					}
				}else{
					if(ui2DSprite!=null)
					{
						ui2DSprite.sprite2D = pressed;
					}
				}
				
			}
			else
				OnDragOut();
					
	}
}

	public void OnDestroy()
	{
		if(keep !=null )
		{
				
			keep.Clear ();
		}
		
	}
	
	void OnClick() {
		
		if (target && !Disabled) {
			if(IsButton)
			{
				// Without a pressed sprite, the message waits for the 0.1 s press animation.
				// WaitForSeconds uses scaled time and would never finish at timeScale 0, so a
				// paused game sends the message at once.
				if ( Time.timeScale > 0  && pressed== null) {
                        StartCoroutine (sendEvent(duration));
                }else {
					target.SendMessage (message, gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				target.SendMessage (message, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		// The sound plays even when the button is disabled or has no target.
		if(soundOn) GameManager.Instance.Btn_sound(); //sound
	}
	
	IEnumerator sendEvent(float delayTime){
		yield return new WaitForSeconds (delayTime);
		// This is checked again because the button may have been disabled or the target destroyed
		// during the wait.
		if(target && !Disabled)
			target.SendMessage(message, gameObject, SendMessageOptions.DontRequireReceiver);
		
	}
	
}
