// Stand-in for NGUI's UIPanel: holds alpha and depth. A new panel starts above every panel made before it
// (blank prefabs carry no depth, so the newest popup is the topmost); a clone of a blank prefab's panel (depth 0)
// takes the next depth as it comes to life.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = NGUIHost.NextDepth();

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	void Awake() { if (mDepth == 0) mDepth = NGUIHost.NextDepth(); }
}
