/*
 * Runs a cooldown button. A click on a full progress sprite sends message to target, then the
 * sprite is emptied and a DOTween tween refills it over cooltime seconds. When the refill ends,
 * OnFinished restores the alphas and sends coolDone to target. setDisable dims the parts and turns
 * off the collider, while coolDown and clearCooldown let other code start a partial cooldown or
 * end one at once. Every tween uses the button as its DOTween id, so one Kill call stops this
 * button's refill.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Btn class - NGUI button
/// </summary>
public class CoolingBtn : MonoBehaviour
{
	/// <summary>
	/// Receives both message and coolDone through SendMessage; a null target silences both.
	/// </summary>
	public GameObject target;
	public string  message = string.Empty;
    public string  coolDone = string.Empty;
	/// <summary>
	/// Seconds for a full refill from 0 to 1; coolDown scales it down for a partial start.
	/// </summary>
	public float cooltime = 10.0f;
	public UI2DSprite progress;
    public UI2DSprite cover;
	public UILabel label;
    public AudioClip btn_sound;
    public string soundfile;
    public bool Disabled;
    public bool soundOn = true;
    private BoxCollider2D boxcollider;
    private float duration;
    public bool ChangeProgressColor = true;
    public Color changedColor = new Color (219/255f, 51/255f, 17/255f, 255/255f);
    public Dictionary<string, long> cost;
    public bool weaponButton;
    public bool readySound;




	void Awake() 
	{
		boxcollider = GetComponentInChildren<BoxCollider2D> ();
		// A child named progress is required, since without it Find returns null and the
		// GetComponent call throws; cover is optional and checked first.
		progress = transform.Find("progress").GetComponent<UI2DSprite> ();
        if (transform.Find("cover")!=null)
            cover = transform.Find("cover").GetComponent<UI2DSprite> ();

        // An empty soundfile skips loading, so OnClick falls back to GameManager's shared button
        // sound.
        if (soundfile.Length > 0)
        {
            btn_sound = Resources.Load("Sounds/" + soundfile, typeof(AudioClip)) as AudioClip;
        }

       
		label = GetComponentInChildren<UILabel> ();
	}
    public void setDisable(bool _disble)
    {
        Disabled = _disble;

        // Fetches any part that is not yet cached, so this call also works if Awake has not run.
        if (boxcollider == null)
            boxcollider = GetComponentInChildren<BoxCollider2D>();

        boxcollider.enabled = !_disble;
        if (progress == null)
            progress = transform.Find("progress").GetComponent<UI2DSprite>();
        if (cover == null && transform.Find("cover") != null)
            cover = transform.Find("cover").GetComponent<UI2DSprite>();

        if (label == null)
            label = GetComponentInChildren<UILabel>();


        // Disabling dims to 0.3 at once, but re-enabling restores full alpha only when the fill is
        // complete; during a cooldown the dim look stays until OnFinished resets it.
        if (label != null)
        {
            if (Disabled)
                label.alpha = 0.3f;
            else if (progress.fillAmount == 1)
                label.alpha = 1;
        }

        if (cover != null)
        {
            if (Disabled)
            {
                
                progress.alpha = cover.alpha = 0.3f;
            }
            else if (progress.fillAmount == 1)
            {
                progress.alpha = cover.alpha = 1;
            }
            
        }
        else
        {
            if (Disabled)
            {
                progress.alpha =  0.3f;
            }
            else if (progress.fillAmount == 1)
            {
                progress.alpha = 1;
            }
        }


    }
	#region Interface 

	public void	OnDrag( Vector2 delta )
	{
		Ray ray = UICamera.currentCamera.ScreenPointToRay( UICamera.currentTouch.pos );
		// Casts the touch ray against 2D colliders up to distance 10; a ray that misses this
		// button's collider counts as dragging out.
		RaycastHit2D hit = Physics2D.GetRayIntersection(ray, 10);
        if ((hit.collider == null) || (!hit.collider.gameObject.Equals(this.gameObject)))
        {
			OnDragOut();
        }

	}


	void OnDragOut()
	{
        if (!Disabled)
            return;
	}
    public void OnPress(bool isPressed)
    {
        if (Disabled) return;
        if (progress.fillAmount >= 1)
        {
            if (isPressed)
            {
            }
            else
            {
                if (Time.timeScale>0)
                    Invoke("OnDragOut", duration - 0.1f);
                else
                    OnDragOut();

               
                
            }

        }


    }
   

	public void OnClick() 
	{
        if (Disabled)
            return;

		// Clicks count only at a full fill, so presses during a refill are ignored.
		if (progress.fillAmount >= 1) 
		{
            // With time running, sendEvent starts the cooldown and sends message; at timeScale 0
            // WaitForSeconds would not finish, so message is sent at once and no refill starts.
            if (Time.timeScale > 0)
                StartCoroutine(sendEvent(duration));
            else if (target != null && message.Length > 0)
                target.SendMessage(message, gameObject.transform.gameObject, SendMessageOptions.DontRequireReceiver);
            if (soundOn)
            {
                // A clip loaded from soundfile wins over the shared button sound.
                if (btn_sound!=null)
                    GameManager.Instance.Effect_sound(btn_sound);

                else
                    GameManager.Instance.Btn_sound();
            }
		}

	}

    /// <summary>
    /// Starts from a partial fill and shortens the tween to the remaining share. For example,
    /// cooltime 10 and fillAmount 0.3 refill in 7 seconds. The button itself is the id, so
    /// clearCooldown stops it.
    /// </summary>
    public void coolDown(float fillAmount = 0)
    {
        // Half alpha on the cover marks a running cooldown, as in sendEvent.
        if(cover !=null)
            cover.alpha = 0.5f;
        progress.fillAmount = fillAmount;
        DOTween.To(() => progress.fillAmount, x => progress.fillAmount = x, 1, cooltime - cooltime * fillAmount).OnComplete(OnFinished).SetId(this);
    }

    public void clearCooldown()
    {
        if (cover != null)
            cover.alpha = 1;
        // Filling to 1 lets OnClick accept presses at once. Kill does not complete the tween, so
        // OnFinished does not run and coolDone is not sent.
        progress.fillAmount = 1;
        if (ChangeProgressColor)
        {
            progress.color = changedColor;


        }

        // Kills only this button's refill; other CoolingBtn instances keep theirs.
        DOTween.Kill(this);
    }


    /// <summary>
    /// Empties the fill before sending message, so a handler that reads the button already sees it
    /// cooling. Disabled is checked after the wait, so disabling during the delay drops the message
    /// but not the cooldown.
    /// </summary>
    IEnumerator sendEvent(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);

        if (cover != null)
            cover.alpha = 0.5f;
        progress.fillAmount = 0;

        // The tween writes fillAmount every frame and calls OnFinished on reaching 1; SetId(this)
        // lets clearCooldown kill it.
        DOTween.To(() => progress.fillAmount, x => progress.fillAmount = x, 1, cooltime).OnComplete(OnFinished).SetId(this);

        if ((target != null && !Disabled&&message.Length>0))
        {
            target.SendMessage(message, gameObject.transform.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Brings progress, label and cover back to full alpha, or to 0.3 if the button was disabled
    /// during the refill, then signals that the cooldown is done.
    /// </summary>
    void OnFinished()
    {
        
        if (ChangeProgressColor)
        {
            progress.color = changedColor;


        }

        if (Disabled)
            progress.alpha =  0.3f;
        else
            progress.alpha = 1f;



        if (label != null)
        {
            if (Disabled)
                label.alpha = 0.3f;
            else
                label.alpha = 1;
        }
        

        if (cover != null)
        {
            if (Disabled)
            {
                cover.alpha =  0.3f;
            }
            else
            {
                cover.alpha = 1f;
            }

        }
        

        
        // coolDone is skipped while disabled or when it is empty.
        if ((target != null)&&!Disabled&&coolDone.Length>0) 
		{
			target.SendMessage (coolDone, gameObject.transform.gameObject, SendMessageOptions.DontRequireReceiver);
		}
        if (readySound)
        {
            // Loads Sounds/ready from Resources on each completion.
            GameManager.Instance.Effect_sound(Resources.Load("Sounds/ready", typeof(AudioClip)) as AudioClip);
        }
    }
	#endregion 
}
