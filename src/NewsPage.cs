using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx.Json;
using System.Xml.Serialization;
using DG.Tweening;

/// <summary>
/// Popup behaviour for the news screen. Start reads cash, money, team name and user name from
/// gameScene, so gameScene must be assigned before the first frame.
/// </summary>
public class NewsPage : MonoBehaviour {
	/// <summary>
	/// Shared player state. Every server response parsed here writes money, cash, level and exp
	/// into it, and closing the page sends it result 7 when isChanged is set.
	/// </summary>
	public GameScene gameScene;
	/// <summary>
	/// newsitem is the row template cloned once per item. nonews is shown only for an empty list.
	/// talk_r is the tutorial dialogue panel and d_scout is the panel that shows a newly created
	/// idol.
	/// </summary>
	public GameObject newsitem,nonews,talk_r,d_scout;
	public UILabel idolname,skilltext;
	/// <summary>
	/// text1s holds the five labels for stats A to E. text2s holds F and G, two fields set to "0",
	/// and the total at index 4, so text2s needs at least five entries.
	/// </summary>
	public UILabel[] text1s,text2s;
	public UITable newsTable;
	/// <summary>
	/// RubyNum displays cash and MoneyNum displays money. Both are refreshed from each parsed
	/// server response.
	/// </summary>
	public IncreasingNum RubyNum;
	public UILabel MoneyNum,levelView,percent,talkNameView,talkView;
	/// <summary>
	/// The sprite animator currently in use. okCancelClick looks it up under talk_r and viewDialog
	/// looks it up under d_scout. In talkmode 0, talkClick dereferences it at step 0, so it must be
	/// assigned before the dialogue starts.
	/// </summary>
	private SpriteAni ani;

	/// <summary>
	/// Items in display order. A row's index in this list is the news_position stored on its
	/// buttons, so every replacement is a RemoveAt followed by an Insert at the same index.
	/// </summary>
	List<News> lstNews = new List<News>();

	/// <summary>
	/// getSub and getCon hold the substituted subject and content of the row being built in
	/// loadData. They are only read inside that loop.
	/// </summary>
	string getSub = string.Empty;
	string getCon = string.Empty;
	string myTeam = string.Empty;
	/// <summary>
	/// Opponent team name used for the eeh tokens. It is public, so another component can set it
	/// before items are rendered.
	/// </summary>
	public string otherTeam = "상대 팀";
	/// <summary>
	/// me is the user name used for cc tokens. _name is reused: it holds the idol name from a sale
	/// or audition click and is then overwritten by viewDialog with the generated idol's name.
	/// </summary>
	string me = string.Empty,_name = string.Empty;
	/// <summary>
	/// sellChnum and sellNewsId are captured on every ok click and read later by sellCh, auditionCh
	/// and the battle delete request, so they always belong to the most recent click.
	/// </summary>
	string sellChnum = string.Empty;
	string sellNewsId = string.Empty;
	private string levelTitle = string.Empty;

	public UI2DSprite rankImage;
	public Sprite[] medals;

	public UIProgressBar progressBar;

	//랜덤값으로 번역
	int random;
	/// <summary>
	/// random is between 0 and 3 and indexes dm and da. random2 is between 0 and 9 and indexes tt,
	/// ye and lc. Both are drawn once in Start, so every item on the page gets the same substitute
	/// names until the page is opened again.
	/// </summary>
	int random2;
	/// <summary>
	/// These arrays are localization keys passed through getString before display. dm and da need
	/// four entries to match Range(0, 4).
	/// </summary>
	string[] dm = {"태국","인도","필리핀","배트남"};
	string[] da = {"중국","일본","대만","러시아"};
	/// <summary>
	/// tt, ye and lc need ten entries each to match Range(0, 10). The tt name chosen for a row is
	/// also stored as news_tt on its cancel button.
	/// </summary>
	string[] tt = {"JIP 엔터테인먼트","일있네어 레코즈","SN 엔터테인먼트","뮤직팡 엔터테인먼트",
		"울렁 엔터테인먼트","미스테리 엔터테인먼트","안털어 뮤직","애플 엔터테인먼트","로엠 엔터테인먼트","YZ 엔터테인먼트"};
	string[] ye = {"디스펀치","연예오늘","아이돌월드","세상에이런아이돌이","러브라이버","생생아이돌정보통","무한아이돌","아는누나","아이돌유니티","뮤직뱅뱅"};
	string[] lc = {"제주도","부산","여수","하와이","오키나와","태국","괌","워싱턴","중국","우주정거장"};

	public Transform rubyImage;
	public Sprite money2;
	public Sprite ruby;

	/// <summary>
	/// Next local midnight, the time every unhandled row counts down to.
	/// </summary>
	DateTime endCal;
	/// <summary>
	/// Amount from the last ok click. sellCh uses it as the sale price, auditionCh as the money
	/// amount, and it is formatted into the stored sale and audition texts.
	/// </summary>
	long sellAmount = 0;
	/// <summary>
	/// Which deferred action a finished video should resume: 5 resumes a sale and 6 an audition.
	/// The ok click also sets it to the raw news type, and VideoRewarded resets it to 0 after use.
	/// </summary>
	int unityType;//보상형 동영상 타입
	/// <summary>
	/// newsCount is assigned by other code and compared with firstClickCount when the page closes.
	/// temType carries the battle news type to BattlePage.
	/// </summary>
	public int newsCount = 0,temType = 0;
	/// <summary>
	/// isChanged makes closing report result 7 to gameScene. isFirst enables tutorial gating on
	/// closing and on the scout button.
	/// </summary>
	public bool isChanged = false,isFirst = false;
	/// <summary>
	/// Counts handled clicks, both ok and cancel. In tutorial mode it gates closing and the scout
	/// button.
	/// </summary>
	int firstClickCount = 0;
	/// <summary>
	/// Rank of the audition idol, 1 to 4. viewDialog multiplies every stat by it, uses it to pick
	/// the skill and face pools, and indexes medals[rank - 1].
	/// </summary>
	int rank = 1;
	int talkmode;//0 : 첫 대사 1 : 아이돌 출시 후 대사
	int tkCount;//대사 카운트
	/// <summary>
	/// auChPosition and auChAmount are the list index and amount of the audition item. They are
	/// captured in the confirm dialog and used by viewDialog to swap in the handled copy after the
	/// idol is created.
	/// </summary>
	int auChPosition;
	string auChAmount = string.Empty;

	/// <summary>
	/// Picks the substitute-name indices and computes endCal. It shows cached money and cash,
	/// switches to the news music, starts loading, and hooks the close check.
	/// </summary>
	void Start () {
		random = UnityEngine.Random.Range(0, 4);
		random2 = UnityEngine.Random.Range(0, 10);

		// Adds a day, then subtracts the current hour, minute and second. For example, 14:25:30.4
		// becomes next day 14:25:30.4, then 00:25:30.4, then 00:00:30.4, then 00:00:00.4;
		// milliseconds are not removed.
		endCal = DateTime.Now;
		endCal = endCal.AddDays(1);
		endCal = endCal.AddHours(-DateTime.Now.Hour);
		endCal = endCal.AddMinutes(-DateTime.Now.Minute);
		endCal = endCal.AddSeconds(-DateTime.Now.Second);

		nonews.SetActive(false);
		rubyImage.gameObject.SetActive(false);
		// Shows the cached values immediately. doLoad later refreshes the money text from the
		// server but does not touch RubyNum.
		RubyNum.SetInitNum(gameScene.cash);
		MoneyNum.text = gameScene.money.numToHan();
		GameManager.Instance.Bg_sound(Resources.Load("Sounds/m_news", typeof(AudioClip)) as AudioClip);
		reload();
		myTeam = gameScene.teamName;
		me = gameScene.userName;

		// The popup calls onBackPressed before it closes, and the value returned decides the
		// close.
		gameObject.GetComponent<UIPopup>().checkBeforeCloseCallback = onBackPressed;
	}

	/// <summary>
	/// Returns true, with a warning toast, while the tutorial still has unhandled items. For
	/// example, with newsCount 3 and firstClickCount 2 the close is blocked. Otherwise it reports
	/// result 7 if something changed and returns false.
	/// </summary>
	bool onBackPressed(){
		if(isFirst && firstClickCount < newsCount){
			GameManager.Instance.Toast(GameManager.Instance.getString("모든 뉴스를 확인하지 않았습니다!"));
			return true;
		} else {
			if(isChanged)
				gameScene.setResult(7);
			
			return false;
		}
	}

	/// <summary>
	/// Restores the lobby music that Start replaced with the news track.
	/// </summary>
	public void OnDisable(){
		GameManager.Instance.Bg_sound(Resources.Load("Sounds/m_robi", typeof(AudioClip)) as AudioClip);
	}

	/// <summary>
	/// Both requests are keyed only by the player's qID.
	/// </summary>
	void reload(){
		string strUrl = "http://203.0.113.10/Member.php?Type=loaddon&qID=" + gameScene.qID;
		string strUrl2 = "http://203.0.113.10/News.php?Type=get_my_news&qID=" + gameScene.qID;

		doLoad(strUrl,strUrl2);
	}

	/// <summary>
	/// The two requests are independent: the member-info callback updates the header and the news
	/// callback rebuilds the list, with no ordering between them.
	/// </summary>
	private void doLoad(string strUrl, string strUrl2){
		GameManager.Instance.WebConnect(strUrl, delegate(string result) {
			// The response is split on '◀': index 1 is money, 2 is cash, 4 is level and 5 is exp;
			// index 3 is not read. The empty catch keeps any fields parsed before a bad value and
			// skips the rest, and the header is refreshed either way.
			if (result.Contains("ok")){
				string[] values = result.Split('◀');

				try {
					// Parsing as decimal with NumberStyles.Float accepts exponent forms, so
					// "1.5E+3" becomes 1500, and the cast to long drops any fraction.
					gameScene.money = (long)decimal.Parse(values[1], System.Globalization.NumberStyles.Float);
					gameScene.cash = int.Parse(values[2]);
					gameScene.level = int.Parse(values[4]);
					gameScene.exp = long.Parse(values[5]);
				} catch (Exception){
				}

				MoneyNum.text = gameScene.money.numToHan();
				levelView.text = "Lv. "+gameScene.level+" "+PackagePage.getTeamTitle(gameScene.level);

				// Experience needed for the next level is level squared plus level. Level 4 needs
				// 20, so exp 5 fills the bar to 0.25, and {0:P} shows it as a percentage in the
				// current culture.
				gameScene.maxExp = (gameScene.level*gameScene.level)+gameScene.level;

				progressBar.value = (float)gameScene.exp / gameScene.maxExp;
				percent.text = string.Format("{0:P}", progressBar.value);
			}
		});

		GameManager.Instance.WebConnect(strUrl2, delegate(string result) {
			readData(result);
		});
	}

	/// <summary>
	/// Rebuilds lstNews from the news response plus the local store, then redraws. Server rows come
	/// first, so unhandled server items sit above the stored handled ones.
	/// </summary>
	void readData(string result){
		lstNews.Clear();

		if (!result.Equals(string.Empty)){
			string[] rows = result.Split('◀');

			// Rows are separated by '◀' and columns by '▼'. The last split element is skipped, so
			// "a◀b◀" yields two rows. Each row needs at least 17 columns, and columns 0, 3, 5 and
			// 11 to 14 must be integers.
			for (int i = 0; i < rows.Length - 1; i++){
				string[] cols = rows[i].Split('▼');

				News news = new News();
				news.set_id (int.Parse(cols[0]));
				// CRLF line breaks become a newline followed by a space.
				news.setSubject (cols[1].Replace("\r\n", "\n "));
				news.setContent(cols[2].Replace("\r\n", "\n "));
				news.setType (int.Parse(cols[3]));
				news.setAmount (cols[4]);
				news.setGood (int.Parse(cols[5]));
				news.setQa1 (cols[6]);
				news.setQa2 (cols[7]);
				news.setBtn (cols[8]);
				news.setBtn2 (cols[9]);
				news.setName(cols[10]);
				news.setRank (int.Parse(cols[11]));
				news.setStat (int.Parse(cols[12]));
				news.setVal (int.Parse(cols[13]));
				news.setChnum (int.Parse(cols[14]));
				news.setEtc (cols[15]);
				news.setEtc2 (cols[16]);

				lstNews.Add(news);
			}
		}

		// Local handled entries are added even when the server returned nothing, so an empty
		// response still shows them.
		lstNews.AddRange(loadDataMine());

		loadData();
	}

	/// <summary>
	/// Destroys every row and recreates all of them from lstNews. Every handler calls it after
	/// swapping an item, so rows never need updating in place.
	/// </summary>
	void loadData(){
		SpongeUtils.DestroyAllChild(newsTable.transform);

		// The empty-list placeholder is only ever turned on here.
		if (lstNews.Count == 0){
			nonews.SetActive(true);
			return;
		}

		for (int i=0; i < lstNews.Count; i++){

			News n = lstNews[i];

			GameObject child = Instantiate(newsitem);
			child.SetActive(true);
			child.name = "news"+i;

			child.transform.parent = newsTable.transform;
			child.transform.localScale = Vector3.one;

			UILabel subject = child.transform.Find("subject").GetComponent<UILabel>();
			UILabel content = child.transform.Find("content").GetComponent<UILabel>();
			UILabel time = child.transform.Find("time").GetComponent<UILabel>();
			UI2DSprite image = child.transform.Find("image").GetComponent<UI2DSprite>();
			GameObject btn1 = child.transform.Find("time/ok").gameObject;
			GameObject btn2 = child.transform.Find("time/cancel").gameObject;

			// Rank 2 shows A, 3 shows S, 4 shows SS, and any other value, including 1, shows B.
			string rankLetter = "B";

			switch (n.getRank()) {
			case 2:
				rankLetter = "A";
				break;
			case 3:
				rankLetter = "S";
				break;
			case 4:
				rankLetter = "SS";
				break;
			}

			string name = n.getName();

			// A missing idol name falls back to a generic localized label, so the ch tokens always
			// get some text.
			if (name == null || name.Equals(string.Empty)){
				name = GameManager.Instance.getString("소속 아이돌");
			}
			 
			// Longer tokens carrying a particle suffix (eg, er, en, ew) are replaced before the
			// bare two- or three-letter tokens. Otherwise "mm" would consume the start of "mmen".
			// For example, "mmen" becomes "[b]" + team + "[/b]" + SpongeUtils.getEunnn(team).
			// Replacement arguments are evaluated before Replace runs, so the amount must parse as
			// a long for every item, not only for texts containing "money" or "ruby". "ruby"
			// formats with group separators, so 12345 becomes "12,345". HTML bold tags become NGUI
			// [b] markup and <br> is dropped.
			getSub = n.getSubject()
				.Replace("mmeg", "[b]" + myTeam+"[/b]" + SpongeUtils.getEga(myTeam))
				.Replace("mmer", "[b]" +myTeam + "[/b]"+ SpongeUtils.getEulrl(myTeam))
				.Replace("mmen", "[b]" + myTeam + "[/b]" + SpongeUtils.getEunnn(myTeam))
				.Replace("mmew", "[b]" + myTeam + "[/b]" + SpongeUtils.getEwg(myTeam))
				.Replace("eeheg", "[b]" + otherTeam + "[/b]" + SpongeUtils.getEga(otherTeam))
				.Replace("eeher", "[b]" + otherTeam + "[/b]" + SpongeUtils.getEulrl(otherTeam))
				.Replace("eehen", "[b]" + otherTeam + "[/b]" + SpongeUtils.getEunnn(otherTeam))
				.Replace("eehew", "[b]" +otherTeam + "[/b]"+ SpongeUtils.getEwg(otherTeam))
				.Replace("cceg", "[b]" + me + "[/b]" + SpongeUtils.getEga(me))
				.Replace("ccer", "[b]" + me + "[/b]" + SpongeUtils.getEulrl(me))
				.Replace("ccen", "[b]" + me + "[/b]" + SpongeUtils.getEunnn(me))
				.Replace("ccew", "[b]" + me + "[/b]" + SpongeUtils.getEwg(me))
				.Replace("cheg", "[b]" + name + "[/b]" + SpongeUtils.getEga(name))
				.Replace("cher", "[b]" + name + "[/b]" + SpongeUtils.getEulrl(name))
				.Replace("chen", "[b]" + name + "[/b]" + SpongeUtils.getEunnn(name))
				.Replace("chew", "[b]" + name + "[/b]" + SpongeUtils.getEwg(name))
				.Replace("dmeg", "[b]" + GameManager.Instance.getString(dm[random]) + "[/b]" + SpongeUtils.getEga(GameManager.Instance.getString(dm[random])))
				.Replace("dmer", "[b]" + GameManager.Instance.getString(dm[random]) + "[/b]" + SpongeUtils.getEulrl(GameManager.Instance.getString(dm[random])))
				.Replace("dmen", "[b]" + GameManager.Instance.getString(dm[random]) + "[/b]" + SpongeUtils.getEunnn(GameManager.Instance.getString(dm[random])))
				.Replace("tteg", "[b]" + GameManager.Instance.getString(tt[random2]) + "[/b]" + SpongeUtils.getEga(GameManager.Instance.getString(tt[random2])))
				.Replace("tter", "[b]" + GameManager.Instance.getString(tt[random2]) + "[/b]" + SpongeUtils.getEulrl(GameManager.Instance.getString(tt[random2])))
				.Replace("tten", "[b]" + GameManager.Instance.getString(tt[random2]) + "[/b]" + SpongeUtils.getEunnn(GameManager.Instance.getString(tt[random2])))
				.Replace("yeeg", "[b]" + GameManager.Instance.getString(ye[random2]) + "[/b]" + SpongeUtils.getEga(GameManager.Instance.getString(ye[random2])))
				.Replace("yeer", "[b]" + GameManager.Instance.getString(ye[random2]) + "[/b]" + SpongeUtils.getEulrl(GameManager.Instance.getString(ye[random2])))
				.Replace("yeen", "[b]" + GameManager.Instance.getString(ye[random2]) + "[/b]" + SpongeUtils.getEunnn(GameManager.Instance.getString(ye[random2])))
				.Replace("lceg", "[b]" + GameManager.Instance.getString(lc[random2]) + "[/b]" + SpongeUtils.getEga(GameManager.Instance.getString(lc[random2])))
				.Replace("lcer", "[b]" + GameManager.Instance.getString(lc[random2]) + "[/b]" + SpongeUtils.getEulrl(GameManager.Instance.getString(lc[random2])))
				.Replace("lcen", "[b]" + GameManager.Instance.getString(lc[random2]) + "[/b]" + SpongeUtils.getEunnn(GameManager.Instance.getString(lc[random2])))
				.Replace("daeg", "[b]" + GameManager.Instance.getString(da[random]) + "[/b]" + SpongeUtils.getEga(GameManager.Instance.getString(da[random])))
				.Replace("daer", "[b]" + GameManager.Instance.getString(da[random]) + "[/b]" + SpongeUtils.getEulrl(GameManager.Instance.getString(da[random])))
				.Replace("daen", "[b]" + GameManager.Instance.getString(da[random]) + "[/b]" + SpongeUtils.getEunnn(GameManager.Instance.getString(da[random])))
				.Replace("mm", "[b]" + myTeam+"[/b]")
				.Replace("cc", "[b]" + me+"[/b]")
				.Replace("ch", "[b]" + name+"[/b]")
				.Replace("eeh", "[b]" + otherTeam+"[/b]")
				.Replace("dm", "[b]" + GameManager.Instance.getString(dm[random])+"[/b]")
				.Replace("da", "[b]" + GameManager.Instance.getString(da[random])+"[/b]")
				.Replace("tt", "[b]" + GameManager.Instance.getString(tt[random2])+"[/b]")
				.Replace("ye", "[b]" + GameManager.Instance.getString(ye[random2])+"[/b]")
				.Replace("lc", "[b]" + GameManager.Instance.getString(lc[random2])+"[/b]")
				.Replace("rank", "[b]" + rankLetter+"[/b]")
				.Replace("val", "[b]" + n.getVal()+"[/b]")
				.Replace("money", "[b]" + (long.Parse(n.getAmount())).numToHan()+"[/b]")
				.Replace("ruby", "[b]" + long.Parse(n.getAmount()).ToString("#,##0.#####")+"[/b]")
				.Replace("<br>", string.Empty)
				.Replace("</b>", "[/b]")
				.Replace("<b>", "[b]");

			// Content goes through the same chain as the subject, so any token added to one chain
			// has to be added to the other.
			getCon = n.getContent()
				.Replace("mmeg", "[b]" + myTeam+"[/b]" + SpongeUtils.getEga(myTeam))
				.Replace("mmer", "[b]" +myTeam + "[/b]"+ SpongeUtils.getEulrl(myTeam))
				.Replace("mmen", "[b]" + myTeam + "[/b]" + SpongeUtils.getEunnn(myTeam))
				.Replace("mmew", "[b]" + myTeam + "[/b]" + SpongeUtils.getEwg(myTeam))
				.Replace("eeheg", "[b]" + otherTeam + "[/b]" + SpongeUtils.getEga(otherTeam))
				.Replace("eeher", "[b]" + otherTeam + "[/b]" + SpongeUtils.getEulrl(otherTeam))
				.Replace("eehen", "[b]" + otherTeam + "[/b]" + SpongeUtils.getEunnn(otherTeam))
				.Replace("eehew", "[b]" +otherTeam + "[/b]"+ SpongeUtils.getEwg(otherTeam))
				.Replace("cceg", "[b]" + me + "[/b]" + SpongeUtils.getEga(me))
				.Replace("ccer", "[b]" + me + "[/b]" + SpongeUtils.getEulrl(me))
				.Replace("ccen", "[b]" + me + "[/b]" + SpongeUtils.getEunnn(me))
				.Replace("ccew", "[b]" + me + "[/b]" + SpongeUtils.getEwg(me))
				.Replace("cheg", "[b]" + name + "[/b]" + SpongeUtils.getEga(name))
				.Replace("cher", "[b]" + name + "[/b]" + SpongeUtils.getEulrl(name))
				.Replace("chen", "[b]" + name + "[/b]" + SpongeUtils.getEunnn(name))
				.Replace("chew", "[b]" + name + "[/b]" + SpongeUtils.getEwg(name))
				.Replace("dmeg", "[b]" + GameManager.Instance.getString(dm[random]) + "[/b]" + SpongeUtils.getEga(GameManager.Instance.getString(dm[random])))
				.Replace("dmer", "[b]" + GameManager.Instance.getString(dm[random]) + "[/b]" + SpongeUtils.getEulrl(GameManager.Instance.getString(dm[random])))
				.Replace("dmen", "[b]" + GameManager.Instance.getString(dm[random]) + "[/b]" + SpongeUtils.getEunnn(GameManager.Instance.getString(dm[random])))
				.Replace("tteg", "[b]" + GameManager.Instance.getString(tt[random2]) + "[/b]" + SpongeUtils.getEga(GameManager.Instance.getString(tt[random2])))
				.Replace("tter", "[b]" + GameManager.Instance.getString(tt[random2]) + "[/b]" + SpongeUtils.getEulrl(GameManager.Instance.getString(tt[random2])))
				.Replace("tten", "[b]" + GameManager.Instance.getString(tt[random2]) + "[/b]" + SpongeUtils.getEunnn(GameManager.Instance.getString(tt[random2])))
				.Replace("yeeg", "[b]" + GameManager.Instance.getString(ye[random2]) + "[/b]" + SpongeUtils.getEga(GameManager.Instance.getString(ye[random2])))
				.Replace("yeer", "[b]" + GameManager.Instance.getString(ye[random2]) + "[/b]" + SpongeUtils.getEulrl(GameManager.Instance.getString(ye[random2])))
				.Replace("yeen", "[b]" + GameManager.Instance.getString(ye[random2]) + "[/b]" + SpongeUtils.getEunnn(GameManager.Instance.getString(ye[random2])))
				.Replace("lceg", "[b]" + GameManager.Instance.getString(lc[random2]) + "[/b]" + SpongeUtils.getEga(GameManager.Instance.getString(lc[random2])))
				.Replace("lcer", "[b]" + GameManager.Instance.getString(lc[random2]) + "[/b]" + SpongeUtils.getEulrl(GameManager.Instance.getString(lc[random2])))
				.Replace("lcen", "[b]" + GameManager.Instance.getString(lc[random2]) + "[/b]" + SpongeUtils.getEunnn(GameManager.Instance.getString(lc[random2])))
				.Replace("daeg", "[b]" + GameManager.Instance.getString(da[random]) + "[/b]" + SpongeUtils.getEga(GameManager.Instance.getString(da[random])))
				.Replace("daer", "[b]" + GameManager.Instance.getString(da[random]) + "[/b]" + SpongeUtils.getEulrl(GameManager.Instance.getString(da[random])))
				.Replace("daen", "[b]" + GameManager.Instance.getString(da[random]) + "[/b]" + SpongeUtils.getEunnn(GameManager.Instance.getString(da[random])))
				.Replace("mm", "[b]" + myTeam+"[/b]")
				.Replace("cc", "[b]" + me+"[/b]")
				.Replace("ch", "[b]" + name+"[/b]")
				.Replace("eeh", "[b]" + otherTeam+"[/b]")
				.Replace("dm", "[b]" + GameManager.Instance.getString(dm[random])+"[/b]")
				.Replace("da", "[b]" + GameManager.Instance.getString(da[random])+"[/b]")
				.Replace("tt", "[b]" + GameManager.Instance.getString(tt[random2])+"[/b]")
				.Replace("ye", "[b]" + GameManager.Instance.getString(ye[random2])+"[/b]")
				.Replace("lc", "[b]" + GameManager.Instance.getString(lc[random2])+"[/b]")
				.Replace("rank", "[b]" + rankLetter+"[/b]")
				.Replace("val", "[b]" + n.getVal()+"[/b]")
				.Replace("money", "[b]" + (long.Parse(n.getAmount()).numToHan())+"[/b]")
				.Replace("ruby", "[b]" + long.Parse(n.getAmount()).ToString("#,##0.#####")+"[/b]")
				.Replace("<br>", string.Empty)
				.Replace("</b>", "[/b]")
				.Replace("<b>", "[b]");

			// The labels show substituted text, while keep below stores the raw subject and
			// content. okCancelClick therefore substitutes tokens again when it builds the handled
			// copy.
			subject.text = getSub;
			content.text = getCon;

			// The dictionary is copied into each button's SpongeBtn.keep because it is cleared and
			// refilled for the cancel button. Without the copy both buttons would share one
			// mutable map.
			Dictionary<string, string> keep = new Dictionary<string, string>();
			keep.Add("news_id", n.get_id().ToString());
			keep.Add("news_subject", n.getSubject());
			keep.Add("news_content", n.getContent());
			keep.Add("news_good", n.getGood().ToString());
			keep.Add("news_amount", n.getAmount());
			keep.Add("news_btn", n.getBtn());
			keep.Add("news_type", n.getType().ToString());
			keep.Add("news_position", i.ToString());
			keep.Add("news_rank", n.getRank().ToString());
			keep.Add("news_name", n.getName());
			keep.Add("news_val", n.getVal().ToString());
			keep.Add("news_chnum", n.getChnum().ToString());
			// news_position is the loop index i, which later tells okCancelClick where to swap in
			// the handled copy.
			btn1.GetComponent<SpongeBtn>().keep = new Dictionary<string, string>(keep);

			keep.Clear();
			keep.Add("news_id", n.get_id().ToString());
			keep.Add("news_subject", n.getSubject());
			keep.Add("news_content", n.getContent());
			keep.Add("news_good", n.getGood().ToString());
			keep.Add("news_amount", n.getAmount());
			keep.Add("news_btn", n.getBtn());
			keep.Add("news_type", n.getType().ToString());
			keep.Add("news_position", i.ToString());
			keep.Add("news_rank", n.getRank().ToString());
			keep.Add("news_name", n.getName());
			keep.Add("news_val", n.getVal().ToString());
			keep.Add("news_chnum", n.getChnum().ToString());
			// Only the cancel button carries the agency name chosen for this page, which the
			// cancel text uses.
			keep.Add("news_tt", GameManager.Instance.getString(tt[random2]));
			btn2.GetComponent<SpongeBtn>().keep = new Dictionary<string, string>(keep);

			// The first matching rule picks the picture: type 10 with good 0, then subject
			// keywords (run through getString twice), or type 44. The later rules apply only while
			// etc is not "1". An item matching nothing has its image hidden.
			if(n.getType() == 10 && n.getGood() == 0){
				image.sprite2D = Resources.Load("Image/news/news_pic", typeof(Sprite)) as Sprite;
			} else if(n.getSubject().Contains(GameManager.Instance.getString(GameManager.Instance.getString("오디션")))){
				image.sprite2D = Resources.Load("Image/news/news_audition", typeof(Sprite)) as Sprite;
			} else if(n.getSubject().Contains(GameManager.Instance.getString(GameManager.Instance.getString("이적 제의")))){
				image.sprite2D = Resources.Load("Image/news/news_sell", typeof(Sprite)) as Sprite;
			} else if(n.getSubject().Contains(GameManager.Instance.getString(GameManager.Instance.getString("대회 출전!"))) && !n.getEtc().Equals("1")){
				image.sprite2D = Resources.Load("Image/news/news_cup", typeof(Sprite)) as Sprite;
			} else if(n.getSubject().Contains(GameManager.Instance.getString(GameManager.Instance.getString("주식 판매"))) && !n.getEtc().Equals("1")){
				image.sprite2D = Resources.Load("Image/news/news_jusad", typeof(Sprite)) as Sprite;
			} else if(n.getType() == 44 && !n.getEtc().Equals("1")){
				image.sprite2D = Resources.Load("Image/news/news_wincup", typeof(Sprite)) as Sprite;
			} else if(n.getSubject().Contains(GameManager.Instance.getString(GameManager.Instance.getString("패배"))) && !n.getEtc().Equals("1")){
				image.sprite2D = Resources.Load("Image/news/news_sad3", typeof(Sprite)) as Sprite;
			} else if(n.getSubject().Contains(GameManager.Instance.getString(GameManager.Instance.getString("환호하는 팬들"))) && !n.getEtc().Equals("1")){
				image.sprite2D = Resources.Load("Image/news/news_win4", typeof(Sprite)) as Sprite;
			} else {
				image.gameObject.SetActive(false);
			}

			// A visible image is resized to 650 wide while keeping its aspect ratio. A native
			// 300×200 sprite becomes 650×433 because the height is truncated.
			if(image.gameObject.activeInHierarchy){
				image.MakePixelPerfect();

				float heightRatio = (float)image.height / image.width;
				image.width = 650;
				image.height = (int)(650 * heightRatio);
			}

			// "9" means no custom label: the ok button then shows the localized confirm text and
			// the cancel button is hidden.
			if(!n.getBtn().Equals("9")){
				btn1.GetComponentInChildren<UILabel>().text = n.getBtn();
			} else {
				btn1.GetComponentInChildren<UILabel>().text = GameManager.Instance.getString("확인");
			}

			if(n.getBtn2().Equals("9")){
				btn2.SetActive(false);
			} else {
				btn2.GetComponentInChildren<UILabel>().text = n.getBtn2();
			}

			// etc "1" marks a handled entry. Every doCreate call in this class stores "1", so such
			// entries are greyed out with no image and no countdown.
			if(n.getEtc().Equals("1")){
				image.gameObject.SetActive(false);
				time.gameObject.SetActive(false);
				subject.color = SpongeUtils.HexToColor("636363");
				content.color = SpongeUtils.HexToColor("636363");
			} else {
				subject.color = SpongeUtils.HexToColor("434343");
				content.color = SpongeUtils.HexToColor("434343");

				// Remaining time to endCal, plus 5 ticks, is converted to whole seconds. With 2 h
				// 5 min 10 s left, timeDiff is 7510, which gives 125 minutes and 2 hours, and then
				// 5 minutes and 10 seconds after the modulo steps.
				long date1 = endCal.Ticks;
				long longNow = DateTime.Now.Ticks;
				long longDiff = date1 - longNow;
				longDiff = longDiff + 5;

				int timeDiff = (int) (longDiff / TimeSpan.TicksPerSecond);
				int diffInMinutes = timeDiff / 60;
				int diffInHours = diffInMinutes / 60;

				diffInMinutes %= 60;
				timeDiff %= 60;

				// From one hour up, only hours and minutes are shown, so the example above reads 2
				// hours 5 minutes.
				switch (diffInHours) {
				case 0:
					// Under one hour: minutes and seconds when both are nonzero, seconds alone
					// when minutes are 0, and minutes alone otherwise. Exactly 12:00 therefore
					// shows 12 minutes and 0:00 shows 0 minutes.
					if(diffInMinutes!=0 && timeDiff!=0){
						time.text = GameManager.Instance.getString("보관기간")+"\n" + diffInMinutes + GameManager.Instance.getString("분")+" " + timeDiff + GameManager.Instance.getString("초");
					} else if(diffInMinutes==0 && timeDiff!=0){
						time.text = GameManager.Instance.getString("보관기간")+"\n" + timeDiff + GameManager.Instance.getString("초");
					} else {
						time.text = GameManager.Instance.getString("보관기간")+"\n" + diffInMinutes + GameManager.Instance.getString("분");
					}
					break;

				default:
					time.text = GameManager.Instance.getString("보관기간")+"\n" + diffInHours + GameManager.Instance.getString("시간")+" " + diffInMinutes + GameManager.Instance.getString("분");
					break;
				}
			}

			// Each row's inner table is laid out before the outer table, so row heights are final
			// when the rows are stacked.
			child.GetComponent<UITable>().Reposition();
		}

		newsTable.Reposition();
	}

	/// <summary>
	/// Reads the handled entries saved as a JSON NewsList under "localnews" in encrypted prefs. A
	/// null deserialization result gives an empty list.
	/// </summary>
	public List<News> loadDataMine() {
		List<News> oldList = new List<News>();
			NewsList newsList = JsonReader.Deserialize<NewsList>(EncryptedPlayerPrefs.GetString("localnews"));

			if(newsList != null){
				oldList.AddRange(newsList.list);
			}

		return oldList;
	}

	/// <summary>
	/// Each call reads the whole stored list, puts the new entry first and writes everything back,
	/// so the newest handled item leads the local section.
	/// </summary>
	public void saveNews(News n) {
		List<News> lstNews2 = loadDataMine();
		lstNews2.Insert(0, n);

		NewsList newsList = new NewsList();

		newsList.list.AddRange(lstNews2);

		EncryptedPlayerPrefs.SetString("localnews", JsonWriter.Serialize(newsList));
	}

	/// <summary>
	/// Builds a News from the given fields and persists it. No id is set, so the entry keeps News's
	/// default id. Callers pass "9" for unused labels and "1" for etc to mark it handled.
	/// </summary>
	public void doCreate(string subject,string content,int type,string amount,int good,string qa1,string qa2,string btn,string btn2,string _name,
		int rank,int stat,int val,int chnum,string etc,string etc2){
		//게임 로컬에 뉴스 저장
		News news = new News();
		news.setSubject (subject);
		news.setContent (content);
		news.setType (type);
		news.setAmount (amount);
		news.setGood (good);
		news.setQa1 (qa1);
		news.setQa2 (qa2);
		news.setBtn (btn);
		news.setBtn2 (btn2);
		news.setName (_name);
		news.setRank (rank);
		news.setStat (stat);
		news.setVal (val);
		news.setChnum (chnum);
		news.setEtc (etc);
		news.setEtc2 (etc2);

		saveNews(news);
	}

	/// <summary>
	/// Advances the scripted dialogue by one line per click: the line for the current tkCount is
	/// shown, then tkCount is incremented. Mode 0 runs steps 0 to 13 and hides the panel at 13;
	/// mode 1 runs 0 to 12 and hides it at 12. Later clicks change nothing but still increment the
	/// counter. The idol speaks in 2da0ff and the player in 434343.
	/// </summary>
	public void talkClick(GameObject g){
		if (talkmode == 0) {
			try {
				if (tkCount == 0) {
					ani.gameObject.SetActive(true);
					DogamPage.setFaceImage(ani, 129, 1.2f);
					talkNameView.text = "??";
					talkNameView.color = SpongeUtils.HexToColor("2da0ff");
					talkView.text = GameManager.Instance.getString("안녕하세요, AAA님, 대표님이 되신 것을 환영해요!").Replace("AAA", gameScene.userName);
				} else if (tkCount == 1) {
					talkNameView.text = gameScene.userName;
					talkNameView.color = SpongeUtils.HexToColor("434343");
					talkView.text = GameManager.Instance.getString("아, 반가워. 혹시 기획부서 사람?");
				} else if (tkCount == 2) {
					talkNameView.text = "??";
					talkNameView.color = SpongeUtils.HexToColor("2da0ff");
					talkView.text = GameManager.Instance.getString("아니요 ^^ 저는 그냥 지나가던 아이돌이에요.");
				} else if (tkCount == 3) {
					talkNameView.text = gameScene.userName;
					talkNameView.color = SpongeUtils.HexToColor("434343");
					talkView.text = GameManager.Instance.getString("아 그렇구나..");
				} else if (tkCount == 4) {
					talkNameView.text = "??";
					talkNameView.color = SpongeUtils.HexToColor("2da0ff");
					talkView.text = GameManager.Instance.getString("대표님은 아직 소속 아이돌이 한명도 없으시죠?");
				} else if (tkCount == 5) {
					talkNameView.text = gameScene.userName;
					talkNameView.color = SpongeUtils.HexToColor("434343");
					talkView.text = GameManager.Instance.getString("뭐 그렇지.. 오늘 취임했거든.");
				} else if (tkCount == 6) {
					talkNameView.text = "??";
					talkNameView.color = SpongeUtils.HexToColor("2da0ff");
					talkView.text = GameManager.Instance.getString("그럼 지금은 기획팀에게 돈을 받아서 아이돌을 캐스팅 할 때네요!");
				} else if (tkCount == 7) {
					talkNameView.text = "??";
					talkNameView.color = SpongeUtils.HexToColor("2da0ff");
					talkView.text = GameManager.Instance.getString("기획팀의 메시지를 읽어보세요.");
				} else if (tkCount == 8) {
					talkNameView.text = gameScene.userName;
					talkNameView.color = SpongeUtils.HexToColor("434343");
					talkView.text = GameManager.Instance.getString("아 설명해줘서 고마워 ㅎㅎ 혹시 이름이?");
				} else if (tkCount == 9) {
					talkNameView.text = GameManager.Instance.getString("초아");
					talkNameView.color = SpongeUtils.HexToColor("2da0ff");
					talkView.text = GameManager.Instance.getString("제 이름은 아이. 초아에요. 언젠가 대표님이 유명해지면 절 꼭 찾아주세요.");
				} else if (tkCount == 10) {
					talkNameView.text = GameManager.Instance.getString("초아");
					talkNameView.color = SpongeUtils.HexToColor("2da0ff");
					talkView.text = GameManager.Instance.getString("그럼 건투를 빌어요 ^^");
				} else if (tkCount == 11) {
					ani.gameObject.SetActive(false);
					talkNameView.text = gameScene.userName;
					talkNameView.color = SpongeUtils.HexToColor("434343");
					talkView.text = GameManager.Instance.getString("착한 아이로구나.. 초아.. 언젠가 널 꼭 캐스팅 해주겠어!");
				} else if (tkCount == 12) {
					talkNameView.text = gameScene.userName;
					talkNameView.color = SpongeUtils.HexToColor("434343");
					talkView.text = GameManager.Instance.getString("자 그럼 기획팀의 메시지를 읽어볼까~");
				} else if (tkCount == 13) {
					talk_r.SetActive(false);
				}
			} catch (Exception e) {
				// Any exception in a dialogue step destroys the whole news page, not just the
				// panel.
				Destroy (gameObject);
			}
			tkCount++;
		} else if (talkmode == 1) {
			try {
				if (tkCount == 0) {
					talkNameView.text = gameScene.userName;
					talkNameView.color = SpongeUtils.HexToColor("434343");
					talkView.text = GameManager.Instance.getString("고마워. 네가 알려준 덕분이야");
				} else if (tkCount == 1) {
					talkNameView.text = GameManager.Instance.getString("초아");
					talkNameView.color = SpongeUtils.HexToColor("2da0ff");
					talkView.text = GameManager.Instance.getString("앞으로 AAA의 성장이 기대돼요. 참, 팀 배틀에 대해서 아시나요?").Replace("AAA", gameScene.teamName);
				} else if (tkCount == 2) {
					talkNameView.text = gameScene.userName;
					talkNameView.color = SpongeUtils.HexToColor("434343");
					talkView.text = GameManager.Instance.getString("아니 잘 모르겠어.");
				} else if (tkCount == 3) {
					talkNameView.text = GameManager.Instance.getString("초아");
					talkView.text = GameManager.Instance.getString("배틀 버튼으로 들어갈 수 있는데요, 팀 배틀을 통해 다른 아이돌 팀과 서로 경쟁할 수 있어요.");
				} else if (tkCount == 4) {
					talkNameView.text = gameScene.userName;
					talkNameView.color = SpongeUtils.HexToColor("434343");
					talkView.text = GameManager.Instance.getString("아 그래? 경쟁해서 얻는게 뭔데?");
				} else if (tkCount == 5) {
					talkNameView.text = GameManager.Instance.getString("초아");
					talkNameView.color = SpongeUtils.HexToColor("2da0ff");
					talkView.text = GameManager.Instance.getString("루비를 얻을 수 있어요! S급 멤버를 뽑을 수 있는 재화죠! 매일 얻을 수 있다구요~ ^^");
				} else if (tkCount == 6) {
					talkNameView.text = gameScene.userName;
					talkNameView.color = SpongeUtils.HexToColor("434343");
					talkView.text = GameManager.Instance.getString("헐, 당장 해봐야겠는걸?");
				} else if (tkCount == 7) {
					talkNameView.text = GameManager.Instance.getString("초아");
					talkNameView.color = SpongeUtils.HexToColor("2da0ff");
					talkView.text = GameManager.Instance.getString("후후, 배틀에서 대표님의 아이돌과 붙어보고 싶네요.");
				} else if (tkCount == 8) {
					talkNameView.text = gameScene.userName;
					talkNameView.color = SpongeUtils.HexToColor("434343");
					talkView.text = GameManager.Instance.getString("좋아^^ 내가 이기면 나한테 올래?");
				} else if (tkCount == 9) {
					talkNameView.text = GameManager.Instance.getString("초아");
					talkNameView.color = SpongeUtils.HexToColor("2da0ff");
					talkView.text = GameManager.Instance.getString("생각해보고요.");
				} else if (tkCount == 10) {
					talkNameView.text = GameManager.Instance.getString("초아");
					talkView.text = GameManager.Instance.getString("그럼 건투를 빌어요 ^^");
				} else if (tkCount == 11) {
					ani.gameObject.SetActive(false);
					talkNameView.text = gameScene.userName;
					talkNameView.color = SpongeUtils.HexToColor("434343");
					talkView.text = GameManager.Instance.getString("팀 배틀이라.. 좋았어! 이왕 대표가 된거 세계의 최고의 아이돌을 만들어보자!");
				} else if (tkCount == 12) {
					talk_r.SetActive(false);
				}
			} catch (Exception e) {
				Destroy (gameObject);
			}
			tkCount++;
		}
	}

	/// <summary>
	/// Handles both row buttons, using the GameObject name to tell ok from cancel. Data comes from
	/// a copy of that button's keep map. Each path ends by storing a handled copy, swapping it into
	/// lstNews and redrawing; the sale and audition paths also defer work to dialogs and videos.
	/// </summary>
	void okCancelClick(GameObject g) {
		
		Dictionary<string, string> keep = new Dictionary<string, string>(g.GetComponent<SpongeBtn>().keep);
		string subject = keep["news_subject"];
		string content = keep["news_content"];

		switch (g.name) {
			case "ok":

				// Type 6 costs money, so it is refused up front with a toast and sound when money
				// is below the amount, before any state is captured.
				if(int.Parse(keep["news_type"]) == 6 && gameScene.money < long.Parse(keep["news_amount"])){
					GameManager.Instance.Toast(GameManager.Instance.getString("돈이 부족합니다!"));
					GameManager.Instance.Effect_sound(Resources.Load("Sounds/"+SpongeUtils.getContryPath()+"sp_nomoney", typeof(AudioClip)) as AudioClip);
					return;
				}

				// Values captured here outlive this call: sellCh, auditionCh and the battle
				// callback read them after their own requests return.
				sellAmount = long.Parse(keep["news_amount"]);
				unityType = int.Parse(keep["news_type"]);
				sellChnum = keep["news_chnum"];
				sellNewsId = keep["news_id"];

				// In tutorial mode the scout button only works when exactly one other item has
				// been handled.
				if(isFirst && keep["news_btn"]!=null && keep["news_btn"].Equals(GameManager.Instance.getString("스카웃 하러 가기")) && firstClickCount != 1){
					GameManager.Instance.Toast(GameManager.Instance.getString("다른 뉴스들을 먼저 확인해주세요!"));
					return;
				}


				//배틀 로직 처리
				if(int.Parse(keep["news_type"]) == 14 || int.Parse(keep["news_type"]) == 18 || int.Parse(keep["news_type"]) == 24 
					|| int.Parse(keep["news_type"]) == 30 || int.Parse(keep["news_type"]) == 37){

					// Battle types 14, 18, 24, 30 and 37: only the opponent tokens are fixed into
					// the stored text, and the other tokens are left for loadData. The handled
					// copy is stored and swapped in, the delete request is sent, and the battle
					// page opens from its callback. This path returns early, so it skips the
					// experience and money logic below.
					subject = subject
						.Replace("eeheg", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEga(otherTeam))
						.Replace("eeher", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEulrl(otherTeam))
						.Replace("eehen", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEunnn(otherTeam))
						.Replace("eehew", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEwg(otherTeam))
						.Replace("eeh", "[b]" + otherTeam+"[/b]");

					content = content
						.Replace("eeheg", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEga(otherTeam))
						.Replace("eeher", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEulrl(otherTeam))
						.Replace("eehen", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEunnn(otherTeam))
						.Replace("eehew", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEwg(otherTeam))
						.Replace("eeh", "[b]" + otherTeam+"[/b]");

					doCreate(subject, content, int.Parse(keep["news_type"]), keep["news_amount"],
						int.Parse(keep["news_good"]), "9","9","9","9", keep["news_name"],
						int.Parse(keep["news_rank"]), 9, int.Parse(keep["news_val"]), 
						int.Parse(keep["news_chnum"]), "1", "9");

					// Removing and reinserting at the same index keeps news_position correct for
					// every other row.
					lstNews.RemoveAt(int.Parse(keep["news_position"]));

					News news2 = new News();
					news2.setSubject(subject);
					news2.setContent(content);
					news2.setType(int.Parse(keep["news_type"]));
					news2.setAmount(keep["news_amount"]);
					news2.setGood(int.Parse(keep["news_good"]));
					news2.setQa1("9");
					news2.setQa2("9");
					news2.setBtn("9");
					news2.setBtn2("9");

					news2.setName(keep["news_name"]);
					news2.setRank(int.Parse(keep["news_rank"]));
					news2.setStat(9);
					news2.setVal(int.Parse(keep["news_val"]));
					news2.setChnum(int.Parse(keep["news_chnum"]));
					news2.setEtc("1");
					news2.setEtc2("9");
					
					lstNews.Insert(int.Parse(keep["news_position"]), news2);

					loadData();

					// Each listed case assigns its own number, so temType ends up equal to the
					// battle type.
					switch (int.Parse(keep["news_type"])) {
					case 14:
						temType = 14;
						break;
					case 18:
						temType = 18;
						break;
					case 24:
						temType = 24;
						break;
					case 30:
						temType = 30;
						break;
					case 37:
						temType = 37;
						break;
					}

					string strUrl2 = "http://203.0.113.10/News.php?Type=delete_news&qID=" + gameScene.qID + "&qNum=" + sellNewsId;

					GameManager.Instance.WebConnect(strUrl2, delegate(string result) {
						// No battle page opens while the player has no placed members; the news
						// item has already been stored as handled and deleted at that point.
						if(gameScene.memberMap.Count==0){
							GameManager.Instance.Chat(GameManager.Instance.getString("배치한 멤버가 한명도 없어서 배틀에 나갈 수 없어.. 멤버 메뉴에 가서 멤버를 배치하자!"));
							return;
						}

						// The battle page gets this page as newsPage, which lets it call setResult
						// here later.
						GameObject battlePage = Instantiate((GameObject)Resources.Load("Prefabs/battlePage"));
						battlePage.name = "battlePage";
						battlePage.transform.parent = Camera.main.transform;
						battlePage.transform.localScale = Vector3.one;
						battlePage.transform.localPosition = Vector3.zero;

						battlePage.GetComponent<BattlePage>().gameScene = gameScene;
						battlePage.GetComponent<BattlePage>().temType = temType;
						battlePage.GetComponent<BattlePage>().newsPage = this;
					});


					return;
				}

				// Two tutorial subjects start the dialogue. The first sets talkmode 0 and shows
				// the player's opening line. The second shows the idol's face and first line and
				// sets talkmode 1. Both reset tkCount, so talkClick starts at step 0.
				if (keep["news_subject"]!=null && !string.IsNullOrEmpty(keep["news_subject"]) && keep["news_subject"].Contains(GameManager.Instance.getString("대표로 취임"))) {
					talkNameView.text = gameScene.userName;
					talkView.text = GameManager.Instance.getString("여기가 내 사무실인가..");
					talkmode = 0;
					tkCount = 0;
					talk_r.SetActive(true);
					ani = talk_r.transform.Find("ani").GetComponent<SpriteAni>();
				} else if (keep["news_subject"]!=null && !string.IsNullOrEmpty(keep["news_subject"]) &&  keep["news_subject"].Contains(GameManager.Instance.getString("목표는 국내 아이돌 원탑"))) {
					ani = talk_r.transform.Find("ani").GetComponent<SpriteAni>();
					ani.gameObject.SetActive(true);
					DogamPage.setFaceImage(ani, 129, 1.2f);
					talkNameView.text = GameManager.Instance.getString("초아");
					talkNameView.color = SpongeUtils.HexToColor("2da0ff");
					talkView.text = GameManager.Instance.getString("앗 대표님, 드디어 아이돌을 데뷔시키셨네요. 축하드려요!");
					talkmode = 1;
					tkCount = 0;
					talk_r.SetActive(true);
				}

				// Every ok path that gets this far counts as handled, including sales and
				// auditions whose confirm dialog comes later.
				isChanged = true;
				firstClickCount++;
				int getMoney = 0;

				// getMoney is sent as qType: 1 for types 2, 12, 32 and 46, which show the ruby
				// sprite, and 0 for everything else, which shows the money sprite.
				switch (int.Parse(keep["news_type"])) {
				case 1:
					rubyImage.GetComponent<UI2DSprite>().sprite2D = money2;
					getMoney = 0;
					break;
				case 2:
					rubyImage.GetComponent<UI2DSprite>().sprite2D = ruby;
					getMoney = 1;
					break;
				case 10:
					rubyImage.GetComponent<UI2DSprite>().sprite2D = money2;
					getMoney = 0;
					break;
				case 12:
					rubyImage.GetComponent<UI2DSprite>().sprite2D = ruby;
					getMoney = 1;
					break;
				case 32:
					rubyImage.GetComponent<UI2DSprite>().sprite2D = ruby;
					getMoney = 1;
					break;
				case 46:
					rubyImage.GetComponent<UI2DSprite>().sprite2D = ruby;
					getMoney = 1;
					break;
				default:
					rubyImage.GetComponent<UI2DSprite>().sprite2D = money2;
					getMoney = 0;
					break;
				}

				int minor = 0;

				// minor is sent as qMinor and is 1 only when good is 2.
				switch (int.Parse(keep["news_good"])) {
				case 1:
					minor = 0;
					break;
				case 2:
					minor = 1;
					break;
				default:
					minor = 0;
					break;
				}

				// Local experience gain: type 10 adds 1, the listed types add news_val and all
				// others add 10. Reaching maxExp sets exp to 0 and levels up, discarding any
				// overflow. For example, level 3 needs 12, so 5 plus 10 gives 15, which becomes
				// level 4 with exp 0 and a requirement of 20.
				if (int.Parse(keep["news_type"]) == 10) {
					gameScene.exp += 1;
					gameScene.maxExp = (gameScene.level*gameScene.level)+gameScene.level;

					if(gameScene.exp >= gameScene.maxExp){
						gameScene.exp = 0;
						gameScene.level += 1;
						levelTitle = PackagePage.getTeamTitle(gameScene.level);
						levelView.text = "Lv. "+gameScene.level+" "+levelTitle;
						gameScene.maxExp = (gameScene.level*gameScene.level)+gameScene.level;
					}

					progressBar.value = (float)gameScene.exp / gameScene.maxExp;
					percent.text = string.Format("{0:P}", progressBar.value);
				} else if (int.Parse(keep["news_type"]) == 3 || int.Parse(keep["news_type"]) == 15 || 
					int.Parse(keep["news_type"]) == 16 || int.Parse(keep["news_type"]) == 17 || 
					int.Parse(keep["news_type"]) == 19 || int.Parse(keep["news_type"]) == 20 ||
					int.Parse(keep["news_type"]) == 21 || int.Parse(keep["news_type"]) == 22 || 
					int.Parse(keep["news_type"]) == 25 || int.Parse(keep["news_type"]) == 26 ||
					int.Parse(keep["news_type"]) == 27 || int.Parse(keep["news_type"]) == 28 || 
					int.Parse(keep["news_type"]) == 31 || int.Parse(keep["news_type"]) == 32 ||
					int.Parse(keep["news_type"]) == 33 || int.Parse(keep["news_type"]) == 34 || 
					int.Parse(keep["news_type"]) == 35 || int.Parse(keep["news_type"]) == 38 ||
					int.Parse(keep["news_type"]) == 39 || int.Parse(keep["news_type"]) == 40 ||
					int.Parse(keep["news_type"]) == 41 || int.Parse(keep["news_type"]) == 42 ||
					int.Parse(keep["news_type"]) == 44 || int.Parse(keep["news_type"]) == 45 ||
					int.Parse(keep["news_type"]) == 46){

					// The listed types also trigger the rating prompt before their experience is
					// applied.
					GameManager.Instance.showRatingPopup(GameManager.Instance.getString("뉴스 잘 보셨나요 대표님?~[e9007e]마켓에 좋은 리뷰(5점)을 남겨주시면 좋은 일[-]이 일어날지도 몰라요~부탁드려요~ (*´∇｀*)"));

					gameScene.exp += int.Parse(keep["news_val"]);
					gameScene.maxExp = (gameScene.level*gameScene.level)+gameScene.level;

					if(gameScene.exp >= gameScene.maxExp){
						gameScene.exp = 0;
						gameScene.level += 1;
						levelTitle = PackagePage.getTeamTitle(gameScene.level);
						levelView.text = "Lv. "+gameScene.level+" "+levelTitle;
						gameScene.maxExp = (gameScene.level*gameScene.level)+gameScene.level;
					}

					progressBar.value = (float)gameScene.exp / gameScene.maxExp;
					percent.text = string.Format("{0:P}", progressBar.value);
				} else {
					// Default gain of 10 for any type not named above, including the money and
					// ruby rewards.
					gameScene.exp += 10;
					gameScene.maxExp = (gameScene.level*gameScene.level)+gameScene.level;

					if(gameScene.exp >= (gameScene.maxExp)){
						gameScene.exp = 0;
						gameScene.level += 1;
						levelTitle = PackagePage.getTeamTitle(gameScene.level);
						levelView.text = "Lv. "+gameScene.level+" "+levelTitle;
					}

					progressBar.value = (float)gameScene.exp / gameScene.maxExp;
					percent.text = string.Format("{0:P}", progressBar.value);
				}

				// Type 5 is a sale. The confirm text mentions a video only when the content lacks
				// the prepaid marker and a rewarded video is loaded. The method returns
				// afterwards, so the shared code below does not run for sales.
				if(int.Parse(keep["news_type"]) == 5){
					_name = keep["news_name"];
					string resultPopup = string.Empty;
					if(!keep["news_content"].Contains("선입금") && GoogleMobileAds.Api.RewardBasedVideoAd.Instance.IsLoaded()){
						resultPopup = GameManager.Instance.getString("정말 이적시키겠습니까?")+" "+GameManager.Instance.getString("게임 동영상을 한편 보시고 나면 이적 절차가 끝나서 돈을 받을 수 있습니다.[e9007e]동영상에 집중해주세요~");
					} else {
						resultPopup = GameManager.Instance.getString("정말 이적시키겠습니까?");
					}
					// On confirm, the sale runs after a completed video through VideoRewarded, or
					// immediately through sellCh. The handled copy is stored and swapped in right
					// away, before either request finishes.
					GameManager.Instance.Dialog(GameManager.Instance.getString("이적 확인"), resultPopup,delegate {
						if(!keep["news_content"].Contains(GameManager.Instance.getString("선입금")) && GoogleMobileAds.Api.RewardBasedVideoAd.Instance.IsLoaded()){
							unityType = 5;
							GameManager.Instance.ShowVideo(gameObject.name);
						} else {
							sellCh();
						}

						// The stored text starts with the raw "ch" and "chen" tokens so that
						// loadData fills in the idol's name each time it is drawn.
						doCreate("ch, "+GameManager.Instance.getString("AAA에 이적").Replace("AAA", (sellAmount).numToHan()), 
							"chen "+GameManager.Instance.getString("이적료 AAA에 네오 엔터테인먼트를 떠나게 되었다.").Replace("AAA", (sellAmount).numToHan()),
							int.Parse(keep["news_type"]), keep["news_amount"],
							int.Parse(keep["news_good"]), "9","9","9","9", keep["news_name"],
							int.Parse(keep["news_rank"]), 9, int.Parse(keep["news_val"]), 
							int.Parse(keep["news_chnum"]), "1", "9");

						lstNews.RemoveAt(int.Parse(keep["news_position"]));

						News news2 = new News();
						news2.setSubject("ch, "+GameManager.Instance.getString("AAA에 이적").Replace("AAA", (sellAmount).numToHan()));
						news2.setContent("chen "+GameManager.Instance.getString("이적료 AAA에 네오 엔터테인먼트를 떠나게 되었다.").Replace("AAA", (sellAmount).numToHan()));
						news2.setType(int.Parse(keep["news_type"]));
						news2.setAmount(keep["news_amount"]);
						news2.setGood(int.Parse(keep["news_good"]));
						news2.setQa1("9");
						news2.setQa2("9");
						news2.setBtn("9");
						news2.setBtn2("9");

						news2.setName(keep["news_name"]);
						news2.setRank(int.Parse(keep["news_rank"]));
						news2.setStat(9);
						news2.setVal(int.Parse(keep["news_val"]));
						news2.setChnum(int.Parse(keep["news_chnum"]));
						news2.setEtc("1");
						news2.setEtc2("9");

						lstNews.Insert(int.Parse(keep["news_position"]), news2);

						loadData();
					});

					return;
				} else if (int.Parse(keep["news_type"]) == 6) {
					rank = int.Parse(keep["news_rank"]);
					_name = keep["news_name"];

					string resultPopup = string.Empty;
					if(rank >= 3 && GoogleMobileAds.Api.RewardBasedVideoAd.Instance.IsLoaded()){
						resultPopup = GameManager.Instance.getString("정말 영입하시습니까?")+" "+GameManager.Instance.getString("게임 동영상을 한편 보시고 나면 영입할 수 있습니다.[e9007e]동영상에 집중해주세요~");
					} else {
						resultPopup = GameManager.Instance.getString("정말 영입하시습니까?");
					}

					GameManager.Instance.Dialog(GameManager.Instance.getString("영입 확인"), resultPopup,delegate {
						if(int.Parse(keep["news_rank"]) >= 3){
							if(GoogleMobileAds.Api.RewardBasedVideoAd.Instance.IsLoaded()){

								GameManager.Instance.Toast(GameManager.Instance.getString("동영상을 스킵하시면 오디션에 성공할 수 없습니다! 동영상에 집중해주세요!!"));

								unityType = 6;
								GameManager.Instance.ShowVideo(gameObject.name);
							} else {
								auditionCh(lstNews);
							}
						} else {
							auditionCh(lstNews);
						}

						// auChAmount and auChPosition are assigned after the audition request has
						// been started and are read by viewDialog.
						auChAmount = keep["news_amount"];
						auChPosition = int.Parse(keep["news_position"]);

						loadData();
					});

					return;
				} else {
					// Every other type credits its amount through update_money, which carries the
					// type flag, the locally updated level and exp, and minor.
					string amount = keep["news_amount"];

					// Key is an MD5 of qID, the amount string and a fixed suffix, so the amount in
					// the URL must be exactly the string that was hashed.
					string hashCode = IntroScene.Md5Sum(gameScene.qID + amount + "HASH_SALT_PLACEHOLDER");
					string updateMoneyUrl = "http://203.0.113.10/Member.php?Type=update_money&qID=" + gameScene.qID + "&qMoney=" + amount + "&qType=" + getMoney
						+ "&qLevel=" + gameScene.level + "&qExp=" + gameScene.exp + "&qMinor=" + minor + "&Key=" + hashCode;

					string strUrl2 = "http://203.0.113.10/News.php?Type=delete_news&qID=" + gameScene.qID + "&qNum=" + keep["news_id"];

					// On an ok response, good items play a coin sound and fade and scale the
					// reward icon to three times its size over 0.5 s, then the header is refreshed
					// from the response fields.
					GameManager.Instance.WebConnect(updateMoneyUrl, delegate(string result) {
						if (result.Contains("ok")) {

							if(int.Parse(keep["news_good"]) == 1){
								GameManager.Instance.Effect_sound(Resources.Load("Sounds/s_coin2", typeof(AudioClip)) as AudioClip);

								if(rubyImage!=null){
									rubyImage.gameObject.SetActive(true);
									rubyImage.GetComponent<UI2DSprite>().alpha = 1f;
									TweenAlpha.Begin(rubyImage.gameObject, 0.5f, 0f);
									rubyImage.DOScale(Vector3.one*3f, 0.5f);
								}
							}

							try {
								if (result.Contains("ok")){
									isChanged = true;

									string[] values = result.Split('◀');

									try {
										gameScene.money = (long)decimal.Parse(values[1], System.Globalization.NumberStyles.Float);
										gameScene.cash = int.Parse(values[2]);
										gameScene.level = int.Parse(values[4]);
										gameScene.exp = long.Parse(values[5]);
									} catch (Exception e){
									}

									MoneyNum.text = gameScene.money.numToHan();
									levelView.text = "Lv. "+gameScene.level+" "+PackagePage.getTeamTitle(gameScene.level);

									gameScene.maxExp = (gameScene.level*gameScene.level)+gameScene.level;

									if(progressBar!=null){
										progressBar.value = (float)gameScene.exp / gameScene.maxExp;
										percent.text = string.Format("{0:P}", progressBar.value);

										RubyNum.SetNum(gameScene.cash);
									}
								} else {
									isChanged = true;
									GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
									return;
								}
							} catch(Exception e){
								isChanged = true;
								GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
							}
						}

						// The delete request is sent after any response, success or not.
						GameManager.Instance.WebConnect(strUrl2, null);
					});
				}

				// The scout and expand buttons close this page and open the matching page once a
				// 0.8 s tween finishes, which gives the code below time to store the handled copy
				// first.
				if (keep["news_btn"]!=null) {
					if (keep["news_btn"].Equals(GameManager.Instance.getString("스카웃 하러 가기"))) {
						transform.DOLocalMoveZ(0, 0.8f, false).OnComplete(()=>{
							Destroy (gameObject);
							GameObject scoutPage = Instantiate((GameObject)Resources.Load("Prefabs/scoutPage"));
							scoutPage.name = "scoutPage";
							scoutPage.transform.parent = Camera.main.transform;
							scoutPage.transform.localScale = Vector3.one;
							scoutPage.transform.localPosition = Vector3.zero;

							scoutPage.GetComponent<ScoutPage>().gameScene = gameScene;
							scoutPage.GetComponent<ScoutPage>().isFirst = true;
							scoutPage.GetComponent<ScoutPage>().isChanged = true;
						});
					} else if (keep["news_btn"].Equals(GameManager.Instance.getString("증설 하러 가기"))) {
						transform.DOLocalMoveZ(0, 0.8f, false).OnComplete(()=>{
							Destroy (gameObject);
							GameObject shopPage = Instantiate((GameObject)Resources.Load("Prefabs/shopPage"));
							shopPage.name = "shopPage";
							shopPage.transform.parent = Camera.main.transform;
							shopPage.transform.localScale = Vector3.one;
							shopPage.transform.localPosition = Vector3.zero;

							shopPage.GetComponent<ShopPage>().gameScene = gameScene;
							shopPage.GetComponent<ShopPage>().isShow = true;
						});
					}
				}

				// Opponent tokens are fixed now; the remaining tokens stay raw for loadData.
				subject = subject
					.Replace("eeheg", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEga(otherTeam))
					.Replace("eeher", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEulrl(otherTeam))
					.Replace("eehen", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEunnn(otherTeam))
					.Replace("eehew", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEwg(otherTeam))
					.Replace("eeh", "[b]" + otherTeam+"[/b]");

				content = content
					.Replace("eeheg", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEga(otherTeam))
					.Replace("eeher", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEulrl(otherTeam))
					.Replace("eehen", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEunnn(otherTeam))
					.Replace("eehew", "[b]" + otherTeam+"[/b]" + SpongeUtils.getEwg(otherTeam))
					.Replace("eeh", "[b]" + otherTeam+"[/b]");

				// Some types get summary text in place of the original: type 3 by keyword, 11 for
				// the venue change, 1 for two keywords, and 2 always. Any other item keeps its
				// original subject and content.
				switch (int.Parse(keep["news_type"])) {
				case 3:
					if(subject.Contains("합숙")){
						subject = GameManager.Instance.getString("mm, 합숙 성황리에 종료");
						content = GameManager.Instance.getString("최근 합숙을 떠난 mmen 합숙이 끝난 후 " +
							"앞으로 나아가야 할 방향에 대한 목적을 확인 했으며 ccew의 깊은 대화를 통해 경험을 쌓았다고 했다.");
					} else if(subject.Contains("잡상인")){
						subject = GameManager.Instance.getString("mm, 게임 동영상 시청으로 돈독해져");
						content = GameManager.Instance.getString("최근 계속된 공연으로 피로가 누적된 " +
							"mm의 멤버들은 cc의 추천에 의해 잡상인 A의 게임 동영상을 시청한 후 피로를 회복했다고 전했다. " +
							"의외로 몹시 재밌었다는 후문.");
					} else if (subject.Contains(GameManager.Instance.getString("레크레이션"))) {
						subject = GameManager.Instance.getString("mm, 레크레이션 강사에게 한 수 배우다.");
						
						// This local random is drawn separately from the field of the same name.
						// Values 1 and 2 pick the first two lectures and 0 falls to the default.
						int random = UnityEngine.Random.Range(0, 3);

						switch (random) {
						case 1:
							content = GameManager.Instance.getString("mmen 오늘 오후 " +
								"레크레이션 강사에게 자기계발에 대한 강좌를 들었다. " +
								"mm의 멤버 chen 강의를 듣고 나서 좀 더 부지런해질 수 있었다고 한다.");
							break;
						case 2:
							content = GameManager.Instance.getString("mmen 오늘 오후 " +
								"레크레이션 강사에게 SNS 관련 강좌를 들었다. " +
								"생각없는 SNS의 사용이 아이돌에게 얼마나 큰 치명상이 될 수 있는지에 대해 들은 " +
								"mm의 멤버들은 한층 더 성숙해졌다.");
							break;
						default:
							content = GameManager.Instance.getString("mmen 오늘 오후 " +
								"레크레이션 강사에게 아이돌의 예절에 관련된 강좌를 들었다.<br>" +
								"<br>" +
								"강좌가 끝난 후 mm의 멤버들은 한층 더 예의바른 모습이 되었다고 한다.");
							break;
						}
					} else {
						subject = GameManager.Instance.getString("mm, 경험을 얻다");
						content = GameManager.Instance.getString("mmen 팀 경험치를 AAA만큼 얻었다").Replace("AAA", keep["news_val"]);
					}
					break;
				case 11:
					if(subject.Contains(GameManager.Instance.getString("공연장 크기 변경"))){
						subject = GameManager.Instance.getString("cc, 공연장 방문");
						content = GameManager.Instance.getString("최근 네오 엔터테인먼트의 대표가 된 ccen mm의 공연장을 방문하여 콘서트 기획팀과 증설에 관한 이야기를 나누었다. " +
							"mm의 인기에 따라 공연장을 더욱 증설될 것으로 보인다.");
					}
					break;
				case 1:
					if(subject.Contains(GameManager.Instance.getString("과징금을"))){
						subject = GameManager.Instance.getString("mm, 과징금을 물다.");
						content = GameManager.Instance.getString("mmen [b]한국 아이돌 협회[/b]에 과징금 100만원을 냈다.");
					} else if(subject.Contains(GameManager.Instance.getString("유명 배우 A씨"))){
						content = GameManager.Instance.getString("당신은 기획팀에게 AAA을 받았다.").Replace("AAA", (long.Parse(keep["news_amount"])).numToHan());
					}
					break;
				case 2:
					// The stored ruby message shows the raw amount string without formatting.
					content = GameManager.Instance.getString("당신은 기획팀에게 루비 AAA개를 받았다.").Replace("AAA", keep["news_amount"]);
					break;
				}

				// Same handled-copy swap as the other paths. The handled copy keeps the clicked
				// item's type, amount and name, and its buttons are disabled with "9".
				doCreate(subject, content, int.Parse(keep["news_type"]), keep["news_amount"],
					int.Parse(keep["news_good"]), "9","9","9","9",keep["news_name"],
					int.Parse(keep["news_rank"]), 9, int.Parse(keep["news_val"]), int.Parse(keep["news_chnum"]),
					"1", "9");

				lstNews.RemoveAt(int.Parse(keep["news_position"]));

				News news3 = new News();
				news3.setSubject(subject);
				news3.setContent(content);
				news3.setType(int.Parse(keep["news_type"]));
				news3.setAmount(keep["news_amount"]);
				news3.setGood(int.Parse(keep["news_good"]));
				news3.setQa1("9");
				news3.setQa2("9");
				news3.setBtn("9");
				news3.setBtn2("9");

				news3.setName(keep["news_name"]);
				news3.setRank(int.Parse(keep["news_rank"]));
				news3.setStat(9);
				news3.setVal(int.Parse(keep["news_val"]));
				news3.setChnum(int.Parse(keep["news_chnum"]));
				news3.setEtc("1");
				news3.setEtc2("9");
				
				lstNews.Insert(int.Parse(keep["news_position"]), news3);

				loadData();

				break;

			// Cancel grants nothing. It rewrites transfer offers and audition requests into
			// refusal texts, stores and swaps the handled copy, then deletes the original without
			// waiting for the response.
			case "cancel":
				string subject1 = keep["news_subject"];
				string content1 = keep["news_content"];

				// The transfer refusal names the agency chosen when the row was drawn, taken from
				// news_tt.
				if(subject1.Contains(GameManager.Instance.getString("이적 제의"))){
					subject1 = GameManager.Instance.getString("AAA에 접근금지 조치").Replace("AAA", keep["news_tt"]);
					content1 = GameManager.Instance.getString("mmen ch에 대한 이적 제의를 한 AAA에 대해 접근금지 조치를 내렸다." +
						"cc 대표는 cher 이적시킬 생각이 전혀 없다고 못박았다.").Replace("AAA", keep["news_tt"]);
				} else if(subject1.Contains(GameManager.Instance.getString("오디션 신청"))){
					subject1 = GameManager.Instance.getString("mm, ch에 불합격 통지");
					content1 = GameManager.Instance.getString("mmen 최근 오디션을 신청한 cher 결국 영입하지 않기로 결정했다.");
				}

				// Cancelling counts toward the tutorial total just as ok does.
				firstClickCount++;

				doCreate(subject1, content1, int.Parse(keep["news_type"]), keep["news_amount"],
					int.Parse(keep["news_good"]), "9","9","9","9", keep["news_name"],
					int.Parse(keep["news_rank"]), 9, int.Parse(keep["news_val"]), 
					int.Parse(keep["news_chnum"]), "1","9");

				lstNews.RemoveAt(int.Parse(keep["news_position"]));

				News news4 = new News();
				news4.setSubject(subject1);
				news4.setContent(content1);
				news4.setType(int.Parse(keep["news_type"]));
				news4.setAmount(keep["news_amount"]);
				news4.setGood(int.Parse(keep["news_good"]));
				news4.setQa1("9");
				news4.setQa2("9");
				news4.setBtn("9");
				news4.setBtn2("9");

				news4.setName(keep["news_name"]);
				news4.setRank(int.Parse(keep["news_rank"]));
				news4.setStat(9);
				news4.setVal(int.Parse(keep["news_val"]));
				news4.setChnum(int.Parse(keep["news_chnum"]));
				news4.setEtc("1");
				news4.setEtc2("9");

				lstNews.Insert(int.Parse(keep["news_position"]), news4);

				loadData();

				string strUrl3 = "http://203.0.113.10/News.php?Type=delete_news&qID=" + gameScene.qID + "&qNum=" + keep["news_id"];

				GameManager.Instance.WebConnect(strUrl3, null);

				isChanged = true;
				break;
		}
	}

	/// <summary>
	/// Result codes 777 and 8 reload money and news from the server; any other code is ignored.
	/// </summary>
	public void setResult(int resultCode){
		switch (resultCode) {
		case 777:
			reload ();
			break;
		case 8:
			reload ();
			break;
		}
	}

	/// <summary>
	/// Called when a rewarded video finishes. A request made under a different object name is
	/// ignored, because ShowVideo was given this page's object name.
	/// </summary>
	public void VideoRewarded(string videoRequestObject){
		if(!videoRequestObject.Equals(gameObject.name)) { return; }

		// unityType is cleared before resuming, so a second reward call does not repeat the sale
		// or audition.
		switch (unityType) {
		case 5:
			unityType = 0;
			sellCh();
			break;
		case 6:
			unityType = 0;
			auditionCh(lstNews);
			break;
		}
	}

	/// <summary>
	/// Pays for an audition through update_money with qType 0 and qMinor 1, hashing qID with
	/// sellAmount. On success it refreshes the header and opens viewDialog after a 0.3 s tween. The
	/// list argument is not read.
	/// </summary>
	void auditionCh(List<News> lstNews){
		string ccode = IntroScene.Md5Sum(gameScene.qID+""+sellAmount+"HASH_SALT_PLACEHOLDER");
		string url = "http://203.0.113.10/Member.php?Type=update_money&qID=" + gameScene.qID + "&qMoney=" + sellAmount + "&qType=0"
			+ "&qLevel=" + gameScene.level + "&qExp=" + gameScene.exp + "&qMinor=1&Key=" + ccode;
		string strUrl2 = "http://203.0.113.10/News.php?Type=delete_news&qID=" + gameScene.qID + "&qNum=" + sellNewsId;

		// The coin sound and isChanged happen on any response; only the ok branch parses values
		// and moves on to the idol roll.
		GameManager.Instance.WebConnect(url, delegate(string result) {
			GameManager.Instance.Effect_sound(Resources.Load("Sounds/s_coin2", typeof(AudioClip)) as AudioClip);
			isChanged = true;
			
			try {
				if (result.Contains("ok")){
					string[] values = result.Split('◀');
					
					try {
						gameScene.money = (long)decimal.Parse(values[1], System.Globalization.NumberStyles.Float);
						gameScene.cash = int.Parse(values[2]);
						gameScene.level = int.Parse(values[4]);
						gameScene.exp = long.Parse(values[5]);
					} catch (Exception e){
					}
					
					MoneyNum.text = gameScene.money.numToHan();
					levelView.text = "Lv. "+gameScene.level+" "+PackagePage.getTeamTitle(gameScene.level);
					
					gameScene.maxExp = (gameScene.level*gameScene.level)+gameScene.level;
					
					progressBar.value = (float)gameScene.exp / gameScene.maxExp;
					percent.text = string.Format("{0:P}", progressBar.value);
					
					RubyNum.SetNum(gameScene.cash);
					
					// The tween on rubyImage serves only as a 0.3 s delay before rolling the idol.
					rubyImage.DOLocalMoveZ(0, 0.3f, false).OnComplete(()=>{
						viewDialog();
					});
					
					GameManager.Instance.WebConnect(strUrl2, null);
				}
			} catch (Exception e){
				// A parse or display failure here shows a network toast and destroys the page.
				isChanged = true;
				GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
				Destroy(gameObject);
			}
		});
	}

	/// <summary>
	/// Opens a long help dialog under the main camera with the stat explanations.
	/// </summary>
	void InfoClick(GameObject obj){

		GameObject helpDialog = Instantiate((GameObject)Resources.Load("Prefabs/AlertDialogLong"));
		helpDialog.name = "AlertDialogLong";
		// The prefab's local position is saved before reparenting and restored afterwards, so the
		// new parent does not shift it.
		Vector3 pos1 = helpDialog.transform.localPosition;
		helpDialog.transform.parent = Camera.main.transform;
		helpDialog.transform.localScale = Vector3.one;
		helpDialog.transform.localPosition = pos1;
		
		helpDialog.transform.Find("Child/top_txt").GetComponent<UILabel>().text = GameManager.Instance.getString("스탯 설명");
		helpDialog.transform.Find("Child/Scroll/Table/text1").GetComponent<UILabel>().color = Color.white;
		helpDialog.transform.Find("Child/Scroll/Table/text1").GetComponent<UILabel>().text = 
			"[000000]"+GameManager.Instance.getString("º외모 : 캐릭터를 2, 4번째 자리에 배치하면 가중치가 붙습니다.\n\n" +
			"º춤 : 캐릭터를 1, 5번째 자리에 배치하면 가중치가 붙습니다.\n\n" +
			"º보컬 : 캐릭터를 3번째 자리에 배치하면 가중치가 붙습니다.\n\n" +
			"º체력 : 보스전에서 우리팀의 총 체력이 됩니다.\n\n" +
			"º인내심 : 미공개\n\n" +
			"º도덕심 : 10 미만일 경우 공연하다 갑자기 나가버리는 경우가 생깁니다.\n\n" +
			"º팀워크 : 배틀 시 2배의 보너스 스탯 효과를 받을 수 있습니다.")+"\n\n"+
				GameManager.Instance.getString("º호감도 : 호감도 1당 스탯합이 1 증가합니다. 캐릭터 1명당 호감도를 100까지 올릴 수 있습니다.\n\n" +
				"º초월 : 10단계 까지 같은 캐릭터로 초월할 수 있으며 초월 할 때 마다 능력치가 크게 상승합니다. " +
				"[e9007e]SS급은 S급보다 초월 시 상승하는 능력치의 폭이 압도적입니다.[-]\n\n" +
				"º총합 : 외모, 춤, 보컬, 체력, 인내심, 도덕심, 팀워크 수치의 합산 수치입니다.\n\n" +
				"º활용 : 자리 배치와 스킬 전략을 잘짜서 공연에 나가면 캐릭터의 스탯합에 따라 클릭 당 공연 수익이 천차만별로 달라집니다!");
		helpDialog.transform.Find("Child/YesBtn/text").GetComponent<UILabel>().text = GameManager.Instance.getString("확인");

		helpDialog.transform.Find("Child/Scroll/Table/image").gameObject.SetActive(false);
		helpDialog.transform.Find("Child/Scroll/Table/text2").gameObject.SetActive(false);
		helpDialog.transform.Find("Child/Scroll/Table").GetComponent<UITable>().Reposition();
	}

	/// <summary>
	/// Rolls the audition idol, sends it to the server, and on success shows the result panel and
	/// stores the handled audition entry. Rank, sellAmount, auChAmount and auChPosition must
	/// already be set by the click.
	/// </summary>
	void viewDialog(){
		int statD = 0;
		int statE = 0;
		int statF = 0;
		int statG = 0;
		int skill = 0;
		int face = 0;
		string title = string.Empty;
		int sound = 0;
		
		GameManager.Instance.Effect_sound(Resources.Load("Sounds/s_card_get", typeof(AudioClip)) as AudioClip);
		
		// Seven independent rolls from 0 to 9, one per stat.
		int i = UnityEngine.Random.Range(0, 10);
		int j = UnityEngine.Random.Range(0, 10);
		int k = UnityEngine.Random.Range(0, 10);
		int l = UnityEngine.Random.Range(0, 10);
		int m = UnityEngine.Random.Range(0, 10);
		int m2 = UnityEngine.Random.Range(0, 10);
		int m3 = UnityEngine.Random.Range(0, 10);

		// Each stat is (roll + 1) × rank. Rank 1 gives 1 to 10 and rank 4 gives 4 to 40; rank 3
		// with a roll of 6 gives 21.
		int statA = (i+1)*rank;
		int statB = (j+1)*rank;
		int statC = (k+1)*rank;
		statD = (l+1)*rank;
		statE = (m+1)*rank;
		statF = (m2+1)*rank;
		statG = (m3+1)*rank;
		
		int r = 0;
		
		// The rank picks the skill range and the face pool. Rank 1 has 7 faces, rank 2 has 14,
		// rank 3 has 16 and rank 4 has 11.
		switch (rank) {
		case 1:
			int min = 278;
			int max = 279;
			// Scales Random.value by max - min + 1 and adds min, giving 278 or 279 for rank 1.
			// Face 11 forces 279.
			skill =  (int)(UnityEngine.Random.value * (max - min + 1)) + min;
			
			r = UnityEngine.Random.Range(0, 7);

			switch (r) {
			case 0:
				face = 0;
				break;
			case 1:
				face = 3;
				break;
			case 2:
				face = 9;
				break;
			case 3:
				face = 11;
				skill = 279;
				break;
			case 4:
				face = 18;
				break;
			case 5:
				face = 25;
				break;
			case 6:
				face = 26;
				break;
			}
			
			break;
		case 2:
			// Rank 2 always gets skill 279.
			skill = 279;
			r = UnityEngine.Random.Range(0, 14);

			switch (r) {
			case 0:
				face = 0;
				break;
			case 1:
				face = 1;
				break;
			case 2:
				face = 2;
				break;
			case 3:
				face = 3;
				break;
			case 4:
				face = 4;
				break;
			case 5:
				face = 5;
				break;
			case 6:
				face = 9;
				break;
			case 7:
				face = 10;
				break;
			case 8:
				face = 11;
				skill = 279;
				break;
			case 9:
				face = 25;
				break;
			case 10:
				face = 26;
				break;
			case 11:
				face = 18;
				break;
			case 12:
				face = 17;
				break;
			case 13:
				face = 12;
				break;
			}
			
			break;
		case 3:
			int min2 = 1;
			int max2 = 10;
			// Rank 3 draws a skill from 1 to 10 the same way as rank 1.
			skill = (int)(UnityEngine.Random.value * (max2 - min2 + 1)) + min2;
			
			r = UnityEngine.Random.Range(0, 16);

			switch (r) {
			case 0:
				face = 4;
				break;
			case 1:
				face = 5;
				break;
			case 2:
				face = 22;
				break;
			case 3:
				face = 23;
				break;
			case 4:
				face = 25;
				break;
			case 5:
				face = 10;
				break;
			case 6:
				face = 14;
				break;
			case 7:
				face = 15;
				break;
			case 8:
				face = 21;
				break;
			case 9:
				face = 24;
				break;
			case 10:
				face = 26;
				break;
			case 11:
				face = 27;
				break;
			case 12:
				face = 34;
				break;
			case 13:
				face = 37;
				break;
			case 14:
				face = 20;
				break;
			case 15:
				face = 19;
				break;
			}
			
			break;
		case 4:
			// For rank 4, one draw in five (r == 1) gives skill 50 to 53 and the rest give 7 to
			// 16. The integer Range excludes its upper bound, hence max3 + 1.
			r = UnityEngine.Random.Range(0, 5);

			if(r == 1){
				int min3 = 50;
				int max3 = 53;
				skill = UnityEngine.Random.Range(min3, max3+1);
			} else {
				int min3 = 7;
				int max3 = 16;
				skill = UnityEngine.Random.Range(min3, max3+1);
			}
			
			r = UnityEngine.Random.Range(0, 11);

			switch (r) {
			case 0:
				face = 8;
				
				GameManager.Instance.Effect_sound(Resources.Load("Sounds/sp_high", typeof(AudioClip)) as AudioClip);
				break;
			case 1:
				face = 13;
				
				GameManager.Instance.Effect_sound(Resources.Load("Sounds/sp_now", typeof(AudioClip)) as AudioClip);
				break;
			case 2:
				face = 16;
				
				GameManager.Instance.Effect_sound(Resources.Load("Sounds/sp_now", typeof(AudioClip)) as AudioClip);
				break;
			case 3:
				face = 24;
				
				GameManager.Instance.Effect_sound(Resources.Load("Sounds/sp_fever", typeof(AudioClip)) as AudioClip);
				break;
			case 4:
				face = 27;
				
				GameManager.Instance.Effect_sound(Resources.Load("Sounds/sp_all", typeof(AudioClip)) as AudioClip);
				break;
			case 5:
				face = 28;
				
				GameManager.Instance.Effect_sound(Resources.Load("Sounds/sp_fever", typeof(AudioClip)) as AudioClip);
				break;
			case 6:
				face = 29;
				
				GameManager.Instance.Effect_sound(Resources.Load("Sounds/sp_fever", typeof(AudioClip)) as AudioClip);
				break;
			case 7:
				face = 30;
				
				GameManager.Instance.Effect_sound(Resources.Load("Sounds/sp_fever", typeof(AudioClip)) as AudioClip);
				break;
			case 8:
				// Face 32 fixes skill 777 and statC at 10. The floor below does not raise it,
				// because 10 is not less than 10.
				face = 32;
				skill = 777;
				statC = 10;
				
				GameManager.Instance.Effect_sound(Resources.Load("Sounds/sp_high", typeof(AudioClip)) as AudioClip);
				break;
			case 9:
				face = 41;
				
				GameManager.Instance.Effect_sound(Resources.Load("Sounds/sp_all", typeof(AudioClip)) as AudioClip);
				break;
			case 10:
				face = 43;
				
				GameManager.Instance.Effect_sound(Resources.Load("Sounds/sp_all", typeof(AudioClip)) as AudioClip);
				break;
			}
			
			// Rank 4 raises A, B and C by 10 when they are below 10, so 4 becomes 14 and 8 becomes
			// 18 while 12 is unchanged.
			if (statA < 10)
				statA += 10;
			if (statB < 10)
				statB += 10;
			if (statC < 10)
				statC += 10;
			break;
		}
		
		// Title and name come from the face first. Skill 53 and faces 8, 9, 18 and 32 then
		// override them, and face 9 picks one of three names.
		title = PackagePage.getIdolTitle(face);
		_name = PackagePage.getIdolCreateName(face, gameScene);
		
		if (skill==53){ title = GameManager.Instance.getString("전장의 여신"); }
		
		switch (face) {
		case 8:
			_name = GameManager.Instance.getString("슈미");
			break;
		case 9:
			r = UnityEngine.Random.Range(0, 3);

			switch (r) {
			case 0:
				_name = GameManager.Instance.getString("명훈");
				break;
			case 1:
				_name = GameManager.Instance.getString("지훈");
				break;
			case 2:
				_name = GameManager.Instance.getString("시후");
				break;
			}
			break;
		case 18:
			_name = GameManager.Instance.getString("덕환");
			break;
		case 32:
			_name = GameManager.Instance.getString("루다");
			break;
		}
		
		// Faces 11 and 18 replace two stats: one stat becomes 1 to 3 and another is set to 40.
		// This holds whichever rank produced the face.
		switch (face) {
		case 11:
			int random = UnityEngine.Random.Range(0, 3);
			statA = random+1;
			statF = 40;
			break;
		case 18:
			random = UnityEngine.Random.Range(0, 3);
			statB = random+1;
			statD = 40;
			break;
		}
		
		// Name and title are URI-escaped for the query. The key hashes only qID and the fixed
		// suffix.
		string Name = System.Uri.EscapeUriString(_name);
		string Title = System.Uri.EscapeUriString(title);
		
		string hashCode = IntroScene.Md5Sum(gameScene.qID+"HASH_SALT_PLACEHOLDER");
		String createChUrl = "http://203.0.113.10/Character.php?Type=create_ch&qID="+gameScene.qID+"&qName="+Name+"&qRank="+rank+
			"&qStatA="+statA+"&qStatB="+statB+"&qStatC="+statC+"&qStatD="+statD+"&qStatE="+statE+"&qStatF="+statF+"&qStatG="+statG+
				"&qSkill="+skill+"&qFace="+face+"&qSound="+sound+"&qTitle="+Title + "&Key=" + hashCode;
		
		// Only an ok response shows the result panel and stores the handled entry; any other
		// response leaves the audition item unchanged in the list.
		GameManager.Instance.WebConnect(createChUrl, delegate(string result) {
			if (result.Contains("ok")) {
				d_scout.SetActive(true);
				
				d_scout.transform.DOKill();
				
				ani = d_scout.transform.Find("ani").GetComponent<SpriteAni>();
				ani.gameObject.SetActive(true);
				
				idolname.text = title+" "+_name;
				idolname.transform.DOKill();
				idolname.transform.localScale = Vector3.zero;
				idolname.transform.DOScale(1f, 0.8f).SetEase(Ease.OutExpo);
				
				// medals needs four entries, one per rank.
				rankImage.sprite2D = medals[rank-1];
				DogamPage.setFaceImage(ani, face, 1.2f);
				
				text1s[0].text = statA+"";
				text1s[1].text = statB+"";
				text1s[2].text = statC+"";
				text1s[3].text = statD+"";
				text1s[4].text = statE+"";
				
				text2s[0].text = statF+"";
				text2s[1].text = statG+"";
				text2s[2].text = "0";
				text2s[3].text = "0";
				
				string colorA = statA+"";
				string colorB = statB+"";
				string colorC = statC+"";
				string colorD = statD+"";
				string colorE = statE+"";
				string colorF = statF+"";
				string colorG = statG+"";
				
				// Each stat label is tinted by band: above 10 and below 20, 20 to 29, 30 to 40, 41
				// to 49, 50 to 69, and 70 or more.
				if(statA > 10 && statA < 20){
					colorA = "dcedc8";
				} else if(statA >= 20 && statA < 30){
					colorA = "aed581";
				} else if(statA >= 30 && statA < 41){
					colorA = "ffab00";
				} else if(statA >= 41 && statA < 50){
					colorA = "d500f9";
				} else if(statA >= 50 && statA < 70){
					colorA = "e91e63";
				} else if(statA >= 70){
					colorA = "ffd740";
				}
				
				text1s[0].color = SpongeUtils.HexToColor(colorA);
				
				if(statB > 10 && statB < 20){
					colorB = "dcedc8";
				} else if(statB >= 20 && statB < 30){
					colorB = "aed581";
				} else if(statB >= 30 && statB < 41){
					colorB = "ffab00";
				} else if(statB >= 41 && statB < 50){
					colorB = "d500f9";
				} else if(statB >= 50 && statB < 70){
					colorB = "e91e63";
				} else if(statB >= 70){
					colorB = "ffd740";
				}
				
				text1s[1].color = SpongeUtils.HexToColor(colorB);
				
				if(statC > 10 && statC < 20){
					colorC = "dcedc8";
				} else if(statC >= 20 && statC < 30){
					colorC = "aed581";
				} else if(statC >= 30 && statC < 41){
					colorC = "ffab00";
				} else if(statC >= 41 && statC < 50){
					colorC = "d500f9";
				} else if(statC >= 50 && statC < 70){
					colorC = "e91e63";
				} else if(statC >= 70){
					colorC = "ffd740";
				}
				
				text1s[2].color = SpongeUtils.HexToColor(colorC);
				
				if(statD > 10 && statD < 20){
					colorD = "dcedc8";
				} else if(statD >= 20 && statD < 30){
					colorD = "aed581";
				} else if(statD >= 30 && statD < 41){
					colorD = "ffab00";
				} else if(statD >= 41 && statD < 50){
					colorD = "d500f9";
				} else if(statD >= 50 && statD < 70){
					colorD = "e91e63";
				} else if(statD >= 70){
					colorD = "ffd740";
				}
				
				text1s[3].color = SpongeUtils.HexToColor(colorD);
				
				if(statE > 10 && statE < 20){
					colorE = "dcedc8";
				} else if(statE >= 20 && statE < 30){
					colorE = "aed581";
				} else if(statE >= 30 && statE < 41){
					colorE = "ffab00";
				} else if(statE >= 41 && statE < 50){
					colorE = "d500f9";
				} else if(statE >= 50 && statE < 70){
					colorE = "e91e63";
				} else if(statE >= 70){
					colorE = "ffd740";
				}
				
				text1s[4].color = SpongeUtils.HexToColor(colorE);
				
				if(statF > 10 && statF < 20){
					colorF = "dcedc8";
				} else if(statF >= 20 && statF < 30){
					colorF = "aed581";
				} else if(statF >= 30 && statF < 41){
					colorF = "ffab00";
				} else if(statF >= 41 && statF < 50){
					colorF = "d500f9";
				} else if(statF >= 50 && statF < 70){
					colorF = "e91e63";
				} else if(statF >= 70){
					colorF = "ffd740";
				}
				
				text2s[0].color = SpongeUtils.HexToColor(colorF);
				
				if(statG > 10 && statG < 20){
					colorG = "dcedc8";
				} else if(statG >= 20 && statG < 30){
					colorG = "aed581";
				} else if(statG >= 30 && statG < 41){
					colorG = "ffab00";
				} else if(statG >= 41 && statG < 50){
					colorG = "d500f9";
				} else if(statG >= 50 && statG < 70){
					colorG = "e91e63";
				} else if(statG >= 70){
					colorG = "ffd740";
				}
				
				text2s[1].color = SpongeUtils.HexToColor(colorG);
				
				// The total uses its own bands: 71 to 139, 140 to 219, 220 to 279, 280 to 349, 350
				// to 479, and 480 or more. A rank 3 idol with every stat at 15 totals 105 and
				// lands in the first band.
				int total = statA+statB+statC+statD+statE+statF+statG;
				string colorTotal = total+"";
				
				if(total > 70 && total < 140){
					colorTotal = "dcedc8";
				} else if(total >= 140 && total < 220){
					colorTotal = "aed581";
				} else if(total >= 220 && total < 280){
					colorTotal = "ffab00";
				} else if(total >= 280 && total < 350){
					colorTotal = "d500f9";
				} else if(total >= 350 && total < 480){
					colorTotal = "e91e63";
				} else if(total >= 480){
					colorTotal = "ffd740";
				}
				
				text2s[4].text = total+"";
				text2s[4].color = SpongeUtils.HexToColor(colorTotal);
				skilltext.text = PackagePage.getSkillText(skill);
				
				// Reload fetches fresh money and news, and its news callback clears and rebuilds
				// lstNews.
				reload ();
				ani.GetComponent<TweenScale>().ResetToBeginning();
				ani.GetComponent<TweenScale>().enabled = true;
				
				// The tween to z = 0 serves as a 12 s timer before the result panel hides.
				d_scout.transform.DOLocalMoveZ(0, 12f, false).OnComplete(()=>{
					d_scout.SetActive(false);	
				});
				
				// The stored entry always uses type 6, good 2 and rank 3, whatever rank was
				// rolled, and its text uses raw mm, ch and cc tokens.
				doCreate(GameManager.Instance.getString("mm, 영입금 AAA에 ch 영입").Replace("AAA", (sellAmount).numToHan()), 
				         GameManager.Instance.getString("네오 엔터테인먼트의 대표 ccen 최근 회사에 오디션을 보러 온 cher AAA에 영입했다.").Replace("AAA", (sellAmount).numToHan()),
				         6, auChAmount,
				         2, "9","9","9","9", _name,
				         3, 9, 0, 
				         0, "1","9");
				
				// Swaps the handled copy into the audition item's index without redrawing; the
				// reload above rebuilds the table when its response arrives.
				lstNews.RemoveAt(auChPosition);
				
				News news4 = new News();
				news4.setSubject(GameManager.Instance.getString("mm, 영입금 AAA에 ch 영입").Replace("AAA", (sellAmount).numToHan()));
				news4.setContent(GameManager.Instance.getString("네오 엔터테인먼트의 대표 ccen 최근 회사에 오디션을 보러 온 cher AAA에 영입했다.").Replace("AAA", (sellAmount).numToHan()));
				news4.setType(6);
				news4.setAmount(auChAmount);
				news4.setGood(2);
				news4.setQa1("9");
				news4.setQa2("9");
				news4.setBtn("9");
				news4.setBtn2("9");
				
				news4.setName(_name);
				news4.setRank(3);
				news4.setStat(9);
				news4.setVal(0);
				news4.setChnum(0);
				news4.setEtc("1");
				news4.setEtc2("9");
				
				lstNews.Insert(auChPosition, news4);
			}
		});
	}

	/// <summary>
	/// Sells the member chosen on the click and credits sellAmount, deleting the news item
	/// afterwards unless the member was already sold.
	/// </summary>
	void sellCh(){
		// Formatting with "#" writes 1500 as "1500", but writes 0 as an empty string.
		string getLink = "http://203.0.113.10/Character.php?Type=delete_ch&qID=" + gameScene.qID + "&qNum=" + sellChnum +
			"&qPoint=" + sellAmount.ToString("#")
				+"&qLevel="+gameScene.level+"&qExp="+gameScene.exp.ToString();
		string strUrl2 = "http://203.0.113.10/News.php?Type=delete_news&qID=" + gameScene.qID + "&qNum=" + sellNewsId;

		// An ok response plays the coin animation and refreshes money, cash, level and exp from
		// the same '◀' fields used elsewhere.
		GameManager.Instance.WebConnect(getLink, delegate(string result) {
			if (result.Contains("ok")){
				GameManager.Instance.Effect_sound(Resources.Load("Sounds/s_coin2", typeof(AudioClip)) as AudioClip);
				
				rubyImage.gameObject.SetActive(true);
				rubyImage.GetComponent<UI2DSprite>().alpha = 1f;
				TweenAlpha.Begin(rubyImage.gameObject, 0.5f, 0f);
				rubyImage.DOScale(Vector3.one*3f, 0.5f);
				isChanged = true;
				try {
					if (result.Contains("ok")){
						string[] values = result.Split('◀');

						try {
							gameScene.money = (long)decimal.Parse(values[1], System.Globalization.NumberStyles.Float);
							gameScene.cash = int.Parse(values[2]);
							gameScene.level = int.Parse(values[4]);
							gameScene.exp = long.Parse(values[5]);
						} catch (Exception e){
						}

						MoneyNum.text = gameScene.money.numToHan();
						levelView.text = "Lv. "+gameScene.level+" "+PackagePage.getTeamTitle(gameScene.level);
						
						gameScene.maxExp = (gameScene.level*gameScene.level)+gameScene.level;
						
						progressBar.value = (float)gameScene.exp / gameScene.maxExp;
						percent.text = string.Format("{0:P}", progressBar.value);
							
						RubyNum.SetNum(gameScene.cash);
					} else {
						if(result.Contains("already")){
							GameManager.Instance.Toast(GameManager.Instance.getString("이미 팔린 멤버입니다."));
							return;
						}
						
						isChanged = true;
						GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
						return;
					}
				} catch (Exception e){
					isChanged = true;
					GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
				}
			} else if(result.Contains("already")){
				GameManager.Instance.Toast(GameManager.Instance.getString("이미 팔린 멤버입니다."));
				return;
			}

			// Reached after a success and after any response that is neither ok nor "already".
			GameManager.Instance.WebConnect(strUrl2, null);
		});
	}
}
