/*
 * Drives the idol screens end to end: each test shapes the player's account in server.State
 * through Play and Idol, then sends the handler messages that the pages' buttons would send,
 * addressing objects by path under the main camera. Results are read from page labels, from the
 * server's records (Srv and me), and from EngineHost.Log, where Sent counts lines holding a
 * request name. Seed fixes random outcomes by finding a seed of UnityEngine.Random whose next
 * draws pass a test, then resetting to it just before the action that draws. Clear empties the log
 * and the changed-label list so that later counts cover only what follows.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using GameServer;

/// <summary>Idol screens (member list, details, dice, reinforce, transcend, talk, collection, ranking, achievements),
/// each opened the way the game opens it, against the server stand-in.</summary>
public class IdolTests : GameTest
{
	/// <summary>
	/// Every page hangs under the main camera; helpers append "/child" to these paths to reach a
	/// page's labels and buttons.
	/// </summary>
	const string Cam = "Main Camera/", Detail = Cam + "detailidolPage", Members = Cam + "memberPage", Strong = Cam + "strongPage",
		Cho = Cam + "choPage", Talk = Cam + "talkPage", Dogam = Cam + "dogamPage", Rank = Cam + "rankPage", Achieve = Cam + "achievePage";
	/// <summary>
	/// The player's User record from EnterGame; it lives in server.State, so tests change it under
	/// that lock, and assertions read the server's money, rubies and stars from it directly.
	/// </summary>
	User me;

	/// <summary>A returning user in scene Game whose account the setup shaped; the main screen reloaded.</summary>
	void Play(Action setup)
	{
		me = EnterGame();
		// Setup runs after EnterGame, so the main screen is loaded again through
		// Scene.setResult(7) and Settle to show what the setup changed; the lock is the same one
		// Idol and Srv take.
		lock (server.State) setup();
		Scene.setResult(7);
		Settle();
	}

	/// <summary>An idol of mine; place -1 takes the first free team place, 0 keeps it out of the team.</summary>
	Idol Idol(string name, int rank, int face = 1, int place = -1, int step = 0, int live = 0, int love = 0, int sound = 0, int skill = 3)
	{
		lock (server.State)
		{
			// Every idol gets base stats 10 to 16 in order, so shown stats above these are
			// bonuses: with step 11 and live 2, each stat is raised by 17, as the details test
			// checks.
			Idol i = server.State.AddIdol(me, new Idol { Name = name, Rank = rank, Face = face, Step = step, Live = live, Love = love,
				Sound = sound, Skill = skill, Stats = new[] { 10, 11, 12, 13, 14, 15, 16 } });
			// A negative place leaves AddIdol's choice untouched; the server numbers idols in the
			// order they are added, so the first Idol call is Srv(1).
			if (place >= 0) i.Place = place;
			return i;
		}
	}

	/// <summary>
	/// Fetches the idol again by number; it gives null once the server has deleted the idol, which
	/// the release, reinforce and transcend tests rely on.
	/// </summary>
	Idol Srv(int num) { lock (server.State) return me.Idol(num); }

	/// <summary>
	/// The sender is the page's child at that path, passed as the message argument the way a button
	/// on the page reports a click.
	/// </summary>
	static void Press(string page, string handler, string sender) { Send(page, handler, page + "/" + sender); }
	static void Yes(string popup) { Send(Cam + popup + "/yesButton", "OnClick"); }
	static void Close(string page) { Send(page + "/closeButton", "OnClick"); }
	/// <summary>
	/// Checks only labels changed since the last Clear; used where a message appears in a page
	/// label rather than in a toast.
	/// </summary>
	static bool Shown(string text) { return EngineHost.ChangedLabels.OfType<UILabel>().Any(l => l.text == text); }
	static T Page<T>(string path) where T : Component { return GameObject.Find(path)?.GetComponent<T>(); }
	/// <summary>
	/// Counts log lines containing the text; given a request name or query fragment, a count of 0
	/// proves that a refused action sent nothing to the server.
	/// </summary>
	static int Sent(string text) { return EngineHost.Log.Count(l => l.Contains(text)); }
	static void Clear() { EngineHost.Log.Clear(); EngineHost.ChangedLabels.Clear(); }

	static void OpenMembers() { Send("Game", "BottomBtnClick", "Game/member"); }
	/// <summary>
	/// Main-screen slots count from 1 like team places, so slot 1 opens the idol in place 1.
	/// </summary>
	static void FromMain(int slot) { Send("Game", "idolClick", "Game/Idols/idol" + slot + "/btn"); }
	/// <summary>From the member list: "Idols/idolN" is a team place, "list/idolN" the N-th idol out of the team.</summary>
	static void FromMembers(string item) { Press(Members, "idolClick", item); }

	/// <summary>Seeds the engine's Random so that its next draws satisfy the test.</summary>
	static void Seed(Func<bool> draws)
	{
		// Seeds 0, 1, 2 and so on are tried until the predicate's draws come out right; re-seeding
		// with the winner makes the game repeat exactly those draws, provided nothing else draws
		// in between, which is why tests call Seed just before the action. The loop never ends if
		// no seed fits.
		for (int s = 0; ; s++)
		{
			UnityEngine.Random.InitState(s);
			if (draws()) { UnityEngine.Random.InitState(s); return; }
		}
	}

	/// <summary>A material card's check box clicked: the box (the prefab's CheckBox) flips, then the page hears of it.</summary>
	static void Tick(string page, int card)
	{
		// Cards are addressed by their position in the page's material grid, so card 0 is the
		// first one listed; ticking a card that is already ticked unticks it, as the reinforce
		// chance test shows.
		string box = page + "/idolGridT/idol" + card + "/check";
		At(box).GetComponent<CheckBox>();
		Send(box, "OnClick");
		Send(page, "OnCheckClick", box);
	}

	// ---- member list and details ----

	[Fact]
	public void MemberListShowsTeamPlacesAndOpensDetails()
	{
		Play(() => { Idol("하나", 2); Idol("두리", 4, place: 0); });
		OpenMembers();
		// 하나 took the first free place, so only place 1 is filled, and 두리, kept out of the team,
		// is the first list entry.
		Assert.Equal("하나", Label(Members + "/Idols/idol1/text"));
		Assert.Equal("", Label(Members + "/Idols/idol2/text"));
		// The list prefixes names with an NGUI color tag; across these tests the tag goes with the
		// rank: [e23132] for rank 4, [3685fc] for rank 2, [9cbf2d] for rank 1.
		Assert.Equal("[e23132]두리", Label(Members + "/list/idol0/name"));

		FromMembers("list/idol0");
		// The name line is the step, two spaces and the name, so step 0 gives "+0  두리".
		Assert.Equal("+0  두리", Label(Detail + "/idolname"));
		Assert.Equal("방출", Label(Detail + "/btn1Text"));
		Assert.Equal("팀 배치", Label(Detail + "/btn4Text"));
		Assert.True(At(Detail + "/lockBtn").activeSelf);
		Assert.True(At(Detail + "/choBtn").activeSelf);

		Close(Detail);
		// Opened from its team place, the same screen offers removal from the team and hides the
		// transcend button.
		FromMembers("Idols/idol1");
		Assert.Equal("+0  하나", Label(Detail + "/idolname"));
		Assert.Equal("팀 해제", Label(Detail + "/btn4Text"));
		Assert.False(At(Detail + "/choBtn").activeSelf);
	}

	[Fact]
	public void DetailsFromMainScreenShowStatsWithStepAndTranscendBonus()
	{
		Play(() => Idol("하나", 4, step: 11, live: 2, love: 7));
		FromMain(1);
		DetailidolPage d = Page<DetailidolPage>(Detail);
		Assert.Equal("+11  하나", d.idolname.text);
		// The seven stats are split, five in text1s and two at the head of text2s; base 10 to 16
		// plus 17 from step 11 and live 2 shows as 27 to 33.
		Assert.Equal(new[] { "27", "28", "29", "30", "31", "32", "33" }, d.text1s.Take(5).Concat(d.text2s.Take(2)).Select(l => l.text));
		// The rest of text2s holds love, the transcend step (live 2) and the stat total, 27 + 28 +
		// … + 33 = 210.
		Assert.Equal("7", d.text2s[2].text);
		Assert.Equal("2단계", d.text2s[3].text);
		Assert.Equal("210", d.text2s[4].text);
		Assert.Equal("춤 매니아 : 춤 스탯 2배 증가", d.skill.text);
		// Opened from the main screen, the first button is cancel instead of release, and the lock
		// is hidden.
		Assert.Equal("취소", d.btn1Text.text);
		Assert.False(d.lockBtn.activeSelf);
	}

	[Fact]
	public void StatHelpOpensLongAlert()
	{
		Play(() => Idol("하나", 1));
		FromMain(1);
		Press(Detail, "InfoClick", "info");
		Assert.Equal("스탯 설명", Label(Cam + "AlertDialogLong/Child/top_txt"));
		Assert.StartsWith("[000000]º외모 :", Label(Cam + "AlertDialogLong/Child/Scroll/Table/text1"));
		Assert.False(At(Cam + "AlertDialogLong/Child/Scroll/Table/image").activeSelf);
	}

	[Fact]
	public void DiceDialogShowsRerollPriceByRank()
	{
		Play(() => Idol("하나", 4, place: 0));
		OpenMembers();
		FromMembers("list/idol0");
		Press(Detail, "diceClick", "dice");
		Assert.True(At(Detail + "/diceDialog").activeSelf);
		// For rank 4, the stat reroll (item 3) costs 100억 and rolls between 15 and 50, as its text
		// says.
		Assert.Equal("100억", Label(Detail + "/diceDialog/Child/grid/item3/btn/num"));
		Assert.Equal("모든 스탯이 랜덤으로 재조정됩니다. 15~50 사이에서 조정됩니다.", Label(Detail + "/diceDialog/Child/grid/item3/text"));
	}

	/// <summary>
	/// Dice items as the tests use them: 1 is a random rename for money, 2 a typed rename for 10
	/// rubies, 3 a stat reroll, 4 a skill reroll.
	/// </summary>
	void Dice(int item) { Press(Detail, "itemClick", "diceDialog/Child/grid/item" + item + "/btn"); }

	void OpenDice(int rank, long money, int cash = 30)
	{
		// 하나 fills the first team place, so 두리 (idol 2) is out of the team and is list entry 0;
		// money and rubies are set for the charge checks.
		Play(() => { Idol("하나", 1); Idol("두리", rank, place: 0); me.Money = money; me.Cash = cash; });
		OpenMembers();
		FromMembers("list/idol0");
		Press(Detail, "diceClick", "dice");
	}

	[Fact]
	public void RandomRenameDrawsFromAllNamesAndCharges()
	{
		OpenDice(2, 200000000);
		// Fixes the next Range(0, 114) draw at 50, the index the test expects to give 가연.
		Seed(() => UnityEngine.Random.Range(0, 114) == 50);
		Dice(1);
		Assert.Equal("가연", Srv(2).Name);
		// 200,000,000 minus the 10,000,000 rename fee; the main screen shows the same 190,000,000
		// as 1억 9,000만원.
		Assert.Equal(190000000, me.Money);
		Assert.Equal("+0  가연", Label(Detail + "/idolname"));
		Assert.Contains("이름이 변경되었습니다.", Toasts());
		Assert.False(At(Detail + "/diceDialog").activeSelf);
		Assert.Equal("1억 9,000만원", Label("Game/MoneyNum"));
	}

	[Fact]
	public void PaidRenameTakesTheTypedNameForTenRubies()
	{
		OpenDice(2, 0, 15);
		Dice(2);
		Assert.Equal("두리의 변경될 이름을 적어주세요! 루비 10개가 소모됩니다!", Label(Cam + "InputDialog/Child/tip"));
		At(Cam + "InputDialog/Child/input").GetComponent<UIInput>().value = "별님";
		Yes("InputDialog");
		Assert.Equal("별님", Srv(2).Name);
		// 15 rubies less the 10 named in the tip leaves 5.
		Assert.Equal(5, me.Cash);
		Assert.Equal("+0  별님", Label(Detail + "/idolname"));
	}

	[Fact]
	public void StatRerollRollsInRankRangeAndCharges()
	{
		OpenDice(2, 150000000);
		Dice(3);
		Idol i = Srv(2);
		// Without Seed the roll is not fixed, so only the rank 2 range of 1 to 35 is checked;
		// 150,000,000 minus the 100,000,000 reroll price leaves 50,000,000.
		Assert.All(i.Stats, s => Assert.InRange(s, 1, 35));
		Assert.Equal(50000000, me.Money);
		DetailidolPage d = Page<DetailidolPage>(Detail);
		Assert.Equal(i.Stats.Select(s => s.ToString()), d.text1s.Take(5).Concat(d.text2s.Take(2)).Select(l => l.text));
		// Step 0 and live 0 add no bonus, so each shown stat and the total equal the server's
		// values.
		Assert.Equal(i.Stats.Sum().ToString(), d.text2s[4].text);
	}

	[Fact]
	public void SkillRerollComesWithTheRewardedVideo()
	{
		// With no money at all the skill reroll still happens; for rank 1 the new skill lies
		// between 1 and 7.
		OpenDice(1, 0);
		Dice(4);
		Idol i = Srv(2);
		Assert.InRange(i.Skill, 1, 7);
		Assert.Equal(PackagePage.getSkillText(i.Skill), Label(Detail + "/skill"));
		Assert.Contains("랜덤 스킬 변경!", Toasts());
	}

	[Fact]
	public void SkillRerollGivesRankFiveAndEveryRankFourRollASkill()
	{
		// 두리 (rank 5, idol 2) is list entry 0 and 세나 (rank 4, idol 3) is entry 1, as team members
		// are not listed.
		Play(() => { Idol("하나", 1); Idol("두리", 5, place: 0); Idol("세나", 4, place: 0); });
		OpenMembers();
		FromMembers("list/idol0");
		Press(Detail, "diceClick", "dice");
		Dice(4);
		// For rank 5 the draw is left unseeded and must still give a skill other than 0.
		Assert.NotEqual(0, Srv(2).Skill);
		Assert.Equal(PackagePage.getSkillText(Srv(2).Skill), Label(Detail + "/skill"));

		Close(Detail);
		FromMembers("list/idol1");
		Press(Detail, "diceClick", "dice");
		// Fixes the next Range(0, 100) draw at 95 to 97, which for rank 4 must give a skill from
		// 17 to 21.
		Seed(() => UnityEngine.Random.Range(0, 100) is >= 95 and < 98);
		Dice(4);
		Assert.InRange(Srv(3).Skill, 17, 21);
	}

	[Fact]
	public void DiceFromTheMainScreenAreSavedAndCharged()
	{
		// Here the idol is in the team and opened from the main screen; the reroll still costs
		// 100,000,000, leaving 50,000,000, shown as 5,000만원.
		Play(() => { Idol("하나", 2); me.Money = 150000000; });
		FromMain(1);
		Press(Detail, "diceClick", "dice");
		Dice(3);
		Assert.Equal(50000000, me.Money);
		Assert.Equal(Page<DetailidolPage>(Detail).text2s[4].text, Srv(1).Stats.Sum().ToString());
		Assert.Equal("5,000만원", Label("Game/MoneyNum"));
	}

	[Fact]
	public void DiceChecksMoneyAndRubiesAndTheTypedName()
	{
		// Rank 4 with 9,000,000 money and 9 rubies: too little for the rename fee, and one ruby
		// short of the 10 the typed rename needs.
		OpenDice(4, 9000000, 9);
		Dice(1);
		Assert.Equal(new[] { "돈이 부족합니다!" }, Toasts());
		Dice(2);
		// A ruby shortage opens a dialog rather than a toast, and its yes button leads to the ruby
		// shop page.
		Assert.Equal("루비 부족!", Label(Cam + "Dialog/Child/top_txt"));
		Yes("Dialog");
		Assert.NotNull(Page<RubyPage>(Cam + "rubyPage"));

		// The new money and rubies are set on the server before Scene.setResult(8) and Settle; the
		// stat reroll is still refused, because rank 4's price of 100억 is 10,000,000,000, more
		// than the 9,000,000,000 held.
		lock (server.State) { me.Money = 9000000000; me.Cash = 10; }
		Scene.setResult(8);
		Settle();
		Dice(3);
		// Toasts keeps earlier messages, so the first refusal is still listed.
		Assert.Equal(new[] { "돈이 부족합니다!", "돈이 부족합니다!" }, Toasts());
		Dice(2);
		// The input was left empty, so confirming asks for a name, and neither a rename nor a stat
		// request is logged.
		Yes("InputDialog");
		Assert.Contains("이름을 입력해주세요!", Toasts());
		Assert.Equal(0, Sent("change_ch_name") + Sent("update_ch_stat2"));
		Assert.Equal("두리", Srv(2).Name);
		Assert.Equal(10, me.Cash);
	}

	[Fact]
	public void LockAndUnlock()
	{
		Play(() => { Idol("하나", 1); Idol("두리", 2, place: 0); });
		OpenMembers();
		FromMembers("list/idol0");
		// The server stores the lock in the idol's Sound field, 1 locked and 0 unlocked, sent as
		// qSound with the idol number as qNum.
		Press(Detail, "LockBtnClick", "lockBtn");
		Assert.Equal("캐릭터 잠금", Label(Cam + "Dialog/Child/top_txt"));
		Yes("Dialog");
		Assert.Equal(1, Srv(2).Sound);
		Assert.Equal(1, Sent("&qSound=1&qNum=2"));
		Assert.True(At(Detail + "/lockBtn").GetComponent<CheckBox>().boxChecked);
		Assert.Contains("멤버를 잠갔습니다.", Toasts());

		Press(Detail, "LockBtnClick", "lockBtn");
		Assert.Equal("잠금 해제", Label(Cam + "Dialog/Child/top_txt"));
		Yes("Dialog");
		Assert.Equal(0, Srv(2).Sound);
		Assert.Equal(1, Sent("&qSound=0&qNum=2"));
		Assert.False(At(Detail + "/lockBtn").GetComponent<CheckBox>().boxChecked);
	}

	[Fact]
	public void ReleasePaysRankPriceWithSlaveContract()
	{
		Play(() =>
		{
			Idol("하나", 1);
			Idol("두리", 2, place: 0);
			// A "sla" item at level 2 is the slave contract of the test name; with it, the rank 2
			// release shows 540,000 (54만원).
			server.State.AddItem(me, new Item { Tag = "sla", Level = 2 });
		});
		OpenMembers();
		FromMembers("list/idol0");
		Press(Detail, "BottomBtnClick", "cancel");
		Assert.EndsWith("º 방출 수익 : 54만원", Label(Cam + "DialogExit/Child/text"));
		Yes("DialogExit");
		Assert.Null(Srv(2));
		// 1,540,000 minus the 540,000 payout gives the starting 1,000,000; the screen shows 154만원.
		Assert.Equal(1540000, me.Money);
		Assert.Empty(Page<MemberPage>(Members).lstIdol);
		Assert.Null(GameObject.Find(Detail));
		Assert.Equal("154만원", Label("Game/MoneyNum"));
	}

	[Fact]
	public void ReleaseOfAnSSIdolPaysTheSPrice()
	{
		Play(() => { Idol("하나", 1); Idol("두리", 5, place: 0); });
		OpenMembers();
		FromMembers("list/idol0");
		Press(Detail, "BottomBtnClick", "cancel");
		Assert.EndsWith("º 방출 수익 : 200만원", Label(Cam + "DialogExit/Child/text"));
		Yes("DialogExit");
		Assert.Null(Srv(2));
		// Rank 5 pays 2,000,000 on release: 1,000,000 at the start plus 2,000,000 gives 3,000,000.
		Assert.Equal(3000000, me.Money);
	}

	[Fact]
	public void ReleaseRefusesLockedAndLastIdol()
	{
		// The only idol, locked through Sound 1: release is refused first for the lock, then, once
		// unlocked, for being the last idol.
		Play(() => Idol("하나", 1, place: 0, sound: 1));
		OpenMembers();
		FromMembers("list/idol0");
		Press(Detail, "BottomBtnClick", "cancel");
		Yes("DialogExit");
		Assert.Contains("잠궈놓은 멤버입니다! 방출하려면 상단의 자물쇠 버튼을 눌러서 잠금을 풀어주세요!", Toasts());

		Press(Detail, "LockBtnClick", "lockBtn");
		Yes("Dialog");
		Press(Detail, "BottomBtnClick", "cancel");
		Yes("DialogExit");
		Assert.Contains("소속 아이돌이 1명 밖에 없습니다! 회사가 망해요!", Toasts());
		Assert.Equal(0, Sent("delete_ch2"));
		Assert.NotNull(Srv(1));
	}

	[Fact]
	public void RemoveFromTeamClearsThePlace()
	{
		Play(() => Idol("하나", 1));
		FromMain(1);
		// The exit button on a team idol removes it from the team: its place becomes 0 and the
		// main screen's place 1 empties.
		Press(Detail, "BottomBtnClick", "exit");
		Assert.Equal(0, Srv(1).Place);
		Assert.Equal("", Label("Game/Idols/idol1/text"));
		Assert.Empty(Scene.memberMap);
		Assert.Null(GameObject.Find(Detail));
	}

	[Fact]
	public void PlaceInTeamPutsTheIdolInTheTappedPlaceAndClosingTellsTheMainScreen()
	{
		Play(() => { Idol("하나", 1); Idol("두리", 2, place: 0); });
		OpenMembers();
		FromMembers("list/idol0");
		// On an idol out of the team, exit starts place mode instead: the member page waits for a
		// tapped place, and Scene.qNum holds the idol's number, 2.
		Press(Detail, "BottomBtnClick", "exit");
		MemberPage m = Page<MemberPage>(Members);
		Assert.True(m.isPlaceMode);
		Assert.Equal(2, Scene.qNum);
		Assert.True(Shown("배치할 자리를 클릭해보자!"));
		// In place mode each place shows its stat bonus in place of a name, and the finger hint is
		// on place 3.
		Assert.Equal(new[] { "춤x2", "외모x2", "보컬x2", "외모x2", "춤x2" }, Enumerable.Range(1, 5).Select(i => Label(Members + "/Idols/idol" + i + "/text")));
		Assert.True(At(Members + "/Idols/idol3/finger").activeSelf);
		Assert.Null(GameObject.Find(Detail));

		// Tapping place 1 puts 두리 there and moves its holder 하나 out to place 0, which ends place
		// mode and lists 하나 again.
		FromMembers("Idols/idol1");
		Assert.Equal(new[] { 0, 1 }, new[] { Srv(1).Place, Srv(2).Place });
		Assert.False(m.isPlaceMode);
		Assert.False(At(Members + "/Idols/idol3/finger").activeSelf);
		Assert.Equal("두리", Label(Members + "/Idols/idol1/text"));
		Assert.Equal("[9cbf2d]하나", Label(Members + "/list/idol0/name"));

		Clear();
		// Escape closes the member page; the main screen then reloads the team once, which is how
		// place 1 comes to show 두리.
		EngineHost.PressKey(KeyCode.Escape);
		Settle();
		Assert.False(At(Members).activeSelf);
		Assert.Equal(1, Sent("Member.php?Type=loaddon"));
		Assert.Equal("두리", Label("Game/Idols/idol1/text"));
	}

	[Fact]
	public void CloseAfterAChangeReloadsTheMemberList()
	{
		OpenDice(2, 200000000);
		// A rename counts as a change, so closing the details reloads items and members, once
		// each.
		Dice(1);
		Clear();
		Close(Detail);
		Assert.Null(GameObject.Find(Detail));
		Assert.Equal(1, Sent("Inven.php?Type=load_item"));
		Assert.Equal(1, Sent("Member.php?Type=loaddon"));
		Assert.Equal(Srv(2).Name, Page<MemberPage>(Members).lstIdol.Single().getName());
	}

	// ---- talk ----

	[Fact]
	public void TalkRaisesLoveAndCountsTheDailyTalk()
	{
		Play(() => Idol("하나", 1));
		FromMain(1);
		// Fixes the next Range(0, 27) draw at 0, the talk the test expects to start with 대표님
		// 오셨습니까.
		Seed(() => UnityEngine.Random.Range(0, 27) == 0);
		Press(Detail, "BottomBtnClick", "talk");
		Assert.Equal("대표님 오셨습니까", Label(Talk + "/talkView"));
		Assert.Equal("호감도 0 (무감정)", Label(Talk + "/loveView"));
		Press(Talk, "narationclick", "talkView");
		Assert.Equal("요즘 잘 지내?", Label(Talk + "/answer1"));
		Press(Talk, "answerClick", "answer1");
		// Answering raises love by 1 and the day's talk count (LoveCount) by 1.
		Assert.Equal(1, Srv(1).Love);
		Assert.Equal(1, me.LoveCount);
		// Three more taps step through the talk to the closing line that reports the love gain.
		for (int i = 0; i < 3; i++) Press(Talk, "narationclick", "talkView");
		Assert.Equal("호감도가 1 증가하였습니다", Label(Talk + "/talkView"));
		Assert.True(At(Talk + "/talkView").activeInHierarchy);
		Assert.False(At(Talk + "/talkNameView").activeInHierarchy);
		Assert.Equal("호감도 1 (무감정)", Label(Talk + "/loveView"));
	}

	[Fact]
	public void LuxuryBagGivesThirtyLoveForTenStars()
	{
		Play(() => { Idol("하나", 1); me.Star = 10; });
		FromMain(1);
		Press(Detail, "BottomBtnClick", "talk");
		Press(Talk, "bagClick", "bag");
		Assert.Equal("선물 하기", Label(Cam + "Dialog/Child/top_txt"));
		Yes("Dialog");
		// The bag gift costs 10 stars and adds 30 love: stars go from 10 to 0 and love from 0 to
		// 30.
		Assert.Equal(30, Srv(1).Love);
		Assert.Equal(0, me.Star);
		Assert.Equal("호감도 30 (호감)", Label(Talk + "/loveView"));
		Assert.Equal("0", Label(Talk + "/starView"));
		// Tapping the talk view after the gift shows the gain line.
		Send(Talk, "talkBagClick", Talk + "/talkView");
		Assert.Equal("호감도가 30 증가하였습니다", Label(Talk + "/talkView"));
	}

	[Fact]
	public void AnswerAfterAGiftIsTheAnswerShown()
	{
		Play(() => { Idol("하나", 1, love: 60); me.Star = 10; });
		FromMain(1);
		// Fixes the next Range(0, 27) draw at 20, the talk whose first answer is 나 어때?.
		Seed(() => UnityEngine.Random.Range(0, 27) == 20);
		Press(Detail, "BottomBtnClick", "talk");
		Press(Talk, "narationclick", "talkView");
		Assert.Equal("나 어때?", Label(Talk + "/answer1"));
		Press(Talk, "bagClick", "bag");
		Yes("Dialog");
		Assert.Equal(90, Srv(1).Love);
		// The answer chosen after the gift is still the one shown before it; love goes 60 + 30 =
		// 90, then 91.
		Press(Talk, "answerClick", "answer1");
		Assert.Equal("나 어때?", Label(Talk + "/talkView"));
		Assert.Equal(91, Srv(1).Love);
	}

	[Fact]
	public void TalkAndBagChecks()
	{
		Play(() => { Idol("하나", 1, love: 99); me.Star = 9; });
		FromMain(1);
		Press(Detail, "BottomBtnClick", "talk");
		Press(Talk, "bagClick", "bag");
		// 9 stars are one short of the 10 the bag needs, so love stays 99.
		Yes("Dialog");
		Assert.Contains("별 포인트가 부족합니다!", Toasts());
		Assert.Equal(99, Srv(1).Love);

		lock (server.State) me.Star = 10;
		Press(Talk, "bagClick", "bag");
		Yes("Dialog");
		// 99 + 30 would pass the maximum, so love stops at 100; a further bag click is refused
		// before any dialog opens.
		Assert.Equal(100, Srv(1).Love);
		Press(Talk, "bagClick", "bag");
		Assert.Contains("호감도가 이미 최대치입니다!", Toasts());
		Assert.Null(GameObject.Find(Cam + "Dialog"));

		// With 10 talks already counted for the day, talk is refused and the details stay open.
		lock (server.State) me.LoveCount = 10;
		FromMain(1);
		Press(Detail, "BottomBtnClick", "talk");
		Assert.Contains("면담은 하루 10회만 가능합니다!", Toasts());
		Assert.NotNull(GameObject.Find(Detail));
	}

	// ---- reinforce ----

	/// <summary>Team idols ("하나" first) with their steps, free idols as materials; the first opened into reinforce.</summary>
	void OpenStrong(int rank, int[] steps, Action materials, long money = 100000000)
	{
		// Team idols are all named 하나 and take places in order, so slot n holds the idol with
		// steps[n-1]; materials are added after them, so their server numbers follow.
		Play(() => { foreach (int step in steps) Idol("하나", rank, step: step); materials(); me.Money = money; });
		StrongFor(1);
	}

	void OpenStrong(int rank, int step, Action materials, long money = 100000000) { OpenStrong(rank, new[] { step }, materials, money); }

	void StrongFor(int slot)
	{
		// An open reinforce page is closed first so that the next one is for the new slot.
		if (GameObject.Find(Strong) != null) Close(Strong);
		FromMain(slot);
		Press(Detail, "BottomBtnClick", "strong");
	}

	string Card(int i) { return Label(Strong + "/idolGridT/idol" + i + "/name"); }

	[Fact]
	public void ReinforceListsFreeUnlockedOtherIdols()
	{
		// Of the four others only 두리 and 세나 qualify: 잠긴 is locked (sound 1) and 팀원 is in the team.
		OpenStrong(1, 0, () => { Idol("두리", 1, place: 0); Idol("세나", 2, place: 0, step: 3); Idol("잠긴", 4, place: 0, sound: 1); Idol("팀원", 4); });
		Assert.Equal("+0  하나", Label(Strong + "/ch_name"));
		Assert.Equal("선택한 멤버 : 0 / 2", Label(Strong + "/choose"));
		// The list puts 세나 (rank 2) ahead of 두리 (rank 1) and shows a step above 0 as "+3 " before
		// the name.
		Assert.Equal("[3685fc]+3 세나", Card(0));
		Assert.Equal("[9cbf2d]두리", Card(1));
		Assert.Equal("1억원", Label(Strong + "/MoneyNum"));
	}

	[Fact]
	public void ReinforceSortsByOrderAndChosenStat()
	{
		OpenStrong(1, 0, () => { Idol("두리", 1, place: 0, love: 5); Idol("세나", 2, place: 0, love: 2); });
		// asc flips the order to ascending (△), so 두리 now comes first.
		Press(Strong, "BtnClick", "asc");
		Assert.Equal("△", Label(Strong + "/asc"));
		Assert.Equal("[9cbf2d]두리", Card(0));
		Press(Strong, "BtnClick", "array");
		Assert.True(At(Strong + "/DialogMemberSort").activeSelf);
		// The sort dialog's entry is given the stat name by hand, and the page then shows it as
		// the sort name; sorting by love in ascending order puts 세나 (2) before 두리 (5) and adds the
		// value to the card.
		At(Strong + "/DialogMemberSort/name9/text").GetComponent<UILabel>().text = "호감도";
		Press(Strong, "DialogMemberSortClick", "DialogMemberSort/name9");
		Assert.Equal("호감도", Label(Strong + "/arrayText"));
		Assert.Equal("[3685fc]세나(2)", Card(0));
		Assert.False(At(Strong + "/DialogMemberSort").activeSelf);

		// Once a material is ticked, the sort can no longer change.
		Tick(Strong, 0);
		Press(Strong, "BtnClick", "array");
		Assert.Contains("멤버를 선택한 상황에서 바꿀 수 없습니다!", Toasts());
	}

	[Fact]
	public void ReinforceChanceByRanksSkillsAndHighStepCaps()
	{
		// Rank 3 team idols with steps 0, 11 and 12 in slots 1 to 3, and five free materials: 두리
		// (rank 1), 세나 (rank 2, skill 278) and three rank 5 idols.
		OpenStrong(3, new[] { 0, 11, 12 }, () => { Idol("두리", 1, place: 0); Idol("세나", 2, place: 0, skill: 278); for (int i = 0; i < 3; i++) Idol("재료", 5, place: 0); });
		Tick(Strong, 4);
		Assert.Equal("선택한 멤버 : 1 / 5", Label(Strong + "/choose"));
		// The first ticked card gives 10%; the next lifts the chance to 40%, and the progress bar
		// shows it as 0.4.
		Assert.Equal("10.00 %", Label(Strong + "/percentText"));
		Tick(Strong, 3);
		Assert.Equal("40.00 %", Label(Strong + "/percentText"));
		Assert.Equal(0.4f, Page<StrongPage>(Strong).progressBar.value, 3);
		// Ticking card 3 again unticks it, so one material stays chosen.
		Tick(Strong, 3);
		Assert.Equal("선택한 멤버 : 1 / 5", Label(Strong + "/choose"));

		foreach (int slot in new[] { 2, 3 })
		{
			// With three materials ticked, steps 11 and 12 are capped at 40% and 30%, and a toast
			// says so.
			StrongFor(slot);
			for (int i = 0; i < 3; i++) Tick(Strong, i);
			Assert.Equal(slot == 2 ? "40.00 %" : "30.00 %", Label(Strong + "/percentText"));
		}
		Assert.Contains("11강 부터는 최대 확률이 40%로 고정됩니다", Toasts());
		Assert.Contains("12강 이후로는 최대 확률이 30%로 고정됩니다", Toasts());
	}

	[Fact]
	public void ReinforceSuccessRaisesStepUsesMaterialsAndCharges()
	{
		OpenStrong(1, 0, () => Idol("두리", 4, place: 0));
		Tick(Strong, 0);
		Press(Strong, "BtnClick", "strong");
		Assert.Equal("정말 강화하시겠습니까? 재료 멤버 : 1명 비용 : 210만원", Label(Cam + "Dialog/Child/text"));
		Yes("Dialog");
		Assert.Equal(1, Srv(1).Step);
		Assert.Null(Srv(2));
		// 100,000,000 less the 2,100,000 fee named in the dialog.
		Assert.Equal(97900000, me.Money);
		Assert.Equal("+1  하나", Label(Strong + "/d_scout/name_mem"));
		Assert.Equal("+1  하나", Label(Strong + "/ch_name"));
		// With its only material used, the page lists 0 of 0.
		Assert.Equal("선택한 멤버 : 0 / 0", Label(Strong + "/choose"));
		Assert.NotNull(GameObject.Find(Cam + "ratingPopUp"));
	}

	[Fact]
	public void ReinforceFailureKeepsStepBelowTenAndDropsToFiveFromTen()
	{
		// Rank 4 team idols at steps 3 and 10, with two rank 1 materials as idols 3 and 4.
		OpenStrong(4, new[] { 3, 10 }, () => { Idol("두리", 1, place: 0); Idol("세나", 1, place: 0); });
		Tick(Strong, 0);
		Press(Strong, "BtnClick", "strong");
		// Seeded right before yes so that the reinforce roll itself is the fixed draw above 0.5;
		// with one rank 1 material that means failure.
		Seed(() => UnityEngine.Random.value > 0.5f);
		Yes("Dialog");
		Assert.Equal(3, Srv(1).Step);
		Assert.Null(Srv(3));
		// A failed try still uses the material and costs the fee: 200,000 at step 3.
		Assert.Equal(99800000, me.Money);
		Assert.Equal("+3  하나", Label(Strong + "/ch_name"));

		StrongFor(2);
		Tick(Strong, 0);
		Press(Strong, "BtnClick", "strong");
		Assert.Equal("11강 도전?!", Label(Cam + "Dialog/Child/top_txt"));
		Seed(() => UnityEngine.Random.value > 0.5f);
		Yes("Dialog");
		// Failing at step 10 drops the idol to step 5; the step 10 fee of 400,000 takes money from
		// 99,800,000 to 99,400,000.
		Assert.Equal(5, Srv(2).Step);
		Assert.Null(Srv(4));
		Assert.Contains("강화실패! 캐릭터의 강화수치가 5로 하락하였습니다!", Toasts());
		Assert.Equal("+5  하나", Label(Strong + "/ch_name"));
		Assert.Equal(99400000, me.Money);
	}

	[Fact]
	public void ReinforceRefusesNoMaterialShortMoneyAndMaxStep()
	{
		// Slot 1 is at step 15 and slot 2 at step 0; money of 50,000 is too little for a fee, and
		// 두리 is idol 3.
		OpenStrong(1, new[] { 15, 0 }, () => Idol("두리", 1, place: 0), 50000);
		// With nothing ticked, reinforce is refused before any dialog.
		Press(Strong, "BtnClick", "strong");
		Assert.Contains("선택한 멤버가 없습니다!", Toasts());
		Tick(Strong, 0);
		Press(Strong, "BtnClick", "strong");
		Yes("Dialog");
		// At step 15 the refusal comes only after the dialog is confirmed.
		Assert.Contains("더 이상 강화할 수 없습니다!", Toasts());

		StrongFor(2);
		Tick(Strong, 0);
		Press(Strong, "BtnClick", "strong");
		Yes("Dialog");
		// The money shortage shows as a label, not a toast; no step request is sent and the
		// material survives.
		Assert.True(Shown("돈이 모자라!"));
		Assert.Equal(0, Sent("get_step"));
		Assert.NotNull(Srv(3));
	}

	[Fact]
	public void ReinforceCloseReloadsTheMainScreen()
	{
		OpenStrong(1, 0, () => Idol("두리", 4, place: 0));
		Tick(Strong, 0);
		Press(Strong, "BtnClick", "strong");
		Yes("Dialog");
		Clear();
		Close(Strong);
		Assert.Null(GameObject.Find(Strong));
		// Closing after a reinforce sends one member reload, and the main screen shows the
		// 97,900,000 left as 9,790만원.
		Assert.Equal(1, Sent("Member.php?Type=loaddon&"));
		Assert.Equal("9,790만원", Label("Game/MoneyNum"));
	}

	// ---- transcend ----

	void ChoFor(int slot)
	{
		// The member list is opened only if it is not open already, since the details are opened
		// from it.
		if (GameObject.Find(Members) == null) OpenMembers();
		FromMembers("Idols/idol" + slot);
		Press(Detail, "cho_click", "choBtn");
	}

	[Fact]
	public void TranscendListsOnlySameFaceAndRankFreeUnlockedIdols()
	{
		Play(() =>
		{
			Idol("하나", 4, face: 30);
			Idol("팀원", 4, face: 30);
			Idol("같은", 4, face: 30, place: 0);
			Idol("얼굴", 4, face: 13, place: 0);
			Idol("등급", 5, face: 30, place: 0);
			Idol("잠긴", 4, face: 30, place: 0, sound: 1);
		});
		ChoFor(1);
		// Only 같은 matches 하나's face 30 and rank 4 while free and unlocked: 팀원 is in the team, 얼굴
		// has face 13, 등급 has rank 5 and 잠긴 is locked.
		Assert.Equal("선택한 멤버 : 0 / 1", Label(Cho + "/choose"));
		Assert.Equal("[e23132]같은", Label(Cho + "/idolGridT/idol0/name"));
		// expView shows the idol's live count as a step: live 0 gives 0단계.
		Assert.Equal("0단계", Label(Cho + "/expView"));
		Assert.Equal("+0  하나", Label(Cho + "/ch_name"));
	}

	[Fact]
	public void TranscendTakesOneMaterialAtATime()
	{
		Play(() => { Idol("하나", 4, face: 30, live: 2); Idol("가", 4, face: 30, place: 0); Idol("나", 4, face: 30, place: 0); });
		ChoFor(1);
		// Ticking a second material unticks the first, so only one is chosen.
		Tick(Cho, 0);
		Tick(Cho, 1);
		Assert.False(At(Cho + "/idolGridT/idol0/check").GetComponent<CheckBox>().boxChecked);
		Assert.Equal("선택한 멤버 : 1 / 2", Label(Cho + "/choose"));
		// The preview adds one step to live 2, giving 3, and the bar shows 3 of 10 as 0.3; 10 is
		// the step at which transcending is refused further down.
		Assert.Equal("3단계", Label(Cho + "/expView"));
		Assert.Equal(0.3f, Page<ChoPage>(Cho).progressBar.value, 3);
	}

	[Fact]
	public void TranscendRaisesLiveThenCloseReloadsMembers()
	{
		Play(() => { Idol("하나", 4, face: 30); Idol("둘", 4, face: 30, live: 10); Idol("가", 4, face: 30, place: 0); me.Money = 10000000; });
		ChoFor(1);
		Tick(Cho, 0);
		Press(Cho, "ChoBtnClick", "cho");
		Assert.Equal("초월 확인", Label(Cam + "Dialog/Child/top_txt"));
		Yes("Dialog");
		// Transcend raises live 0 to 1, deletes the material and costs 2,100,000: 10,000,000 falls
		// to 7,900,000.
		Assert.Equal(1, Srv(1).Live);
		Assert.Null(Srv(3));
		Assert.Equal(7900000, me.Money);
		Assert.Equal("1단계! (기본 스탯 +2)", Label(Cho + "/d_scout/name_mem"));
		Assert.Equal("1단계", Label(Cho + "/expView"));
		Assert.Equal("선택한 멤버 : 0 / 0", Label(Cho + "/choose"));
		Clear();
		Close(Cho);
		Assert.Equal(1, Sent("Inven.php?Type=load_item"));

		// A new candidate is added for 둘, whose live is already 10.
		lock (server.State) Idol("나", 4, face: 30, place: 0);
		ChoFor(2);
		Tick(Cho, 0);
		Press(Cho, "ChoBtnClick", "cho");
		Yes("Dialog");
		// At live 10 the transcend is refused after confirming, and no request is logged.
		Assert.Contains("더 이상 초월할 수 없습니다!", Toasts());
		Assert.Equal(0, Sent("cho_ch"));
	}

	// ---- collection ----

	const string NormalS = Dogam + "/gridT22/";

	void OpenDogam()
	{
		// 하나 brings face 30 with its reward unclaimed; 둘 brings face 13 with the reward already
		// taken (Reward 1); face 41 is not owned.
		Play(() => { Idol("하나", 4, face: 30); Idol("둘", 4, face: 13); me.Dogams[13].Reward = 1; });
		Send("Game", "SideBtnClick", "Game/collection");
	}

	/// <summary>
	/// The who marker on a face's card in the normal S grid.
	/// </summary>
	static UI2DSprite Who(int face) { return At(NormalS + face + "/who").GetComponent<UI2DSprite>(); }

	[Fact]
	public void CollectionMarksUnknownClaimableAndClaimedIdols()
	{
		OpenDogam();
		Assert.Equal("각성 시아나", Label(NormalS + "30/name"));
		// An owned face with an open reward shows the marker at width 140; a face whose reward was
		// taken hides it; an unowned face shows it at width 150 on a black card.
		Assert.True(Who(30).gameObject.activeSelf);
		Assert.Equal(140, Who(30).width);
		Assert.False(Who(13).gameObject.activeSelf);
		Assert.True(Who(41).gameObject.activeSelf);
		Assert.Equal(150, Who(41).width);
		Assert.Equal(Color.black, At(NormalS + "41").GetComponent<UI2DSprite>().color);
		// The ruby count is the starting 30.
		Assert.Equal("30", Label(Dogam + "/RubyNum"));
	}

	[Fact]
	public void CollectionTabsAndSwipes()
	{
		OpenDogam();
		DogamPage p = Page<DogamPage>(Dogam);
		// TabBtn2 is page index 1, the last collection tab here: a left swipe keeps it, and two
		// right swipes stop at page 0.
		Press(Dogam, "TabBtnClick", "TabBtn2");
		Assert.Equal(1, p.nowPage);
		Assert.True(p.tabscroll[1].gameObject.activeSelf);
		Assert.False(p.tabscroll[0].gameObject.activeSelf);
		Assert.Same(p.tabscroll[1], p.bg.scrollView);
		Press(Dogam, "OnSwipeLeft", "bg");
		Assert.Equal(1, p.nowPage);
		Press(Dogam, "OnSwipRight", "bg");
		Press(Dogam, "OnSwipRight", "bg");
		Assert.Equal(0, p.nowPage);
		Assert.True(p.tabscroll[0].gameObject.activeSelf);
	}

	[Fact]
	public void CollectionRewardClaimedOnceThenCloseReloadsMoney()
	{
		OpenDogam();
		GameObject item = At(NormalS + "30");
		// Two clicks sent straight to the page before Settle are both handled before the first
		// reply, yet only one update_dogam request goes out.
		At(Dogam).SendMessage("getClick", item);
		At(Dogam).SendMessage("getClick", item);
		Settle();
		Assert.Equal(1, Sent("update_dogam"));
		Assert.Equal(1, me.Dogams[30].Reward);
		// The collection reward adds 5 rubies, 30 to 35.
		Assert.Equal(35, me.Cash);
		Assert.Equal("35", Label(Dogam + "/RubyNum"));
		Assert.Contains("업적 달성 보상으로 루비를 받았습니다!", Toasts());
		Assert.False(Who(30).gameObject.activeSelf);

		Close(Dogam);
		// Closing the collection updates the main screen's ruby count too.
		Assert.Equal("35", Label("Game/RubyNum"));
	}

	[Fact]
	public void CollectionRewardRefusedCanBeClaimedAgain()
	{
		OpenDogam();
		// With the server already holding the reward as claimed, the request is refused and the
		// client shows a network message; after the reset a second click claims it, so there are
		// two requests in all and one payment.
		lock (server.State) me.Dogams[30].Reward = 1;
		Press(Dogam, "getClick", "gridT22/30");
		Assert.Contains("네트워크 상태를 확인해주세요", Toasts());
		lock (server.State) me.Dogams[30].Reward = 0;
		Press(Dogam, "getClick", "gridT22/30");
		Assert.Equal(2, Sent("update_dogam"));
		Assert.Equal(35, me.Cash);
	}

	[Fact]
	public void CollectionProfileHidesUnknownIdols()
	{
		OpenDogam();
		// Face 41 is not owned, so its profile hides info and skill as ??; owned face 13 shows
		// them, and neither click sends a reward request.
		Press(Dogam, "getClick", "gridT22/41");
		Assert.True(At(Dogam + "/detail").activeSelf);
		Assert.Equal("??", Label(Dogam + "/detail/Table/info/text"));
		Assert.Equal("??", Label(Dogam + "/detail/Table/skill/text"));
		Press(Dogam, "getClick", "gridT22/13");
		Assert.Equal("º랜덤 스킬", Label(Dogam + "/detail/Table/skill/text"));
		Assert.NotEqual("??", Label(Dogam + "/detail/Table/info/text"));
		Assert.Equal(0, Sent("update_dogam"));
	}

	// ---- ranking ----

	void Team(string nick, int point, int level = 1)
	{
		// Adds another player with that nickname, points and level for the rankings.
		User u = server.State.AddUser("id-" + nick, nick, "ad");
		u.Point = point;
		u.Level = level;
	}

	void OpenRank() { Send("Game", "battleDialogClick", "Game/rank"); }

	/// <summary>
	/// Tab 1 ranks by points and tab 2 by level, as the assertions read them.
	/// </summary>
	static string Row(int tab, int i, string part) { return Label(Rank + "/tabscroll" + tab + "/Grid/item" + i + "/" + part); }

	[Fact]
	public void RankingsSharePlacesOnTiesButNotWithTheLeaderOrAtZero()
	{
		Play(() =>
		{
			me.Point = 80;
			// Points: A 100, B 100, C 90, the player (별빛) 80, D 80, F 0, G 0.
			Team("A팀", 100, 5); Team("B팀", 100); Team("C팀", 90); Team("D팀", 80); Team("F팀", 0); Team("G팀", 0);
		});
		OpenRank();
		RankPage p = Page<RankPage>(Rank);
		// At equal points the player is listed ahead of D.
		Assert.Equal(new[] { "A팀", "B팀", "C팀", "별빛", "D팀", "F팀", "G팀" }, Enumerable.Range(0, 7).Select(i => Row(1, i, "text")));
		// B ties the leader on 100 yet gets the second-place ribbon: the lead is not shared.
		Assert.Same(p.ranks[1], At(Rank + "/tabscroll1/Grid/item1/icon/ribbon").GetComponent<UI2DSprite>().sprite2D);
		// The player and D share 4th on 80, while F and G on 0 get 6th and 7th, so zero points do
		// not share a place.
		Assert.Equal(new[] { "4위", "4위", "6위", "7위" }, Enumerable.Range(3, 4).Select(i => Row(1, i, "icon/rank")));
		Assert.Equal("100점", Row(1, 0, "point"));
		Assert.Equal("A팀", Row(2, 0, "text"));
		Assert.Equal("Lv. 5", Row(2, 0, "point"));
		Assert.Equal("4위", Label(Rank + "/bottom/icon/rank"));
		Assert.Equal("별빛\n내 점수 : 80점", Label(Rank + "/bottom/text"));
		Assert.Equal("일일 보상", Label(Rank + "/bottom/reward/text"));
	}

	[Fact]
	public void RankingShowsAnotherTeamsIdols()
	{
		Play(() =>
		{
			Team("A팀", 100);
			server.State.AddIdol(server.State.FindByNick("A팀"), new Idol { Name = "남의", Rank = 3, Face = 4, Step = 2 });
		});
		OpenRank();
		Press(Rank, "rankClick", "tabscroll1/Grid/item0");
		Assert.True(At(Rank + "/ranker").activeSelf);
		Assert.Equal("A팀", Label(Rank + "/ranker/Child/ranker_name"));
		// 남의 took the first free place on the server, so it fills place 1 with its step, +2,
		// before the name; place 2 stays empty.
		Assert.Equal("+2 남의", Label(Rank + "/Idols/idol1/text"));
		Assert.Equal("", Label(Rank + "/Idols/idol2/text"));
		Assert.Contains("A팀님의 아이돌입니다.", Toasts());
	}

	[Fact]
	public void DailyRankingRewardForFirstPlaceOnce()
	{
		Play(() => { me.Point = 10; Team("A팀", 5); });
		OpenRank();
		// With 10 points against A's 5 the player is first; the first-place reward adds 15 rubies
		// and 20 stars, 30 to 45 and 0 to 20.
		Press(Rank, "rewardClick", "bottom/reward");
		Assert.Equal(45, me.Cash);
		Assert.Equal(20, me.Star);
		Assert.Contains("팀 배틀 보상으로 루비 15개와 별 20개를 받았습니다!", Toasts());
		Assert.Equal("수령 완료", Label(Rank + "/bottom/reward/text"));
		Assert.True(At(Rank + "/bottom/reward").GetComponent<SpongeBtn>().Disabled);
		Assert.Equal("45", Label(Rank + "/RubyNum"));
		// Escape closes the ranking, and the main screen shows the new ruby count.
		EngineHost.PressKey(KeyCode.Escape);
		Settle();
		Assert.False(At(Rank).activeSelf);
		Assert.Equal("45", Label("Game/RubyNum"));
	}

	[Fact]
	public void RankingRewardTiersFollowThePlaces()
	{
		// Ten teams on 20 to 29 points all lead the player's 10, making it 11th; that place pays 9
		// rubies and 8 stars, so rubies go from 30 to 39.
		Play(() => { me.Point = 10; for (int i = 0; i < 10; i++) Team("T" + i, 20 + i); });
		OpenRank();
		Assert.Equal("11위", Label(Rank + "/bottom/icon/rank"));
		Press(Rank, "rewardClick", "bottom/reward");
		Assert.Contains("팀 배틀 보상으로 루비 9개와 별 8개를 받았습니다!", Toasts());
		Assert.Equal(39, me.Cash);
	}

	[Fact]
	public void RankingTabsAndSwipes()
	{
		Play(() => { });
		OpenRank();
		RankPage p = Page<RankPage>(Rank);
		// TabBtn3 is page index 2; a left swipe on the last page stays there, and a right swipe
		// goes back to page 1, whose scroll view the background then drives.
		Press(Rank, "TabBtnClick", "TabBtn3");
		Assert.True(p.tabscroll[2].gameObject.activeSelf);
		Assert.False(p.tabscroll[0].gameObject.activeSelf);
		Press(Rank, "OnSwipeLeft", "bg");
		Assert.Equal(2, p.nowPage);
		Press(Rank, "OnSwipRight", "bg");
		Assert.Equal(1, p.nowPage);
		Assert.True(p.tabscroll[1].gameObject.activeSelf);
		Assert.Same(p.tabscroll[1], p.bg.scrollView);
	}

	// ---- achievements ----

	[Fact]
	public void AchievementsShowProgressAndClaimableButtons()
	{
		// Trophy 1 is complete and unclaimed, trophy 2 is at 5 of 100 (bar 0.05) and trophy 3 is
		// already claimed, so only trophy 1's button is enabled.
		Play(() => { me.TrophyProgress[1] = 10; me.TrophyProgress[2] = 5; me.TrophyClaimed[3] = true; me.TrophyProgress[3] = 2; });
		Send("Game", "SideBtnClick", "Game/achieve");
		Assert.Equal("10/10", Label(Achieve + "/gridT/trophy1/progress/percent"));
		Assert.Equal("5/100", Label(Achieve + "/gridT/trophy2/progress/percent"));
		Assert.Equal(0.05f, At(Achieve + "/gridT/trophy2/progress").GetComponent<UIProgressBar>().value, 3);
		Assert.Equal(new[] { false, true, true }, new[] { 1, 2, 3 }.Select(t => At(Achieve + "/gridT/trophy" + t + "/btn").GetComponent<SpongeBtn>().Disabled));
	}

	[Fact]
	public void AchievementRewardClaimedOnceThenCloseReloadsMoney()
	{
		Play(() => me.TrophyProgress[1] = 10);
		Send("Game", "SideBtnClick", "Game/achieve");
		GameObject btn = At(Achieve + "/gridT/trophy1/btn");
		btn.transform.Find("ruby/num").GetComponent<UILabel>().text = "10"; // the amount the prefab's button shows
		// Two clicks before Settle still give one update_trophy request; the 10 rubies shown on
		// the button take cash from 30 to 40.
		At(Achieve).SendMessage("getClick", btn);
		At(Achieve).SendMessage("getClick", btn);
		Settle();
		Assert.Equal(1, Sent("update_trophy"));
		Assert.Equal(40, me.Cash);
		Assert.True(me.TrophyClaimed[1]);
		Assert.Equal("40", Label(Achieve + "/RubyNum"));
		Assert.Contains("업적 달성 보상으로 루비를 받았습니다!", Toasts());
		Assert.True(btn.GetComponent<SpongeBtn>().Disabled);
		Close(Achieve);
		Assert.Equal("40", Label("Game/RubyNum"));
	}

	[Fact]
	public void AchievementRewardRefusedCanBeClaimedAgain()
	{
		Play(() => me.TrophyProgress[1] = 10);
		Send("Game", "SideBtnClick", "Game/achieve");
		GameObject btn = At(Achieve + "/gridT/trophy1/btn");
		btn.transform.Find("ruby/num").GetComponent<UILabel>().text = "10";
		// A claim the server already holds is refused with a network message; after the reset the
		// second click is paid, giving two requests and one payment in all.
		lock (server.State) me.TrophyClaimed[1] = true;
		Send(Achieve, "getClick", Achieve + "/gridT/trophy1/btn");
		Assert.Contains("네트워크 상태를 확인해주세요", Toasts());
		lock (server.State) me.TrophyClaimed[1] = false;
		Send(Achieve, "getClick", Achieve + "/gridT/trophy1/btn");
		Assert.Equal(2, Sent("update_trophy"));
		Assert.Equal(40, me.Cash);
	}
}
