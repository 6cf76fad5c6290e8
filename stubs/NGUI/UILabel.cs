// Stand-in for NGUI's UILabel: holds its text and tells the engine host (EngineHost.LabelChanged) when it changes.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = string.Empty;

	public string text
	{
		get { return mText; }
		set
		{
			if (value == mText) return;
			mText = value;
			EngineHost.LabelChanged(this);
		}
	}
}
