/*
 * Tests the game's UI widgets and static helpers under xUnit by driving a hosted engine loop, with
 * no real input. EngineHost.Frame advances one frame and Run advances a span of time. Receiver is
 * a component that logs each message a widget sends to its target, along with the unscaled time.
 * WidgetTest builds the shared setup: a tagged main camera, the GameManager, one frame, then the
 * receiver. Tests fake NGUI touches with SendMessage (OnPress, OnDrag, OnClick), advance time, and
 * check colours, scale, sprites, sounds and the receiver's log. Time.timeScale and the GameManager
 * language are globals that tests set directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

/// <summary>Takes the messages the widgets send and notes what came and when (unscaled time).</summary>
public class Receiver : MonoBehaviour
{
	/// <summary>
	/// Each entry is the label that Note was given, a colon, then either the sender's name for a
	/// GameObject argument or the argument's string form, e.g. "OnClick:buyBtn" or "Ping:5".
	/// </summary>
	public List<string> got = new List<string>();
	/// <summary>
	/// Runs parallel to got, one time per entry, so tests can measure repeat intervals even while
	/// timeScale is 0.
	/// </summary>
	public List<float> at = new List<float>();

	void Note(string what, object arg)
	{
		// A null argument concatenates as an empty string, which is why a Ping sent with no
		// argument is logged as "Ping:".
		got.Add(what + ":" + (arg is GameObject g ? g.name : arg));
		at.Add(Time.unscaledTime);
	}

	/// <summary>
	/// SendMessage finds these methods by name, so each name must match the message the widget
	/// sends exactly; the logged label can be shorter than the method name.
	/// </summary>
	void OnClick(GameObject g) { Note("OnClick", g); }
	void Done(GameObject g) { Note("Done", g); }
	void OnSwipeLeft(GameObject g) { Note("Left", g); }
	void OnSwipRight(GameObject g) { Note("Right", g); }
	void OnTouch(GameObject g) { Note("Touch", g); }
	void Ping(object o) { Note("Ping", o); }
}

/// <summary>Widgets on new objects, with the GameManager (sounds) and a Main Camera (drags) in place.</summary>
public abstract class WidgetTest : GameTest
{
	/// <summary>
	/// The target given to every widget under test; its got and at lists are the main thing the
	/// tests assert on.
	/// </summary>
	protected readonly Receiver receiver;

	protected WidgetTest()
	{
		// Widgets that turn touch positions into world positions use Camera.main, which finds only
		// a camera tagged MainCamera.
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		// Reading Instance brings the GameManager into place before any widget plays a sound; the
		// value itself is thrown away.
		_ = GameManager.Instance;
		// One frame lets the camera and manager start up before any widget is added.
		EngineHost.Frame();
		receiver = new GameObject("receiver").AddComponent<Receiver>();
	}

	/// <summary>Adds T with its inspector fields set before Awake/OnEnable, as a scene object has them.</summary>
	protected static T Add<T>(GameObject go, Action<T> inspector = null) where T : Component
	{
		// Deactivating first holds back Awake and OnEnable until SetActive(true), so the values
		// set in the callback are already in place when they run.
		go.SetActive(false);
		T c = go.AddComponent<T>();
		inspector?.Invoke(c);
		go.SetActive(true);
		// An exception logged during Awake or OnEnable fails the test here, next to its cause.
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception"));
		return c;
	}

	protected static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		// Passing false keeps the child's local position, rotation and scale at their defaults, so
		// the child sits exactly on its parent.
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>
	/// Loads a sprite from Resources/Image; a missing asset gives null, and casting null to Sprite
	/// does not throw.
	/// </summary>
	protected static Sprite Image(string name) { return (Sprite)Resources.Load("Image/" + name, typeof(Sprite)); }

	/// <summary>A button object as the prefabs have it: sprite, collider and a label child.</summary>
	protected static GameObject Button(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<UI2DSprite>();
		go.AddComponent<BoxCollider2D>();
		// The label child is what the press-colour and disabled-alpha checks read through
		// GetComponentInChildren.
		Child(go, "text").AddComponent<UILabel>();
		return go;
	}

	/// <summary>What NGUI sends when a touch ends on the object: OnPress(false), then OnClick.</summary>
	protected static void Release(GameObject go)
	{
		go.SendMessage("OnPress", false);
		go.SendMessage("OnClick");
	}

	protected static string ClickSound()
	{
		// Slot 0 of EffectAudios is the source whose clip the tests compare with a sound path such
		// as "Sounds/s_click"; a null clip means nothing has been put on it.
		AudioClip clip = GameManager.Instance.EffectAudios[0].clip;
		return clip == null ? null : clip.name;
	}

	/// <summary>
	/// Shown and the long-press checks count each frame as 1/60 s.
	/// </summary>
	protected static void Frames(int n) { for (int i = 0; i < n; i++) EngineHost.Frame(); }
}

/// <summary>
/// Covers NGUIBtn (press look, delayed click, long press, drags), SpongeBtn (press scaling) and
/// CoolingBtn (cooldown fill).
/// </summary>
public class ButtonTests : WidgetTest
{
	[Fact]
	public void NGUIBtnShowsThePressAndSendsTheClickAfterItsSound()
	{
		GameObject go = Button("buyBtn");
		UI2DSprite sprite = go.GetComponent<UI2DSprite>();
		UILabel label = go.GetComponentInChildren<UILabel>();
		Sprite normal = Image("btn"), pressed = Image("btn_on");
		sprite.sprite2D = normal;
		// ButtonSize and ChangePressImageColor turn on the scale change and the sprite and colour
		// swaps that the checks below expect.
		NGUIBtn btn = Add<NGUIBtn>(go, b => { b.target = receiver.gameObject; b.ButtonSize = true; b.ChangePressImageColor = true; b.pressed = pressed; b.normal = normal; });

		go.SendMessage("OnPress", true);
		// After 0.15 s the press tween has finished: scale 1.1, red sprite, pressed image and the
		// label in changedColor.
		EngineHost.Run(0.15f);
		Assert.Equal(btn.changedColor, label.color);
		Assert.Equal(Color.red, sprite.color);
		Assert.Same(pressed, sprite.sprite2D);
		Assert.Equal(1.1f, go.transform.localScale.x, 3);

		Release(go);
		Assert.Equal("Sounds/s_click", ClickSound());
		// Releasing plays the click sound at once, but the click message waits for the release
		// animation, so the receiver is still empty here.
		Assert.Empty(receiver.got);
		EngineHost.Run(0.15f);
		// About 0.15 s later the single click arrives and colour, sprite and scale are back to
		// normal.
		Assert.Equal(new[] { "OnClick:buyBtn" }, receiver.got);
		Assert.Equal(Color.white, label.color);
		Assert.Equal(Color.white, sprite.color);
		Assert.Same(normal, sprite.sprite2D);
		Assert.Equal(1f, go.transform.localScale.x, 3);
	}

	[Fact]
	public void NGUIBtnSendsAtOnceWhileTimeStopsAndNotWhenDisabled()
	{
		GameObject go = Button("okBtn");
		NGUIBtn btn = Add<NGUIBtn>(go, b => b.target = receiver.gameObject);
		// With time stopped the click is sent during Release itself, and no sound is put on the
		// effect source.
		Time.timeScale = 0;
		Release(go);
		Assert.Equal(new[] { "OnClick:okBtn" }, receiver.got);
		Assert.Null(ClickSound());
		// Restored so the disabled checks and later tests run at normal speed.
		Time.timeScale = 1;

		// Disabling turns off the collider and halves both alphas; a Release afterwards sends
		// nothing, even after 0.2 s.
		btn.setDisable(true);
		Assert.False(go.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(0.5f, go.GetComponent<UI2DSprite>().alpha);
		Assert.Equal(0.5f, go.GetComponentInChildren<UILabel>().alpha);
		Release(go);
		EngineHost.Run(0.2f);
		Assert.Single(receiver.got);
	}

	[Fact]
	public void NGUIBtnLongPressRepeatsFasterAndGivesNoClickOnRelease()
	{
		GameObject go = Button("plusBtn");
		Add<NGUIBtn>(go, b => { b.target = receiver.gameObject; b.longPressEnable = true; });
		// Start time for the interval checks, read from the same unscaled clock Receiver uses.
		float pressed = Time.unscaledTime;
		go.SendMessage("OnPress", true);
		EngineHost.Run(3f);
		List<float> at = receiver.at;
		// The first repeat comes 0.5 s after the press, plus one frame for delivery.
		Assert.Equal(0.5f + 1 / 60f, at[0] - pressed, 2);
		for (int i = 0; i + 1 < at.Count; i++)
		{
			// This is the hold time at repeat i. The expected gap is 0.2 s before 1.5 s, 0.1 s up
			// to 2.5 s, then 0.05 s. Repeats sitting on a boundary are skipped because their gap
			// straddles two rates.
			float held = at[i] - 1 / 60f - pressed;
			if (Math.Abs(held - 1.5f) < 0.01f || Math.Abs(held - 2.5f) < 0.01f) continue;
			Assert.Equal(held < 1.5f ? 0.2f : held < 2.5f ? 0.1f : 0.05f, at[i + 1] - at[i], 2);
		}
		// Worked count: six repeats from 0.5 to 1.5 s, ten more up to 2.5 s, then nine or ten up
		// to 3 s, which gives 25 or 26. The range allows for frame rounding.
		Assert.InRange(at.Count, 24, 28);

		// The loop below waits for the next repeat, so the release comes right after one and no
		// repeat is already due.
		int count = at.Count;
		while (at.Count == count) EngineHost.Frame();
		count = at.Count;
		Release(go);
		EngineHost.Run(0.5f);
		// No click follows a long-press release, and no further repeats arrive.
		Assert.Equal(count, receiver.got.Count);
	}

	[Fact]
	public void NGUIBtnDragOffStopsTheLongPressAndUndoesThePress()
	{
		GameObject go = Button("plusBtn");
		Add<NGUIBtn>(go, b => { b.target = receiver.gameObject; b.longPressEnable = true; });
		go.SendMessage("OnPress", true);
		// Here currentTouch.pos is not moved onto the button, unlike the next test, so the drag
		// counts as leaving it. No repeat arrives in 1 s, and the label goes back to white.
		go.SendMessage("OnDrag", new Vector2(4, 0));
		EngineHost.Run(1f);
		Assert.Empty(receiver.got);
		Assert.Equal(Color.white, go.GetComponentInChildren<UILabel>().color);
	}

	[Fact]
	public void NGUIBtnDragOverItKeepsTheLongPressAndAQuickRepressRunsOneLoop()
	{
		GameObject go = Button("plusBtn");
		NGUIBtn btn = Add<NGUIBtn>(go, b => { b.target = receiver.gameObject; b.longPressEnable = true; });
		go.SendMessage("OnPress", true);
		Vector3 at = Camera.main.WorldToScreenPoint(go.transform.position);
		// Putting the current touch 4 px right of the button's screen point keeps the drag over
		// the button.
		UICamera.currentTouch.pos = new Vector2(at.x + 4, at.y);
		go.SendMessage("OnDrag", new Vector2(4, 0));
		EngineHost.Run(1f);
		// In 1 s the repeats come at about 0.5, 0.7 and 0.9 s, so there are three, and the label
		// keeps its pressed colour.
		Assert.Equal(3, receiver.got.Count);
		Assert.Equal(btn.changedColor, go.GetComponentInChildren<UILabel>().color);
		Release(go);
		EngineHost.Run(0.5f);

		// This part checks that a short press followed by a new press starts only one repeat loop.
		receiver.got.Clear();
		receiver.at.Clear();
		go.SendMessage("OnPress", true);
		EngineHost.Run(0.1f);
		Release(go);
		EngineHost.Run(0.1f);
		float pressed = Time.unscaledTime;
		go.SendMessage("OnPress", true);
		EngineHost.Run(1f);
		// Entry 0 is the short press's click and entries 1 to 3 are repeats timed from the second
		// press; a loop left over from the first press would add entries or bring at[1] earlier.
		Assert.Equal(4, receiver.got.Count);
		Assert.Equal(0.5f + 1 / 60f, receiver.at[1] - pressed, 2);
	}

	[Fact]
	public void SpongeBtnScalesOnPressAndSendsAfterTheTween()
	{
		GameObject go = Button("newsItem");
		UI2DSprite sprite = go.GetComponent<UI2DSprite>();
		// ChangeImageColor with pressedColor tints the sprite while it is held.
		Add<SpongeBtn>(go, b => { b.target = receiver.gameObject; b.ChangeImageColor = true; b.pressedColor = Color.red; });
		go.SendMessage("OnPress", true);
		EngineHost.Run(0.15f);
		Assert.Equal(Color.red, sprite.color);
		// SpongeBtn scales to 1.06 on press, compared with 1.1 for NGUIBtn.
		Assert.Equal(1.06f, go.transform.localScale.x, 3);

		Release(go);
		Assert.Equal("Sounds/s_click", ClickSound());
		Assert.Empty(receiver.got);
		EngineHost.Run(0.15f);
		Assert.Equal(new[] { "OnClick:newsItem" }, receiver.got);
		Assert.Equal(Color.white, sprite.color);
		Assert.Equal(1f, go.transform.localScale.x, 3);

		// As with NGUIBtn, stopped time makes the click go out during Release.
		Time.timeScale = 0;
		Release(go);
		Assert.Equal(2, receiver.got.Count);
		Time.timeScale = 1;
	}

	[Fact]
	public void CoolingBtnActsOnlyWhenFullThenRefillsAndSaysSo()
	{
		GameObject go = new GameObject("skillBtn");
		go.AddComponent<BoxCollider2D>();
		UI2DSprite progress = Child(go, "progress").AddComponent<UI2DSprite>();
		// message is sent on an accepted click; coolDone is sent when the fill is full again after
		// cooltime seconds.
		CoolingBtn btn = Add<CoolingBtn>(go, b => { b.target = receiver.gameObject; b.message = "OnClick"; b.coolDone = "Done"; b.cooltime = 1f; });

		go.SendMessage("OnClick");
		Assert.Equal("Sounds/s_click", ClickSound());
		// The message is checked only after a frame has passed following the click.
		EngineHost.Frame();
		Assert.Equal(new[] { "OnClick:skillBtn" }, receiver.got);
		// An accepted click restarts the fill from near 0.
		Assert.True(progress.fillAmount < 0.1f);
		EngineHost.Run(0.5f);
		// At half cooldown the click is ignored and the fill is about 0.5.
		go.SendMessage("OnClick");
		EngineHost.Frame();
		Assert.Single(receiver.got);
		Assert.InRange(progress.fillAmount, 0.4f, 0.6f);

		EngineHost.Run(0.6f);
		// By 1.1 s the fill is full, Done has arrived, and the full bar takes changedColor.
		Assert.Equal(new[] { "OnClick:skillBtn", "Done:skillBtn" }, receiver.got);
		Assert.Equal(1f, progress.fillAmount);
		Assert.Equal(btn.changedColor, progress.color);

		btn.setDisable(true);
		// When disabled, the progress alpha is 0.3 and clicks send nothing.
		Assert.Equal(0.3f, progress.alpha);
		go.SendMessage("OnClick");
		EngineHost.Run(0.2f);
		Assert.Equal(2, receiver.got.Count);
	}

	[Fact]
	public void CoolingBtnClearCooldownLeavesOtherButtonsRefilling()
	{
		CoolingBtn[] btns = new[] { "skillA", "skillB" }.Select(n =>
		{
			GameObject go = new GameObject(n);
			go.AddComponent<BoxCollider2D>();
			Child(go, "progress").AddComponent<UI2DSprite>();
			return Add<CoolingBtn>(go, b => { b.target = receiver.gameObject; b.coolDone = "Done"; b.cooltime = 1f; });
		}).ToArray();
		foreach (CoolingBtn b in btns) b.gameObject.SendMessage("OnClick");
		EngineHost.Run(0.5f);
		// clearCooldown fills the first button at once and sends no Done for it; the second keeps
		// refilling, and only its Done arrives.
		btns[0].clearCooldown();
		Assert.Equal(1f, btns[0].progress.fillAmount);
		EngineHost.Run(0.6f);
		Assert.Equal(1f, btns[1].progress.fillAmount);
		Assert.Equal(new[] { "Done:skillB" }, receiver.got);
	}
}

public class PopupTests : WidgetTest
{
	[Fact]
	public void PopupButtonsRunTheirCallbackAndClose()
	{
		// Instantiate names the clone "Dialog(Clone)", and each callback receives that popup
		// object.
		GameObject dialog = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Dialog"));
		UIPopup popup = dialog.GetComponent<UIPopup>();
		List<string> calls = new List<string>();
		popup.OnYesCallback = g => calls.Add("yes " + g.name);
		popup.OnNoCallback = g => calls.Add("no " + g.name);
		popup.OnCloseCallback = g => calls.Add("close " + g.name);

		popup.yesButton.gameObject.SendMessage("OnClick");
		Assert.Equal(new[] { "yes Dialog(Clone)" }, calls);
		// The yes button closes the dialog by deactivating it after running its callback.
		Assert.False(dialog.activeSelf);

		dialog.SetActive(true);
		bool keep = true;
		popup.checkBeforeCloseCallback = () => keep;
		// The no callback still runs while checkBeforeCloseCallback returns true, but the dialog
		// stays open.
		popup.noButton.gameObject.SendMessage("OnClick");
		Assert.True(dialog.activeSelf);
		keep = false;
		// With objectdestoy set, closing destroys the dialog; Destroy takes effect at the end of
		// the frame, hence the frame below.
		popup.objectdestoy = true;
		popup.closeButton.gameObject.SendMessage("OnClick");
		EngineHost.Frame();
		Assert.Equal(new[] { "yes Dialog(Clone)", "no Dialog(Clone)", "close Dialog(Clone)" }, calls);
		// Unity's overloaded == reports a destroyed object as null.
		Assert.True(dialog == null);
	}

	[Fact]
	public void PopupStopsTimeAndTweensUntilTheLastOneGoes()
	{
		GameObject mover = new GameObject("mover");
		mover.transform.DOLocalMoveX(100, 1f);
		GameObject first = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Dialog"));
		UIPopup popup = first.GetComponent<UIPopup>();
		// Opening a popup sets timeScale to 0, and the DOTween move does not advance while it is
		// open, even across 1.2 s.
		Assert.Equal(0f, Time.timeScale);
		EngineHost.Run(1.2f);
		Assert.Equal(0f, mover.transform.localPosition.x);

		GameObject second = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/AlertDialog"));
		second.GetComponent<UIPopup>().yesButton.gameObject.SendMessage("OnClick");
		// Closing the second popup leaves time stopped because the first is still open.
		Assert.Equal(0f, Time.timeScale);

		popup.yesButton.gameObject.SendMessage("OnClick");
		// Closing the last popup sets timeScale back to 1, and the 1 s tween then finishes.
		Assert.Equal(1f, Time.timeScale);
		EngineHost.Run(1.1f);
		Assert.Equal(100f, mover.transform.localPosition.x);
	}
}

public class AnimationWidgetTests : WidgetTest
{
	static Sprite[] Faces(int n) { return Enumerable.Range(0, n).Select(i => Image("face_" + i)).ToArray(); }

	/// <summary>
	/// Steps up to seconds at 1/60 s per frame and records each change of frame index. The loop
	/// stops once the sprite is destroyed, and the frame is read only while the sprite still
	/// exists.
	/// </summary>
	static List<int> Shown(UI2DSprite sprite, Sprite[] frames, float seconds)
	{
		List<int> shown = new List<int>();
		for (float t = 0; t < seconds && sprite; t += 1 / 60f)
		{
			EngineHost.Frame();
			int i = Array.IndexOf(frames, sprite ? sprite.sprite2D : null);
			if (i >= 0 && (shown.Count == 0 || shown[shown.Count - 1] != i)) shown.Add(i);
		}
		return shown;
	}

	[Fact]
	public void SpriteAniPlaysOnceThenCallsBackAndGoes()
	{
		GameObject go = new GameObject("effect");
		UI2DSprite sprite = go.AddComponent<UI2DSprite>();
		Sprite[] frames = Faces(3);
		SpriteAni ani = Add<SpriteAni>(go, a => { a.frames = frames; a.framerate = 0.1f; });
		GameObject finished = null;
		ani.OnAniFinishedCallback = g => finished = g;
		// Frame 0 is already shown on enable, before sampling starts, so only 1 and 2 are logged;
		// then the callback gets the object and it is destroyed.
		Assert.Equal(new[] { 1, 2 }, Shown(sprite, frames, 1f));
		Assert.Same(go, finished);
		Assert.True(go == null);

		go = new GameObject("effect");
		sprite = go.AddComponent<UI2DSprite>();
		// With destoryAfterAni off and InVisibleAfterAni on, the object deactivates at the end and
		// resets to frame 0.
		Add<SpriteAni>(go, a => { a.frames = frames; a.framerate = 0.1f; a.destoryAfterAni = false; a.InVisibleAfterAni = true; });
		EngineHost.Run(0.5f);
		Assert.False(go.activeSelf);
		Assert.Same(frames[0], sprite.sprite2D);
		go.SetActive(true);
		// Sampling starts on frame 0 this time; the trailing 0 is the reset as the object hides
		// again.
		Assert.Equal(new[] { 0, 1, 2, 0 }, Shown(sprite, frames, 0.5f));
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void SpriteAniKeptOnItsLastFramePlaysAgainWhenShownAgain()
	{
		GameObject go = new GameObject("effect");
		UI2DSprite sprite = go.AddComponent<UI2DSprite>();
		Sprite[] frames = Faces(3);
		Add<SpriteAni>(go, a => { a.frames = frames; a.framerate = 0.1f; a.destoryAfterAni = false; });
		// Kept objects stay on the last frame, and hiding and showing them again replays from
		// frame 0.
		Assert.Equal(new[] { 1, 2 }, Shown(sprite, frames, 0.5f));
		go.SetActive(false);
		go.SetActive(true);
		Assert.Equal(new[] { 0, 1, 2 }, Shown(sprite, frames, 0.5f));
	}

	[Fact]
	public void SpriteAniLoopsAndPingPongTurnsAtBothEnds()
	{
		GameObject go = new GameObject("idol");
		UI2DSprite sprite = go.AddComponent<UI2DSprite>();
		Sprite[] frames = Faces(4);
		Add<SpriteAni>(go, a => { a.frames = frames; a.framerate = 0.1f; a.loop = true; a.IsPingPong = true; });
		// With four frames, ping-pong runs 0 to 3 and back, turning at each end without showing an
		// end frame twice.
		Assert.Equal(new[] { 1, 2, 3, 2, 1, 0, 1, 2, 3, 2 }, Shown(sprite, frames, 1.3f).Take(10));

		go = new GameObject("idol");
		sprite = go.AddComponent<UI2DSprite>();
		Add<SpriteAni>(go, a => { a.frames = frames; a.framerate = 0.1f; a.loop = true; });
		// Without ping-pong the loop wraps from 3 straight to 0.
		Assert.Equal(new[] { 1, 2, 3, 0, 1 }, Shown(sprite, frames, 0.7f).Take(5));
	}

	[Fact]
	public void IncreasingNumCountsToItsTarget()
	{
		GameObject go = new GameObject("RubyNum");
		UILabel label = go.AddComponent<UILabel>();
		IncreasingNum num = go.AddComponent<IncreasingNum>();
		// SetInitNum shows the value at once with thousands separators.
		num.SetInitNum(1500);
		Assert.Equal("1,500", label.text);
		num.SetNum(123456);
		List<long> seen = new List<long>();
		for (int i = 0; i < 180; i++)
		{
			EngineHost.Frame();
			seen.Add(long.Parse(label.text.Replace(",", "")));
		}
		// The shown value never goes down while counting up over 180 frames, and it ends exactly
		// on the target.
		Assert.True(seen.Zip(seen.Skip(1), (a, b) => a <= b).All(x => x));
		Assert.Equal("123,456", label.text);

		num.SetNum(20);
		Frames(3);
		num.SetNum(7000);
		// A lower target shows within three frames, and a new SetNum does not change the text
		// during the call.
		Assert.Equal("20", label.text);
		EngineHost.Run(3f);
		Assert.Equal("7,000", label.text);
	}

	[Fact]
	public void IncreasingNumCountsFromABlankLabelAndToLargeTargets()
	{
		GameObject go = new GameObject("MoneyNum");
		UILabel label = go.AddComponent<UILabel>();
		IncreasingNum num = go.AddComponent<IncreasingNum>();
		// Counting starts from a label with no text.
		num.SetNum(500);
		EngineHost.Run(3f);
		Assert.Equal("500", label.text);
		num.SetNum(123456789);
		EngineHost.Run(4f);
		Assert.Equal("123,456,789", label.text);
		// 3,000,000,000 is beyond int range, so the long parameter path is covered too.
		num.SetNum(3000000000L);
		EngineHost.Run(4f);
		Assert.Equal("3,000,000,000", label.text);
	}

	[Fact]
	public void FadeInOutFadesInAndKeepsOrFadesOutAndGoes()
	{
		GameObject shown = new GameObject("shown");
		UI2DSprite a = shown.AddComponent<UI2DSprite>();
		// Both start at alpha 0 and are near 0.5 halfway through a 0.5 s fadetime; the
		// fadeout-true object stays at full alpha, and the other one is destroyed.
		Add<FadeInOut>(shown, f => { f.fadeout = true; f.fadetime = 0.5f; });
		GameObject gone = new GameObject("gone");
		UI2DSprite b = gone.AddComponent<UI2DSprite>();
		Add<FadeInOut>(gone, f => { f.fadeout = false; f.fadetime = 0.5f; });
		Assert.Equal(0f, a.alpha);
		EngineHost.Run(0.26f);
		Assert.InRange(a.alpha, 0.4f, 0.6f);
		Assert.InRange(b.alpha, 0.4f, 0.6f);
		EngineHost.Run(0.5f);
		Assert.True(a.alpha >= 1f && shown);
		Assert.True(gone == null);
	}

	[Fact]
	public void FlickerBlinksAfterOneBeat()
	{
		GameObject go = new GameObject("new");
		UI2DSprite sprite = go.AddComponent<UI2DSprite>();
		sprite.alpha = 0;
		// Starting from alpha 0, the sprite is 1 at 0.1 s, 0 at 0.25 s and 1 again at 0.45 s.
		Add<Flicker>(go, f => f.flicktime = 0.2f);
		EngineHost.Run(0.1f);
		Assert.Equal(1f, sprite.alpha);
		EngineHost.Run(0.15f);
		Assert.Equal(0f, sprite.alpha);
		EngineHost.Run(0.2f);
		Assert.Equal(1f, sprite.alpha);
	}

	[Fact]
	public void HealthBarMovesForeAtOnceAndMiddleBehind()
	{
		GameObject go = new GameObject("hp");
		UI2DSprite fore = Child(go, "fore").AddComponent<UI2DSprite>(), middle = Child(go, "middle").AddComponent<UI2DSprite>();
		UILabel percentage = Child(go, "percentage").AddComponent<UILabel>();
		HealthBar bar = Add<HealthBar>(go, h => { h.Fore = fore; h.Middle = middle; h.percentage = percentage; });
		EngineHost.Frame();
		// Before Init, the first frame leaves the fore fill at 0.1.
		Assert.Equal(0.1f, fore.fillAmount);
		bar.Init();
		bar.fillAmount = 0.25f;
		// The percentage text uses the same P format under the current culture, so the check does
		// not depend on culture.
		Assert.Equal(string.Format("{0:P}", 0.25f), percentage.text);
		EngineHost.Run(0.6f);
		Assert.Equal(0.25f, fore.fillAmount);
		// The middle bar trails the fore bar, sitting between 0.5 and 0.8 at 0.6 s, and reaches
		// 0.25 by 1.3 s.
		Assert.InRange(middle.fillAmount, 0.5f, 0.8f);
		EngineHost.Run(0.7f);
		Assert.Equal(0.25f, middle.fillAmount);
	}

	[Fact]
	public void MovePouUpScaleObjectAndRotatorMoveTheirObject()
	{
		GameObject popup = new GameObject("popup");
		popup.transform.localPosition = new Vector3(0, 100, 0);
		Add<MovePouUp>(popup);
		GameObject riser = new GameObject("riser");
		Add<MovePouUp>(riser, m => m.movedown = false);
		GameObject scaled = new GameObject("scaled");
		Add<ScaleObject>(scaled);
		GameObject wheel = new GameObject("wheel");
		Add<Rotator>(wheel, r => r.speed = 100);
		// MovePouUp starts 800 units above its set y (100 becomes 900); with movedown off it
		// starts 800 below; ScaleObject starts at 0.7. All three tween back within 1 s.
		Assert.Equal(900f, popup.transform.localPosition.y);
		Assert.Equal(-800f, riser.transform.localPosition.y);
		Assert.Equal(0.7f, scaled.transform.localScale.x);

		EngineHost.Run(1f);
		Assert.Equal(100f, popup.transform.localPosition.y, 3);
		Assert.Equal(0f, riser.transform.localPosition.y, 3);
		Assert.Equal(Vector3.one, scaled.transform.localScale);
		Assert.InRange(wheel.transform.rotation.eulerAngles.z, 299f, 302f);
	}

	[Fact]
	public void LoadingHoldsTheSceneUntilActivationThenSwitches()
	{
		EngineHost.RegisterScene("Next", () => new GameObject("NextRoot"));
		GameObject go = new GameObject("loading");
		GameObject image = Child(go, "image");
		Add<Loading>(go, l => { l.NextScene = "Next"; l.image = image.transform; l.direction = -1; });
		// At 0.1 s the next scene is still held back, and 320° equals −40°, so direction −1 turns
		// the image the negative way.
		EngineHost.Run(0.1f);
		Assert.Equal(string.Empty, EngineHost.ActiveScene);
		Assert.Equal(320f, image.transform.rotation.eulerAngles.z, 0);
		EngineHost.Run(0.2f);
		// By 0.3 s the scene has switched, the registered factory has built NextRoot, and the
		// loading object is gone.
		Assert.Equal("Next", EngineHost.ActiveScene);
		Assert.NotNull(GameObject.Find("NextRoot"));
		Assert.True(go == null);
	}

	[Fact]
	public void UIViewportFollowsItsCornersAndHidesWithThem()
	{
		GameObject topLeft = new GameObject("topLeft"), bottomRight = new GameObject("bottomRight");
		topLeft.transform.position = new Vector3(-0.5f, 0.5f, 0);
		bottomRight.transform.position = new Vector3(0.5f, -0.5f, 0);
		UIViewport viewport = new GameObject("viewCamera").AddComponent<UIViewport>();
		viewport.topLeft = topLeft.transform;
		viewport.bottomRight = bottomRight.transform;
		viewport.fullSize = 2f;
		Camera cam = viewport.GetComponent<Camera>();
		EngineHost.Frame();
		Assert.Equal(40f / 720, cam.rect.x, 4);
		Assert.Equal(0.25f, cam.rect.y, 4);
		Assert.Equal(640f / 720, cam.rect.width, 4);
		Assert.Equal(0.5f, cam.rect.height, 4);
		// orthographicSize is fullSize times the rect height: 2 × 0.5 = 1. Moving the corner
		// halves the height, which gives 0.5.
		Assert.Equal(1f, cam.orthographicSize, 4);

		bottomRight.transform.position = new Vector3(0.5f, 0, 0);
		EngineHost.Frame();
		Assert.Equal(0.5f, cam.orthographicSize, 4);
		topLeft.SetActive(false);
		EngineHost.Frame();
		// A deactivated corner turns the viewport camera off.
		Assert.False(cam.enabled);
	}
}

public class SmallWidgetTests : WidgetTest
{
	[Fact]
	public void CheckBoxTogglesItsImageAndTellsTheTarget()
	{
		GameObject go = new GameObject("lockBtn");
		UI2DSprite sprite = go.AddComponent<UI2DSprite>();
		go.AddComponent<BoxCollider2D>();
		Sprite on = Image("check"), off = Image("uncheck");
		CheckBox box = Add<CheckBox>(go, c => { c.target = receiver.gameObject; c.check = on; c.uncheck = off; });
		// The unchecked image is shown on enable.
		Assert.Same(off, sprite.sprite2D);
		go.SendMessage("OnClick");
		Assert.True(box.boxChecked);
		Assert.Same(on, sprite.sprite2D);
		Assert.Equal(new[] { "OnClick:lockBtn" }, receiver.got);
		Assert.Equal("Sounds/s_click", ClickSound());

		box.setDisable(true);
		// Disabling halves the alpha; the later click sends no second message.
		Assert.Equal(0.5f, sprite.alpha);
		go.SendMessage("OnClick");
		Assert.False(box.boxChecked);
		Assert.Single(receiver.got);
		box.setChecked(true);
		go.SetActive(false);
		go.SetActive(true);
		Assert.Same(off, sprite.sprite2D);
	}

	[Fact]
	public void LocalImageAndLocalTextFollowTheLanguage()
	{
		GameManager.Instance.Launguage = SystemLanguage.English;
		GameManager.Instance.lanuageInit();
		GameObject logo = new GameObject("logo");
		UI2DSprite sprite = logo.AddComponent<UI2DSprite>();
		Sprite en = Image("logo_en");
		Add<LocalImage>(logo, l => { l.en = en; l.resizeImage = true; });
		GameObject title = new GameObject("title");
		title.AddComponent<UILabel>().text = " 아이돌 ";
		// The result has no surrounding spaces, wrapped in pre and tail.
		Add<LocalText>(title, t => { t.pre = "["; t.tail = "]"; });
		EngineHost.Frame();
		Assert.Same(en, sprite.sprite2D);
		// resizeImage sets the sprite's width from the chosen image.
		Assert.Equal(2, sprite.width);
		Assert.Equal("[Idol]", title.GetComponent<UILabel>().text);
	}

	[Fact]
	public void NGUISwipeSendsOneSwipePastItsThresholds()
	{
		GameObject go = new GameObject("swipe");
		Add<NGUISwipe>(go, s => s.target = receiver.gameObject);
		go.SendMessage("OnPress", true);
		go.SendMessage("OnDrag", new Vector2(16, 0));
		go.SendMessage("OnDrag", new Vector2(40, 10));
		go.SendMessage("OnDrag", new Vector2(-40, -10));
		// A swipe needs one drag past the thresholds: x 16 or y 10 is not enough, while (17, 9)
		// is, and later drags in the same press send nothing.
		Assert.Empty(receiver.got);
		go.SendMessage("OnDrag", new Vector2(17, 9));
		go.SendMessage("OnDrag", new Vector2(-30, 0));
		Assert.Equal(new[] { "Right:swipe" }, receiver.got);

		go.SendMessage("OnPress", false);
		// Drags with no press are ignored; a new press allows one more swipe, here to the left.
		go.SendMessage("OnDrag", new Vector2(-30, 0));
		go.SendMessage("OnPress", true);
		go.SendMessage("OnDrag", new Vector2(-17, -9));
		go.SendMessage("OnDrag", new Vector2(-30, 0));
		Assert.Equal(new[] { "Right:swipe", "Left:swipe" }, receiver.got);
	}

	[Fact]
	public void TouchPanelAndSoundPlayOnceActWhenTouchedOrShown()
	{
		GameObject panel = new GameObject("talkBox");
		Add<TouchPanel>(panel, t => t.target = receiver.gameObject);
		panel.SendMessage("OnPress", true);
		// A press and release together give one Touch.
		panel.SendMessage("OnPress", false);
		Assert.Equal(new[] { "Touch:talkBox" }, receiver.got);

		Add<SoundPlayOnce>(new GameObject("fanfare"), s => s.soundfile = "s_levelup");
		// SoundPlayOnce plays its file on enable, prefixed with "Sounds/".
		Assert.Equal("Sounds/s_levelup", ClickSound());
	}
}

public class SpongeUtilsTests : WidgetTest
{
	[Fact]
	public void BroadcastAllReachesEachActiveObjectOnce()
	{
		GameObject root = new GameObject("root"), other = new GameObject("other"), off = new GameObject("off");
		GameObject child = Child(root, "child"), grandChild = Child(child, "grandChild"), hidden = Child(root, "hidden");
		Receiver[] all = new[] { root, other, off, child, grandChild, hidden }.Select(g => g.AddComponent<Receiver>()).ToArray();
		off.SetActive(false);
		hidden.SetActive(false);
		// Each active object, nested ones included, gets each call once; inactive objects and
		// children under them get nothing.
		SpongeUtils.BroadcastAll("Ping", 5);
		SpongeUtils.BroadcastAll("Ping");
		Assert.Equal(new[] { 2, 2, 0, 2, 2, 0 }, all.Select(r => r.got.Count));
		Assert.Equal(new[] { "Ping:5", "Ping:" }, grandChild.GetComponent<Receiver>().got);
	}

	[Fact]
	public void NumToHanGroupsByTenThousandInKoreanAndByThousandElsewhere()
	{
		GameManager.Instance.Launguage = SystemLanguage.Korean;
		// In Korean, amounts are grouped by ten thousand with unit markers, separators inside each
		// group, and empty groups dropped; negatives give the zero form.
		Assert.Equal("12억 3,456만 7,890원", 1234567890L.numToHan());
		Assert.Equal("1만 2,345원", SpongeUtils.numToHan(12345));
		Assert.Equal("1억원", SpongeUtils.numToHan(100000000));
		Assert.Equal("123만원", SpongeUtils.numToHan(1230000));
		Assert.Equal("7원", SpongeUtils.numToHan(7));
		Assert.Equal("0원", SpongeUtils.numToHan(0));
		Assert.Equal("0원", SpongeUtils.numToHan(-500));
		GameManager.Instance.Launguage = SystemLanguage.English;
		// In other languages the result uses plain thousands separators and keeps the minus sign.
		Assert.Equal("1,234,567,890", 1234567890L.numToHan());
		Assert.Equal("0", SpongeUtils.numToHan(0));
		Assert.Equal("-1,500", SpongeUtils.numToHan(-1500));
	}

	[Fact]
	public void ParticlesFollowTheLastSyllable()
	{
		GameManager.Instance.Launguage = SystemLanguage.Korean;
		// The particle depends on whether the last syllable ends in a consonant.
		Assert.Equal("을", "별빛".getEulrl());
		Assert.Equal("를", "김대표".getEulrl());
		Assert.Equal(new[] { "이", "과", "은", "으로" }, new[] { SpongeUtils.getEga("민준"), SpongeUtils.getEwg("민준"), SpongeUtils.getEunnn("민준"), SpongeUtils.getElo("민준") });
		Assert.Equal(new[] { "가", "와", "는", "로" }, new[] { SpongeUtils.getEga("지아"), SpongeUtils.getEwg("지아"), SpongeUtils.getEunnn("지아"), SpongeUtils.getElo("지아") });
		Assert.Equal("을", "SOLAR7".getEulrl());
		// Japanese returns its own particle, and English returns an empty string.
		GameManager.Instance.Launguage = SystemLanguage.Japanese;
		Assert.Equal("を", "지아".getEulrl());
		GameManager.Instance.Launguage = SystemLanguage.English;
		Assert.Equal("", SpongeUtils.getEga("Mina"));
	}

	[Fact]
	public void HexToColorReadsSixDigitsAndWhitensShortOnes()
	{
		Color c = SpongeUtils.HexToColor("FF8000");
		Assert.Equal(new Color(1f, 128 / 255f, 0f, 1f), c);
		// Only six digits are read; shorter input, including empty, gives white, while bad digits
		// or a leading # throw FormatException.
		Assert.Equal(Color.white, SpongeUtils.HexToColor("F80"));
		Assert.Equal(Color.white, SpongeUtils.HexToColor(""));
		Assert.Throws<FormatException>(() => SpongeUtils.HexToColor("GG0000"));
		Assert.Throws<FormatException>(() => SpongeUtils.HexToColor("#FF8000"));
	}

	[Fact]
	public void ContryPathAndChildHelpers()
	{
		string[] paths = new[] { SystemLanguage.English, SystemLanguage.Japanese, SystemLanguage.ChineseSimplified, SystemLanguage.ChineseTraditional, SystemLanguage.Korean }
			.Select(l => { GameManager.Instance.Launguage = l; return SpongeUtils.getContryPath(); }).ToArray();
		// Korean uses the root path, with an empty prefix.
		Assert.Equal(new[] { "en/", "ja/", "zh_cn/", "zh_tw/", "" }, paths);

		GameObject list = new GameObject("list");
		GameObject a = Child(list, "item"), b = Child(list, "item"), c = Child(list, "empty");
		Child(a, "deep");
		b.SetActive(false);
		c.SetActive(false);
		// getChildGameObject returns the first active direct child with that name; grandchildren
		// are not searched.
		Assert.Same(a, SpongeUtils.getChildGameObject(list.transform, "item", true));
		Assert.Null(SpongeUtils.getChildGameObject(list.transform, "deep", true));
		// Without a name, getInActiveGameObject returns the first inactive child.
		Assert.Same(b, SpongeUtils.getInActiveGameObject(list.transform));
		Assert.Same(c, SpongeUtils.getInActiveGameObject(list.transform, "empty"));
		SpongeUtils.DestroyAllChild(list.transform);
		// childCount is 0 without a frame passing, so the children are gone at once.
		Assert.Equal(0, list.transform.childCount);
		Assert.True(a == null && b == null);
	}
}
