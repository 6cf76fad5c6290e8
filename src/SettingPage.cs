/*
 * Drives a settings screen: Start shows the saved sound state and a label with the user ID and
 * nickname. Click handlers, chosen by the clicked object's name, toggle sound, open native
 * achievement or leaderboard views, start an email, or save a language. Sound on/off is kept in
 * the encrypted "sound" preference, which both Start and the toggle read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SettingPage : MonoBehaviour
{
    public GameScene gameScene;
    //key는 말그대도 key,val은 디스플레이네임을 뜻함
    private Dictionary<string, string> supportlaunguage;
    public SettingPage()
    {
        supportlaunguage = new Dictionary<string, string>
        {
            {"English","English"},
            {"Japanese","日本語"},
            {"Korean","한국어"},
            {"ChineseSimplified","简体中文" },
            {"ChineseTraditional","中國傳統的" }
        };

    }
    public Sprite On;
    public Sprite Off;
    public UI2DSprite sound2DSprite;
    // Use this for initialization
    public void Start()
    {
        if (EncryptedPlayerPrefs.GetInt("sound") > 0)
        {
            sound2DSprite.sprite2D = On;
        }
        else
        {
            sound2DSprite.sprite2D = Off;
        }
        transform.Find("ID").GetComponent<UILabel>().text =
            string.Format(GameManager.Instance.getString("아이디") + " : {0} \n " + GameManager.Instance.getString("팀명") + ": {1}", GameManager.Instance.UserID, EncryptedPlayerPrefs.GetString("Nick"));
    }

    /// <summary>
    /// Picks the action by the clicked object's name; a name matching no case does nothing.
    /// </summary>
    private void settingClick(GameObject g) {
        switch (g.name)
        {
            case "sound":
                // Flips the saved flag and keeps background music, every effect source and the
                // icon in step, so 0 means all muted and 1 means all audible.
                if (EncryptedPlayerPrefs.GetInt("sound") > 0)
                {
                    EncryptedPlayerPrefs.SetInt("sound", 0);
                    GameManager.Instance.BgAudio.mute = true;
                    sound2DSprite.sprite2D = Off;
                    for (var i = 0; i < GameManager.Instance.EffectAudios.Length; i++)
                    {
                        GameManager.Instance.EffectAudios[i].mute = true;
                    }
                }
                else
                {
                    EncryptedPlayerPrefs.SetInt("sound", 1);
                    GameManager.Instance.BgAudio.mute = false;
                    sound2DSprite.sprite2D = On;
                    for (var i = 0; i < GameManager.Instance.EffectAudios.Length; i++)
                    {
                        GameManager.Instance.EffectAudios[i].mute = false;
                    }
                }
                break;
            case "achieve":
                GameManager.Instance.ToMobileNative("achievements", string.Empty);
                break;
            case "rank":
                GameManager.Instance.ToMobileNative("leaderboards", string.Empty);
                break;
            case "donate":
                SendEmail("support@example.com", "[Idol Girl]Translation donation", string.Empty);
                break;
        }
    }

    private void launguageSelect(UnityEngine.GameObject obj)
    {
        // Finds the SystemLanguage whose enum name equals the clicked object's name by casting
        // each integer from 0 to 41; if none matches, the current language is kept and saved
        // again.
        for (int i = 0; i < 42; i++)
        {
            SystemLanguage language = (SystemLanguage)i;
            string languageName = language + "";
            if (languageName.Equals(obj.name))
            {
                GameManager.Instance.Launguage = language;
                break;
            }
        }
        // Stores the language as its integer value, then quits the application.
        EncryptedPlayerPrefs.SetInt("Launguage", (int)GameManager.Instance.Launguage);
        UnityEngine.Application.Quit();
    }

    static Dictionary<string, int> ke;
    
    public static void SendEmail(string email, string subject, string body)
    {
        subject = MyEscapeURL(subject);
        body = MyEscapeURL(body);
        // Subject and body are escaped first so that spaces or "&" cannot break the mailto query.
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    /// <summary>
    /// 안드로이드에서 메일제목의 +을 인식못하는 버그가 있어 이를 해결.
    /// </summary>
    public static string MyEscapeURL(string url)
    {
        // EscapeURL turns spaces into "+", so "Idol Girl" becomes "Idol+Girl" and then
        // "Idol%20Girl"; a literal "+" is already escaped as "%2B", so only spaces change.
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
