/*
 * Runs the main game screen through a test host and checks its HUD, buttons, popups and the pages
 * they open. Each test starts a returning user with Enter, which edits that user's server record
 * under a lock before logging in again. It then sends UI messages to named objects and reads
 * labels, pages and server fields. The base class helpers act, then call Settle, so the checks run
 * after the action's work is done. Server data changed after entering reaches the screen only once
 * Result(7) or Result(8) makes the scene reload it.
 */
using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>Helpers for the main screen and the pages it opens.</summary>
public abstract class GameSceneTest : GameTest
{
	/// <summary>A returning user's start, with this user's server state set up before the login.</summary>
	protected User Enter(Action<User> setup = null)
	{
		// FirstStart gives the client a user ID whose server record the setup can then find;
		// Restart and the title's PlayClick make the main screen load the edited values.
		FirstStart();
		// The setup is optional and is skipped when null; the lock covers all of its changes to
		// server.State.
		lock (server.State) setup?.Invoke(server.State.Find(GameManager.Instance.UserID));
		Restart();
		LoadTitle();
		Send("Title", "PlayClick");
		return Me;
	}

	/// <summary>
	/// Looks up the live server record on every read, so tests that keep the returned user see the
	/// fields the client changes later.
	/// </summary>
	protected User Me { get { lock (server.State) return server.State.Find(GameManager.Instance.UserID); } }

	/// <summary>
	/// Changes only server data; the team places show the new idol after a reload such as
	/// Result(7).
	/// </summary>
	protected void AddIdol(User u, string name, int face = 5) { lock (server.State) server.State.AddIdol(u, new Idol { Name = name, Face = face }); }

	/// <summary>
	/// Calls setResult with a code, as a returning page would, then settles so the reload or news
	/// the code starts has finished before any check.
	/// </summary>
	protected void Result(int code) { Scene.setResult(code); Settle(); }

	/// <summary>
	/// Bottom bar buttons are addressed by their path under Game/bottom; the scene method reads
	/// which one was pressed from that path.
	/// </summary>
	protected static void Bottom(string button) { Send("Game", "BottomBtnClick", "Game/bottom/" + button); }

	/// <summary>A button (yesButton, closeButton) of the active popup of that name under the camera, or at that path.</summary>
	protected static void Press(string popup, string button = "yesButton")
	{
		// A name with no slash is looked up under Main Camera, where popups open; a path such as
		// Game/d_show_help_notice is used as given. Any button name other than yesButton presses
		// closeButton, and RequireReceiver turns a missing OnClick handler into an error rather
		// than a silent no-op.
		UIPopup p = GameObject.Find(popup.Contains("/") ? popup : "Main Camera/" + popup).GetComponent<UIPopup>();
		(button == "yesButton" ? p.yesButton : p.closeButton).SendMessage("OnClick", null, SendMessageOptions.RequireReceiver);
		Settle();
	}

	/// <summary>
	/// The default label Child/text is the popup's body text; titles and button captions are read
	/// through other child paths.
	/// </summary>
	protected static string Text(string popup, string label = "Child/text") { return GameObject.Find("Main Camera/" + popup).transform.Find(label).GetComponent<UILabel>().text; }

	/// <summary>The page of that name open under the camera (null if none is active).</summary>
	protected static T Page<T>(string name) where T : Component { return GameObject.Find("Main Camera/" + name)?.GetComponent<T>(); }

	/// <summary>Whether a label (a toast's, a chat's...) has shown this text since the start.</summary>
	protected static bool Shown(string text) { return EngineHost.ChangedLabels.OfType<UILabel>().Any(l => l.text.Contains(text)); }

	/// <summary>What the device printed (ToNative commands) while the action ran.</summary>
	protected static string Device(Action act)
	{
		// Console output is redirected only while the action runs and is restored in finally, so a
		// failing action does not leave later output captured.
		TextWriter was = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		try { act(); } finally { Console.SetOut(was); }
		return w.ToString();
	}

	/// <summary>
	/// The key goes through the host's input, so the scene's own Escape handling decides what
	/// closes or opens.
	/// </summary>
	protected static void Escape() { EngineHost.PressKey(KeyCode.Escape); Settle(); }
}

/// <summary>The main screen (scene Game, GameScene): its HUD, its buttons and menus, and what they open.</summary>
public class MainSceneTests : GameSceneTest
{
	/// <summary>
	/// Side buttons sit under Game/side, in the same way as the bottom bar.
	/// </summary>
	static void Side(string button) { Send("Game", "SideBtnClick", "Game/side/" + button); }

	[Fact]
	public void HudShowsAccountAndTeamPlaces()
	{
		Enter(u =>
		{
			// These values go in before login, so the HUD shows them without any reload.
			u.Money = 123456789; u.Cash = 77; u.Point = 250; u.Star = 410; u.Level = 5; u.Exp = 15;
			server.State.AddIdol(u, new Idol { Name = "하나", Face = 5 });
			server.State.AddIdol(u, new Idol { Name = "두리", Face = 7 });
		});
		// Money is grouped into Korean units: 123456789 reads as 1억, then 2,345만, then 6,789원.
		Assert.Equal("1억 2,345만 6,789원", Label("Game/MoneyNum"));
		Assert.Equal("77", Label("Game/RubyNum"));
		Assert.Equal("250", Label("Game/PointNum"));
		Assert.Equal("410", Label("Game/starView"));
		Assert.Equal("Lv. 5 아이돌 꿈나무", Label("Game/levelView"));
		Assert.Equal("50.00 %", Label("Game/percent"));
		Assert.Equal("4", Label("Game/newc"));
		// There are five team places; places with no idol get empty text.
		Assert.Equal(new[] { "하나", "두리", "", "", "" }, Enumerable.Range(1, 5).Select(i => Label("Game/Idols/idol" + i + "/text")));
		SpriteAni ani = At("Game/Idols/idol2/ani").GetComponent<SpriteAni>();
		Assert.True(ani.enabled);
		Assert.Equal("Image/idol7", ani.frames[0].name);
		// Place 3 has no idol, so its animation stays off, while place 2 shows Face 7 as
		// Image/idol7.
		Assert.False(At("Game/Idols/idol3/ani").GetComponent<SpriteAni>().enabled);
		Assert.True(At("Game/collectionR").activeSelf);
		Assert.False(At("Game/achieveR").activeSelf);
		// memberMap holds one entry per placed idol, two here.
		Assert.Equal(2, Scene.memberMap.Count);
	}

	[Fact]
	public void SetResult7ReloadsHudAndTeam()
	{
		User me = Enter();
		// These changes are made after login, so the screen shows them only after the Result(7)
		// reload below: 7000000 appears as 700만원 and 세나 takes place 1.
		lock (server.State) { me.Money = 7000000; server.State.AddIdol(me, new Idol { Name = "세나", Face = 3 }); }
		Result(7);
		Assert.Equal("700만원", Label("Game/MoneyNum"));
		Assert.Equal("세나", Label("Game/Idols/idol1/text"));
	}

	[Fact]
	public void SetResult8ReloadsMoneySubmitsPointsAndMarksShopNews()
	{
		User me = Enter();
		lock (server.State) { me.Cash = 55; me.Point = 120; }
		// With isShopNews set, code 8 also marks the news counter with N and clears the flag.
		Scene.isShopNews = true;
		// Code 8 sends the point total to the device, so the output must hold the 120 set above.
		string device = Device(() => Result(8));
		Assert.Contains("ToNative leader1 120", device);
		Assert.Equal("55", Label("Game/RubyNum"));
		Assert.Equal("N", Label("Game/newc"));
		Assert.False(Scene.isShopNews);
	}

	[Fact]
	public void SetResult8AfterShowMayBringNews()
	{
		User me = Enter();
		AddIdol(me, "하나");
		// newsPercent 100 makes the news certain; the second run below uses 0 so that none is
		// added.
		Scene.isGetNews = true;
		Scene.newsPercent = 100;
		Result(8);
		// Five is one more than the four news the account has after a plain Enter, the same four
		// the news page gets in BottomButtonsOpenTheirPages.
		Assert.Equal(5, me.News.Count);
		// The scene picks the type of the added news from several, so any of 3, 5 or 6 is
		// accepted.
		Assert.Contains(me.News[4].Type, new[] { 3, 5, 6 });
		Assert.Equal("5", Label("Game/newc"));
		Assert.Equal(5, Scene.newsCount);

		Scene.isGetNews = true;
		Scene.newsPercent = 0;
		Result(8);
		Assert.Equal(5, me.News.Count);
	}

	[Fact]
	public void SetResult12CreatesFirstShowNews()
	{
		User me = Enter();
		// Code 12 adds a type 12 news only while isShowFirst is set, and clears the flag.
		Scene.isShowFirst = true;
		Result(12);
		Assert.False(Scene.isShowFirst);
		Assert.Equal(12, me.News.Last().Type);
		Assert.Equal("5", Label("Game/newc"));
	}

	[Fact]
	public void EscapeClosesTopmostPopupFirst()
	{
		Enter();
		// Help opens DialogLong and coupon opens InputDialog over it; each Escape closes the
		// newest popup, and only once none are open does Escape bring up the exit popup
		// ratingPopUp.
		Side("help");
		Side("coupon");
		Escape();
		Assert.Null(GameObject.Find("Main Camera/InputDialog"));
		Assert.NotNull(GameObject.Find("Main Camera/DialogLong"));
		Escape();
		Assert.Null(GameObject.Find("Main Camera/DialogLong"));
		Assert.Null(GameObject.Find("Main Camera/ratingPopUp"));
		Escape();
		Assert.NotNull(GameObject.Find("Main Camera/ratingPopUp"));
	}

	[Fact]
	public void ExitDialogAsksForRatingUntilRatedThenQuits()
	{
		Enter();
		// On the first exit the popup asks for a review; yes sends a rating command to the device,
		// saves rating as 1 and closes the popup.
		Escape();
		Assert.Contains("좋은 리뷰(5점)", Text("ratingPopUp"));
		string device = Device(() => Press("ratingPopUp"));
		Assert.Contains("ToNative rating", device);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("rating"));
		Assert.Null(GameObject.Find("Main Camera/ratingPopUp"));

		// Once rated, the same popup asks about quitting and shows a tip; yes, captioned 더 하기,
		// only closes it, and close quits.
		Escape();
		Assert.Equal("정말 종료하시려구요?", Text("ratingPopUp", "Child/top_txt"));
		Assert.StartsWith("[000000]오늘의 팁 : ", Text("ratingPopUp"));
		Assert.Equal("더 하기", Text("ratingPopUp", "Child/YesBtn/text"));
		Press("ratingPopUp");
		Assert.Null(GameObject.Find("Main Camera/ratingPopUp"));
		Assert.False(EngineHost.QuitRequested);

		Escape();
		Press("ratingPopUp", "closeButton");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void UnratedExitDialogCloseQuits()
	{
		Enter();
		Escape();
		// Closing the unrated popup quits at once and leaves rating at 0.
		Press("ratingPopUp", "closeButton");
		Assert.True(EngineHost.QuitRequested);
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("rating"));
	}

	[Fact]
	public void SideButtonsOpenTheirPages()
	{
		Enter();
		Side("setting");
		// Each page opened from the scene keeps a reference to it in gameScene.
		Assert.Same(Scene, Page<SettingPage>("settingPage").gameScene);
		Side("achieve");
		Assert.Same(Scene, Page<AchievePage>("achievePage").gameScene);
		Side("package");
		Assert.Same(Scene, Page<PackagePage>("packagePage").gameScene);
	}

	[Fact]
	public void HelpLeadsToFeverTimeHelpAndTheShow()
	{
		User me = Enter();
		Side("help");
		Assert.Equal("도움말", Text("DialogLong", "Child/top_txt"));
		// The help dialog's close button is captioned with the fever time question and leads on to
		// DialogLongFeverTime rather than just closing.
		Assert.Equal("피버타임이란?", Text("DialogLong", "Child/CloseBtn/text"));
		Assert.False(At("Main Camera/DialogLong/Child/Scroll/Table/image").activeSelf);
		Press("DialogLong", "closeButton");
		Assert.Null(GameObject.Find("Main Camera/DialogLong"));
		Assert.Equal("공연 중 피버타임을 발동 시키는 방법", Text("DialogLongFeverTime", "Child/top_txt"));
		Assert.Equal("확인 후 입장!", Text("DialogLongFeverTime", "Child/YesBtn/text"));
		// Its yes enters the show, which is refused while no member is placed; after an idol is
		// added and reloaded, the same path opens the show with isFirst false.
		Press("DialogLongFeverTime");
		Assert.True(Shown("배치한 멤버가 한명도 없어서"));
		Assert.Null(Page<ShowPage>("showPage"));

		AddIdol(me, "하나");
		Result(7);
		Side("help");
		Press("DialogLong", "closeButton");
		Press("DialogLongFeverTime");
		ShowPage show = Page<ShowPage>("showPage");
		Assert.Same(Scene, show.gameScene);
		Assert.False(show.isFirst);
	}

	/// <summary>
	/// Opens the coupon input, types the code into its UIInput and confirms; the server's answer
	/// shows in AlertDialog.
	/// </summary>
	void Coupon(string code)
	{
		Side("coupon");
		Assert.Equal("쿠폰 등록", Text("InputDialog", "Child/top_txt"));
		At("Main Camera/InputDialog/Child/input").GetComponent<UIInput>().value = code;
		Press("InputDialog");
	}

	[Fact]
	public void MoneyCouponPaysOutAndRefreshesHud()
	{
		User me = Enter();
		Coupon("IDOLMONEY");
		Assert.Equal("등록 성공!\n축하합니다!\n1000만을 받았습니다.", Text("AlertDialog"));
		Press("AlertDialog");
		// The payout is added once AlertDialog is confirmed: 1,000,000 starting money plus
		// 10,000,000 gives 11,000,000, shown as 1,100만원.
		Assert.True(Shown("쿠폰 보상으로 1,000만원을 받았습니다!"));
		Assert.Equal(11000000, me.Money);
		Assert.Equal("1,100만원", Label("Game/MoneyNum"));
	}

	[Fact]
	public void CouponAnswers()
	{
		User me = Enter();
		Coupon("IDOLRUBY");
		Press("AlertDialog");
		Assert.True(Shown("쿠폰 보상으로 루비 50개를 받았습니다!"));
		// 30 starting rubies plus 50 gives 80.
		Assert.Equal(80, me.Cash);
		Assert.Equal("80", Label("Game/RubyNum"));

		Coupon("IDOLSTAR");
		Press("AlertDialog");
		// This coupon pays nothing directly; it opens the scout page in coupon mode with a fixed
		// card set from the coupon.
		ScoutPage sp = Page<ScoutPage>("scoutPage");
		Assert.Same(Scene, sp.gameScene);
		Assert.True(sp.isCoupon);
		Assert.Equal((4, 8, "슈미", "클로버 소녀", 7), (sp.couponRank, sp.couponFace, sp.couponName, sp.couponTitle, sp.couponSkill));

		(string code, string text)[] refusals =
		{
			("IDOLRUBY", "º 이미 참여하신 쿠폰입니다!"),
			("IDOL2016", "º 기간이 만료된 쿠폰입니다!"),
			("idolmoney", "º 올바르지 않은 쿠폰입니다!"),
			("IDOLMONEY", "º 이미 다른 아이디로 참여한 쿠폰입니다!"),
		};
		// Putting this device's private key into IDOLMONEY's UsedOn makes the server give the
		// already-used-under-another-ID refusal for that code; the lower-case code is refused as
		// invalid.
		lock (server.State) server.State.Coupons["IDOLMONEY"].UsedOn.Add(EncryptedPlayerPrefs.privateKey);
		foreach (var r in refusals)
		{
			Coupon(r.code);
			Assert.StartsWith(r.text, Text("AlertDialog"));
			Press("AlertDialog");
		}
		// The refusals change nothing: money stays at the starting 1,000,000 and rubies at 80.
		Assert.Equal((1000000L, 80), (me.Money, me.Cash));
	}

	[Fact]
	public void BottomButtonsOpenTheirPages()
	{
		Enter();
		Bottom("member");
		Assert.Same(Scene, Page<MemberPage>("memberPage").gameScene);
		Bottom("market");
		Assert.Same(Scene, Page<ShopPage>("shopPage").gameScene);
		Bottom("news");
		NewsPage news = Page<NewsPage>("newsPage");
		Assert.Same(Scene, news.gameScene);
		// Opening the news page hands the scene's count of 4 to the page and resets the scene's
		// count to 0.
		Assert.Equal(4, news.newsCount);
		Assert.Equal(0, Scene.newsCount);
		// The dialog is turned off first, so its active state afterwards shows that the button
		// opened it; the same is done for the other dialogs below.
		At("Game/scoutDialog").SetActive(false);
		Bottom("scout");
		Assert.True(At("Game/scoutDialog").activeSelf);
	}

	[Fact]
	public void RubyShopOpensFromCommunityAndPlusButtons()
	{
		Enter();
		Bottom("community");
		Assert.Same(Scene, Page<RubyPage>("rubyPage").gameScene);
		// The first ruby page is removed, so the lookup below can only find a page the plus button
		// opened.
		UnityEngine.Object.DestroyImmediate(GameObject.Find("Main Camera/rubyPage"));
		Send("Game", "rubyBtnClick", "Game/RubyNum/plus");
		Assert.Same(Scene, Page<RubyPage>("rubyPage").gameScene);
	}

	[Fact]
	public void BattleButtonShowsTodaysCounts()
	{
		// Today's counts are shown against their limits: 1 of 1 for the cup and 2 of 3 for the
		// boss.
		User me = Enter(u => { u.TmCount = 1; u.BossCount = 2; });
		At("Game/battleDialog").SetActive(false);
		Bottom("battle");
		Assert.True(At("Game/battleDialog").activeSelf);
		Assert.Equal("1/1회", Label("Game/battleDialog/Child/grid/worldcup/tm_txt"));
		Assert.Equal("2/3회", Label("Game/battleDialog/Child/grid/boss/boss_txt"));
	}

	[Fact]
	public void ConcertNeedsMembersAndOpensTheShow()
	{
		User me = Enter();
		Bottom("concert");
		Assert.True(Shown("배치한 멤버가 한명도 없어서"));
		Assert.Null(Page<ShowPage>("showPage"));

		AddIdol(me, "하나");
		Result(7);
		Bottom("concert");
		Assert.Same(Scene, Page<ShowPage>("showPage").gameScene);
		UnityEngine.Object.DestroyImmediate(GameObject.Find("Main Camera/showPage"));

		// With isShowFirst set, the concert button first shows a help notice; its yes shows a
		// toast and opens the show with isFirst.
		Scene.isShowFirst = true;
		At("Game/d_show_help_notice").SetActive(false);
		Bottom("concert");
		Assert.True(At("Game/d_show_help_notice").activeSelf);
		Press("Game/d_show_help_notice");
		Assert.True(Shown("첫 공연 후 뉴스를 확인해주세요~^^"));
		Assert.True(Page<ShowPage>("showPage").isFirst);
	}

	[Fact]
	public void RewardedVideoGivesTwoRubies()
	{
		User me = Enter();
		Bottom("arbeit");
		// The video pays 2 rubies, 30 to 32, and counts one view in UnityAD.
		Assert.Equal((32, 1), (me.Cash, me.UnityAD));
		Assert.Equal("32", Label("Game/RubyNum"));
		Assert.True(Shown("보상으로 루비 2개를 받았습니다!"));
	}

	static void Battle(string button) { Send("Game", "battleDialogClick", "Game/battleDialog/Child/grid/" + button); }
	static void Boss(string button) { Send("Game", "bossDialogClick", "Game/bossDialog/Child/grid/" + button); }

	[Fact]
	public void BattleMenu()
	{
		User me = Enter();
		At("Game/bossDialog").SetActive(false);
		foreach (string b in new[] { "battle", "boss", "worldcup" })
		{
			// Labels are cleared on each pass so that every button must raise its own toast.
			EngineHost.ChangedLabels.Clear();
			Battle(b);
			Assert.True(Shown("배치한 멤버가 한명도 없어서"));
		}
		Assert.Null(Page<BattlePage>("battlePage"));
		Assert.False(At("Game/bossDialog").activeSelf);

		AddIdol(me, "하나");
		Result(7);
		Battle("rank");
		Assert.Same(Scene, Page<RankPage>("rankPage").gameScene);
		Assert.False(At("Game/battleDialog").activeSelf);
		Battle("battle");
		BattlePage battle = Page<BattlePage>("battlePage");
		Assert.Same(Scene, battle.gameScene);
		// The battle menu opens the battle with temType 0; a challenge from the news uses 14.
		Assert.Equal(0, battle.temType);
		Battle("boss");
		Assert.True(At("Game/bossDialog").activeSelf);

		// The first cup entry adds a type 14 news and sets TmCount to 1; a second entry is refused
		// without adding news.
		Battle("worldcup");
		Assert.True(Shown("대회 출전 기사가 떴습니다!"));
		Assert.Equal((1, 14), (me.TmCount, me.News.Last().Type));
		Assert.Equal("5", Label("Game/newc"));
		Battle("worldcup");
		Assert.True(Shown("하루에 한번 참가가 가능합니다!"));
		Assert.Equal(1, me.TmCount);

		// Zeroing only the scene's copy of tmcount still ends in a refusal, with other text, and
		// no news is added.
		Scene.tmcount = 0;
		Battle("worldcup");
		Assert.True(Shown("하루에 한번 출전이 가능합니다!"));
		Assert.Equal(5, me.News.Count);
	}

	[Fact]
	public void BossMenu()
	{
		// Level 60 reaches bosses 1 to 3 but not boss4, which asks for level 80; each entry counts
		// toward BossCount.
		User me = Enter(u => u.Level = 60);
		Boss("boss1");
		BossPage boss = Page<BossPage>("bossPage");
		Assert.Same(Scene, boss.gameScene);
		Assert.Equal(0, boss.bossType);
		Assert.Equal(1, me.BossCount);
		Assert.False(At("Game/bossDialog").activeSelf);

		Boss("boss4");
		Assert.True(Shown("80렙은 찍고 오자"));
		UnityEngine.Object.DestroyImmediate(boss.gameObject);
		Boss("boss3");
		Assert.Equal(2, Page<BossPage>("bossPage").bossType);
		UnityEngine.Object.DestroyImmediate(GameObject.Find("Main Camera/bossPage"));

		// At BossCount 3, the daily limit here, entries cost rubies; boss2 asks for 12 and 11 are
		// held, so yes leads to a shortage dialog whose yes opens the ruby page, not the boss.
		lock (server.State) { me.BossCount = 3; me.Cash = 11; }
		Result(7);
		Boss("boss2");
		Assert.Equal("º오늘 입장 회수를 다 썼습니다. 다시 입장하려면 루비 12개가 필요합니다. 입장하시겠습니까?", Text("Dialog"));
		Press("Dialog");
		Assert.Equal("루비 부족!", Text("Dialog", "Child/top_txt"));
		Press("Dialog");
		Assert.Same(Scene, Page<RubyPage>("rubyPage").gameScene);
		Assert.Null(Page<BossPage>("bossPage"));

		// Boss1 at the same count costs 10, taking rubies from 11 to 1 and raising BossCount to 4.
		Boss("boss1");
		Press("Dialog");
		Assert.Equal((1, 4), (me.Cash, me.BossCount));
		Assert.Equal(0, Page<BossPage>("bossPage").bossType);
		Assert.Equal("1", Label("Game/RubyNum"));

		lock (server.State) { me.BossCount = 6; me.Cash = 60; }
		Result(7);
		// At count 6, boss3 asks for 49 rubies, taking 60 down to 11.
		Boss("boss3");
		Assert.Contains("루비 49개", Text("Dialog"));
		Press("Dialog");
		Assert.Equal((11, 7), (me.Cash, me.BossCount));
	}

	static void Scout(string button) { Send("Game", "scoutDialogClick", "Game/scoutDialog/Child/" + button); }

	[Fact]
	public void ScoutButtonsOpenScoutPageWithCardType()
	{
		Enter(u => { u.Cash = 99; u.Star = 400; u.Point = 200; u.Money = 10000000000; });
		// Each scout button opens the scout page with its own cardType; the page is removed after
		// each pass so the next lookup finds a fresh one.
		foreach (var (button, card) in new[] { ("sc1", 0), ("sc2", 1), ("sc300", 5), ("sc4", 4), ("sc100", 1000), ("sc3", 3) })
		{
			Bottom("scout");
			Scout(button);
			Assert.False(At("Game/scoutDialog").activeSelf);
			ScoutPage page = Page<ScoutPage>("scoutPage");
			Assert.Same(Scene, page.gameScene);
			Assert.Equal(card, page.cardType);
			UnityEngine.Object.DestroyImmediate(page.gameObject);
		}
	}

	[Fact]
	public void ScoutCostChecks()
	{
		// Every currency is kept low: 399 stars and 199 points are one under the values that pass
		// in the test above.
		Enter(u => { u.Cash = 26; u.Star = 399; u.Point = 199; u.Money = 4999999; });
		Scout("sc1");
		Assert.Equal("루비 부족!", Text("Dialog", "Child/top_txt"));
		Press("Dialog");
		Assert.Same(Scene, Page<RubyPage>("rubyPage").gameScene);
		UnityEngine.Object.DestroyImmediate(GameObject.Find("Main Camera/rubyPage"));
		Scout("sc2");
		Assert.Equal("루비 부족!", Text("Dialog", "Child/top_txt"));
		Press("Dialog", "closeButton");
		Scout("sc300");
		Assert.Equal("별 포인트 부족!", Text("Dialog", "Child/top_txt"));
		// A star shortage also offers the ruby page.
		Press("Dialog");
		Assert.Same(Scene, Page<RubyPage>("rubyPage").gameScene);
		Scout("sc4");
		Assert.True(Shown("랭킹 포인트가 부족합니다!"));
		Scout("sc100");
		Assert.True(Shown("돈이 부족해!"));
		// Labels are cleared so the second money toast must come from sc3 and not linger from
		// sc100.
		EngineHost.ChangedLabels.Clear();
		Scout("sc3");
		Assert.True(Shown("돈이 부족해!"));
		Assert.Null(Page<ScoutPage>("scoutPage"));
	}

	[Fact]
	public void TeamPlaceOpensIdolDetailsOrAsksForAMember()
	{
		// Only place 1 gets an idol, so place 2 prompts for a member and place 1 opens the idol's
		// details.
		User me = Enter(u => server.State.AddIdol(u, new Idol { Name = "하나", Face = 5 }));
		Send("Game", "idolClick", "Game/Idols/idol2/btn");
		Assert.True(Shown("멤버를 배치하자!"));
		Assert.Null(Page<DetailidolPage>("detailidolPage"));
		Send("Game", "idolClick", "Game/Idols/idol1/btn");
		Assert.Same(Scene, Page<DetailidolPage>("detailidolPage").gameScene);
	}
}
