/*
 * At Start, swaps this object's UI2DSprite to a sprite that matches
 * GameManager.Instance.Launguage. It covers English, Japanese and the two Chinese forms.
 */
using UnityEngine;

public class LocalImage : MonoBehaviour {

	UI2DSprite Image;

	public Sprite ja;
	public Sprite zh_cn;
	public Sprite zh_tw;
	public Sprite en;
    public bool resizeImage;


	void Start () {
		Image = transform.GetComponent<UI2DSprite> ();

        // Any other language, or one with no sprite assigned, keeps the sprite set in the scene.
        if (GameManager.Instance.Launguage == SystemLanguage.English && en !=null)
        {
            Image.sprite2D = en;
        }
        else if (GameManager.Instance.Launguage == SystemLanguage.Japanese && ja != null)
        {
            Image.sprite2D = ja;
        }
        else if (GameManager.Instance.Launguage == SystemLanguage.ChineseSimplified && zh_cn != null)
        {
            Image.sprite2D = zh_cn;
        }
        else if (GameManager.Instance.Launguage == SystemLanguage.ChineseTraditional && zh_tw != null)
        {
            Image.sprite2D = zh_tw;
        }

        // MakePixelPerfect resizes the widget to the new sprite's native size.
        if (resizeImage)
        {
            Image.MakePixelPerfect();
        }
	}
	
	

}
