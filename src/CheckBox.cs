/*
 * Implements a clickable checkbox. OnClick flips the checked state when CheckChangedForClick is
 * set, then swaps the sprite between check and uncheck. It then forwards the click to target via
 * SendMessage unless the box is disabled, and plays a button sound. Collider and sprite references
 * are taken from children when unset. Every enable resets the box to unchecked.
 */
using UnityEngine;

public class CheckBox : MonoBehaviour
{
	public GameObject target;
	public string message = "OnClick";
	public bool CheckChangedForClick = true;
	public bool Disabled = false;
	public bool boxChecked = false;
	public bool soundOn = true;
	public BoxCollider2D boxcollider;
	public UI2DSprite ui2DSprite;
	public Sprite check;
	public Sprite uncheck;

    void Awake()
    {
        if (boxcollider == null)
        {
            boxcollider = GetComponentInChildren<BoxCollider2D>();
        }
        if (ui2DSprite == null)
        {
            ui2DSprite = GetComponentInChildren<UI2DSprite>();
        }
    }

    public void OnEnable()
    {
        if (boxcollider == null)
        {
            boxcollider = GetComponentInChildren<BoxCollider2D>();
        }
        if (ui2DSprite == null)
        {
            ui2DSprite = GetComponentInChildren<UI2DSprite>();
        }
        // Re-enabling always clears the checked state, discarding any earlier setChecked value.
        boxChecked = false;
		setImage ();
    }

	private void setImage()
	{
		if (boxChecked) {
			ui2DSprite.sprite2D = check;
		} else {
			ui2DSprite.sprite2D = uncheck;
		}
	}

	public void setChecked(bool check)
	{
		boxChecked = check;
		setImage ();
	}
	
	public void setDisable(bool _disble)
	{
		Disabled = _disble;
		if (boxcollider == null) {
			boxcollider = GetComponentInChildren<BoxCollider2D> ();
		}
		boxcollider.enabled = !_disble;

		if (ui2DSprite == null) {
			// Unlike Awake and OnEnable, this fallback looks only on this object, not its
			// children.
			ui2DSprite = GetComponent<UI2DSprite> ();
		}
		
		if (Disabled) {
			ui2DSprite.alpha = 0.5f;
		} else {
			ui2DSprite.alpha = 1;
		}
	}

    void OnClick()
    {

        if (CheckChangedForClick)
        {
            boxChecked = !boxChecked;
        }

        setImage();

        // Disabled blocks only the message; the toggle, image update and sound still run when
        // OnClick is called.
        if (target && !Disabled)
        {
            target.SendMessage(message, transform.gameObject, SendMessageOptions.DontRequireReceiver);
        }

		if (soundOn) {
			GameManager.Instance.Btn_sound();
		}
    }
}
