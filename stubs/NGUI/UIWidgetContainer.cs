// Stand-in for NGUI's UIWidgetContainer, UIProgressBar, UIGrid and UITable. Grid and table lay their active
// children out in child order in one column (or maxPerLine cells per row) of fixed-size cells; Reposition does
// it at once and again in the next two LateUpdates, once children destroyed meanwhile are gone.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}

public class UIProgressBar : UIWidgetContainer
{
	[SerializeField] float mValue;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIGrid : UIWidgetContainer
{
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	int mReposition;

	public void Reposition()
	{
		NGUIHost.Layout(transform, maxPerLine, cellWidth, cellHeight);
		mReposition = 2;
	}

	void LateUpdate()
	{
		if (mReposition == 0) return;
		mReposition--;
		NGUIHost.Layout(transform, maxPerLine, cellWidth, cellHeight);
	}
}

public class UITable : UIWidgetContainer
{
	public int columns;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	int mReposition;

	public void Reposition()
	{
		NGUIHost.Layout(transform, columns, cellWidth, cellHeight);
		mReposition = 2;
	}

	void LateUpdate()
	{
		if (mReposition == 0) return;
		mReposition--;
		NGUIHost.Layout(transform, columns, cellWidth, cellHeight);
	}
}
