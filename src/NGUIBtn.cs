/*
 * Handles NGUI press, click and drag events for a button and sends message to target through
 * SendMessage. OnPress shows press feedback with label colour, image colour, scale and a pressed
 * sprite, and OnDragOut undoes it on release or drag-out. OnClick sends message, delayed by the
 * scale tween when ButtonSize is set. With longPressEnable, holding the button repeats the message
 * faster the longer it is held, and the click after a repeat is dropped. pressTime ties a running
 * repeat loop to the current press.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;


/// <summary>
/// Btn class - NGUI button
/// </summary>
public class NGUIBtn : MonoBehaviour
{
	public GameObject target;
	public string  message = "OnClick";
	public bool ChangeTextColor = true;

	public UILabel label;
	public bool Disabled;
	private BoxCollider2D boxcollider;
	/// <summary>
	/// RealTime.time of the current press. 0 means not pressed and ends the long-press loop; a new
	/// press ends the loop of the one before.
	/// </summary>
	private float pressTime;
	/// <summary>
	/// Set once a long press has sent a message, so the click after the release is ignored.
	/// </summary>
	private bool longPressTriggered;
	public bool longPressEnable;

	public bool ChangePressImageColor;
	public Color pressedImageColor = Color.red;
	public UI2DSprite ui2DSprite;
	/// <summary>
	/// Label colour from Awake, restored on release and by both disable methods.
	/// </summary>
	private Color originalColor;
	public Color originalImageColor;
	public Color changedColor = new Color (0, 117/255f, 254/255f, 255/255f);

    public bool ButtonSize;
    private Vector3 scale;
    /// <summary>
    /// Factor on the Awake scale while pressed; for example, a scale of 1 grows to 1.1.
    /// </summary>
    public float scalerate = 1.1f;
    public Sprite pressed;
    public Sprite normal;
    /// <summary>
    /// Length of the scale tweens and of the click delay with ButtonSize; a release calls OnDragOut
    /// after duration minus 0.1, which is 0 at this value.
    /// </summary>
    private float duration = 0.1f;
    public bool soundOn = true;



	void Awake() 
	{
		boxcollider = GetComponentInChildren<BoxCollider2D> ();
		label = GetComponentInChildren<UILabel> ();
        ui2DSprite = GetComponent<UI2DSprite>();
        if (ui2DSprite != null)
            originalImageColor = ui2DSprite.color;
        if(label != null)
		    originalColor = label.color;
        if (ButtonSize)
        {
            // The base scale is read only here, so each release returns to the scale the button
            // had at Awake.
            scale = transform.localScale;
        }
        
    
    }
    #region Interface 

	IEnumerator LongPressUpdate(float delayTime)
	{
		float press = pressTime;
		yield return new WaitForSeconds(delayTime);
		// Each step sends one message through sendEvent(0), which also plays the button sound.
		if (pressTime > 0 && pressTime == press) 
		{
			if(longPressTriggered)
			{
				StartCoroutine (sendEvent (0));
			}
			else 
			{
				longPressTriggered = true;
				StartCoroutine (sendEvent (0));
			}

			// The repeat interval shrinks with hold time: 0.2 s until 1.5 s after the press, 0.1 s
			// until 2.5 s, then 0.05 s.
			if(RealTime.time - pressTime < 1.5f)
			{
				StartCoroutine (LongPressUpdate(0.2f));

			}
			else if(RealTime.time - pressTime < 2.5f)
			{
				StartCoroutine (LongPressUpdate(0.1f));
			}
			else
			{
				StartCoroutine (LongPressUpdate(0.05f));
			}
		}
	}
	
	public void	OnDrag( Vector2 delta )
	{
		Ray ray = UICamera.currentCamera.ScreenPointToRay( UICamera.currentTouch.pos );
		// Casts the touch ray against 2D colliders up to distance 10; leaving this button's
		// collider counts as dragging out.
		RaycastHit2D hit = Physics2D.GetRayIntersection(ray, 10);
        if ((hit.collider == null ||
             hit.collider.gameObject.Equals(this.gameObject) == false))
        {
			OnDragOut();
		}

	}
    public void setDisable(bool _disble)
    {
        Disabled = _disble;
        // Needs a BoxCollider2D, a UILabel and a UI2DSprite on the button, since all three are
        // used without null checks.
        boxcollider.enabled = !_disble;
        label.color = originalColor;
        if (Disabled)
        { 
            ui2DSprite.alpha = label.alpha = 0.5f;
        }
        else
        { 
            ui2DSprite.alpha = label.alpha = 1f;
        }
       
    }

    /// <summary>
    /// Gives the same dimming as setDisable but leaves Disabled and the collider as they are, so
    /// the button still reacts.
    /// </summary>
    public void setColorDisable(bool _disble)
    {
        if(label!=null)
            label.color = originalColor;

        if (_disble)
        {
            if(label!=null)
                ui2DSprite.alpha = label.alpha = 0.5f;
            else
                ui2DSprite.alpha =  0.5f;
        }
        else
        {
            if (label != null)
                ui2DSprite.alpha = label.alpha = 1f;
            else
                ui2DSprite.alpha = 1f;
        }


    }
	void OnDragOut()
	{
		// Clearing both fields ends any long-press loop.
		pressTime = 0;
		longPressTriggered = false;

		if (!Disabled) 
		{
            if(label != null)
			    label.color = originalColor;
			
			if(ChangePressImageColor)
			{
				ui2DSprite.color = originalImageColor;
                if (Disabled)
                    ui2DSprite.alpha *= 0.5f;
                else
                    ui2DSprite.alpha *= 1f;
				
			}
            if (ButtonSize)
            {
                if(ui2DSprite != null)
                    ui2DSprite.transform.DOScale(scale, duration);
                else
                    transform.DOScale(scale, duration);
            }
            // Swaps back only when a pressed sprite is set, and normal is then assigned, so both
            // should be set.
            if (pressed != null && ui2DSprite !=null)
            {
                ui2DSprite.sprite2D = normal;
                if (Disabled)
                    ui2DSprite.alpha = 0.5f;
                else
                    ui2DSprite.alpha = 1f;
            }
		}
        
	}
	public void OnPress(bool isPressed)
	{
		// Cleared before the Disabled check, so an old long-press flag never blocks the next
		// click.
		if (isPressed)
			longPressTriggered = false;
		if (!Disabled)
		{
			if (isPressed)
			{
				pressTime = RealTime.time;

                // The first repeat comes 0.5 s after the press.
                if (longPressEnable)  StartCoroutine(LongPressUpdate(0.5f));

				if(ChangeTextColor)
				{
                    if (label != null)
                        label.color = changedColor;
				}
				if(ChangePressImageColor)
				{
					ui2DSprite.color = pressedImageColor;
				}
                if (ButtonSize)
                {
                    if (ui2DSprite != null)
                        ui2DSprite.transform.DOScale(new Vector3(scale.x * scalerate, scale.y * scalerate, 1f), duration).SetEase(Ease.OutBounce);
                    else
                        transform.DOScale(new Vector3(scale.x * scalerate, scale.y * scalerate, 1f), duration).SetEase(Ease.OutBounce);

                }
                if (pressed != null && ui2DSprite != null)
                {
                    ui2DSprite.sprite2D = pressed;
                }
			}
			else
			{
				pressTime = 0;

                // At timeScale 0 Invoke would never fire, so the feedback is undone at once.
                if(Time.timeScale > 0)
				    Invoke("OnDragOut", duration - 0.1f);
                else 
                    OnDragOut();

               
			}
		}

	}


	/// <summary>
	/// NGUI's event system calls this by name, so it runs even though it is private.
	/// </summary>
	private void OnClick() 
	{

		pressTime = 0;

		// A click that ends a long press is dropped, since the repeats already sent the message.
		if(Disabled||longPressTriggered)
			return;

        if(Time.timeScale > 0)
        {
            // Delaying by duration lets the scale tween play before the handler runs.
            if(ButtonSize)
                StartCoroutine(sendEvent(duration));
            else
                StartCoroutine(sendEvent(0));
        }

        else
        {
            // With time stopped, WaitForSeconds would not finish, so message goes out at once and
            // no button sound plays.
            if ((target != null) && (!Disabled))
                target.SendMessage(message, gameObject.transform.gameObject, SendMessageOptions.DontRequireReceiver);
        }

        

	}


	/// <summary>
	/// Plays the sound before the wait so it is heard at once; Disabled is checked only after the
	/// wait.
	/// </summary>
	IEnumerator sendEvent(float delayTime)
	{
        if(soundOn)
            GameManager.Instance.Btn_sound();		

		yield return new WaitForSeconds(delayTime);
		if ((target != null) && (!Disabled)) 
		{
			target.SendMessage (message, gameObject.transform.gameObject, SendMessageOptions.DontRequireReceiver);
		}

       

	}

	#endregion 
}
