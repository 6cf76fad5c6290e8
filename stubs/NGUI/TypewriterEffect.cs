// Stand-in for NGUI's TypewriterEffect: reveals the UILabel's text on the same object charsPerSecond characters
// a second (unscaled time). The label keeps its whole text; the effect only counts how much of it is shown.
// New text on the label (or ResetToBeginning) restarts the reveal; Finish shows it all at once.
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	UILabel mLabel;
	string mFullText;
	int mOffset;
	float mCarry;

	public bool isActive { get { return mFullText != null && mOffset < mFullText.Length; } }

	UILabel label
	{
		get
		{
			if (mLabel == null) mLabel = GetComponent<UILabel>();
			return mLabel;
		}
	}

	public void ResetToBeginning()
	{
		mFullText = label.text ?? string.Empty;
		mOffset = 0;
		mCarry = 0f;
	}

	public void Finish()
	{
		mFullText = label.text ?? string.Empty;
		mOffset = mFullText.Length;
	}

	void OnEnable()
	{
		if (!NGUIHost.typewriters.Contains(this)) NGUIHost.typewriters.Add(this);
	}

	void OnDisable()
	{
		NGUIHost.typewriters.Remove(this);
	}

	void Update()
	{
		string text = label.text ?? string.Empty;
		if (text != mFullText) ResetToBeginning();
		if (!isActive) return;
		mCarry += Time.unscaledDeltaTime * charsPerSecond;
		int n = (int)mCarry;
		mCarry -= n;
		mOffset = System.Math.Min(mFullText.Length, mOffset + n);
	}
}
