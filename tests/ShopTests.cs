/*
 * Drives the shop, ruby shop, package and settings pages by sending the same messages their
 * buttons send, then checks the labels, sounds, logged requests and server-side user record that
 * result. Each test enters the game as a returning user through Enter, which then seeds money,
 * rubies and owned items straight into the shared server state, always under that state's lock.
 * Path helpers turn a tab and slot into the element path a click needs, Requests counts logged
 * request types, and Device captures console output to see what the native layer was told. Because
 * Send settles the frames after every message, each assertion sees the state after all requests a
 * click caused have finished.
 */
using System;
using System.IO;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>The shop, ruby shop, packages and settings, opened from the main screen's buttons.</summary>
public class ShopTests : GameTest
{
	/// <summary>
	/// Scene paths of the four pages under the camera; ItemAt and the tests build child paths from
	/// them.
	/// </summary>
	const string Shop = "Main Camera/shopPage", Ruby = "Main Camera/rubyPage", Pack = "Main Camera/packagePage", Set = "Main Camera/settingPage";
	/// <summary>
	/// Payload of the native prices callback: the key "prices", then pipe-separated price labels in
	/// product order, so the first lands on ruby_27 (₩1,100) and the last on ruby_1100 (₩33,000).
	/// </summary>
	const string Prices = "prices|₩1,100|₩2,200|₩3,300|₩11,000|₩22,000|₩33,000";

	/// <summary>
	/// The user record returned by the server state's Find, so its fields are read and written
	/// under server.State's lock like the rest of that state.
	/// </summary>
	User me;

	/// <summary>
	/// Seeds after EnterGame, so the main screen still shows the values from login while pages
	/// opened later read the seeded ones; the defaults of 1,000,000 money and 30 rubies render as
	/// "100만원" and "30".
	/// </summary>
	void Enter(long money = 1000000, int cash = 30, params Item[] items)
	{
		me = EnterGame();
		lock (server.State)
		{
			me.Money = money;
			me.Cash = cash;
			foreach (Item i in items) server.State.AddItem(me, i);
		}
	}

	/// <summary>
	/// In these tests category 0, 1 and 2 items show on shop tabs 1, 2 and 3.
	/// </summary>
	static Item Owned(string tag, int level, int category) { return new Item { Tag = tag, Level = level, Category = category }; }

	/// <summary>
	/// Returns 0 both for an item never bought and one at level 0; only the first item with the tag
	/// counts.
	/// </summary>
	int LevelOf(string tag) { lock (server.State) return me.Items.FirstOrDefault(i => i.Tag == tag)?.Level ?? 0; }

	void OpenShop() { Send("Game", "BottomBtnClick", "Game/market"); }

	/// <summary>
	/// The tab number matches the 1-based tabscroll name and the slot is 0-based: ItemAt(1, 0)
	/// gives "Main Camera/shopPage/tabscroll1/Grid/item0".
	/// </summary>
	static string ItemAt(int tab, int i) { return Shop + "/tabscroll" + tab + "/Grid/item" + i; }

	/// <summary>
	/// The page tells which item was clicked from the sender, the item's ok button.
	/// </summary>
	static void Buy(int tab, int i) { Send(Shop, "itemClick", ItemAt(tab, i) + "/ok"); }

	/// <summary>
	/// Each call advances the conversation by one line; after the last line it closes the talk
	/// panel.
	/// </summary>
	static void Talk() { Send(Shop, "talkClick", Shop + "/talk_r"); }

	static void Key(KeyCode key) { EngineHost.PressKey(key); Settle(); }

	/// <summary>
	/// The trailing "&amp;" stops a type from also counting longer type names that start with it.
	/// </summary>
	static int Requests(string type) { return EngineHost.Log.Count(l => l.Contains("Type=" + type + "&")); }

	static string Clip(AudioSource a) { return a.clip?.name; }

	/// <summary>
	/// Checks which clip an effect source holds, not whether it is still playing.
	/// </summary>
	static bool EffectPlayed(string clip) { return GameManager.Instance.EffectAudios.Any(a => Clip(a) == clip); }

	/// <summary>What the device printed (ToNative commands, opened URLs) while the action ran.</summary>
	static string Device(Action action)
	{
		// Console.SetOut is restored in finally, so an assertion failing inside the action does
		// not leave later output captured.
		TextWriter before = Console.Out;
		StringWriter written = new StringWriter();
		Console.SetOut(written);
		try { action(); } finally { Console.SetOut(before); }
		return written.ToString();
	}

	/// <summary>
	/// Delivers the prices as if the native layer had called GameManager's FromNative.
	/// </summary>
	static void DeviceSendsPrices() { GameObject.Find("GameManager").SendMessage("FromNative", Prices); }

	// ---- shop ----

	[Fact]
	public void ShopOpensWithCatalogueAtOwnedLevels()
	{
		// Owned levels: con 3 and exp 10 on tab 1, neo 10 on tab 2, pop 1 on tab 3.
		Enter(items: new[] { Owned("con", 3, 0), Owned("exp", 10, 0), Owned("neo", 10, 1), Owned("pop", 1, 2) });
		OpenShop();
		Assert.Equal("Sounds/m_shop", Clip(GameManager.Instance.BgAudio));
		Assert.Equal("100만원", Label(Shop + "/MoneyNum"));
		Assert.Equal("30", Label(Shop + "/RubyNum"));
		// The shown cost follows the owned level: con at Lv.3 costs 300만원.
		Assert.Equal("공연장 크기 증설 Lv.3", Label(ItemAt(1, 0) + "/name"));
		Assert.Equal("300만원", Label(ItemAt(1, 0) + "/money/num"));
		Assert.Equal("앨범 판매", Label(ItemAt(1, 1) + "/name"));
		// exp at level 10 shows the max-level label instead of a price.
		Assert.Equal("만렙", Label(ItemAt(1, 4) + "/ok/text"));
		// A sponsor at level 10 shows the acquisition label; one not owned shows the contract
		// label.
		Assert.Equal("인수", Label(ItemAt(2, 0) + "/ok/text"));
		Assert.Equal("계약", Label(ItemAt(2, 1) + "/ok/text"));
		Assert.Equal(15, At(Shop + "/tabscroll2/Grid").transform.childCount);
		// pop, owned at level 1, shows as completed; slot 1 on this tab costs 100 rubies.
		Assert.Equal("완료", Label(ItemAt(3, 0) + "/ok/text"));
		Assert.Equal("100개", Label(ItemAt(3, 1) + "/money/num"));
		Assert.Equal("구매", Label(ItemAt(3, 3) + "/ok/text"));
	}

	[Fact]
	public void TabsSwitchByButtonAndSwipe()
	{
		Enter();
		OpenShop();
		ShopPage page = At(Shop).GetComponent<ShopPage>();
		// Moving the third tab button to x = 240 gives a known position the bar must reach once
		// page 2 is shown.
		page.TabBtn[2].localPosition = new Vector3(240, 0, 0);
		// TabBtn2 selects nowPage 1, since pages are 0-based.
		Send(Shop, "TabBtnClick", Shop + "/TabBtn2");
		Assert.Equal(new[] { false, true, false }, page.tabscroll.Take(3).Select(s => s.gameObject.activeSelf));
		Assert.Same(page.tabscroll[1], page.bg.scrollView);
		// Two left swipes from page 1 end at page 2, so the second does not move past it.
		Send(Shop, "OnSwipeLeft", Shop);
		Send(Shop, "OnSwipeLeft", Shop);
		Assert.Equal(2, page.nowPage);
		Assert.True(page.tabscroll[2].gameObject.activeSelf);
		Assert.Equal(240, page.bar.transform.localPosition.x, 3);
		// The handler really is named OnSwipRight; three swipes from page 2 stop at page 0.
		Send(Shop, "OnSwipRight", Shop);
		Send(Shop, "OnSwipRight", Shop);
		Send(Shop, "OnSwipRight", Shop);
		Assert.Equal(0, page.nowPage);
		Assert.True(page.tabscroll[0].gameObject.activeSelf);
	}

	[Fact]
	public void BuyingThenUpgradingAnItemPaysAndRaisesItsLevel()
	{
		Enter(money: 5000000);
		OpenShop();
		// Cleared so the order check below sees only this purchase's requests.
		EngineHost.Log.Clear();
		Buy(1, 0);
		// The item is created on the server before the money is updated.
		Assert.True(EngineHost.Log.FindIndex(l => l.Contains("Type=create_item&")) < EngineHost.Log.FindIndex(l => l.Contains("Type=update_money&")));
		Assert.Equal(1, LevelOf("con"));
		// The first level of con costs 1,000,000: 5,000,000 − 1,000,000 = 4,000,000.
		lock (server.State) Assert.Equal(4000000, me.Money);
		Assert.Equal("400만원", Label(Shop + "/MoneyNum"));
		Assert.Equal("공연장 크기 증설 Lv.1", Label(ItemAt(1, 0) + "/name"));
		// The first purchase of this item opens its talk panel.
		Assert.True(At(Shop + "/talk_r").activeSelf);
		Assert.Equal("안녕하세요 대표님, 공연장을 증설하러 오셨군요.", Label(Shop + "/talkView"));

		// Level 1 to 2 again costs 1,000,000, leaving 3,000,000.
		Buy(1, 0);
		Assert.Equal(2, LevelOf("con"));
		lock (server.State) Assert.Equal(3000000, me.Money);
		Assert.True(EffectPlayed("Sounds/sp_buy"));
	}

	[Fact]
	public void ConcertHallAtLevel100IsCheckedAgainstThePriceItCharges()
	{
		// Player level 60 puts the cap at 2 × 60 = 120, so only the price can refuse level 101;
		// 100,000,000 money is still not enough for it.
		Enter(money: 100000000, items: Owned("con", 100, 0));
		lock (server.State) me.Level = 60;
		OpenShop();
		EngineHost.Log.Clear();
		Buy(1, 0);
		Assert.Equal("돈이 부족합니다!", Toasts().Last());
		// Refused on the client: no request is sent, the level stays 100 and the shop stays open.
		Assert.Equal(0, Requests("create_item") + Requests("update_money"));
		Assert.Equal(100, LevelOf("con"));
		Assert.NotNull(GameObject.Find("shopPage"));
	}

	[Fact]
	public void ShopRefusesOverTheLevelCapOrWithoutMoneyAndClosesWhenTheServerRefuses()
	{
		// With 1,500,000 money, slot 1 (alb at level 2) hits the player-level cap and slot 4 costs
		// more than the money held.
		Enter(money: 1500000, items: Owned("alb", 2, 0));
		OpenShop();
		EngineHost.Log.Clear();
		Buy(1, 1);
		Buy(1, 4);
		// Toasts come in click order, one per refusal.
		Assert.Equal(new[] { "플레이어 레벨의 2배 이상 레벨을 올릴 수 없습니다!", "돈이 부족합니다!" }, Toasts());
		Assert.Equal(0, Requests("create_item") + Requests("update_money"));
		Assert.True(EffectPlayed("Sounds/sp_nomoney"));

		// Money is zeroed only on the server, so the client's own check still passes; the server
		// refuses, a network toast shows and the shop closes.
		lock (server.State) me.Money = 0;
		Buy(1, 2);
		Assert.Equal("네트워크 상태를 확인해주세요", Toasts().Last());
		Assert.Null(GameObject.Find("shopPage"));
	}

	[Fact]
	public void SponsorsRefuseLowLevelsAndTheTenthContractBuysTheCompany()
	{
		// neo at level 9; slot 1, a sponsor not owned, refuses a low-level player, while slot 0
		// raises neo to 10 for 9,000,000 (20,000,000 → 11,000,000).
		Enter(money: 20000000, items: Owned("neo", 9, 1));
		OpenShop();
		Send(Shop, "TabBtnClick", Shop + "/TabBtn2");
		EngineHost.Log.Clear();
		Buy(2, 1);
		Assert.Equal("듣보잡 따위가 저희랑 스폰서 계약을 맺을 순 없습니다. 돌아가세요.", Label(Shop + "/talkView"));
		// The refusal is a two-line conversation; the toast only appears once the third Talk has
		// closed it.
		Talk();
		Assert.Equal("재수없네.. 두고보자..", Label(Shop + "/talkView"));
		Talk();
		Assert.False(At(Shop + "/talk_r").activeSelf);
		Assert.Equal("적어도 10레벨 이상 올려야 계약을 맺을 수 있습니다..", Toasts().Last());
		Assert.Equal(0, Requests("create_item"));

		Buy(2, 0);
		Assert.Equal(10, LevelOf("neo"));
		lock (server.State) Assert.Equal(11000000, me.Money);
		Assert.Equal("축하드립니다 대표님, 이제 우리 회사는 대표님의 의지대로 움직일겁니다.", Label(Shop + "/talkView"));
		// After reaching level 10 the sponsor's button switches to the acquisition label.
		Assert.Equal("인수", Label(ItemAt(2, 0) + "/ok/text"));
	}

	[Fact]
	public void RubyItemIsPaidInRubiesOrOffersTheRubyShop()
	{
		// 150 rubies: slot 1 (fev) costs 100, leaving 50, which is too few for slot 2 (bla).
		Enter(cash: 150);
		OpenShop();
		Send(Shop, "TabBtnClick", Shop + "/TabBtn3");
		Buy(3, 1);
		Assert.Equal(1, LevelOf("fev"));
		lock (server.State) Assert.Equal(50, me.Cash);
		Assert.Equal("50", Label(Shop + "/RubyNum"));
		// GetComponentsInChildren(false) returns only active labels, so the new level name must be
		// visible.
		Assert.Contains(At(Shop + "/tabscroll3/Grid").GetComponentsInChildren<UILabel>(false), l => l.text == "피버타임 마스터리 Lv.1");

		Buy(3, 2);
		Assert.Equal(0, LevelOf("bla"));
		Assert.Equal("루비 부족!", Label("Main Camera/Dialog/Child/top_txt"));
		Assert.True(EffectPlayed("Sounds/sp_noruby"));
		// The Yes button of the too-few-rubies dialog opens the ruby shop.
		Send("Main Camera/Dialog/yesButton", "OnClick");
		Assert.NotNull(GameObject.Find("rubyPage"));
	}

	[Fact]
	public void RubyItemAtHigherLevelIsCheckedAgainstThePriceItCharges()
	{
		// fev at level 2 still costs 100, so 130 buys level 3 and leaves 30.
		Enter(cash: 130, items: Owned("fev", 2, 2));
		OpenShop();
		Send(Shop, "TabBtnClick", Shop + "/TabBtn3");
		Buy(3, 1);
		Assert.Equal(3, LevelOf("fev"));
		lock (server.State) Assert.Equal(30, me.Cash);
	}

	[Fact]
	public void ATransferOfferLeavesTheShopBuying()
	{
		// Slot 3 costs 39 (the next test goes from 100 to 61), so 139 − 39 = 100 still pays the
		// 100 for fev and ends at exactly 0.
		Enter(cash: 139);
		OpenShop();
		Send(Shop, "TabBtnClick", Shop + "/TabBtn3");
		Buy(3, 3);
		Buy(3, 1);
		Assert.Equal(1, LevelOf("fev"));
		lock (server.State) Assert.Equal(0, me.Cash);
	}

	[Fact]
	public void ItemDetailsShowLevelCostAndEffect()
	{
		Enter(items: Owned("alb", 2, 0));
		OpenShop();
		// The ex button opens the detail popup for that item instead of buying.
		Send(Shop, "itemClick", ItemAt(1, 1) + "/ex");
		const string D = Shop + "/d_shop_notice/Child";
		Assert.True(At(Shop + "/d_shop_notice").activeSelf);
		Assert.Equal("앨범 판매", Label(D + "/top_txt"));
		// Details show the owned level and the cost for that level: alb at Lv. 2 costs 200만원.
		Assert.Equal("Lv. 2", Label(D + "/name"));
		Assert.Equal("비용 200만원", Label(D + "/explain"));
		Assert.Equal("공연이 끝나고 앨범 판매로 부가적인 수입을 얻는다. 클릭 횟수 당 1만원의 수익을 올린다.", Label(D + "/text"));
		Assert.Equal("Image/shop/ic_shop_cd", At(D + "/img").GetComponent<UI2DSprite>().sprite2D.name);

		// An unowned ruby item shows the not-bought label and a cost counted in rubies.
		Send(Shop, "itemClick", ItemAt(3, 0) + "/ex");
		Assert.Equal("미구매", Label(D + "/name"));
		Assert.Equal("비용 500개", Label(D + "/explain"));

		Send(Shop, "itemClick", ItemAt(3, 2) + "/ex");
		Assert.Equal("강화 마스터리", Label(D + "/top_txt"));
		Assert.Equal("재료 멤버 하나당 강화 확률이 0.5% 증가한다.", Label(D + "/text"));
	}

	[Fact]
	public void FirstPurchaseStoryStepsThroughItsLines()
	{
		// alb is not owned here, so buying it starts its three-line first-purchase story.
		Enter();
		OpenShop();
		Buy(1, 1);
		Assert.Equal("대표님 공연비 만으론 비용 충당이 안되고 있습니다. 다른 방법이 없을까요?", Label(Shop + "/talkView"));
		Talk();
		Assert.Equal("김대표", Label(Shop + "/talkNameView"));
		Assert.Equal("음.. 음원을 CD로 만들어서 공연이 끝나면 팬들에게 팔아보세요.", Label(Shop + "/talkView"));
		Talk();
		Assert.Equal("기획팀", Label(Shop + "/talkNameView"));
		Assert.Equal("역시 대표님이십니다. 당장 실행하겠습니다!", Label(Shop + "/talkView"));
		// The third Talk closes the panel; the purchase sound has played.
		Talk();
		Assert.False(At(Shop + "/talk_r").activeSelf);
		Assert.True(EffectPlayed("Sounds/sp_buy"));
	}

	[Fact]
	public void ClosingAfterATransferOfferRefreshesTheMainScreenAndFlagsNews()
	{
		// Slot 3 costs 39, taking 100 rubies to 61, and adds one news entry of type 5.
		Enter(cash: 100);
		lock (server.State) server.State.AddIdol(me, new Idol { Name = "미나", Rank = 2, Face = 3 });
		int news;
		lock (server.State) news = me.News.Count;
		OpenShop();
		Send(Shop, "TabBtnClick", Shop + "/TabBtn3");
		Buy(3, 3);
		Assert.Equal("누군가 사무실에 찾아왔습니다", Toasts().Last());
		lock (server.State)
		{
			Assert.Equal(61, me.Cash);
			Assert.Equal(news + 1, me.News.Count);
			Assert.Equal(5, me.News.Last().Type);
		}
		// The main screen still shows the login value while the shop is open; Escape closes the
		// shop and refreshes the rubies, the news marker and the music.
		Assert.Equal("30", Label("Game/RubyNum"));
		Key(KeyCode.Escape);
		Assert.False(At(Shop).activeSelf);
		Assert.Equal("61", Label("Game/RubyNum"));
		Assert.Equal("N", Label("Game/newc"));
		Assert.Equal("Sounds/m_robi", Clip(GameManager.Instance.BgAudio));
	}

	// ---- ruby shop ----

	[Fact]
	public void RubyShopShowsTheDevicesPrices()
	{
		Enter();
		// Prices must arrive before the ruby page opens, since the page reads them when shown.
		DeviceSendsPrices();
		Send("Game", "rubyBtnClick", "Game/plus");
		Assert.Equal("₩1,100", Label(Ruby + "/ruby_27/btn/num"));
		Assert.Equal("₩33,000", Label(Ruby + "/ruby_1100/btn/num"));
		Assert.Equal("30", Label(Ruby + "/RubyNum"));
	}

	[Fact]
	public void UnpaidRubyPurchaseClosesTheWaitAndCreditsNothing()
	{
		Enter();
		Send("Game", "rubyBtnClick", "Game/plus");
		EngineHost.Log.Clear();
		// With debug mode off, the purchase goes through the device's billing call.
		Assert.False(GameManager.Instance.debugMode);
		string device = Device(() =>
		{
			// Sent without Send so the waiting panel can be checked before the frames settle.
			At(Ruby).SendMessage("buyClick", At(Ruby + "/ruby_90/btn"), SendMessageOptions.RequireReceiver);
			Assert.True(At(Ruby + "/Waiting").activeSelf);
			// Settled inside the capture so the device's reply printed during these frames is
			// captured too.
			Settle();
		});
		Assert.Contains("ToNative BILLING ruby_90", device);
		// The device answered with an error: the wait closes, no get_ch credit request is made and
		// the rubies stay at 30.
		Assert.True(Logged("BILLING error"));
		Assert.False(At(Ruby + "/Waiting").activeSelf);
		Assert.Equal(0, Requests("get_ch"));
		lock (server.State) Assert.Equal(30, me.Cash);
		// Leaving the ruby page here makes no loaddon request.
		Key(KeyCode.Escape);
		Assert.Equal(0, Requests("loaddon"));
	}

	[Fact]
	public void PaidRubyPurchaseCreditsRubiesAndStarsEverywhere()
	{
		Enter();
		OpenShop();
		Send("Game", "rubyBtnClick", Shop + "/plus");
		// The device now reports the payment as made.
		AndroidDevice.AnswerPaid = true;
		Send(Ruby, "buyClick", Ruby + "/ruby_50/btn");
		// EngineHost.Run advances time (FirstStart uses Run(10) for a 10 s wait) so the credit
		// flow can finish.
		EngineHost.Run(3);
		// The credit request carries the user id and 50 rubies; 30 + 50 = 80 shows on the ruby
		// page, the shop and the main screen, and starView shows the 50 bought.
		Assert.True(Logged("Type=get_ch&qID=" + me.Id + "&qRuby=50&"));
		lock (server.State) Assert.Equal(80, me.Cash);
		Assert.Equal("80", Label(Ruby + "/RubyNum"));
		Assert.Equal("50", Label(Ruby + "/starView"));
		Assert.Equal("80", Label(Shop + "/RubyNum"));
		Assert.Equal("80", Label("Game/RubyNum"));
		Assert.False(Logged("Failed to call"));
	}

	// ---- packages ----

	[Fact]
	public void PackagesShowTheirProductsPrices()
	{
		Enter();
		DeviceSendsPrices();
		Send("Game", "SideBtnClick", "Game/package");
		PackagePage page = At(Pack).GetComponent<PackagePage>();
		// Each package shows its product's price; package 4 also shows a struck-through original
		// price, "₩2,200x2".
		Assert.Equal(new[] { "₩33,000", "₩33,000", "₩33,000", "₩2,200", "₩3,300", "₩22,000", "₩33,000" }, page.prices.Take(7).Select(l => l.text));
		Assert.Equal("[s][b]₩2,200x2", page.orizins[3].text);
		Assert.Equal("100만원", page.MoneyNum.text);
	}

	[Fact]
	public void EachPackageBuysTheProductItsPriceShowsAndStaysUnpaid()
	{
		Enter();
		Send("Game", "SideBtnClick", "Game/package");
		string[] products = new string[7];
		for (int n = 1; n <= 7; n++)
			products[n - 1] = Device(() => Send(Pack, "buyClick", Pack + "/package_" + n + "/btn")).Split('\n')[0].Trim();
		Assert.Equal(new[] { "ruby_1100", "ruby_1100", "ruby_1100", "ruby_50", "ruby_90", "ruby_520", "ruby_1100" }.Select(p => "[device] ToNative BILLING " + p), products);
		// One billing error per package, seven in all.
		Assert.Equal(7, EngineHost.Log.Count(l => l.Contains("BILLING error")));
		Assert.False(At(Pack + "/Waiting").activeSelf);
		// The Player's send does only what a button does: no handler a button never reaches.
		Assert.Throws<ArgumentException>(() => Player.Run("send " + Pack + " rubyPurchased"));
		Assert.Throws<ArgumentException>(() => Player.Run("send " + Pack + " getChance1100"));
		Settle();
		Assert.Equal(0, Requests("get_ch"));
		lock (server.State) Assert.Equal(30, me.Cash);
		// Nothing is credited and no idol is added while unpaid.
		lock (server.State) Assert.Empty(me.Idols);
	}

	[Fact]
	public void PaidPackageBringsRubiesMoneyAndItsIdol()
	{
		Enter();
		Send("Game", "SideBtnClick", "Game/package");
		AndroidDevice.AnswerPaid = true;
		// package_1 paid: rubies 30 + 1,100 = 1,130, money 1,000,000 + 100,000,000,000 =
		// 100,001,000,000, shown as "1,000억 100만원".
		Send(Pack, "buyClick", Pack + "/package_1/btn");
		Idol idol;
		lock (server.State)
		{
			Assert.Equal(1130, me.Cash);
			Assert.Equal(100001000000, me.Money);
			idol = Assert.Single(me.Idols);
		}
		Assert.Equal(("레나", 5, 133, "춤추는"), (idol.Name, idol.Rank, idol.Face, idol.Title));
		// Each stat of the new idol lies between 60 and 79.
		Assert.All(idol.Stats, s => Assert.InRange(s, 60, 79));
		Assert.Equal("패키지 구매에 성공하였습니다, 루비 1100를 충전합니다.", Toasts().Last());
		Assert.Equal("1,000억 100만원", Label("Game/MoneyNum"));
		Assert.Equal("춤추는 레나를 영입했습니다.", Label(Pack + "/idolDialog/Child/explain"));
		Assert.Equal("Image/idol133_l", At(Pack + "/idolDialog/Child/img").GetComponent<UI2DSprite>().sprite2D.name);
	}

	// ---- settings ----

	SettingPage OpenSettings()
	{
		// The On and Off sprites are set on the loaded prefab before the page opens, so the page's
		// sprite swaps can be compared by reference.
		SettingPage prefab = ((GameObject)Resources.Load("Prefabs/settingPage")).GetComponent<SettingPage>();
		prefab.On = (Sprite)Resources.Load("Image/setting/on", typeof(Sprite));
		prefab.Off = (Sprite)Resources.Load("Image/setting/off", typeof(Sprite));
		Send("Game", "SideBtnClick", "Game/setting");
		return At(Set).GetComponent<SettingPage>();
	}

	[Fact]
	public void SettingsShowTheAccount()
	{
		Enter();
		SettingPage page = OpenSettings();
		// The account label joins the user id and the team name.
		Assert.Equal("아이디 : " + me.Id + " \n 팀명: 별빛", Label(Set + "/ID"));
		Assert.Same(page.On, page.sound2DSprite.sprite2D);
	}

	[Fact]
	public void SoundSwitchMutesEveryAudioSourceAndIsKept()
	{
		Enter();
		SettingPage page = OpenSettings();
		// Turning sound off stores 0 in the encrypted prefs and mutes the music and every effect
		// source.
		Send(Set, "settingClick", Set + "/sound");
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("sound"));
		Assert.True(GameManager.Instance.BgAudio.mute);
		Assert.All(GameManager.Instance.EffectAudios, a => Assert.True(a.mute));
		Assert.Same(page.Off, page.sound2DSprite.sprite2D);

		// After a restart the saved setting already mutes the title: the music and all 10 effect
		// sources.
		Restart();
		LoadTitle();
		Assert.True(GameManager.Instance.BgAudio.mute);
		Assert.Equal(10, GameManager.Instance.EffectAudios.Count(a => a.mute));
		// This user already exists, so Play goes straight to the game.
		Send("Title", "PlayClick");
		page = OpenSettings();
		Assert.Same(page.Off, page.sound2DSprite.sprite2D);
		// Clicking again unmutes every source and shows the On sprite.
		Send(Set, "settingClick", Set + "/sound");
		Assert.False(GameManager.Instance.BgAudio.mute || GameManager.Instance.EffectAudios.Any(a => a.mute));
		Assert.Same(page.On, page.sound2DSprite.sprite2D);
	}

	[Fact]
	public void AchievementsAndLeaderboardsGoToTheDevice()
	{
		Enter();
		OpenSettings();
		string device = Device(() => { Send(Set, "settingClick", Set + "/achieve"); Send(Set, "settingClick", Set + "/rank"); });
		// Both commands go to the device in click order; carriage returns are removed so line
		// endings do not matter.
		Assert.Equal("[device] ToNative achievements \n[device] ToNative leaderboards \n", device.Replace("\r", ""));
	}

	[Fact]
	public void TranslationMailIsOpened()
	{
		Enter();
		OpenSettings();
		string device = Device(() => Send(Set, "settingClick", Set + "/donate"));
		// The translation button opens a mail link with a percent-encoded subject and an empty
		// body.
		Assert.Equal("[OpenURL] mailto:support@example.com?subject=%5BIdol%20Girl%5DTranslation%20donation&body=", device.Trim());
	}

	[Fact]
	public void LanguageChoiceIsSavedAndTheAppQuits()
	{
		Enter();
		OpenSettings();
		// Choosing a language saves it and asks the app to quit; after a restart the title is in
		// English.
		Send(Set, "launguageSelect", Set + "/English");
		Assert.True(EngineHost.QuitRequested);
		Restart();
		LoadTitle();
		Assert.Equal(SystemLanguage.English, GameManager.Instance.Launguage);
		Assert.Equal("[FF5072]Idol\n   [-]Raising", Label("Title/title"));
	}
}
