// Stand-in glue for NGUI (not an NGUI type): one player-loop system, registered with UnityEngine.EngineHost,
// that reports tweens and typewriters still at work as busy and resets NGUI's static state between runs;
// also the grid/table layout shared by UIGrid and UITable.
using System.Collections.Generic;
using UnityEngine;

static class NGUIHost
{
	internal static readonly List<UITweener> tweens = new List<UITweener>();
	internal static readonly List<TypewriterEffect> typewriters = new List<TypewriterEffect>();
	static int lastDepth;

	static NGUIHost()
	{
		EngineHost.AddSystem(() => { }, Busy, Reset);
	}

	internal static int NextDepth() { return ++lastDepth; }

	internal static UICamera.MouseOrTouch NewTouch() { return new UICamera.MouseOrTouch(); }

	// UIGrid/UITable layout: active children in child order, perLine cells a row (0 = one column).
	internal static void Layout(Transform parent, int perLine, float cellWidth, float cellHeight)
	{
		int i = 0;
		for (int c = 0; c < parent.childCount; c++)
		{
			Transform child = parent.GetChild(c);
			if (!child.gameObject.activeSelf) continue;
			int col = perLine > 0 ? i % perLine : 0;
			int row = perLine > 0 ? i / perLine : i;
			child.localPosition = new Vector3(col * cellWidth, -row * cellHeight, child.localPosition.z);
			i++;
		}
	}

	static bool Busy()
	{
		foreach (UITweener t in tweens)
			if (t != null && t.isActiveAndEnabled) return true;
		foreach (TypewriterEffect t in typewriters)
			if (t != null && t.isActiveAndEnabled && t.isActive) return true;
		return false;
	}

	static void Reset()
	{
		tweens.Clear();
		typewriters.Clear();
		lastDepth = 0;
		UICamera.currentTouch = NewTouch();
	}
}
