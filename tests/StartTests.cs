/*
 * Checks the title scene's first load, loading English strings from the localization data, the
 * encrypted preference store's read-back and tamper handling, and a returning user reaching the
 * main screen. Each class gets its own data folder and language from GameTest.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TitleSceneStartsWithGameManagerAndTitle()
	{
		LoadTitle();
		Assert.NotNull(GameObject.Find("GameManager"));
		Assert.Equal("[FF5072]아이돌\n   [-]키우기", Label("Title/title"));
		// No log line may begin with "Exception" during the load.
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception"));
	}
}

public class TranslationTests : GameTest
{
	public TranslationTests() : base("English") { }

	[Fact]
	public void TitleIsTranslatedFromLocalizationXml()
	{
		LoadTitle();
		Assert.Equal(SystemLanguage.English, GameManager.Instance.Launguage);
		Assert.Equal("[FF5072]Idol\n   [-]Raising", Label("Title/title"));
		// A string with no translation comes back unchanged.
		Assert.Equal("아직 없는 말", GameManager.Instance.getString("아직 없는 말"));
	}
}

public class EncryptedPlayerPrefsTests : GameTest
{
	[Fact]
	public void ValuesReadBackAndAlteredOnesAreRefused()
	{
		EncryptedPlayerPrefs.keys = new[] { "a", "b", "c", "d", "e" };
		EncryptedPlayerPrefs.privateKey = "device";
		EncryptedPlayerPrefs.SetInt("sound", 1);
		EncryptedPlayerPrefs.SetString("Nick", "별빛");
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("sound"));
		Assert.Equal("별빛", EncryptedPlayerPrefs.GetString("Nick"));
		Assert.Equal("기본", EncryptedPlayerPrefs.GetString("Me", "기본"));
		// An entry saved as a string reads as 0 through GetInt.
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("Nick"));

		string stored = PlayerPrefs.GetString(StoredKey("sound"));
		// Changing the first character of the stored value makes GetInt return 0.
		PlayerPrefs.SetString(StoredKey("sound"), "A" + stored.Substring(1));
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("sound"));

		// A different private key gives different stored names, so the saved nickname is no longer
		// found and GetString returns "".
		EncryptedPlayerPrefs.privateKey = "another device";
		Assert.Equal("", EncryptedPlayerPrefs.GetString("Nick"));
	}

	static string StoredKey(string key)
	{
		// The stored name is the lowercase hex MD5 of key plus private key; the tamper step needs
		// this to reach the real entry.
		byte[] hash = System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(key + EncryptedPlayerPrefs.privateKey));
		return System.Convert.ToHexString(hash).ToLowerInvariant();
	}
}

public class EnterGameTests : GameTest
{
	[Fact]
	public void ReturningUserReachesMainScreen()
	{
		GameServer.User user = EnterGame();
		Assert.Equal("별빛", user.Nick);
		Assert.Equal("100만원", Label("Game/MoneyNum"));
		Assert.Null(GameObject.Find("newsPage"));
	}
}
