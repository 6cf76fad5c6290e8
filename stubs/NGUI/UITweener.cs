// Stand-in for NGUI's UITweener, TweenScale, TweenPosition and TweenAlpha: a tween plays while enabled,
// advancing each Update by unscaled (ignoreTimeScale) or scaled time, applies from..to by its factor and
// disables itself at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	float mFactor;

	public float factor { get { return mFactor; } }

	protected abstract void OnUpdate(float factor);

	public void ResetToBeginning()
	{
		mFactor = 0f;
		OnUpdate(0f);
	}

	protected void OnEnable()
	{
		if (!NGUIHost.tweens.Contains(this)) NGUIHost.tweens.Add(this);
	}

	protected void OnDisable()
	{
		NGUIHost.tweens.Remove(this);
	}

	protected void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + delta / duration) : 1f;
		OnUpdate(mFactor);
		if (mFactor >= 1f) enabled = false;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

// Fades the UIWidget or UIPanel on the same object.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect target
	{
		get
		{
			UIRect[] rects = GetComponents<UIRect>();
			return rects.Length > 0 ? rects[0] : null;
		}
	}

	protected override void OnUpdate(float factor)
	{
		UIRect rect = target;
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>();
		if (tween == null) tween = go.AddComponent<TweenAlpha>();
		UIRect rect = tween.target;
		tween.from = rect != null ? rect.alpha : 1f;
		tween.to = alpha;
		tween.duration = duration;
		tween.ResetToBeginning();
		tween.enabled = true;
		return tween;
	}
}
