// Stand-in for NGUI's UI2DSprite: a widget showing a Sprite; nextSprite is swapped in on the next Update.
using UnityEngine;

public class UI2DSprite : UIBasicSprite
{
	[SerializeField] Sprite mSprite;

	public Sprite nextSprite;

	public Sprite sprite2D { get { return mSprite; } set { mSprite = value; } }

	void Update()
	{
		if (nextSprite != null)
		{
			mSprite = nextSprite;
			nextSprite = null;
		}
	}

	// Size from the sprite's rect, when there is a sprite.
	public override void MakePixelPerfect()
	{
		if (mSprite == null) return;
		width = Mathf.RoundToInt(mSprite.rect.width);
		height = Mathf.RoundToInt(mSprite.rect.height);
	}
}
