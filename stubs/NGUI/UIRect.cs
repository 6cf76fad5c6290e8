// Stand-in for NGUI's UIRect, UIWidget and UIBasicSprite: widgets that hold their color, alpha, size and fill.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	// The nearest UIRect on an ancestor. On a placeholder (blank prefab) with none above, the parent's
	// lookup adds the sprite the real prefab would have had there.
	public UIRect parent
	{
		get
		{
			Transform p = transform.parent;
			for (Transform t = p; t != null; t = t.parent)
			{
				UIRect[] rects = t.GetComponents<UIRect>();
				if (rects.Length > 0) return rects[0];
			}
			return p != null ? p.GetComponent<UI2DSprite>() : null;
		}
	}
}

public class UIWidget : UIRect
{
	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

	public int width { get { return mWidth; } set { mWidth = value; } }

	public int height { get { return mHeight; } set { mHeight = value; } }

	public virtual void MakePixelPerfect() { }
}

public abstract class UIBasicSprite : UIWidget
{
	[SerializeField] float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}
