/*
 * Runs the intro screen: Start plays the intro music, fills the title label and asks the server
 * whether it is open. Pressing play animates the title, then, if a game-center user ID exists,
 * looks the account up on the server. A new account goes through the team-name step
 * (teamMakeClick, which sends the join request) and then the personal-name step (nameMakeClick),
 * both in the one InputDialog, whose labels and button message are rewritten between steps. s_NICK
 * carries the team name from the server reply or the input into the saved preferences. Each
 * successful path ends by loading the Game scene, and Escape closes the topmost popup or quits.
 */
using UnityEngine;
using DG.Tweening;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.SceneManagement;
///////////////////////////////////////////////
//인 트 로
///////////////////////////////////////////////
public class IntroScene : MonoBehaviour {

    /// <summary>
    /// One dialog object serves both the team-name and personal-name steps; its labels, input value
    /// and button message are overwritten each time it is shown.
    /// </summary>
    public GameObject InputDialog;
    public GameObject title;
    /// <summary>
    /// Team name; set from the userExist reply or from the input in teamMakeClick, cleared when the
    /// server reports the name as taken, and saved as Nick in nameMakeClick.
    /// </summary>
    private string s_NICK = string.Empty;
    private string s_Me = string.Empty;
    // Use this for initialization
    void Start () {
        GameManager.Instance.Bg_sound(Resources.Load("Sounds/m_intro", typeof(AudioClip)) as AudioClip);

        // NGUI color markup: the first string is drawn in the given color, [-] restores the
        // default color, and the second string goes on a new indented line.
        this.title.GetComponent<UILabel>().text = string.Format("[FF5072]{0}\n   [-]{1}", GameManager.Instance.getString("아이돌"), GameManager.Instance.getString("키우기"));
        checkServer();
    }

    private void checkServer()
    {
        string url = "http://203.0.113.10/Member.php?Type=server_open";
        GameManager.Instance.WebConnect(url, result =>
        {


            if (result.Contains("ok"))
            {
                // Reply fields are separated by '◀': index 1 is the open flag, 2 the version, 3
                // extra maintenance text; the parse calls throw if a field is missing or
                // malformed.
                string[] data = result.Split('◀');
                int open = int.Parse(data[1]);
                 float version = float.Parse(data[2]);
                string openText = data[3];
                // An open flag of 1 means maintenance: the dialog's callback opens the community
                // page only for Korean players, then quits in every case.
                if (open == 1)
                {
                    //점검중
                    GameManager.Instance.Dialog("점검중!", GameManager.Instance.getString("서버 점검중입니다!") + openText + "\n\n" + GameManager.Instance.getString("자세한 사항은 카페를 확인해주세요!"), delegate
                    {

                        if (GameManager.Instance.Launguage == SystemLanguage.Korean)
                        {
                            Application.OpenURL("http://community.example/idol");
                        }
                        Application.Quit();

                    });
                }
                else
                {
                    int ver = 0;
                    // Reads the installed app's versionCode from the Android PackageManager
                    // through JNI, using the activity held by GameManager.
                    AndroidJavaObject pm = GameManager.Instance.curActivity.Call<AndroidJavaObject>("getPackageManager");
                    AndroidJavaObject packageInfo = pm.Call<AndroidJavaObject>("getPackageInfo", GameManager.Instance.curActivity.Call<string>("getPackageName"), 0);
                    ver = packageInfo.Get<int>("versionCode");
                    if (ver < version)
                    {
                    }
                }

            }

        }, null);
    }
    /// <summary>
    /// 최초 이용자(id가 없는 사람) 팀명 받아오기
    /// </summary>
    private void UserExist()
    {
        string enID = System.Uri.EscapeUriString(GameManager.Instance.UserID);
        //아이디 존재 확인
        string urlString = "http://203.0.113.10/Member.php?Type=userExist&qID=" + enID;
        GameManager.Instance.WebConnect(urlString, result =>
        {
            // An ok reply means the ID already has a team; its name is field 1 of the
            // '◀'-separated reply.
            if (result.Contains("ok"))
            {
                string[] users = result.Split('◀');
                s_NICK = users[1];
                // Nick is written only by nameMakeClick, so an empty value means the personal-name
                // step has not been completed on this device and is shown again.
                if (EncryptedPlayerPrefs.GetString("Nick", string.Empty) == string.Empty)
                {
                    this.InputDialog.SetActive(true);
                    this.InputDialog.transform.Find("Child/top_txt").GetComponent<UILabel>().text = GameManager.Instance.getString("당신의 이름은?");
                    this.InputDialog.transform.Find("Child/tip").GetComponent<UILabel>().text = s_NICK + SpongeUtils.getEulrl(s_NICK) + " " + GameManager.Instance.getString("관리할 당신의 이름을 적어주세요. 당신의 이름은 다른 유저에게 보이지 않으며 본인의 이름일수록 몰입도가 높아집니다!");
                    this.InputDialog.transform.Find("Child/input/hint").GetComponent<UILabel>().text = GameManager.Instance.getString("당신의 이름을 적어주세요");
                    this.InputDialog.transform.Find("Child/input").GetComponent<UIInput>().value = string.Empty;
                    this.InputDialog.transform.Find("Child/YesBtn/text").GetComponent<UILabel>().text = GameManager.Instance.getString("생성");
                    // The button message now names nameMakeClick, so the next press goes to the
                    // personal-name step instead of team creation.
                    this.InputDialog.transform.Find("Child/YesBtn").GetComponent<NGUIBtn>().message = "nameMakeClick";
                }
                else
                {
                    LoginServer();
                }
            }
            else
            {
                // No account: the dialog is set up for team-name entry and teamMakeClick is called
                // at once with the input just emptied, so that call stops at the empty-name toast
                // after setting isFirst and playing the click sound.
                this.InputDialog.SetActive(true);
                this.InputDialog.transform.Find("Child/input").GetComponent<UIInput>().value = string.Empty;
                this.InputDialog.transform.Find("Child/tip").GetComponent<UILabel>().text = GameManager.Instance.getString("아이돌의 팀명을 만들어주세요. 한번 정하시면 변경이 불가능 합니다. 한글, 영문 2~8자");
                this.InputDialog.transform.Find("Child/input/hint").GetComponent<UILabel>().text = GameManager.Instance.getString("팀명을 입력해주세요!");
                teamMakeClick(null);
            }
        }, delegate ()
        {

            GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));

        });
    }
    /// <summary>
    /// 서버 로그인
    /// </summary>
    private void LoginServer()
    {//로그인
        string qID = System.Uri.EscapeUriString(GameManager.Instance.UserID);
        // The request key is the MD5 hex of the escaped ID plus a fixed suffix; News.php requests
        // use a different suffix.
        string qKey = Md5Sum(qID + "neo");
        string strUrl = "http://203.0.113.10/Member.php?Type=applogin&qID=" + qID + "&Key=" + qKey;
        GameManager.Instance.WebConnect(strUrl, result => {


            if (result.Contains("ok"))
            {
                // A plain "ok" keeps the current news count; a longer reply such as "ok3" has "ok"
                // removed and the rest parsed, giving 3. int.Parse throws if the rest is not a
                // number.
                if (result.Length > 2)
                    GameManager.Instance.newsCount = int.Parse(result.Replace("ok", string.Empty));
                SceneManager.LoadScene("Game");
            }
            else if (result.Contains("update"))
            {
                // Random.Range with int arguments excludes the upper bound, so type is 1 or 2 and
                // is sent as qCount.
                int type = Random.Range(0, 2) + 1;

                qKey = Md5Sum(qID + "rtfgq");
                strUrl = "http://203.0.113.10/News.php?Type=get_news&qType=1&qCount=" + type + "&qRe=1&qID=" + qID + "&Key=" + qKey;


                GameManager.Instance.WebConnect(strUrl, result1 => {

                    if (result1 != null)
                    {
                        // A news reply that is not an integer sets the count to 0 instead of
                        // throwing, so Game still loads; a null reply loads nothing.
                        try
                        {
                            GameManager.Instance.newsCount = int.Parse(result1);
                        }
                        catch (System.Exception e)
                        {
                            GameManager.Instance.newsCount = 0;
                        }
                        SceneManager.LoadScene("Game");
                    }

                }, null);

            }
            else if (result == "222")
            {
                //토스트 띄우기
                GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
            }


        }, delegate ()
        {
            //토스트 띄우기
            GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
            // When the login request itself fails, a toast and a maintenance alert both appear;
            // dismissing the alert opens the community page for Korean players and quits.
            GameManager.Instance.AlertDialog(GameManager.Instance.getString("서버 점검중입니다!") + "\n\n" + GameManager.Instance.getString("자세한 사항은 카페를 확인해주세요!"), delegate {

                if (GameManager.Instance.Launguage == SystemLanguage.Korean)
                {
                    Application.OpenURL("http://community.example/idol");
                }
                Application.Quit();
            });
        });

    }

    public static string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
        // hash bytes
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);
        md5.Clear();
        // Convert the hashed bytes to a string (base 16)
        string hashString = "";
        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Convert.ToString(byte, 16) gives lowercase hex without leading zeros, so each byte
            // is padded to two digits: 0x0A becomes "0a", and 16 bytes give 32 characters.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
        return hashString.PadLeft(32, '0');
    }

    public void PlayClick(GameObject obj)
    {
        // The start position is captured first so the second tween returns the title exactly there
        // after it moves 180 right and 240 up while scaling to 1.6.
        Vector3 pos = title.transform.localPosition;
        Vector3 end = pos;
        end.x += 180;
        end.y += 240;
        this.title.transform.DOScale(1.6f, 0.3f).SetEase(Ease.OutCirc);
        this.title.transform.DOLocalMove(end, 0.3f, false).SetEase(Ease.OutCirc).OnComplete(() =>
               {
                   title.transform.DOScale(1f, 0.3f).SetEase(Ease.InCirc);
                   title.transform.DOLocalMove(pos, 0.3f, false).SetEase(Ease.InCirc).OnComplete(() =>
                   {
                       //게임센터 로그인 되었을 때 
                       if (GameManager.Instance.UserID != string.Empty)
                       {
                           UserExist();
                       }
                       else
                       {

                           GameManager.Instance.Toast(GameManager.Instance.getString("게임 센터에 로그인 해야 합니다!"));
                       }

                   });
               });


    }

  


    /// <summary>
    /// 팀 만들기
    /// </summary>
    /// <param name="g"></param>
    public void teamMakeClick(GameObject g)
    {
        // Set before any validation, so it is true even when this call returns early on bad input.
        GameManager.Instance.isFirst = true; //최초로그인 체크
        GameManager.Instance.Effect_sound(Resources.Load("Sounds/s_click2", typeof(AudioClip)) as AudioClip);
        s_NICK = InputDialog.transform.Find("Child/input").GetComponent<UIInput>().value;
        if (s_NICK == string.Empty)
        {
            GameManager.Instance.Toast(GameManager.Instance.getString("팀명을 입력해주세요!"));
            return;
        }

        // Contains is case-sensitive here, so each listed substring is refused only in the exact
        // lowercase form shown.
        if (s_NICK.Contains("ch") || s_NICK.Contains("cc") || s_NICK.Contains("mm") || s_NICK.Contains("dm") || s_NICK.Contains("da") || s_NICK.Contains("tt") || s_NICK.Contains("ye") || s_NICK.Contains("lc") || s_NICK.Contains("rank") || s_NICK.Contains("val") || s_NICK.Contains("money") || s_NICK.Contains("ruby"))
        {
            GameManager.Instance.Toast(GameManager.Instance.getString("팀명에 ch, cc, mm, dm, da, tt, ye, lc, rank, val, money, ruby가 포함될 수 없습니다!"));
            return;
        }
        if (s_NICK.Contains("메갈리") || s_NICK.Contains("megal") || s_NICK.Contains("워마드") || s_NICK.Contains("씨발") || s_NICK.Contains("창녀")
            || s_NICK.Contains("섹스") || s_NICK.Contains("보지") || s_NICK.Contains("자지") || s_NICK.Contains("개새끼") || s_NICK.Contains("병신"))
        {
            GameManager.Instance.Toast(GameManager.Instance.getString("팀명에 금지어가 포함되어 있습니다!"));
            return;
        }

        if (s_NICK.Length < 2)
        {
            GameManager.Instance.Toast(GameManager.Instance.getString("팀명이 너무 짧습니다!"));
            return;
        }

        // The dialog is hidden before the request and stays hidden after any error reply; pressing
        // play again runs UserExist, which shows it anew.
        InputDialog.SetActive(false);
        string privateKey = EncryptedPlayerPrefs.privateKey;
        string enID = System.Uri.EscapeUriString(GameManager.Instance.UserID);
        // The nick uses EscapeDataString, which also encodes '&', '=' and '?', so the name stays
        // one query value.
        string enNICK = System.Uri.EscapeDataString(s_NICK);

        string encAdid = string.Empty;

        // Without a stored private key, qADID is sent as "0".
        if (privateKey != null)
        {
            encAdid = System.Uri.EscapeUriString(privateKey);
        }
        else
        {
            encAdid = "0";
        }

        string urlString = "http://203.0.113.10/Member.php?Type=join&qID=" + enID + "&qPW=0" + "&qNICK=" + enNICK +"&qADID=" + encAdid;
        GameManager.Instance.WebConnect(urlString, result => {
            // 111, 222 and 333 are the join failure codes; any other reply counts as success and
            // reopens the same dialog for the personal name.
            if (result == "111")
            {
                GameManager.Instance.AlertDialog(GameManager.Instance.getString("이미 존재하는 아이디입니다. 아이디를 다시 입력한 뒤 팀명을 설정해주세요."), null);
            }
            else if (result == "222")
            {
                GameManager.Instance.AlertDialog(GameManager.Instance.getString("이미 존재하는 팀명입니다. 다른 팀명으로 설정해주세요."), null);
                s_NICK = string.Empty;
            }
            else if (result == "333")
            {
                GameManager.Instance.AlertDialog(GameManager.Instance.getString("아이디/패스워드가 올바르지 않습니다."), null);
            }
            else
            {//가입 성공
                this.InputDialog.SetActive(true);
                this.InputDialog.transform.Find("Child/top_txt").GetComponent<UILabel>().text = GameManager.Instance.getString("당신의 이름은?");
                this.InputDialog.transform.Find("Child/tip").GetComponent<UILabel>().text = s_NICK + SpongeUtils.getEulrl(s_NICK) + " " + GameManager.Instance.getString("관리할 당신의 이름을 적어주세요. 당신의 이름은 다른 유저에게 보이지 않으며 본인의 이름일수록 몰입도가 높아집니다!");
                this.InputDialog.transform.Find("Child/input/hint").GetComponent<UILabel>().text = GameManager.Instance.getString("당신의 이름을 적어주세요");
                this.InputDialog.transform.Find("Child/input").GetComponent<UIInput>().value = string.Empty;
                this.InputDialog.transform.Find("Child/YesBtn/text").GetComponent<UILabel>().text = GameManager.Instance.getString("생성");
                this.InputDialog.transform.Find("Child/YesBtn").GetComponent<NGUIBtn>().message = "nameMakeClick";
            }
        }, delegate ()
        {
            GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
        });
    }

    private void nameMakeClick(GameObject g) {
        // The personal name must be non-empty but is not filtered; the team-name checks in
        // teamMakeClick do not apply here.
        UIInput input = this.InputDialog.transform.Find("Child/input").GetComponent<UIInput>();
        if (input.value == string.Empty)
        {
            GameManager.Instance.Toast(GameManager.Instance.getString("이름을 입력해주세요!"));
            return;
        }

        GameManager.Instance.Effect_sound(Resources.Load("Sounds/s_click2", typeof(AudioClip)) as AudioClip);
        InputDialog.SetActive(false);
        s_Me = input.value;
        // Me and Nick are saved before the welcome dialog, so a later UserExist with an ok reply
        // goes straight to LoginServer even if the player leaves here.
        EncryptedPlayerPrefs.SetString("Me", s_Me);
        EncryptedPlayerPrefs.SetString("Nick", s_NICK);


        

        GameManager.Instance.Dialog(GameManager.Instance.getString("준비 완료!"), GameManager.Instance.getString("환영합니다! 대표님") + " " + GameManager.Instance.getString("이제 최고의 아이돌로 키워주세요!"), delegate {

            // teamMakeClick sets isFirst, so after a new team is registered this branch stores the
            // first news in getNews and opens Game without LoginServer; when isFirst is false,
            // LoginServer runs instead.
            if (GameManager.Instance.isFirst)//튜토리얼 넘기기
            {
                string enID = System.Uri.EscapeUriString(GameManager.Instance.UserID);
                string qKey = Md5Sum(enID + "rtfgq");
                string urlString = "http://203.0.113.10/News.php?Type=get_news_first&qID=" + enID +"&Key=" + qKey;
                GameManager.Instance.WebConnect(urlString, result => {
                    // An empty reply shows a toast and stays on this scene with no retry.
                    if (result == string.Empty)
                    {
                        GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
                        return;
                    }
                    GameManager.Instance.getNews = result;

                    SceneManager.LoadScene("Game");
                }, null);

            }
            else
            {
                LoginServer();
            }

        });
    }

    // Update is called once per frame
    private void Update () {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Only active popups under the main camera are searched; the one whose UIPanel has the
            // highest depth is closed, and on equal depths the first found wins.
            UIPopup[] popup = Camera.main.GetComponentsInChildren<UIPopup>(false);
            // Starting at -100 means a popup at depth -100 or lower is never chosen, and Escape
            // then quits.
            int max_dep = -100, max_index = -1;
            for (int i = 0; i < popup.Length; i++)
            {
                int depth = popup[i].GetComponent<UIPanel>().depth;
                if (depth > max_dep)
                {
                    max_dep = depth;
                    max_index = i;
                }
            }
            if (max_index >= 0)
            {
                popup[max_index].OnFinished();
                return;
            }


            Application.Quit();
        }
    }

    private void launguageSelect(GameObject obj) {
        // Compares each SystemLanguage name for values 0 to 41 with the clicked object's name;
        // with no match the current language is kept, yet it is still saved and the Title scene
        // reloaded.
        for (int i = 0; i < 42; i++)
            if (((SystemLanguage)i + "").Equals(obj.name))
                GameManager.Instance.Launguage = (SystemLanguage)i;
        EncryptedPlayerPrefs.SetInt("Launguage", (int)GameManager.Instance.Launguage);
        GameManager.Instance.lanuageInit();
        SceneManager.LoadScene("Title");

    }


}
