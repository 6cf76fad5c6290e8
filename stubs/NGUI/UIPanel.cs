// Stand-in for NGUI's UIPanel: holds alpha and depth. A new panel starts above every panel made before it
// (blank prefabs carry no depth, so the newest popup is the topmost); clones keep the copied depth.
using UnityEngine;

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = NGUIHost.NextDepth();

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public int depth { get { return mDepth; } set { mDepth = value; } }
}
