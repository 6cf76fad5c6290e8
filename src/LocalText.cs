/*
 * Translates a UILabel's text through GameManager.Instance.getString and puts pre and tail around
 * the result.
 */
using UnityEngine;

public class LocalText : MonoBehaviour {

	public UILabel label;
	public string korean;
	public string pre;
	public string tail;
	bool tanslateText = true;

	void Awake()
	{
		label = transform.GetComponent<UILabel> ();
		// The scene text is kept as the lookup key, so later calls translate from it rather than
		// from translated text.
		korean = label.text;

	}

	void OnEnable()
	{
		if (tanslateText)
                label.text = pre + GameManager.Instance.getString(korean.Trim()) + tail;
	}

	public void changeText(string _text)
	{
		korean = _text;

		if(tanslateText)
		{
			if(label == null)
			{
				label = transform.GetComponent<UILabel> ();

			}
			label.text = pre + GameManager.Instance.getString(korean) + tail;
		}
	}

	public void langChange()
	{
		changeText (korean);
	}

}
