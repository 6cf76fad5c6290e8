/*
 * Runs the main game screen. On start it loads the player's stats from the server, then the lineup
 * of up to five placed idols, and fills the HUD labels and the five idol slots from those replies.
 * Button handlers open feature pages as prefabs parented under the main camera, and each page gets
 * a reference back to this component. The shared fields (money, cash, point, level, exp, the daily
 * counters and memberMap) are overwritten by each server reply, and the handlers read them to
 * allow or refuse actions. Other pages report back through setResult, which reloads stats or
 * creates a news item, and NewsTask refreshes the unread badge and then calls reload again. Escape
 * closes the topmost popup or, if none is open, shows an exit dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using DG.Tweening;
public class GameScene : MonoBehaviour
{
    /// <summary>
    /// Shown by the "scout" bottom button and hidden again at the start of scoutDialogClick, before
    /// any cost check runs.
    /// </summary>
    public GameObject scoutDialog;
    /// <summary>
    /// Shown by the "battle" bottom button, which also fills in its daily counters; hidden at the
    /// start of battleDialogClick.
    /// </summary>
    public GameObject battleDialog;
    /// <summary>
    /// Opened from the battle dialog's "boss" entry only when at least one idol is placed; hidden
    /// at the start of bossDialogClick.
    /// </summary>
    public GameObject bossDialog;
	/// <summary>
	/// Help notice shown before the first concert while isShowFirst is true; its Yes callback opens
	/// the concert page.
	/// </summary>
	public GameObject d_show_help_notice;

    /// <summary>
    /// Marker on the collection button; visible only when the server sends 0 in the collection flag
    /// (dogamR).
    /// </summary>
    public GameObject collectionR;
    /// <summary>
    /// Marker on the achievement button; visible only when the server sends 0 in the trophy flag
    /// (trophyR).
    /// </summary>
    public GameObject achieveR;

    /// <summary>
    /// Displays cash; SetRubyNum also resizes the frame sprites beside it to fit the number's
    /// width.
    /// </summary>
    public IncreasingNum RubyNum;
    public IncreasingNum PointNum;
    public IncreasingNum starView;
    /// <summary>
    /// Shows money as text converted by SpongeUtils.numToHan rather than as an animated number.
    /// </summary>
    public UILabel MoneyNum;
    public UILabel levelView;
    /// <summary>
    /// Shows the experience bar value formatted with {0:P}, so 0.5 becomes a percent string such as
    /// 50.00 %.
    /// </summary>
    public UILabel percent;
    /// <summary>
    /// Unread-news badge: hidden when the count is 0, capped at the text "99", or set to "N" by
    /// setResult(8) for shop news.
    /// </summary>
    public UILabel newc;
    public UIProgressBar progressBar;

    /// <summary>
    /// The cafe and coupon buttons are hidden in Start when the game language is not Korean; the
    /// package button stays visible.
    /// </summary>
    public GameObject cafeBtn;
    public GameObject couponBtn;
    public GameObject packageBtn;
    /// <summary>
    /// Parent of children named idol1 to idol5, each with a "text" label and an "ani" sprite;
    /// idolClick turns the child's name back into a slot index.
    /// </summary>
    public Transform Idols;

    /// <summary>
    /// URI-escaped user id that is appended to every server request and is also the start of every
    /// MD5 request key.
    /// </summary>
    public string qID = string.Empty;
    public string userName = string.Empty;
    public string teamName = string.Empty;

    /// <summary>
    /// Stat fields below are filled from the '◀'-separated reply of the stats request, where index
    /// 1 is money through index 13 for starpoint.
    /// </summary>
    public int qNum = 0;
    /// <summary>
    /// Stored as long and parsed through decimal, so the server may send a large or
    /// exponent-formatted value that still fits.
    /// </summary>
    public long money = 0;
    public long exp = 0;
    /// <summary>
    /// Derived, not loaded: level * level + level, used as the denominator of the experience bar.
    /// </summary>
    public long maxExp = 0;
    public int cash = 0;
    public int point = 0;
    /// <summary>
    /// Daily team-match entries; battleDialogClick refuses entry when it is already 1 or more.
    /// </summary>
    public int tmcount = 0;
    /// <summary>
    /// Daily boss entries: under 3 are free, 3 to 5 cost a lower ruby price and above 5 a higher
    /// one (see bossDialogClick).
    /// </summary>
    public int bosscount = 0;
    public int lovecount = 0;
    public int userAD = 0;
    public int unityAD = 0;
    public int level = 0;
    public int starpoint = 0;

    /// <summary>
    /// Starts at 1 so the collection marker stays hidden until a reply explicitly sends 0.
    /// </summary>
    private int dogamR = 1;
    private int trophyR = 1;
    /// <summary>
    /// Read from encrypted prefs in Start; when it is 1, the next lineup load sends a deduction
    /// request and then resets it to 0.
    /// </summary>
    public int cheat = 0;

    public int getChNum;
    public int getChLove;
    public int getChFace;
    public int getChRank;
    public int getChStep;
    public int getChLive;
    public string getChName = string.Empty;
    public string getChTitle = string.Empty;

    /// <summary>
    /// Maps slot index 0 to 4 to the raw '▼'-separated character record placed there; an empty map
    /// blocks concert, battle and boss entry.
    /// </summary>
    public Dictionary<int, string> memberMap = new Dictionary<int, string>();
    /// <summary>
    /// Filled by nameList with exactly 114 entries (indices 0 to 113); LoadOnlyMoneyTask draws a
    /// random one for a news item.
    /// </summary>
    public string[] names = new string[114];

    /// <summary>
    /// Unread news count, first copied from GameManager in Start and later replaced by the number
    /// NewsTask receives from the server.
    /// </summary>
    public int newsCount = 0;
    /// <summary>
    /// When true, the next successful lineup load clears it and creates a type 11 news item.
    /// </summary>
    public bool isMarketNews = false;
    /// <summary>
    /// While true, the concert button shows the help notice first and passes isFirst = true to the
    /// show page; setResult(12) clears it.
    /// </summary>
    public bool isShowFirst = false;
    /// <summary>
    /// Copied from GameManager in Start; when true, the first stats load opens the news page by
    /// itself and then resets this and newsCount.
    /// </summary>
    public bool isFirst = false;
    public bool isGetNews = false;
    /// <summary>
    /// Set by other code before setResult(8): it shows an "N" badge, and the next LoadOnlyMoneyTask
    /// leaves that badge alone once and clears the flag.
    /// </summary>
    public bool isShopNews = false;
    /// <summary>
    /// Chance setting read once by LoadOnlyMoneyTask when isGetNews is set: 0, 25, 33, 50 or 100
    /// pick the odds, and it is reset to 0 afterwards.
    /// </summary>
    public int newsPercent = 0;

    /// <summary>
    /// Checks for the Escape key every frame: it closes the highest popup, or shows the exit dialog
    /// when no popup is open.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Starting at -100 means a popup is picked only if its panel depth is above -100; when
            // depths tie, the first popup found stays chosen.
            int max_dep = -100;
            int max_index = -1;
            // Passing false skips inactive objects, so only popups that are showing are considered
            // for closing.
            UIPopup[] _popups = Camera.main.GetComponentsInChildren<UIPopup>(false);
            for (int i = 0; i < _popups.Length; ++i)
            {
                // Depth is read from the UIPanel on the same object, so every UIPopup here is
                // expected to carry a UIPanel.
                int dep = _popups[i].GetComponent<UIPanel>().depth;
                if (dep > max_dep)
                {
                    max_dep = dep;
                    max_index = i;
                }
            }
            // max_index is still -1 only when no active popup was found, which is the case that
            // leads to the exit flow.
            if (max_index >= 0)
            {
                _popups[max_index].OnFinished();
            }
            else
            {
                // The prefs flag "rating" is set to 1 once the player has accepted the rating
                // prompt; after that, Escape shows the tip dialog instead.
                if (EncryptedPlayerPrefs.GetInt("rating") == 1)
                {
                    // The prefab's local position is saved before reparenting and restored
                    // afterwards, so its own offset is kept under the camera instead of the world
                    // position produced by setting transform.parent.
                    GameObject exitDialog = (GameObject)Instantiate(Resources.Load("Prefabs/ratingPopUp"));
                    exitDialog.name = "ratingPopUp";
                    Vector3 vec = exitDialog.transform.localPosition;
                    exitDialog.transform.parent = Camera.main.transform;
                    exitDialog.transform.localScale = Vector3.one;
                    exitDialog.transform.localPosition = vec;
                    exitDialog.transform.Find("Child/top_txt").GetComponent<UILabel>().text = GameManager.Instance.getString("정말 종료하시려구요?");
                    // Loads a sad news image into the dialog as a Sprite; if the resource is
                    // missing, the as-cast gives null.
                    exitDialog.transform.Find("Child/image").GetComponent<UI2DSprite>().sprite2D = Resources.Load("Image/news/news_sad", typeof(Sprite)) as Sprite;
                    // Gameplay tips for the exit dialog; one is chosen at random each time, so
                    // adding a tip needs only a new array entry.
                    string[] strTips = new string[] {
						"팀배틀은 공연보다 경험치가 10배 더 올라요!",
						"아이돌을 클릭해보세요 상세화면을 볼 수 있어요!",
						"아이돌을 클릭한 후 운명의 주사위로 이름, 스탯, 외모, 스킬까지 바꿀 수 있어요!",
						"상점에서 공연장을 증설하면 클릭 당 공연비가 올라가요!",
						"상점의 사업탭에 있는 회사들과 계약을 맺으면 공연에서 초당 공연비가 올라가요!",
						"랭킹 정보에서 다른 유저의 아이디를 클릭하면 아이돌 정보를 훔쳐볼 수 있어요!",
						"가끔 공연을 끝내고 돌아오면 다른 엔터테인먼트에서 소속 아이돌을 비싸게 영입하기도 해요!",
						"공연할 때 하단의 물약을 복용하시면 엄청 빠르게 성장하실 수 있어요!",
						"공식 카페에 오시면 업데이트 사항이나 개발자 노트를 보실 수 있어요!",

						"아이돌을 강화하시려면 아이돌을 클릭하고 하단의 강화 버튼을 눌러주세요!",
						"아이돌 강화는 15강까지 하실 수 있어요! 11강부터 실패하면 5강이 되어버려요!",
						"팀 배틀에서 랭킹 포인트 얻으신 후 랭킹 순위에 따라 매일매일 루비를 받으실 수 있어요!",
						"최고의 효율을 내시려면 스탯과 스킬을 고려한 자리 배치가 중요해요!",
						"초월을 하면 캐릭터가 엄청나게 강해져요! 초월은 S급부터 할 수 있어요!",
					};
                    // Random.Range with int bounds excludes the upper bound, so the index stays
                    // within 0 to Length - 1; "[000000]" is an NGUI color tag that draws the text
                    // in black.
                    exitDialog.transform.Find("Child/text").GetComponent<UILabel>().text = "[000000]" + GameManager.Instance.getString("오늘의 팁 :") + " " + GameManager.Instance.getString(strTips[UnityEngine.Random.Range(0, strTips.Length)]);
                    exitDialog.transform.Find("Child/CloseBtn/text").GetComponent<UILabel>().text = GameManager.Instance.getString("끄기");
                    exitDialog.transform.Find("Child/YesBtn/text").GetComponent<UILabel>().text = GameManager.Instance.getString("더 하기");
                    UIPopup pop = exitDialog.GetComponent<UIPopup>();
                    // The Yes button keeps the game running by destroying this dialog, and Close
                    // quits the application.
                    pop.OnYesCallback = delegate (GameObject g)
                    {
                        Destroy(exitDialog);
                    };
                    pop.OnCloseCallback = delegate (GameObject g)
                    {
                        Application.Quit();
                    };
                    pop.objectdestoy = true;
                }
                else
                {
                    // Same dialog prefab and placement as above, but used as a rating prompt until
                    // the player accepts it.
                    GameObject exitDialog = (GameObject)Instantiate(Resources.Load("Prefabs/ratingPopUp"));
                    exitDialog.name = "ratingPopUp";
                    Vector3 vec = exitDialog.transform.localPosition;
                    exitDialog.transform.parent = Camera.main.transform;
                    exitDialog.transform.localScale = Vector3.one;
                    exitDialog.transform.localPosition = vec;
                    exitDialog.transform.Find("Child/text").GetComponent<UILabel>().text = "[000000]" + GameManager.Instance.getString("대표님~ 마켓에 좋은 리뷰(5점)을 남겨주시면 좋은 일이 일어날지도 몰라요~ (*´∇｀*)");
                    UIPopup pop = exitDialog.GetComponent<UIPopup>();
                    // Accepting stores rating = 1 before calling the native "rating" action, so
                    // later Escape presses show the tip version instead.
                    pop.OnYesCallback = delegate (GameObject g)
                    {
                        EncryptedPlayerPrefs.SetInt("rating", 1);
                        GameManager.Instance.ToMobileNative("rating", string.Empty);
                    };
                    // Closing the rating prompt quits the game without setting the flag, so the
                    // prompt appears again on the next exit.
                    pop.OnCloseCallback = delegate (GameObject g)
                    {
                        Application.Quit();
                    };
                    pop.objectdestoy = true;

                }
            }
        }
    }
    
    /// <summary>
    /// Sets up the scene in order: music, flags copied from GameManager, buttons by language, user
    /// identity, the name list, then the first server load.
    /// </summary>
    public void Start () {
		GameManager.Instance.Bg_sound(Resources.Load("Sounds/m_robi", typeof(AudioClip)) as AudioClip);
		isFirst = GameManager.Instance.isFirst;
        newsCount = GameManager.Instance.newsCount;
        couponBtn.SetActive(true);
        packageBtn.SetActive(true);
        // Only Korean players see the cafe and coupon buttons.
        if (GameManager.Instance.Launguage != UnityEngine.SystemLanguage.Korean)
        {
            cafeBtn.SetActive(false);
            couponBtn.SetActive(false);
        }
        // A missing "cheat" key is expected to read as 0, so the deduction branch in DownLoadData
        // is skipped.
        cheat = EncryptedPlayerPrefs.GetInt("cheat");
		// The id is escaped once here and then concatenated raw into every URL in this class.
		qID =  System.Uri.EscapeUriString(GameManager.Instance.UserID);
        userName = EncryptedPlayerPrefs.GetString("Me", "당신");
        teamName = EncryptedPlayerPrefs.GetString("Nick", "아이돌");
        
        // Fills names before reload so that any later random news pick reads a filled array.
        nameList();

        // Plays the news sound at scene start only when unread news was carried over from
        // GameManager.
        if (newsCount > 0)
        {
            GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_news", typeof(AudioClip)) as AudioClip);
        }
        // Starts the stats-then-lineup chain in DownLoadData; NewsTask and setResult(7) also come
        // back here.
        reload();
    }

    /// <summary>
    /// Sends the full stats request; everything it updates happens in DownLoadData's callback.
    /// </summary>
    void reload()
    {
        string strUrl = "http://203.0.113.10/Member.php?Type=loaddon&qID=" + qID;
        DownLoadData(strUrl);
    }

    /// <summary>
    /// Sets the animated ruby number and then fits the decoration around it; the label width is
    /// read after SetInitNum so it matches the new value.
    /// </summary>
    private void SetRubyNum(long num)
    {
        RubyNum.SetInitNum(num);
        var text = RubyNum.GetComponent<UILabel>();
		// Both frame lines are the label width plus 56; for example, a 100-wide label gives
		// 156-wide lines.
		RubyNum.transform.parent.Find("line1").GetComponent<UI2DSprite>().width = text.width + 56;
		RubyNum.transform.parent.Find("line2").GetComponent<UI2DSprite>().width = text.width + 56;
        // Moves the icon at once (duration 0) to x = 43 - width; a 100-wide label puts it at -57,
        // so a wider number pushes the icon further left.
        RubyNum.transform.parent.Find("image").DOLocalMoveX(13 - text.width + 30, 0.0f, false);
    }

    /// <summary>
    /// Loads stats and, only when that reply is accepted, the lineup; the nested callback also
    /// handles pending market news and the cheat deduction.
    /// </summary>
    private void DownLoadData(string strUrl)
    {
        GameManager.Instance.WebConnect(strUrl, delegate (string result)
        {
            // The reply is accepted when it contains "ok" anywhere; otherwise nothing is updated
            // and the lineup request is not sent.
            if (result.Contains("ok"))
            {
                // Index 0 holds the status, and indices 1 to 13 are read by fixed position, so the
                // server's field order must match these assignments.
                string[] data = result.Split('◀');
                // Fields are parsed in order; if one fails, the rest keep their previous values
                // and the UI below still refreshes from whatever was set.
                try
                {
                    // NumberStyles.Float accepts decimals and exponents such as 1.5E+12, and the
                    // cast to long drops any fractional part.
                    money = (long)decimal.Parse(data[1],System.Globalization.NumberStyles.Float);
                    cash = int.Parse(data[2]);
                    point = int.Parse(data[3]);
                    level = int.Parse(data[4]);
                    exp = long.Parse(data[5]);
                    bosscount = int.Parse(data[6]);
                    userAD = int.Parse(data[7]);
                    unityAD = int.Parse(data[8]);
                    tmcount = int.Parse(data[9]);
                    lovecount = int.Parse(data[10]);
                    dogamR = int.Parse(data[11]);
                    trophyR = int.Parse(data[12]);
                    starpoint = int.Parse(data[13]);

                }
                catch (System.Exception)
                {
                }
                SetRubyNum(cash);
                PointNum.SetInitNum(point);
                starView.SetInitNum(starpoint);
                MoneyNum.text = SpongeUtils.numToHan(money);
                levelView.text = string.Format("Lv. {0} {1}", level, PackagePage.getTeamTitle(level));
                // Example: level 10 gives maxExp 110, so exp 55 fills the bar to 0.5 and the
                // percent label shows 50.00 %.
                maxExp = level * level + level;
                progressBar.value = (float)exp / maxExp;
                percent.text = string.Format("{0:P}", progressBar.value);
                if (newsCount > 0)
                {
                    newc.gameObject.SetActive(true);
                    // Counts above 99 show as "99" so the badge text stays at two digits.
                    if (newsCount > 99)
                    {
                        newc.text = "99";
                    }
                    else
                    {
                        newc.text = newsCount.ToString();
                    }
                }
                else
                {
                    newc.gameObject.SetActive(false);
                }
                if (dogamR != 0)
                {
                    collectionR.SetActive(false);
                }
                else
                {
                    collectionR.SetActive(true);
                }
                if (trophyR != 0)
                {
                    achieveR.SetActive(false);
                }
                else
                {
                    achieveR.SetActive(true);
                }
                // On a first visit the news page opens by itself with a count of 3; the badge was
                // already set above from the old newsCount before it is reset here.
                if (isFirst)
                {
                    GameObject newsPage = (GameObject)Instantiate(Resources.Load("Prefabs/newsPage"));
                    newsPage.name = "newsPage";
                    newsPage.transform.parent = Camera.main.transform;
                    newsPage.transform.localScale = Vector3.one;
                    newsPage.transform.localPosition = Vector3.zero;
                    newsPage.GetComponent<NewsPage>().gameScene = this;
                    newsPage.GetComponent<NewsPage>().newsCount = 3;
                    newsPage.GetComponent<NewsPage>().isFirst = isFirst;
                    isFirst = false;
                    newsCount = 0;
                }

                // The lineup request is made only after the stats reply, and it reuses the
                // captured strUrl variable.
                strUrl = "http://203.0.113.10/Character.php?Type=load_ch&qID=" + qID;
                GameManager.Instance.WebConnect(strUrl, delegate (string result1)
                {
                    if (result1.Contains("ok"))
                    {
                        // The map is cleared before it is refilled, so slots left out of the new
                        // reply become empty.
                        memberMap.Clear();
                        data = result1.Split('◀');
                        // The last segment is skipped because it is the part after the final '◀',
                        // not a character record.
                        for (int i = 0; i < (data.Length - 1); i++)
                        {
                            string[] member = data[i].Split('▼');
                            // Field 17 holds the slot number "1" to "5", which maps to keys 0 to
                            // 4; records with any other value are not placed.
                            if (member[17].Equals("1"))
                            {
                                memberMap.Add(0, data[i]);
                            }
                            else if (member[17].Equals("2"))
                            {
                                memberMap.Add(1, data[i]);
                            }
                            else if (member[17].Equals("3"))
                            {
                                memberMap.Add(2, data[i]);
                            }
                            else if (member[17].Equals("4"))
                            {
                                memberMap.Add(3, data[i]);
                            }
                            else if (member[17].Equals("5"))
                            {
                                memberMap.Add(4, data[i]);
                            }
                            else
                            {
                            }
                        }
                        // Fills all five on-screen slots, so a slot with no entry in the map is
                        // actively cleared rather than left showing an old idol.
                        for (int i = 0; i < 5; i++)
                        {
                            string idol = string.Format("idol{0}", i + 1);
                            if (memberMap.ContainsKey(i))
                            {
                                // Field 2 is shown as the label text, and field 12 is parsed as
                                // the face id passed to setFaceImage at scale 0.52.
                                string[] member = memberMap[i].Split('▼');
                                Idols.Find(idol + "/text").GetComponent<UILabel>().text = member[2];
                                Idols.Find(idol + "/ani").GetComponent<SpriteAni>().enabled = true;
                                DogamPage.setFaceImage(Idols.Find(idol + "/ani").GetComponent<SpriteAni>(), int.Parse(member[12]), 0.52f, null);

                            }
                            else
                            {
                                // For an empty slot, the animator is disabled and both frames and
                                // the sprite are nulled, so no earlier face stays visible.
                                Idols.Find(idol + "/text").GetComponent<UILabel>().text = string.Empty;
                                Idols.Find(idol + "/ani").GetComponent<SpriteAni>().enabled = false;
                                Idols.Find(idol + "/ani").GetComponent<SpriteAni>().frames[0] = null;
                                Idols.Find(idol + "/ani").GetComponent<SpriteAni>().frames[1] = null;
                                Idols.Find(idol + "/ani").GetComponent<UI2DSprite>().sprite2D = null;

                            }
                        }
                        // The flag is cleared before the request because NewsTask calls reload,
                        // which would otherwise create the same news item again.
                        if (isMarketNews)
                        {
                            isMarketNews = false;

                            // The request key is the MD5 of the escaped id plus a fixed news salt;
                            // the same key format is used for every create_news call.
                            string md5S = IntroScene.Md5Sum(this.qID + "<NEWS_SALT>");
                            strUrl = "http://203.0.113.10/News.php?Type=create_news&qID=" + this.qID + "&qType=11&Key=" + md5S;
                            NewsTask(strUrl);
                        }
                        // Deduction for a flagged abnormal battle exit; it runs after each
                        // successful lineup load while cheat is still 1.
                        if (cheat == 1)
                        {
                            int minR = 15;
                            int maxR = 25;
                            // Random.value scaled by 11 and truncated, then offset by 15, gives
                            // roughly 15 to 25; for example, 0.5 gives (int)5.5 = 5, so addNum is
                            // 20.
                            int addNum = (int)(UnityEngine.Random.value * (maxR - minR + 1)) + minR;
                            // The deduction is sent only while the player has ranking points; with
                            // 0 points the flag stays set and is checked again on the next load.
                            if (point > 0)
                            {

                                // The update_money key is the MD5 of id, amount and the money
                                // salt, so the amount in the URL must match the one hashed here.
                                string md5S = IntroScene.Md5Sum(this.qID + "" + addNum + "<MONEY_SALT>");
                                strUrl = "http://203.0.113.10/Member.php?Type=update_money&qID=" + this.qID + "&qMoney=" + addNum + "&qType=2&qMinor=1&Key=" + md5S;
                                GameManager.Instance.WebConnect(strUrl, delegate (string result2)
                                {
                                    // cheat is reset and saved before reload, so the next lineup
                                    // load does not send a second deduction.
                                    if (result2.Contains("ok"))
                                    {
                                        GameManager.Instance.Toast(GameManager.Instance.getString("배틀 중 비정상적인 종료로 인해 배틀 포인트가 감소합니다."));
                                        cheat = 0;
                                        EncryptedPlayerPrefs.SetInt("cheat", cheat);
                                        reload();
                                    }
                                }, null);
                            }
                        }
                    }
                    else
                    {
                        // A lineup reply without "ok" means nothing is placed; the reminder toast
                        // is skipped on a first visit.
                        if (!isFirst)
                            GameManager.Instance.Toast(GameManager.Instance.getString("캐릭터를 배치해주세요!"));
                    }

                }, null);
            }
        }, null);
    }

    /// <summary>
    /// Refreshes only stats, without the lineup; it is used after setResult(8) and can also create
    /// a random news item when isGetNews is set.
    /// </summary>
    private void LoadOnlyMoneyTask()
    {
        string strUrl = "http://203.0.113.10/Member.php?Type=loaddon&qID=" + qID;
        GameManager.Instance.WebConnect(strUrl, delegate (string result)
        {
            if (result.Contains("ok"))
            {
                string[] data = result.Split('◀');
                try
                {
                  
                    money = (long)decimal.Parse(data[1], System.Globalization.NumberStyles.Float);
                    cash = int.Parse(data[2]);
                    point = int.Parse(data[3]);
                    level = int.Parse(data[4]);
                    exp = long.Parse(data[5]);
                    bosscount = int.Parse(data[6]);
                    userAD = int.Parse(data[7]);
                    unityAD = int.Parse(data[8]);
                    tmcount = int.Parse(data[9]);
                    lovecount = int.Parse(data[10]);
                    dogamR = int.Parse(data[11]);
                    trophyR = int.Parse(data[12]);
                    starpoint = int.Parse(data[13]);

                }
                catch (System.Exception)
                {
                }
                // Unlike DownLoadData, this also sends the current ranking points to the native
                // side under the key "leader1".
                SetRubyNum(cash);
                PointNum.SetInitNum(point);
                GameManager.Instance.ToMobileNative("leader1", point.ToString());
                starView.SetInitNum(starpoint);
                MoneyNum.text = SpongeUtils.numToHan(money);
                levelView.text = string.Format("Lv. {0} {1}", level, PackagePage.getTeamTitle(level));
                maxExp = level * level + level;
                progressBar.value = (float)exp / maxExp;
                percent.text = string.Format("{0:P}", progressBar.value);
                // When shop news is pending, the badge keeps the "N" that setResult(8) set, and
                // the flag is consumed so the next refresh uses the normal count.
                if (isShopNews)
                {
                    isShopNews = false;
                }
                else if (newsCount > 0)
                {
                    newc.gameObject.SetActive(true);
                    if (newsCount > 99)
                    {
                        newc.text = "99";
                    }
                    else
                    {
                        newc.text = newsCount.ToString();
                    }
                }
                else
                {
                    newc.gameObject.SetActive(false);
                }
                if (dogamR != 0)
                {
                    collectionR.SetActive(false);
                }
                else
                {
                    collectionR.SetActive(true);
                }
                if (trophyR != 0)
                {
                    achieveR.SetActive(false);
                }
                else
                {
                    achieveR.SetActive(true);
                }

                // Random news runs once per request: isGetNews is cleared at once, and news is
                // created only when the roll below comes out as 0.
                if (isGetNews)
                {
                    isGetNews = false;
                    // The roll newPerNum must be 0 for news to be created; newsPercent 0 sets it
                    // to 1 (no news), and values other than 0, 25, 33, 50 and 100 keep 25, which
                    // also means no news.
                    int newPerNum = 25;
                    switch (newsPercent)
                    {
                        case 0:
                            newPerNum = 1;
                            break;
                        case 25:
                            // Random.Range(0, 4) returns 0 to 3, so 25 gives a one-in-four chance;
                            // 33 gives one in three, 50 one in two, and 100 always gives 0.
                            newPerNum = UnityEngine.Random.Range(0, 4);
                            break;
                        case 33:
                            newPerNum = UnityEngine.Random.Range(0, 3);
                            break;
                        case 50:
                            newPerNum = UnityEngine.Random.Range(0, 2);
                            break;
                        case 100:
                            newPerNum = UnityEngine.Random.Range(0, 1);
                            break;
                        default:
                            break;
                    }
                    // Resetting it means a later refresh without a new chance setting falls into
                    // case 0 and creates no news.
                    newsPercent = 0;

                    switch (newPerNum)
                    {
                        case 0:
                            // pNum from 0 to 99 splits the outcome: below 15 (15 %) creates type
                            // 5, 15 to 74 (60 %) creates type 3, both with the level, and 75 or
                            // more (25 %) creates type 6 with a name.
                            int pNum = UnityEngine.Random.Range(0, 100);
                            if (pNum < 15)
                            {
                                string md5S = IntroScene.Md5Sum(this.qID + "<NEWS_SALT>");
                                strUrl = "http://203.0.113.10/News.php?Type=create_news&qID=" + this.qID + "&qType=5&qLevel=" + this.level + "&Key=" + md5S;
                                NewsTask(strUrl);
                            }
                            else if (pNum >= 15 && pNum < 75)
                            {
                                string md5S = IntroScene.Md5Sum(this.qID + "<NEWS_SALT>");
                                strUrl = "http://203.0.113.10/News.php?Type=create_news&qID=" + this.qID + "&qType=3&qLevel=" + this.level + "&Key=" + md5S;
                                NewsTask(strUrl);
                            }
                            else if (pNum >= 75)
                            {
                                int rNum = UnityEngine.Random.Range(0, names.Length);
                                // The random name is passed through getString twice and then
                                // URI-escaped, because Korean text cannot go into the query raw.
                                string fName = System.Uri.EscapeUriString(GameManager.Instance.getString(GameManager.Instance.getString(names[rNum])));
                                string md5S = IntroScene.Md5Sum(this.qID + "<NEWS_SALT>");
                                strUrl = "http://203.0.113.10/News.php?Type=create_news&qID=" + this.qID + "&qType=6&qName=" + fName + "&Key=" + md5S;
                                NewsTask(strUrl);
                            }

                            break;
                        default:
                            break;
                    }
                }

            }

        }, null);
    }

    /// <summary>
    /// Sends a create_news request whose reply is the new unread count; any reply other than
    /// "error" updates the badge if the count changed and then reloads everything.
    /// </summary>
    private void NewsTask(string strUrl)
    {
        GameManager.Instance.WebConnect(strUrl, delegate (string result)
        {
            if (!result.Equals("error"))
            {

                // The sound and badge update happen only when the server count differs from the
                // local one; for example, 3 becoming 4 plays the sound and shows "4".
                if (newsCount != int.Parse(result))
                {
                    GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_news", typeof(AudioClip)) as AudioClip);
                    newsCount = int.Parse(result);
                    if (newsCount > 0)
                    {
                        newc.gameObject.SetActive(true);
                        if (newsCount > 99)
                        {
                            newc.text = "99";
                        }
                        else
                        {
                            newc.text = newsCount.ToString();
                        }
                    }
                    else
                    {
                        newc.gameObject.SetActive(false);
                    }
                }
                // Reload runs after every accepted reply, even when the count did not change, so
                // stats and lineup are fetched again.
                reload();
            }
        }, null);
    }
    /// <summary>
    /// Handles the side buttons, chosen by the clicked object's name; unknown names do nothing.
    /// </summary>
    void SideBtnClick(GameObject obj)
    {

        switch (obj.name)
        {
            // Each page prefab is placed at the camera origin at unit scale and receives this
            // scene so it can call back, for example through setResult.
            case "setting":

                GameObject settingPage = (GameObject)Instantiate(Resources.Load("Prefabs/settingPage"));
                settingPage.name = "settingPage";
                settingPage.transform.parent = Camera.main.transform;
                settingPage.transform.localScale = Vector3.one;
                settingPage.transform.localPosition = Vector3.zero;
                settingPage.GetComponent<SettingPage>().gameScene = this;

                break;
            case "help":
                GameObject dialog = (GameObject)Instantiate(Resources.Load("Prefabs/DialogLong"));
                dialog.name = "DialogLong";
                // The prefab's local position is saved before reparenting and restored after, as
                // in the exit dialog.
                Vector3 pos = dialog.transform.localPosition;
                dialog.transform.parent = Camera.main.transform;
                dialog.transform.localScale = Vector3.one;
                dialog.transform.localPosition = pos;
                dialog.transform.Find("Child/top_txt").GetComponent<UILabel>().text = GameManager.Instance.getString("도움말");
                dialog.transform.Find("Child/Scroll/Table/text1").GetComponent<UILabel>().text = GameManager.Instance.getString("º어떻게 해요? : 공연을 해서 돈을 벌고 아이돌을 영입해서 배치한 후 공연에서 받는 수익금을 늘리세요.") + "\n\n" + GameManager.Instance.getString("º그 다음은? : 상점에서 아이템을 구입하고 사업을 확장해서 성장하세요.") + "\n\n" + GameManager.Instance.getString("º그 다음은요? : 아이돌을 계속 영입하면서 강화하세요.") + "\n\n" + GameManager.Instance.getString("º그리고? : 배틀에서 유저들과 대결하여 최고의 아이돌 팀이 되세요! 최고의 아이돌 팀은 매일매일 루비를 받을 수 있습니다!") + "\n\n" + GameManager.Instance.getString("º어떻게 루비를 매일 받죠? : 배틀-랭킹으로 가시면 매일 루비를 받는 버튼이 있습니다. 등수에 따라 차등지급 된답니다!") + "\n\n" + GameManager.Instance.getString("º아이돌이 마음에 안들면요? : 아이돌을 터치 한 후 운명의 주사위로 외모, 이름, 스탯을 바꿔보세요!");

                dialog.transform.Find("Child/YesBtn/text").GetComponent<UILabel>().text = GameManager.Instance.getString("확인");
                dialog.transform.Find("Child/CloseBtn/text").GetComponent<UILabel>().text = GameManager.Instance.getString("피버타임이란?");
                // The image and second text are hidden and the table is repositioned, so the
                // scroll layout closes the gaps they leave.
                dialog.transform.Find("Child/Scroll/Table/image").gameObject.SetActive(false);
                dialog.transform.Find("Child/Scroll/Table/text2").gameObject.SetActive(false);
                dialog.transform.Find("Child/Scroll/Table").GetComponent<UITable>().Reposition();
                UIPopup pop = dialog.GetComponent<UIPopup>();
                // The Close button of the help dialog, labeled as the fever-time guide, opens a
                // second dialog instead of only closing this one.
                pop.OnCloseCallback = delegate (GameObject g)
                {
                    // Reuses the captured dialog, pos and pop variables for the second dialog, so
                    // after this the outer references point to the fever-time dialog.
                    dialog = (GameObject)Instantiate(Resources.Load("Prefabs/DialogLongFeverTime"));
                    dialog.name = "DialogLongFeverTime";
                    pos = dialog.transform.localPosition;
                    dialog.transform.parent = Camera.main.transform;
                    dialog.transform.localScale = Vector3.one;
                    dialog.transform.localPosition = pos;
                    dialog.transform.Find("Child/top_txt").GetComponent<UILabel>().text = GameManager.Instance.getString("공연 중 피버타임을 발동 시키는 방법");
                    dialog.transform.Find("Child/Scroll/Table/text1").GetComponent<UILabel>().text = GameManager.Instance.getString("※ 100 클릭당 피버타임 찬스가 발동합니다. 제한시간 안에 『입력해야 할 화살표』 5개를 보고 『눌러야 할 버튼』을 누르세요!");
                    dialog.transform.Find("Child/Scroll/Table/text2").GetComponent<UILabel>().text = GameManager.Instance.getString("제한시간은 5초입니다. 예로 든 사진을 보면서 설명해보겠습니다. 『입력해야 할 화살표』 5개는 왼쪽, 오른쪽, 위, 위, 위입니다. 그러면 『눌러야 할 버튼』 중 왼쪽 1번, 오른쪽 1번, 위 3번을 클릭! 총 5번을 누르면 피버타임이 발동합니다!");

                    dialog.transform.Find("Child/YesBtn/text").GetComponent<UILabel>().text = GameManager.Instance.getString("확인 후 입장!");
                    dialog.transform.Find("Child/CloseBtn/text").GetComponent<UILabel>().text = GameManager.Instance.getString("취소");
                    dialog.transform.Find("Child/Scroll/Table").GetComponent<UITable>().Reposition();
                    pop = dialog.GetComponent<UIPopup>();
                    // Confirming the guide starts a concert the same way the concert button does,
                    // including the empty-lineup check and the isShowFirst flag.
                    pop.OnYesCallback = delegate (GameObject gg)
                    {
						if(memberMap.Count == 0) {
							GameManager.Instance.Chat(GameManager.Instance.getString("배치한 멤버가 한명도 없어서 배틀에 나갈 수 없어.. 멤버 메뉴에 가서 멤버를 배치하자!"));
							return;
						}
						GameObject showPage = (GameObject)Instantiate(Resources.Load("Prefabs/showPage"));
						showPage.name = "showPage";
						showPage.transform.parent = Camera.main.transform;
						showPage.transform.localScale = Vector3.one;
						showPage.transform.localPosition = Vector3.zero;
						showPage.GetComponent<ShowPage>().gameScene = this; 
						showPage.GetComponent<ShowPage>().isFirst = isShowFirst; 
                    };
                };
                break;
            case "achieve":

                GameObject achievePage = (GameObject)Instantiate(Resources.Load("Prefabs/achievePage"));
                achievePage.name = "achievePage";
                achievePage.transform.parent = Camera.main.transform;
                achievePage.transform.localScale = Vector3.one;
                achievePage.transform.localPosition = Vector3.zero;
                achievePage.GetComponent<AchievePage>().gameScene = this;


                break;

            case "package":

                GameObject packagePage = (GameObject)Instantiate(Resources.Load("Prefabs/packagePage"));
                packagePage.name = "packagePage";
                packagePage.transform.parent = Camera.main.transform;
                packagePage.transform.localScale = Vector3.one;
                packagePage.transform.localPosition = Vector3.zero;
                packagePage.GetComponent<PackagePage>().gameScene = this;

                break;

            case "coupon":

                // The input dialog's panel depth is set to 24 so it sorts by that depth among the
                // popups, which also decides what Escape closes first.
                GameObject InputDialog = (GameObject)Instantiate(Resources.Load("Prefabs/InputDialog"));
                InputDialog.name = "InputDialog";
                InputDialog.transform.parent = Camera.main.transform;
                InputDialog.GetComponent<UIPanel>().depth = 24;
                InputDialog.transform.localScale = Vector3.one;
                InputDialog.transform.localPosition = Vector3.zero;
                InputDialog.transform.Find("Child/top_txt").GetComponent<UILabel>().text = GameManager.Instance.getString("쿠폰 등록");
                InputDialog.transform.Find("Child/tip").GetComponent<UILabel>().text = GameManager.Instance.getString("대표님~ 쿠폰 코드를 적어주세요!\n\n쿠폰에 대한 정보는 공식 카페에서 얻을 수 있습니다~!");
                InputDialog.transform.Find("Child/input/hint").GetComponent<UILabel>().text = GameManager.Instance.getString("쿠폰 코드를 적어주세요.");
                InputDialog.transform.Find("Child/YesBtn/text").GetComponent<UILabel>().text = GameManager.Instance.getString("입력");
                InputDialog.GetComponent<UIPopup>().OnYesCallback = delegate (GameObject g)
                {
                    // The code is sent with the id and the escaped value of
                    // EncryptedPlayerPrefs.privateKey, which the server reply codes below suggest
                    // it uses to tell accounts apart.
                    string adid = EncryptedPlayerPrefs.privateKey;
                    string encAdid = System.Uri.EscapeUriString(adid);
                    string userInput = System.Uri.EscapeUriString(InputDialog.transform.Find("Child/input").GetComponent<UIInput>().value);
                    string strUrl = "http://203.0.113.10/Coupon.php?Type=enter_code2&qID=" + this.qID + "&qCode=" + userInput + "&qAdid=" + encAdid;
                    GameManager.Instance.WebConnect(strUrl, delegate (string result)
                    {
                        // A reply containing "ok" is checked before the numeric error codes, so
                        // success wins even if the text also contains a code.
                        if (result.Contains("ok"))
                        {
                            // In a success reply, field 1 is the message (with <br> turned into
                            // newlines), field 3 the reward type, field 4 the amount, and fields 5
                            // to 9 the scout card data.
                            string[] coupon = result.Split('▼');
                            if (int.Parse(coupon[3]) == 0)
                            {
                                // Type 0 rewards money: after the alert, the amount is shown in
                                // numToHan form and an update_money request with qType 0 is signed
                                // and sent.
                                GameManager.Instance.AlertDialog(GameManager.Instance.getString("등록 성공!") + "\n" + coupon[1].Replace("<br>", "\n"), delegate
                                {

                                    GameManager.Instance.Toast(GameManager.Instance.getString("쿠폰 보상으로 AAA을 받았습니다!").Replace("AAA", SpongeUtils.numToHan(long.Parse(coupon[4]))));
                                    string md5S = IntroScene.Md5Sum(this.qID + coupon[4] + "<MONEY_SALT>");
                                    strUrl = "http://203.0.113.10/Member.php?Type=update_money&qID=" + this.qID + "&qMoney=" + coupon[4] + "&qLevel=" + level + "&qExp=" + exp + "&qType=0&qMinor=0&Key=" + md5S;
                                    updatemony(strUrl);
                                });
                            }
                            else if (int.Parse(coupon[3]) == 1)
                            {
                                // Type 1 rewards rubies through the same update_money path with
                                // qType 1, showing the raw amount in the toast.
                                GameManager.Instance.AlertDialog(GameManager.Instance.getString("등록 성공!") + "\n" + coupon[1].Replace("<br>", "\n"), delegate
                                {
                                    GameManager.Instance.Toast(GameManager.Instance.getString("쿠폰 보상으로 루비 AAA개를 받았습니다!").Replace("AAA", coupon[4]));
                                    string md5S = IntroScene.Md5Sum(this.qID + coupon[4] + "<MONEY_SALT>");
                                    strUrl = "http://203.0.113.10/Member.php?Type=update_money&qID=" + this.qID + "&qMoney=" + coupon[4] + "&qLevel=" + level + "&qExp=" + exp + "&qType=1&qMinor=0&Key=" + md5S;
                                    updatemony(strUrl);
                                });
                            }
                            else if (int.Parse(coupon[3]) == 2)
                            {
                                // Type 2 opens the scout page in coupon mode, passing rank, face,
                                // name, title and skill parsed from fields 5 to 9.
                                GameManager.Instance.AlertDialog(GameManager.Instance.getString("등록 성공!") + "\n" + coupon[1].Replace("<br>", "\n"), delegate
                                {
                                    GameObject scoutPage = (GameObject)Instantiate(Resources.Load("Prefabs/scoutPage"));
                                    scoutPage.name = "scoutPage";
                                    scoutPage.transform.parent = Camera.main.transform;
                                    scoutPage.transform.localScale = Vector3.one;
                                    scoutPage.transform.localPosition = Vector3.zero;
                                    ScoutPage sp = scoutPage.GetComponent<ScoutPage>();
                                    sp.gameScene = this;
                                    sp.isCoupon = true;
                                    sp.couponRank = int.Parse(coupon[5]);
                                    sp.couponFace = int.Parse(coupon[6]);
                                    sp.couponName = coupon[7];
                                    sp.couponTitle = coupon[8];
                                    sp.couponSkill = int.Parse(coupon[9]);
                                });
                            }
                        }
                        else if (result.Equals("222"))
                        {
                            GameManager.Instance.AlertDialog(GameManager.Instance.getString("º 이미 참여하신 쿠폰입니다!"), null);
                        }
                        else if (result.Equals("555"))
                        {
                            GameManager.Instance.AlertDialog(GameManager.Instance.getString("º 이미 다른 아이디로 참여한 쿠폰입니다!"), null);
                        }
                        else if (result.Equals("333"))
                        {
                            GameManager.Instance.AlertDialog(GameManager.Instance.getString("º 기간이 만료된 쿠폰입니다!"), null);
                        }
                        else if (result.Equals("444"))
                        {
                            GameManager.Instance.AlertDialog(GameManager.Instance.getString("º 올바르지 않은 쿠폰입니다!\n\n대소문자를 제대로 구문해서 써야 합니다!"), null);
                        }
                        else
                        {
                            GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
                        }
                    }, null);
                };
                InputDialog.GetComponent<UIPopup>().objectdestoy = true;
                break;

            case "collection":

                GameObject dogamPage = (GameObject)Instantiate(Resources.Load("Prefabs/dogamPage"));
                dogamPage.name = "dogamPage";
                dogamPage.transform.parent = Camera.main.transform;
                dogamPage.transform.localScale = Vector3.one;
                dogamPage.transform.localPosition = Vector3.zero;
                dogamPage.GetComponent<DogamPage>().gameScene = this;
                break;
            case "cafe":
                Application.OpenURL("http://community.example/board");
                break;
        }
    }
    /// <summary>
    /// Applies a money or ruby change reply: it parses the same 13-field stats record but refreshes
    /// only rubies, points, stars and money, leaving the level label and bar as they were.
    /// </summary>
    void updatemony(string strUrl)
    {
        GameManager.Instance.WebConnect(strUrl, delegate (string result1)
        {
            if (result1.Contains("ok"))
            {
                string[] data = result1.Split('◀');
                try
                {
                    money = (long)decimal.Parse(data[1], System.Globalization.NumberStyles.Float);
                    cash = int.Parse(data[2]);
                    point = int.Parse(data[3]);
                    level = int.Parse(data[4]);
                    exp = long.Parse(data[5]);
                    bosscount = int.Parse(data[6]);
                    userAD = int.Parse(data[7]);
                    unityAD = int.Parse(data[8]);
                    tmcount = int.Parse(data[9]);
                    lovecount = int.Parse(data[10]);
                    dogamR = int.Parse(data[11]);
                    trophyR = int.Parse(data[12]);
                    starpoint = int.Parse(data[13]);

                }
                catch (System.Exception)
                {
                }

                SetRubyNum(cash);
                PointNum.SetInitNum(point);
                starView.SetInitNum(starpoint);
                MoneyNum.text = SpongeUtils.numToHan(money);

            }
        }, null);
    }

    /// <summary>
    /// Handles the bottom bar, chosen by the clicked object's name; several entries are gated on
    /// the cached stats or lineup.
    /// </summary>
    void BottomBtnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "member":

                GameObject idolPage = (GameObject)Instantiate(Resources.Load("Prefabs/memberPage"));
                idolPage.name = "memberPage";
                idolPage.transform.parent = Camera.main.transform;
                idolPage.transform.localScale = Vector3.one;
                idolPage.transform.localPosition = Vector3.zero;
                idolPage.GetComponent<MemberPage>().gameScene = this;

                break;
            case "battle":
                GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_jafight", typeof(AudioClip)) as AudioClip);
                battleDialog.SetActive(true);
                // Shows tmcount out of 1 by appending the localized "1 time" text.
                battleDialog.transform.Find("Child/grid/worldcup/tm_txt").GetComponent<UILabel>().text = tmcount + "/" + GameManager.Instance.getString("1회");
                // Builds the boss limit "3 times" by replacing "1" with "3" in the same localized
                // string, so this depends on that digit appearing in the translation.
                battleDialog.transform.Find("Child/grid/boss/boss_txt").GetComponent<UILabel>().text = bosscount + "/" + GameManager.Instance.getString("1회").Replace("1", "3");
                break;
            case "community":
                rubyBtnClick(obj);
                break;
            case "concert":
				// On the first concert the help notice comes first, and only its Yes button goes
				// on to the lineup check and the show page.
				if(isShowFirst) {
					d_show_help_notice.SetActive(true);
					d_show_help_notice.GetComponent<UIPopup>().OnYesCallback = delegate (GameObject g) {
					GameManager.Instance.Toast(GameManager.Instance.getString("첫 공연 후 뉴스를 확인해주세요~^^ 공연 종료는 뒤로가기 키를 눌러주세요!"));
					if (memberMap.Count == 0)
					{
						GameManager.Instance.Chat(GameManager.Instance.getString("배치한 멤버가 한명도 없어서 배틀에 나갈 수 없어.. 멤버 메뉴에 가서 멤버를 배치하자!"));
						return;
					}

					GameObject showPage = (GameObject)Instantiate(Resources.Load("Prefabs/showPage"));
					showPage.name = "showPage";
					showPage.transform.parent = Camera.main.transform;
					showPage.transform.localScale = Vector3.one;
					showPage.transform.localPosition = Vector3.zero;
					showPage.GetComponent<ShowPage>().gameScene = this;
					showPage.GetComponent<ShowPage>().isFirst = isShowFirst;
					};
				}
				else {
					// Later concerts skip the notice and do not set ShowPage.isFirst, leaving it
					// at the page's own default.
					if (memberMap.Count == 0)
					{
						GameManager.Instance.Chat(GameManager.Instance.getString("배치한 멤버가 한명도 없어서 배틀에 나갈 수 없어.. 멤버 메뉴에 가서 멤버를 배치하자!"));
						return;
					}

					GameObject showPage = (GameObject)Instantiate(Resources.Load("Prefabs/showPage"));
					showPage.name = "showPage";
					showPage.transform.parent = Camera.main.transform;
					showPage.transform.localScale = Vector3.one;
					showPage.transform.localPosition = Vector3.zero;
					showPage.GetComponent<ShowPage>().gameScene = this;
				}
                break;
            case "market":
                // Random.Range(0, 3) gives 0, 1 or 2, so each of the three market voice lines has
                // an equal chance.
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                        GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_market", typeof(AudioClip)) as AudioClip);
                        break;
                    case 1:
                        GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_market2", typeof(AudioClip)) as AudioClip);
                        break;
                    case 2:
                        GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_market3", typeof(AudioClip)) as AudioClip);
                        break;
                }
                GameObject shopPage = (GameObject)Instantiate(Resources.Load("Prefabs/shopPage"));
                shopPage.name = "shopPage";
                shopPage.transform.parent = Camera.main.transform;
                shopPage.transform.localScale = Vector3.one;
                shopPage.transform.localPosition = Vector3.zero;
                shopPage.GetComponent<ShopPage>().gameScene = this;
                break;
            case "news":

                // The page receives the current unread count before it is reset here; the badge
                // itself is not hidden until a later refresh.
                GameObject newsPage = (GameObject)Instantiate(Resources.Load("Prefabs/newsPage"));
                newsPage.name = "newsPage";
                newsPage.transform.parent = Camera.main.transform;
                newsPage.transform.localScale = Vector3.one;
                newsPage.transform.localPosition = Vector3.zero;
                newsPage.GetComponent<NewsPage>().gameScene = this;
                newsPage.GetComponent<NewsPage>().newsCount = newsCount;
                isFirst = false;
                newsCount = 0;
                break;
            case "arbeit":
                watchVideo(obj);
                break;
            case "scout":
                scoutDialog.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Opens the detail page for a clicked idol slot, or shows a reminder when that slot is empty.
    /// </summary>
    void idolClick(GameObject g)
    {
        // The slot comes from the parent's name: "idol3" loses "idol" to give 3, minus 1 gives key
        // 2, so the children must keep the idolN naming.
        int place = int.Parse(g.transform.parent.gameObject.name.Replace("idol", string.Empty)) - 1;
        if (!memberMap.ContainsKey(place))
        {
            GameManager.Instance.Chat(GameManager.Instance.getString("멤버를 배치하자!"));
            return;
        }
        GameObject detailidolPage = (GameObject)Instantiate(Resources.Load("Prefabs/detailidolPage"));
        detailidolPage.name = "detailidolPage";
        detailidolPage.transform.parent = Camera.main.transform;
        detailidolPage.transform.localScale = Vector3.one;
        detailidolPage.transform.localPosition = Vector3.zero;
        detailidolPage.GetComponent<DetailidolPage>().gameScene = this;
        detailidolPage.GetComponent<DetailidolPage>().setPlace(place, null);
    }
    void rubyBtnClick(GameObject g)
    {
        GameObject rubyPage = (GameObject)Instantiate(Resources.Load("Prefabs/rubyPage"));
        rubyPage.name = "rubyPage";
        rubyPage.transform.parent = Camera.main.transform;
        rubyPage.transform.localScale = Vector3.one;
        rubyPage.transform.localPosition = Vector3.zero;
        rubyPage.GetComponent<RubyPage>().gameScene = this;
    }

    /// <summary>
    /// Hides the scout dialog first, then checks the chosen card's cost against the cached stats
    /// and opens the scout page with that card type.
    /// </summary>
    void scoutDialogClick(GameObject g)
    {
        scoutDialog.SetActive(false);
        switch (g.name)
        {
            case "sc1":
                // Costs per entry: sc1 needs 99 rubies (type 0), sc2 27 rubies (type 1), sc300 400
                // star points (type 5), sc4 200 ranking points (type 4), sc100 10,000,000,000
                // money (type 1000) and sc3 5,000,000 money (type 3).
                if (cash < 99)
                {
                    GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_noruby", typeof(AudioClip)) as AudioClip);
                    // Besides the sound, noRuby is handed this scene.
                    GameManager.Instance.noRuby(this);
                    return;
                }
                GameObject spPage = (GameObject)Instantiate(Resources.Load("Prefabs/scoutPage"));
                spPage.name = "scoutPage";
                spPage.transform.parent = Camera.main.transform;
                spPage.transform.localScale = Vector3.one;
                spPage.transform.localPosition = Vector3.zero;
                spPage.GetComponent<ScoutPage>().gameScene = this;
                spPage.GetComponent<ScoutPage>().cardType = 0;
                break;
            case "sc2":
                if (cash < 27)
                {
                    GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_noruby", typeof(AudioClip)) as AudioClip);
                    GameManager.Instance.noRuby(this);
                    return;
                }
                GameObject spPage1 = (GameObject)Instantiate(Resources.Load("Prefabs/scoutPage"));
                spPage1.name = "scoutPage";
                spPage1.transform.parent = Camera.main.transform;
                spPage1.transform.localScale = Vector3.one;
                spPage1.transform.localPosition = Vector3.zero;
                spPage1.GetComponent<ScoutPage>().gameScene = this;
                spPage1.GetComponent<ScoutPage>().cardType = 1;
                break;
            case "sc300":
                // If star points are short, a confirm dialog offers the ruby shop, whose page is
                // built the same way as rubyBtnClick.
                if (starpoint < 400)
                {
                    GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_nomoney", typeof(AudioClip)) as AudioClip);
                    GameManager.Instance.Dialog(GameManager.Instance.getString("별 포인트 부족!"), GameManager.Instance.getString("º별 포인트가 부족합니다. 루비샵으로 입장하시겠습니까? * 별 포인트는 루비 샵 구매와 일일 팀 배틀 보상으로 얻을 수 있습니다."),
                        delegate
                        {
                            GameObject rubyPage = (GameObject)Instantiate(Resources.Load("Prefabs/rubyPage"));
                            rubyPage.name = "rubyPage";
                            rubyPage.transform.parent = Camera.main.transform;
                            rubyPage.transform.localScale = Vector3.one;
                            rubyPage.transform.localPosition = Vector3.zero;
                            rubyPage.GetComponent<RubyPage>().gameScene = this;

                        });
                    return;
                }
                GameObject spPage300 = (GameObject)Instantiate(Resources.Load("Prefabs/scoutPage"));
                spPage300.name = "scoutPage";
                spPage300.transform.parent = Camera.main.transform;
                spPage300.transform.localScale = Vector3.one;
                spPage300.transform.localPosition = Vector3.zero;
                spPage300.GetComponent<ScoutPage>().gameScene = this;
                spPage300.GetComponent<ScoutPage>().cardType = 5;
                break;
            case "sc4":
                if (point < 200)
                {
                    GameManager.Instance.Chat(GameManager.Instance.getString("랭킹 포인트가 부족합니다!"));
                    return;
                }
                GameObject spPage2 = (GameObject)Instantiate(Resources.Load("Prefabs/scoutPage"));
                spPage2.name = "scoutPage";
                spPage2.transform.parent = Camera.main.transform;
                spPage2.transform.localScale = Vector3.one;
                spPage2.transform.localPosition = Vector3.zero;
                spPage2.GetComponent<ScoutPage>().gameScene = this;
                spPage2.GetComponent<ScoutPage>().cardType = 4;
                break;
            case "sc100":
                // The literal is above the int range, so this comparison is done as long against
                // money.
                if (money < 10000000000)
                {
                    GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_nomoney", typeof(AudioClip)) as AudioClip);
                    GameManager.Instance.Chat(GameManager.Instance.getString("돈이 부족해!"));
                    return;
                }
                GameObject spPage100 = (GameObject)Instantiate(Resources.Load("Prefabs/scoutPage"));
                spPage100.name = "scoutPage";
                spPage100.transform.parent = Camera.main.transform;
                spPage100.transform.localScale = Vector3.one;
                spPage100.transform.localPosition = Vector3.zero;
                spPage100.GetComponent<ScoutPage>().gameScene = this;
                spPage100.GetComponent<ScoutPage>().cardType = 1000;
                break;
            case "sc3":
                if (money < 5000000)
                {
                    GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_nomoney", typeof(AudioClip)) as AudioClip);
                    GameManager.Instance.Chat(GameManager.Instance.getString("돈이 부족해!"));
                    return;
                }
                GameObject spPage3 = (GameObject)Instantiate(Resources.Load("Prefabs/scoutPage"));
                spPage3.name = "scoutPage";
                spPage3.transform.parent = Camera.main.transform;
                spPage3.transform.localScale = Vector3.one;
                spPage3.transform.localPosition = Vector3.zero;
                spPage3.GetComponent<ScoutPage>().gameScene = this;
                spPage3.GetComponent<ScoutPage>().cardType = 3;
                break;
        }
    }

    /// <summary>
    /// Hides the battle dialog and then handles the chosen entry; battle and boss entry need at
    /// least one placed idol.
    /// </summary>
    void battleDialogClick(GameObject g)
    {
        battleDialog.SetActive(false);
        switch (g.name)
        {
            case "rank":
                GameObject rankPage = (GameObject)Instantiate(Resources.Load("Prefabs/rankPage"));
                rankPage.name = "rankPage";
                rankPage.transform.parent = Camera.main.transform;
                rankPage.transform.localScale = Vector3.one;
                rankPage.transform.localPosition = Vector3.zero;
                rankPage.GetComponent<RankPage>().gameScene = this;
                break;
            case "battle":
                if (memberMap.Count == 0)
                {
                    GameManager.Instance.Chat(GameManager.Instance.getString("배치한 멤버가 한명도 없어서 배틀에 나갈 수 없어.. 멤버 메뉴에 가서 멤버를 배치하자!"));
                    return;
                }
                GameObject battlePage = (GameObject)Instantiate(Resources.Load("Prefabs/battlePage"));
                battlePage.name = "battlePage";
                battlePage.transform.parent = Camera.main.transform;
                battlePage.transform.localScale = Vector3.one;
                battlePage.transform.localPosition = Vector3.zero;
                battlePage.GetComponent<BattlePage>().gameScene = this;
                break;
            case "boss":
                if (memberMap.Count == 0)
                {
                    GameManager.Instance.Chat(GameManager.Instance.getString("배치한 멤버가 한명도 없어서 보스전에 나갈 수 없어.. 멤버 메뉴에 가서 멤버를 배치하자!"));
                    return;
                }
                bossDialog.SetActive(true);
                break;
            case "worldcup":
                // Checks the cached count first, then asks the server to record the entry and
                // checks the count it returns.
                if (tmcount >= 1)
                {
                    GameManager.Instance.Toast(GameManager.Instance.getString("하루에 한번 참가가 가능합니다!"));
                    return;
                }
                if (memberMap.Count == 0)
                {
                    GameManager.Instance.Chat(GameManager.Instance.getString("배치한 멤버가 한명도 없어서 배틀에 나갈 수 없어.. 멤버 메뉴에 가서 멤버를 배치하자!"));
                    return;
                }
                string strUrl1 = "http://203.0.113.10/Member.php?Type=update_tm&qID=" + qID;
                GameManager.Instance.WebConnect(strUrl1, delegate (string result)
                {
                    if (result.Contains("ok"))
                    {
                        string[] data = result.Split('◀');
                        // The reply's field 1 is the count after this entry; more than 1 means the
                        // player had already entered today, so no news is created.
                        tmcount = int.Parse(data[1]);
                        if (tmcount > 1)
                        {
                            GameManager.Instance.Toast(GameManager.Instance.getString("하루에 한번 출전이 가능합니다!"));
                            return;
                        }
                        GameManager.Instance.Toast(GameManager.Instance.getString("대회 출전 기사가 떴습니다!"));
                        string md5S = IntroScene.Md5Sum(this.qID + "<NEWS_SALT>");
                        // A first entry creates a type 14 news item, and through NewsTask this
                        // also reloads stats and lineup.
                        string strUrl = "http://203.0.113.10/News.php?Type=create_news&qID=" + this.qID + "&qType=14&Key=" + md5S;
                        NewsTask(strUrl);
                    }
                }, null);
                break;
        }
    }

    /// <summary>
    /// Starts a boss fight. Entries under 3 today are free through update_boss; from 3 on, a ruby
    /// confirm dialog sends update_boss_minor with the price.
    /// </summary>
    void bossDialogClick(GameObject g)
    {
        bossDialog.SetActive(false);
        switch (g.name)
        {
            case "boss1":
                // Prices for boss1: 10 rubies while bosscount is 3 to 5 and 30 above 5; the dialog
                // text comes from the same localized strings.
                if (bosscount >= 3)
                {
                    string msg = string.Empty;
                    if (bosscount > 5)
                    {
                        msg = GameManager.Instance.getString("º오늘 초과 입장 회수를 다 썼습니다. 다시 입장하려면 루비 30개가 필요합니다. 입장하시겠습니까?");
                    }
                    else
                    {
                        msg = GameManager.Instance.getString("º오늘 입장 회수를 다 썼습니다. 다시 입장하려면 루비 10개가 필요합니다. 입장하시겠습니까?");
                    }
                    GameManager.Instance.Dialog("횟수 소진!", msg,
                        delegate
                        {
                            // Rubies are checked again inside the confirm callback against the
                            // cash cached at that moment; for example, bosscount 4 with cash 9
                            // shows the no-ruby flow.
                            if (bosscount <= 5 && cash < 10)
                            {
                                GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_noruby", typeof(AudioClip)) as AudioClip);
                                GameManager.Instance.noRuby(this);
                                return;
                            }
                            else if (bosscount > 5 && cash < 30)
                            {
                                GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_noruby", typeof(AudioClip)) as AudioClip);
                                GameManager.Instance.noRuby(this);
                                return;
                            }
                            string strUrl1 = "http://203.0.113.10/Member.php?Type=update_boss_minor&qMoney=10&qID=" + qID;
                            if (bosscount > 5)
                            {
                                strUrl1 = "http://203.0.113.10/Member.php?Type=update_boss_minor&qMoney=30&qID=" + qID;
                            }
                            BossTask(strUrl1, 0);
                        });
                }
                else
                {
                    string strUrl = "http://203.0.113.10/Member.php?Type=update_boss&qID=" + qID;
                    BossTask(strUrl, 0);
                }
                break;
            case "boss2":
                // boss2 needs level 50 and costs 12 or 49 rubies; the message swaps the numbers in
                // the localized text so it shows the right price.
                if (level < 50)
                {
                    GameManager.Instance.Chat(GameManager.Instance.getString("레벨이 너무 낮아서 각성 보스와 싸울 수 없어! 50렙은 찍고 오자.."));
                    return;
                }
                if (bosscount >= 3)
                {
                    string msg = string.Empty;
                    if (bosscount > 5)
                    {
                        msg = GameManager.Instance.getString("º오늘 초과 입장 회수를 다 썼습니다. 다시 입장하려면 루비 30개가 필요합니다. 입장하시겠습니까?").Replace("30", "49");
                    }
                    else
                    {
                        msg = GameManager.Instance.getString("º오늘 입장 회수를 다 썼습니다. 다시 입장하려면 루비 10개가 필요합니다. 입장하시겠습니까?").Replace("10", "12");
                    }
                    GameManager.Instance.Dialog("횟수 소진!", msg,
                        delegate
                        {
                            if (bosscount <= 5 && cash < 12)
                            {
                                GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_noruby", typeof(AudioClip)) as AudioClip);
                                GameManager.Instance.noRuby(this);
                                return;
                            }
                            else if (bosscount > 5 && cash < 49)
                            {
                                GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_noruby", typeof(AudioClip)) as AudioClip);
                                GameManager.Instance.noRuby(this);
                                return;
                            }
                            string strUrl1 = "http://203.0.113.10/Member.php?Type=update_boss_minor&qMoney=12&qID=" + qID;
                            if (bosscount > 5)
                            {
                                strUrl1 = "http://203.0.113.10/Member.php?Type=update_boss_minor&qMoney=49&qID=" + qID;
                            }
                            BossTask(strUrl1, 1);
                        });
                }
                else
                {
                    string strUrl = "http://203.0.113.10/Member.php?Type=update_boss&qID=" + qID;
                    BossTask(strUrl, 1);
                }
                break;
            case "boss3":
                // boss3 needs level 50 and costs 15 or 49 rubies; the tier logic is the same as
                // boss2, passing boss type 2.
                if (level < 50)
                {
                    GameManager.Instance.Chat(GameManager.Instance.getString("레벨이 너무 낮아서 각성 보스와 싸울 수 없어! 50렙은 찍고 오자.."));
                    return;
                }
                if (bosscount >= 3)
                {
                    string msg = string.Empty;
                    if (bosscount > 5)
                    {
                        msg = GameManager.Instance.getString("º오늘 초과 입장 회수를 다 썼습니다. 다시 입장하려면 루비 30개가 필요합니다. 입장하시겠습니까?").Replace("30", "49");
                    }
                    else
                    {
                        msg = GameManager.Instance.getString("º오늘 입장 회수를 다 썼습니다. 다시 입장하려면 루비 10개가 필요합니다. 입장하시겠습니까?").Replace("10", "15");
                    }
                    GameManager.Instance.Dialog("횟수 소진!", msg,
                        delegate
                        {
                            if (bosscount <= 5 && cash < 15)
                            {
                                GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_noruby", typeof(AudioClip)) as AudioClip);
                                GameManager.Instance.noRuby(this);
                                return;
                            }
                            else if (bosscount > 5 && cash < 49)
                            {
                                GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_noruby", typeof(AudioClip)) as AudioClip);
                                GameManager.Instance.noRuby(this);
                                return;
                            }
                            string strUrl1 = "http://203.0.113.10/Member.php?Type=update_boss_minor&qMoney=15&qID=" + qID;
                            if (bosscount > 5)
                            {
                                strUrl1 = "http://203.0.113.10/Member.php?Type=update_boss_minor&qMoney=49&qID=" + qID;
                            }
                            BossTask(strUrl1, 2);
                        });
                }
                else
                {
                    string strUrl = "http://203.0.113.10/Member.php?Type=update_boss&qID=" + qID;
                    BossTask(strUrl, 2);
                }
                break;
            case "boss4":
                // boss4 needs level 80 and costs 15 or 49 rubies, passing boss type 3.
                if (level < 80)
                {
                    GameManager.Instance.Chat(GameManager.Instance.getString("레벨이 너무 낮아서 각성 보스와 싸울 수 없어! 80렙은 찍고 오자.."));
                    return;
                }
                if (bosscount >= 3)
                {
                    string msg = string.Empty;
                    if (bosscount > 5)
                    {
                        msg = GameManager.Instance.getString("º오늘 초과 입장 회수를 다 썼습니다. 다시 입장하려면 루비 30개가 필요합니다. 입장하시겠습니까?").Replace("30", "49");
                    }
                    else
                    {
                        msg = GameManager.Instance.getString("º오늘 입장 회수를 다 썼습니다. 다시 입장하려면 루비 10개가 필요합니다. 입장하시겠습니까?").Replace("10", "15");
                    }
                    GameManager.Instance.Dialog("횟수 소진!", msg,
                        delegate
                        {
                            if (bosscount <= 5 && cash < 15)
                            {
                                GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_noruby", typeof(AudioClip)) as AudioClip);
                                GameManager.Instance.noRuby(this);
                                return;
                            }
                            else if (bosscount > 5 && cash < 49)
                            {
                                GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_noruby", typeof(AudioClip)) as AudioClip);
                                GameManager.Instance.noRuby(this);
                                return;
                            }
                            string strUrl1 = "http://203.0.113.10/Member.php?Type=update_boss_minor&qMoney=15&qID=" + qID;
                            if (bosscount > 5)
                            {
                                strUrl1 = "http://203.0.113.10/Member.php?Type=update_boss_minor&qMoney=49&qID=" + qID;
                            }
                            BossTask(strUrl1, 3);
                        });
                }
                else
                {
                    string strUrl = "http://203.0.113.10/Member.php?Type=update_boss&qID=" + qID;
                    BossTask(strUrl, 3);
                }
                break;
        }
    }
    /// <summary>
    /// Sends the boss entry request; on an accepted reply it updates money, rubies and the boss
    /// count, then opens the boss page with the given type (0 to 3).
    /// </summary>
    private void BossTask(string strUrl, int bossType)
    {
        GameManager.Instance.WebConnect(strUrl, delegate (string result)
        {
            if (result.Contains("ok"))
            {
                string[] data = result.Split('◀');
                // Only fields 1, 2 and 6 are read here; the page opens even if parsing stops
                // early, using the values already cached.
                try
                {
                    money = (long)decimal.Parse(data[1], System.Globalization.NumberStyles.Float);
                    cash = int.Parse(data[2]);
                    bosscount = int.Parse(data[6]);
                }
                catch (System.Exception)
                {
                }
                SetRubyNum(cash);
                MoneyNum.text = SpongeUtils.numToHan(money);

                GameObject bossPage = (GameObject)Instantiate(Resources.Load("Prefabs/bossPage"));
                bossPage.name = "bossPage";
                bossPage.transform.parent = Camera.main.transform;
                bossPage.transform.localScale = Vector3.one;
                bossPage.transform.localPosition = Vector3.zero;
                bossPage.GetComponent<BossPage>().gameScene = this;
                bossPage.GetComponent<BossPage>().bossType = bossType;
            }
        }, null);
    }

    /// <summary>
    /// Requests a rewarded video tagged with this object's name, so only this scene's VideoRewarded
    /// acts on the reward.
    /// </summary>
    private void watchVideo(GameObject g)
    {
        GameManager.Instance.ShowVideo(gameObject.name);
    }

    /// <summary>
    /// Called with the tag from watchVideo; a reward meant for another object is ignored.
    /// </summary>
    public void VideoRewarded(string videoRequestObject)
    {
        if (!videoRequestObject.Equals(gameObject.name))
            return;

        // Two requests in sequence: first the ad counter update, then an update_money call that
        // grants 2 rubies (qType 1) with a key built from "2" and the salt.
        string strUrl = "http://203.0.113.10/Member.php?Type=unityad&qID=" + qID;
        GameManager.Instance.WebConnect(strUrl, delegate (string result)
        {
            if (result.Contains("ok"))
            {
                // Unlike the other parsers, these reads are not wrapped in try, and money (field
                // 1) is not read here.
                string[] data = result.Split('◀');
                cash = int.Parse(data[2]);
                point = int.Parse(data[3]);
                level = int.Parse(data[4]);
                exp = long.Parse(data[5]);
                bosscount = int.Parse(data[6]);
                userAD = int.Parse(data[7]);
                unityAD = int.Parse(data[8]);

                string md5S = IntroScene.Md5Sum(this.qID + "2<MONEY_SALT>");
                strUrl = "http://203.0.113.10/Member.php?Type=update_money&qID=" + this.qID + "&qMoney=2&qLevel=" + level + "&qExp=" + exp + "&qType=1&qMinor=0&Key=" + md5S;
                GameManager.Instance.WebConnect(strUrl, delegate (string result1)
                {
                    if (result1.Contains("ok"))
                    {
                        data = result1.Split('◀');
                        cash = int.Parse(data[2]);
                        point = int.Parse(data[3]);
                        level = int.Parse(data[4]);
                        exp = long.Parse(data[5]);
                        // After the grant, only the ruby display is refreshed; points, level and
                        // exp are stored but their labels are left as they were.
                        SetRubyNum(cash);
                        GameManager.Instance.Toast(GameManager.Instance.getString("보상으로 루비 AAA개를 받았습니다!").Replace("AAA", "2"));
                    }
                }, null);
            }
        }, null);

    }

    /// <summary>
    /// Entry point for other pages: 7 reloads stats and lineup, 8 refreshes stats (showing "N"
    /// first if shop news is pending), and 12 ends the first-concert state and creates news; other
    /// codes are ignored.
    /// </summary>
    public void setResult(int resultCode)
    {
        switch (resultCode)
        {
            case 7:
                reload();
                break;
            case 8:
                if (isShopNews)
                {
                    newc.gameObject.SetActive(true);
                    // The badge gets "N" before the refresh, and LoadOnlyMoneyTask then sees
                    // isShopNews and leaves it in place.
                    newc.text = "N";
                }
                LoadOnlyMoneyTask();
                break;
            case 12:
                // Cleared before the request, so the next concert skips the help notice and passes
                // isFirst = false.
                isShowFirst = false;
                string md5S = IntroScene.Md5Sum(this.qID + "<NEWS_SALT>");
                string strUrl = "http://203.0.113.10/News.php?Type=create_news&qID=" + this.qID + "&qType=12&Key=" + md5S;
                NewsTask(strUrl);
                break;
        }
    }

    /// <summary>
    /// Fills the 114-slot name array used for random news names; adding a name also means enlarging
    /// the array, because the indices must stay within its length.
    /// </summary>
    private void nameList()
    {
        names[0] = "미나";
        names[1] = "설연";
        names[2] = "설린";
        names[3] = "유라";
        names[4] = "유리";
        names[5] = "태연";
        names[6] = "나미";
        names[7] = "나리";
        names[8] = "미미";
        names[9] = "나나";
        names[10] = "리즈";
        names[11] = "네티";
        names[12] = "비비";
        names[13] = "나루";
        names[14] = "루아";
        names[15] = "라라";
        names[16] = "로나";
        names[17] = "로사";
        // Indices 17 to 19 hold the same name, so a uniform random pick chooses it three times as
        // often as any single-entry name.
        names[18] = "로사";
        names[19] = "로사";
        names[20] = "리나";
        names[21] = "나연";
        names[22] = "연희";
        names[23] = "린";
        names[24] = "고도리";
        names[25] = "지연";
        names[26] = "재연";
        names[27] = "태희";
        names[28] = "민지";
        names[29] = "지민";
        names[30] = "윤지";
        names[31] = "지윤";
        names[32] = "설희";
        names[33] = "수연";
        names[34] = "수영";
        names[35] = "윤정";
        names[36] = "민정";
        names[37] = "정민";
        names[38] = "지희";
        names[39] = "미진";
        names[40] = "희경";
        names[41] = "경희";
        names[42] = "유란";
        names[43] = "미란";
        names[44] = "수희";
        names[45] = "춘희";
        names[46] = "연화";
        names[47] = "봉춘";
        names[48] = "나래";
        names[49] = "나희";
        names[50] = "가연";
        names[51] = "하윤";
        names[52] = "하람";
        names[53] = "신지";
        names[54] = "세나";
        names[55] = "하나";
        names[56] = "다나";
        names[57] = "성희";
        names[58] = "준희";
        names[59] = "민경";
        names[60] = "춘자";
        names[61] = "옥자";
        names[62] = "숙자";
        names[63] = "맹자";
        names[64] = "맹순";
        names[65] = "영자";
        names[66] = "미영";
        names[67] = "은주";
        names[68] = "은정";
        names[69] = "현정";
        names[70] = "옥경";
        names[71] = "유순";
        names[72] = "경순";
        names[73] = "경자";
        names[74] = "민희";
        names[75] = "효주";
        names[76] = "혜주";
        names[77] = "혜경";
        names[78] = "미연";
        names[79] = "서윤";
        names[80] = "수빈";

        names[81] = "윤서";
        names[82] = "민서";
        names[83] = "지우";
        names[84] = "이슬";
        names[85] = "세레나";
        names[86] = "예은";
        names[87] = "하은";
        names[88] = "하늘";
        names[89] = "가을";
        names[90] = "윤진";
        names[91] = "윤하";
        names[92] = "미경";
        names[93] = "리아";
        names[94] = "두나";
        names[95] = "꽃순";
        names[96] = "삼순";
        names[97] = "옥희";
        names[98] = "찬미";
        names[99] = "우희";
        names[100] = "목련";
        names[101] = "미화";
        names[102] = "진선";
        names[103] = "세향";
        names[104] = "희정";

        names[105] = "수정";
        names[106] = "미정";
        names[107] = "연정";
        names[108] = "다영";
        names[109] = "소희";
        names[110] = "지혜";
        names[111] = "주희";
        names[112] = "소미";
        names[113] = "다솜";

    }

}
