/*
 * Tests the news page opened from the main screen: its list, accepting and declining each news
 * kind, and the first-run tutorial. Open replaces the account's server news with the given items
 * and presses the news button. Tests then press row buttons by path and check labels, the server's
 * user fields, the archive saved in EncryptedPlayerPrefs under localnews, and pages the news open.
 * Placeholder words in seeded text are filled in when shown; for example mm becomes the team name
 * 별빛 in bold. Handled news leave the server list and stay as archived rows with their time box
 * hidden.
 */
using System;
using System.Linq;
using GameServer;
using JsonFx.Json;
using UnityEngine;
using Xunit;

/// <summary>The news page (NewsPage) as the main screen opens it: the list, accepting and declining news, the tutorial.</summary>
public class NewsTests : GameSceneTest
{
	/// <summary>
	/// All page paths are built from this root under Main Camera.
	/// </summary>
	const string NP = "Main Camera/newsPage";

	/// <summary>A returning user whose news are only the given ones; the news page opened from the main screen.</summary>
	User Open(params NewsItem[] news)
	{
		User me = Enter(u =>
		{
			// The list is cleared first so the rows are just the given items, in the order given.
			u.News.Clear();
			foreach (NewsItem n in news) server.State.AddNews(u, n);
		});
		Bottom("news");
		return me;
	}

	static NewsPage News { get { return Page<NewsPage>("newsPage"); } }

	/// <summary>
	/// Rows are named news0, news1 and so on by list position; archived rows follow the server
	/// news.
	/// </summary>
	static string Item(int i, string part = "subject") { return Label(NP + "/newsTable/news" + i + "/" + part); }

	/// <summary>
	/// Ok and cancel send the same message; the page tells them apart by the sender's path.
	/// </summary>
	static void Ok(int i) { Send(NP, "okCancelClick", NP + "/newsTable/news" + i + "/time/ok"); }
	static void Cancel(int i) { Send(NP, "okCancelClick", NP + "/newsTable/news" + i + "/time/cancel"); }

	static NewsItem Money(long amount) { return new NewsItem { Type = 1, Amount = amount, Subject = "mm 팬클럽, 후원금 전달", Content = "ccen money을 받았다." }; }

	/// <summary>
	/// Recruiting from this audition costs Amount, 500,000, and the idol gets the given rank.
	/// </summary>
	static NewsItem Audition(int rank) { return new NewsItem { Type = 6, Amount = 500000, Good = 2, Name = "미나", Rank = rank, Btn = "영입하기", Btn2 = "거절하기", Subject = "ch, mm에 오디션 신청", Content = "영입 비용은 money이다." }; }

	[Fact]
	public void ListShowsReceivedNewsThenTheArchive()
	{
		var archive = new NewsList();
		archive.list.Add(new News { subject = "mm, 지난 소식", content = "cc 대표", type = 1, amount = "0", btn = "9", btn2 = "9", name = "", etc = "1", etc2 = "9" });
		User me = Enter(u => u.News.Clear());
		// The archive is saved before the news button, so the page lists it after the three server
		// news, as row 3.
		EncryptedPlayerPrefs.SetString("localnews", JsonWriter.Serialize(archive));
		lock (server.State)
		{
			server.State.AddNews(me, Money(2000000));
			server.State.AddNews(me, Audition(2));
			server.State.AddNews(me, new NewsItem { Type = 3, Subject = "mm 합숙", Content = "lcen 좋았다." });
		}
		Bottom("news");
		Assert.False(At(NP + "/nonews").activeSelf);
		Assert.Equal("[b]별빛[/b] 팬클럽, 후원금 전달", Item(0));
		Assert.Equal("[b]김대표[/b]는 [b]200만원[/b]을 받았다.", Item(0, "content"));
		Assert.Equal("확인", Item(0, "time/ok"));
		Assert.False(At(NP + "/newsTable/news0/time/cancel").activeSelf);
		Assert.StartsWith("보관기간\n", Item(0, "time"));
		Assert.Equal("[b]미나[/b], [b]별빛[/b]에 오디션 신청", Item(1));
		Assert.Equal("거절하기", Item(1, "time/cancel"));
		Assert.Equal("Image/news/news_audition", At(NP + "/newsTable/news1/image").GetComponent<UI2DSprite>().sprite2D.name);
		string[] places = { "제주도", "부산", "여수", "하와이", "오키나와", "태국", "괌", "워싱턴", "중국", "우주정거장" };
		// The camp place is picked at random, so any of these, with its particle from getEunnn, is
		// accepted.
		Assert.Contains(places, p => Item(2, "content") == "[b]" + p + "[/b]" + SpongeUtils.getEunnn(p) + " 좋았다.");
		Assert.Equal("[b]별빛[/b], 지난 소식", Item(3));
		Assert.False(At(NP + "/newsTable/news3/time").activeSelf);
		// Archived rows have their time box hidden and their subject greyed with 636363.
		Assert.Equal(SpongeUtils.HexToColor("636363"), At(NP + "/newsTable/news3/subject").GetComponent<UILabel>().color);
		Assert.Equal("100만원", Label(NP + "/MoneyNum"));
		Assert.Equal("Lv. 1 듣보잡", Label(NP + "/levelView"));
	}

	[Fact]
	public void EmptyListShowsNoNews()
	{
		Open();
		Assert.True(At(NP + "/nonews").activeSelf);
	}

	[Fact]
	public void AcceptingNewsPaysItsRewardAndArchivesIt()
	{
		User me = Open(Money(2000000), Audition(1));
		Ok(0);
		// Accepting the 2,000,000 news takes money from 1,000,000 to 3,000,000 and level from 1 to
		// 2 with exp 0; only the audition stays on the server.
		Assert.Equal((3000000L, 2, 0L), (me.Money, me.Level, me.Exp));
		Assert.Equal(new[] { 6 }, me.News.Select(n => n.Type));
		Assert.Equal("300만원", Label(NP + "/MoneyNum"));
		Assert.Equal("Lv. 2 듣보잡", Label(NP + "/levelView"));
		Assert.Equal("[b]별빛[/b] 팬클럽, 후원금 전달", Item(0));
		Assert.False(At(NP + "/newsTable/news0/time").activeSelf);
		Assert.Contains("팬클럽, 후원금 전달", EncryptedPlayerPrefs.GetString("localnews"));
		// isChanged makes closing the page reload the main HUD, which then shows 300만원.
		Assert.True(News.isChanged);
		Press("newsPage", "closeButton");
		Assert.Null(News);
		Assert.Equal("300만원", Label("Game/MoneyNum"));
	}

	[Fact]
	public void RewardKinds()
	{
		User me = Open(new NewsItem { Type = 2, Amount = 5, Subject = "루비 지급" },
			new NewsItem { Type = 1, Amount = 300000, Good = 2, Subject = "과징금" },
			new NewsItem { Type = 3, Amount = 0, Val = 1, Subject = "mm, 합숙 떠나" });
		Ok(0);
		// Type 2 pays Amount in rubies, 30 plus 5, and leaves money alone.
		Assert.Equal((35, 1000000L), (me.Cash, me.Money));
		// The ruby label is checked only after one more engine frame has run.
		EngineHost.Run(1);
		Assert.Equal("35", Label(NP + "/RubyNum"));
		Ok(1);
		// Type 1 with Good 2 takes the amount away: 1,000,000 minus 300,000.
		Assert.Equal(700000, me.Money);
		Ok(2);
		// The camp news adds its Val of 1 to exp, brings up the review popup and rewrites the
		// row's subject.
		Assert.Equal(1, Scene.exp);
		Assert.Contains("좋은 리뷰(5점)", Text("ratingPopUp"));
		Assert.Equal("[b]별빛[/b], 합숙 성황리에 종료", Item(2));
	}

	[Fact]
	public void NotEnoughMoneyForAnAudition()
	{
		User me = Open(new NewsItem { Type = 6, Amount = 2000000, Good = 2, Name = "미나", Rank = 1, Subject = "ch, mm에 오디션 신청" });
		// The audition costs 2,000,000 with only 1,000,000 held, so only a toast shows and the
		// news stays.
		Ok(0);
		Assert.True(Shown("돈이 부족합니다!"));
		Assert.Null(GameObject.Find("Main Camera/Dialog"));
		Assert.Single(me.News);
	}

	[Fact]
	public void BattleChallengeNewsOpensTheBattle()
	{
		var challenge = new NewsItem { Type = 14, Good = 0, Btn = "출전하기", Subject = "mm, 대회 출전!", Content = "첫 상대는 eeh." };
		User me = Open(challenge, challenge);
		// With no member the battle does not open, yet the news is used up and archived with eeh
		// filled in as 상대 팀.
		Ok(0);
		Assert.True(Shown("배치한 멤버가 한명도 없어서"));
		Assert.Null(Page<BattlePage>("battlePage"));
		Assert.False(At(NP + "/newsTable/news0/time").activeSelf);
		Assert.Contains("[b]상대 팀[/b]", EncryptedPlayerPrefs.GetString("localnews"));

		AddIdol(me, "하나");
		Result(7);
		Ok(1);
		BattlePage battle = Page<BattlePage>("battlePage");
		Assert.Equal(14, battle.temType);
		// The battle keeps the news page as well as the scene.
		Assert.Same(News, battle.newsPage);
		Assert.Same(Scene, battle.gameScene);
		Assert.Empty(me.News);
	}

	[Fact]
	public void SellingAnIdolAfterTheVideo()
	{
		User me = Enter(u => { u.News.Clear(); server.State.AddIdol(u, new Idol { Name = "하나", Rank = 2 }); });
		Idol idol = me.Idols[0];
		// ChNum points at the owned idol, so the sale removes that idol and pays 1,500,000, taking
		// money to 2,500,000.
		lock (server.State) server.State.AddNews(me, new NewsItem { Type = 5, Amount = 1500000, Name = "하나", Rank = 2, ChNum = idol.Num, Btn = "이적시키기", Btn2 = "거절하기", Subject = "tt, ch에게 이적 제의", Content = "이적료 money" });
		Bottom("news");
		Ok(0);
		Assert.Equal("이적 확인", Text("Dialog", "Child/top_txt"));
		Assert.Contains("게임 동영상을 한편 보시고", Text("Dialog"));
		Press("Dialog");
		Assert.Empty(me.Idols);
		Assert.Equal(2500000, me.Money);
		Assert.Empty(me.News);
		Assert.Equal("250만원", Label(NP + "/MoneyNum"));
		Assert.Equal("[b]하나[/b], 150만원에 이적", Item(0));
	}

	[Fact]
	public void RecruitingFromAnAudition()
	{
		User me = Open(Audition(3));
		// The level view already shows Lv. 2 before the recruit dialog is answered.
		Ok(0);
		Assert.Equal("Lv. 2 듣보잡", Label(NP + "/levelView"));
		Assert.Equal("영입 확인", Text("Dialog", "Child/top_txt"));
		// Confirming pays the 500,000 fee, adds a rank 3 idol and shows its title, name and first
		// five stats.
		Press("Dialog");
		Assert.True(Shown("동영상을 스킵하시면 오디션에 성공할 수 없습니다!"));
		Assert.Equal(500000, me.Money);
		Idol idol = Assert.Single(me.Idols);
		Assert.Equal(3, idol.Rank);
		Assert.True(At(NP + "/d_scout").activeSelf);
		Assert.Equal(idol.Title + " " + idol.Name, Label(NP + "/idolname"));
		Assert.Equal(idol.Stats.Take(5).Select(v => v.ToString()), News.text1s.Take(5).Select(l => l.text));
		Assert.Empty(me.News);
		Assert.Contains("영입금 50만원에", Item(0));
	}

	[Fact]
	public void DecliningNews()
	{
		User me = Open(new NewsItem { Type = 5, Amount = 1500000, Name = "하나", Rank = 2, Btn2 = "거절하기", Subject = "tt, ch에게 이적 제의" }, Audition(1));
		// Declining rewrites each subject, archives the row and removes it from the server, with
		// money left at 1,000,000.
		Cancel(0);
		Assert.EndsWith("에 접근금지 조치", Item(0));
		Cancel(1);
		Assert.Equal("[b]별빛[/b], [b]미나[/b]에 불합격 통지", Item(1));
		Assert.False(At(NP + "/newsTable/news1/time").activeSelf);
		Assert.Empty(me.News);
		Assert.Equal(1000000, me.Money);
		Assert.True(News.isChanged);
	}

	[Fact]
	public void StatHelp()
	{
		Open();
		Send(NP, "InfoClick", NP + "/info");
		Assert.Equal("스탯 설명", Text("AlertDialogLong", "Child/top_txt"));
		Assert.StartsWith("[000000]º외모 : ", Text("AlertDialogLong", "Child/Scroll/Table/text1"));
	}

	/// <summary>
	/// Each call advances the tutorial dialogue by one line.
	/// </summary>
	static void Talk(int times) { for (int i = 0; i < times; i++) Send(NP, "talkClick", NP + "/talk_r"); }

	[Fact]
	public void TutorialDialogues()
	{
		// FirstStart alone leaves the page open in first-run mode with three news, and row 1 is
		// refused until row 0 is read.
		FirstStart();
		Assert.True(News.isFirst);
		Assert.Equal(3, News.newsCount);
		Ok(1);
		Assert.True(Shown("다른 뉴스들을 먼저 확인해주세요!"));
		Ok(0);
		Assert.True(At(NP + "/talk_r").activeSelf);
		Assert.Equal("여기가 내 사무실인가..", Label(NP + "/talkView"));
		Talk(1);
		Assert.Equal("안녕하세요, 김대표님, 대표님이 되신 것을 환영해요!", Label(NP + "/talkView"));
		// The first dialogue ends after 14 clicks and the second after 13, which
		// FirstRunNewsPageClosesOnlyOnceItsNewsAreRead relies on.
		Talk(9);
		Assert.Equal("초아", Label(NP + "/talkNameView"));
		Talk(4);
		Assert.False(At(NP + "/talk_r").activeSelf);

		Ok(2);
		Assert.Equal("앗 대표님, 드디어 아이돌을 데뷔시키셨네요. 축하드려요!", Label(NP + "/talkView"));
		Assert.Equal("Image/idol129", At(NP + "/talk_r/ani").GetComponent<SpriteAni>().frames[0].name);
		Talk(2);
		Assert.Equal("앞으로 별빛의 성장이 기대돼요. 참, 팀 배틀에 대해서 아시나요?", Label(NP + "/talkView"));
		Talk(11);
		Assert.False(At(NP + "/talk_r").activeSelf);
	}

	[Fact]
	public void LinkNewsOpenTheScoutAndTheShop()
	{
		FirstStart();
		Ok(0);
		// In first run, row 1's news closes the page and opens the scout page as first and
		// changed; opened again, the same row opens the shop instead.
		Ok(1);
		Assert.Null(News);
		ScoutPage scout = Page<ScoutPage>("scoutPage");
		Assert.Same(Scene, scout.gameScene);
		Assert.True(scout.isFirst && scout.isChanged);

		Bottom("news");
		Assert.False(News.isFirst);
		Ok(1);
		Assert.Null(News);
		ShopPage shop = Page<ShopPage>("shopPage");
		Assert.Same(Scene, shop.gameScene);
		Assert.True(shop.isShow);
	}

	[Fact]
	public void FirstRunNewsPageClosesOnlyOnceItsNewsAreRead()
	{
		FirstStart();
		// Escape is refused while any news is unread.
		Escape();
		Assert.True(Shown("모든 뉴스를 확인하지 않았습니다!"));
		Ok(0);
		Talk(14);
		Ok(2);
		Talk(13);
		Escape();
		Assert.NotNull(News);
		// A third item to read, in the list as a return from a battle reloads it.
		lock (server.State) server.State.AddNews(Me, Money(3000000));
		News.setResult(777);
		// The page's reload is run to its end before the new row is read.
		Settle();
		Assert.Equal("[b]별빛[/b] 팬클럽, 후원금 전달", Item(2));
		Ok(2);
		Escape();
		Assert.Null(News);
		Assert.Equal("500만원", Label("Game/MoneyNum"));
	}
}
