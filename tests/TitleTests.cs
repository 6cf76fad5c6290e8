/*
 * Checks the title scene's boot and sign-up flow: server check, sign-in ticket, waiting for the
 * user id, team and manager naming, refused names and join errors, the back key, daily login news,
 * reinstalling, and language choice. Tests load the title, advance time until the user id arrives,
 * then click through its dialogs with Send, type into the one input with Type, and read toasts,
 * labels, logged requests and the server state. Output captures console text, where device
 * commands and opened URLs are printed. Separate classes rerun the boot with the server in
 * maintenance and with a Chinese system language.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The title scene (IntroScene) and GameManager's boot, against the server stand-in.</summary>
public class TitleTests : GameTest
{
	/// <summary>
	/// The single input every title dialog uses, and the tip expected when the manager name is
	/// asked.
	/// </summary>
	const string InputPath = "Title/InputDialog/Child/input";
	const string NameTip = "별빛을 관리할 당신의 이름을 적어주세요. 당신의 이름은 다른 유저에게 보이지 않으며 본인의 이름일수록 몰입도가 높아집니다!";

	/// <summary>
	/// Sets the input's value directly, without key events.
	/// </summary>
	static void Type(string text) { At(InputPath).GetComponent<UIInput>().value = text; }

	/// <summary>Console output written while the action runs (the device and OpenURL print there).</summary>
	internal static string Output(Action action)
	{
		// Restores the console in finally, even if the action throws; internal so the maintenance
		// test can use it.
		TextWriter old = Console.Out;
		var writer = new StringWriter();
		Console.SetOut(writer);
		try { action(); }
		finally { Console.SetOut(old); }
		return writer.ToString();
	}

	/// <summary>The popups open under the camera.</summary>
	static UIPopup[] Popups() { return Camera.main.GetComponentsInChildren<UIPopup>(false); }

	[Fact]
	public void BootAsksServerSignsInAndKeepsTicket()
	{
		string output = Output(LoadTitle);
		Assert.True(Logged("Member.php?Type=server_open"));
		Assert.Empty(Popups());
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception")); // versionCode read through the device
		Assert.DoesNotContain("(no answer)", output);
		// The sign-in ticket is kept and also sent to the device.
		Assert.Equal("TICKET-1", GameManager.Instance.SessionTicket);
		Assert.Contains("ToNative SessionTicket TICKET-1", output);
		Assert.True(Logged("Admin/GetTitleData"));
		// The private key is saved in plain PlayerPrefs.
		Assert.Equal(EncryptedPlayerPrefs.privateKey, PlayerPrefs.GetString("privateKey"));
		Assert.False(GameManager.Instance.BgAudio.mute);
	}

	[Fact]
	public void PlayBeforeUserIdGivesSignInToast()
	{
		LoadTitle();
		// Before the user id arrives, Play only shows a toast and makes no userExist request.
		Send("Title", "PlayClick");
		Assert.Equal(new[] { "게임 센터에 로그인 해야 합니다!" }, Toasts());
		Assert.False(Logged("userExist"));

		EngineHost.Run(10);
		// After 10 s the user id equals the private key.
		Assert.Equal(EncryptedPlayerPrefs.privateKey, GameManager.Instance.UserID);
		Send("Title", "PlayClick");
		Assert.True(Logged("Type=userExist&qID=" + GameManager.Instance.UserID));
		Assert.True(At("Title/InputDialog").activeSelf);
	}

	[Fact]
	public void FirstStartMakesTeamAndManagerThenOpensGame()
	{
		LoadTitle();
		EngineHost.Run(10);
		Send("Title", "PlayClick");
		Assert.Equal("아이돌의 팀명을 만들어주세요. 한번 정하시면 변경이 불가능 합니다. 한글, 영문 2~8자", Label("Title/InputDialog/Child/tip"));
		Type("별빛");
		Send("Title", "teamMakeClick");
		Assert.Equal(NameTip, Label("Title/InputDialog/Child/tip"));
		// After the team name is made, the Yes button sends nameMakeClick.
		Assert.Equal("nameMakeClick", At("Title/InputDialog/Child/YesBtn").GetComponent<NGUIBtn>().message);

		Send("Title", "nameMakeClick");
		// An empty manager name is refused with a toast.
		Assert.Equal("이름을 입력해주세요!", Toasts().Last());
		Type("김대표");
		Send("Title", "nameMakeClick");
		Assert.Equal("환영합니다! 대표님 이제 최고의 아이돌로 키워주세요!", Label("Main Camera/Dialog/Child/text"));
		Send("Main Camera/Dialog/yesButton", "OnClick");

		Assert.Equal("Game", EngineHost.ActiveScene);
		Assert.True(Logged("News.php?Type=get_news_first"));
		Assert.Equal("김대표", EncryptedPlayerPrefs.GetString("Me"));
		Assert.Equal("별빛", EncryptedPlayerPrefs.GetString("Nick"));
		lock (server.State)
		{
			GameServer.User user = server.State.Find(GameManager.Instance.UserID);
			Assert.Equal("별빛", user.Nick);
			// A first start leaves four news entries.
			Assert.Equal(4, user.News.Count);
		}
	}

	[Fact]
	public void TeamNameChecksRefuseBeforeJoin()
	{
		LoadTitle();
		EngineHost.Run(10);
		Send("Title", "PlayClick");
		// Opening the dialog already gave one toast, which is why the count below is cases.Length
		// + 1.
		Assert.Equal(new[] { "팀명을 입력해주세요!" }, Toasts()); // the dialog opens with the check of its empty input
		const string markers = "팀명에 ch, cc, mm, dm, da, tt, ye, lc, rank, val, money, ruby가 포함될 수 없습니다!";
		var cases = new[]
		{
			("", "팀명을 입력해주세요!"),
			("peach", markers),
			("병신들", "팀명에 금지어가 포함되어 있습니다!"),
			("별", "팀명이 너무 짧습니다!"),
		};
		// Each refused name gives its toast while the dialog stays open and no join is sent.
		foreach (var (team, toast) in cases)
		{
			Type(team);
			Send("Title", "teamMakeClick");
			Assert.Equal(toast, Toasts().Last());
		}
		Assert.Equal(cases.Length + 1, Toasts().Length);
		Assert.True(At("Title/InputDialog").activeSelf);
		Assert.False(Logged("Type=join"));
	}

	[Fact]
	public void JoinErrorAnswersShowAlertWithoutReopeningDialog()
	{
		LoadTitle();
		EngineHost.Run(10);
		// Another user already holds this team name, so joining with it is refused.
		lock (server.State) server.State.AddUser("other", "별빛", "0");

		// The alert's text; then the alert (a popup, with no Yes callback) is closed by the back key or by OK.
		string Join(string team, Action beforeJoin = null)
		{
			Send("Title", "PlayClick");
			Type(team);
			beforeJoin?.Invoke();
			Send("Title", "teamMakeClick");
			Assert.False(At("Title/InputDialog").activeSelf);
			string text = Label("Main Camera/AlertDialog/Child/text");
			// Without a beforeJoin step the alert is closed by Escape, with one by its OK button.
			if (beforeJoin == null) { EngineHost.PressKey(KeyCode.Escape); Settle(); }
			else Send("Main Camera/AlertDialog/yesButton", "OnClick");
			Assert.False(At("Main Camera/AlertDialog").activeSelf);
			Assert.False(EngineHost.QuitRequested);
			return text;
		}

		Assert.Equal("이미 존재하는 팀명입니다. 다른 팀명으로 설정해주세요.", Join("별빛"));           // 222
		Assert.Equal("아이디/패스워드가 올바르지 않습니다.", Join("  "));                           // 333: no team name left
		Assert.Equal("이미 존재하는 아이디입니다. 아이디를 다시 입력한 뒤 팀명을 설정해주세요.",       // 111: joined meanwhile
			Join("달빛", () => { lock (server.State) server.State.AddUser(GameManager.Instance.UserID, "햇빛", "0"); }));
		lock (server.State)
		{
			// Only the two users added here exist; the third team name was never created.
			Assert.Equal(2, server.State.Users.Count);
			Assert.Null(server.State.FindByNick("달빛"));
		}
		Assert.Equal(3, Camera.main.transform.childCount);
		Assert.Equal("Title", EngineHost.ActiveScene);
	}

	[Fact]
	public void EscapeClosesPopupThenQuits()
	{
		LoadTitle();
		EngineHost.Run(10);
		Send("Title", "PlayClick");
		Type("별빛");
		Send("Title", "teamMakeClick");
		Type("김대표");
		Send("Title", "nameMakeClick");
		// The welcome dialog stops time; the first Escape closes it and restores timeScale 1
		// without going on to the game, and the second quits.
		Assert.Equal(0, Time.timeScale);

		EngineHost.PressKey(KeyCode.Escape);
		Settle();
		Assert.False(At("Main Camera/Dialog").activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.False(EngineHost.QuitRequested);
		Assert.False(Logged("get_news_first"));

		EngineHost.PressKey(KeyCode.Escape);
		Settle();
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void NewDayLoginGetsDailyNewsThenGame()
	{
		FirstStart();
		Restart();
		// DayOffset 1 makes the server's today a new day for this user.
		lock (server.State) server.State.DayOffset = 1;
		LoadTitle();
		Send("Title", "PlayClick");

		Assert.True(Logged("News.php?Type=get_news&qType=1"));
		Assert.Equal("Game", EngineHost.ActiveScene);
		lock (server.State)
		{
			GameServer.User user = server.State.Find(GameManager.Instance.UserID);
			Assert.InRange(user.News.Count, 5, 6); // the 4 first-start news and 1 or 2 of the day
			// The client's news count matches the server's, and the user's last day is now today.
			Assert.Equal(user.News.Count, GameManager.Instance.newsCount);
			Assert.Equal(server.State.Today, user.LastDay);
		}
	}

	[Fact]
	public void ReinstalledAppAsksOnlyManagerNameThenLogsIn()
	{
		FirstStart();
		Directory.Delete(Environment.GetEnvironmentVariable("UNITY_DATA"), true); // the saved data is gone, the device is the same
		Restart();
		LoadTitle();
		EngineHost.Run(10);
		Send("Title", "PlayClick");
		// Only the manager name is asked, with no toast.
		Assert.Equal(NameTip, Label("Title/InputDialog/Child/tip"));
		Assert.Empty(Toasts());

		Type("김대표");
		Send("Title", "nameMakeClick");
		Send("Main Camera/Dialog/yesButton", "OnClick");
		// Logs in with applogin, not as a new user, so no first news is fetched.
		Assert.True(Logged("Member.php?Type=applogin"));
		Assert.False(Logged("get_news_first"));
		Assert.Equal("Game", EngineHost.ActiveScene);
		Assert.Equal("별빛", EncryptedPlayerPrefs.GetString("Nick"));
	}

	[Fact]
	public void LanguageButtonSwitchesTheTitleAndIsKept()
	{
		LoadTitle();
		Send("Title", "launguageSelect", "Title/English");
		// The title switches language at once, and the choice survives a restart.
		Assert.Equal("[FF5072]Idol\n   [-]Raising", Label("Title/title"));
		Restart();
		LoadTitle();
		Assert.Equal(SystemLanguage.English, GameManager.Instance.Launguage);
	}
}

public class TitleMaintenanceTests : GameTest
{
	/// <summary>
	/// The server starts in maintenance.
	/// </summary>
	public TitleMaintenanceTests() : base("Korean", true) { }

	[Fact]
	public void MaintenanceDialogYesOpensCafeAndQuits()
	{
		string output = TitleTests.Output(() =>
		{
			LoadTitle();
			Assert.Equal("점검중!", Label("Main Camera/Dialog/Child/top_txt"));
			Assert.Equal("서버 점검중입니다!\n잠시 후 다시 접속해주세요.\n\n자세한 사항은 카페를 확인해주세요!", Label("Main Camera/Dialog/Child/text"));
			Send("Main Camera/Dialog/yesButton", "OnClick");
		});
		// Yes opens the community page and quits.
		Assert.Contains("[OpenURL] http://community.example/idol", output);
		Assert.True(EngineHost.QuitRequested);
	}
}

public class TitleLanguageTests : GameTest
{
	public TitleLanguageTests() : base("Chinese") { }

	[Fact]
	public void FirstStartChoosesLanguageAndKeepsIt()
	{
		LoadTitle();
		// A Chinese system language gives Simplified Chinese; the saved choice outlasts a changed
		// system language, and once the data is deleted a French system language gives English.
		Assert.Equal(SystemLanguage.ChineseSimplified, GameManager.Instance.Launguage);
		Assert.Equal("[FF5072]偶像\n   [-]养成", Label("Title/title"));

		Environment.SetEnvironmentVariable("UNITY_LANGUAGE", "French");
		Restart();
		LoadTitle();
		Assert.Equal(SystemLanguage.ChineseSimplified, GameManager.Instance.Launguage);

		Directory.Delete(Environment.GetEnvironmentVariable("UNITY_DATA"), true);
		Restart();
		LoadTitle();
		Assert.Equal(SystemLanguage.English, GameManager.Instance.Launguage);
	}
}
