/*
 * Runs a three-tab shop. It loads the player's owned items and balances from a web server and
 * merges them with a fixed catalogue into three lists: money upgrades, sponsor contracts and ruby
 * items. Each list is drawn as rows in its tab's scroll grid. A click on a row's buy button goes
 * to itemClick, which checks level and balance, sends an inventory (or news) request and then a
 * money-update request through buyUrl, writes the new level into the list entry at the row's
 * stored position, and redraws that tab. First purchases and sponsor milestones open a scripted
 * dialogue that talkClick steps through one line per click, using tkCount and the button data
 * copied into keep. isChanged and isShopNews are passed to gameScene by the close check.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Depends on GameManager.Instance for web calls, sounds, toasts and localized strings, and on
/// gameScene for the player's id, names, money and cash, which it both reads and overwrites from
/// server replies.
/// </summary>
public class ShopPage : MonoBehaviour {
	/// <summary>
	/// Callback type for buyUrl; it receives only the raw text of the second (money-update)
	/// response.
	/// </summary>
	public delegate void postReceiver(string text);
	public GameScene gameScene;
	/// <summary>
	/// Entries of category 0, drawn on tab 0; rebuilt by dataSetting and patched in place after a
	/// purchase.
	/// </summary>
	private List<Shop> lstShop = new List<Shop>();
	/// <summary>
	/// Rows parsed from the inventory reply in doLoad. dataSetting reads only their category, tag
	/// and level and supplies every other field from its own catalogue, so the server's num, name
	/// and price are not shown.
	/// </summary>
	private List<Shop> getList = new List<Shop>();
	/// <summary>
	/// Entries of category 1, drawn on tab 1.
	/// </summary>
	private List<Shop> lstSpon = new List<Shop>();
	/// <summary>
	/// Entries of category 2, drawn on tab 2 and priced in cash (rubies) rather than money.
	/// </summary>
	private List<Shop> lstUlti = new List<Shop>();
	/// <summary>
	/// Dialogue panel shown by purchases and showStory and hidden by the last step of each
	/// talkClick script; its transform also drives the 0.5 s tween that releases clickDelay.
	/// </summary>
	public GameObject talk_r;
	/// <summary>
	/// Detail popup filled by setEx; its children are looked up by path under Child.
	/// </summary>
	public GameObject d_shop_notice;
	/// <summary>
	/// Tab indicator that TabBtnClick slides to the x position of the chosen entry in TabBtn.
	/// </summary>
	public GameObject bar;
	public GameObject item;
	public UIDragScrollView bg;
	/// <summary>
	/// Tab buttons indexed by page; TabBtnClick reads their local x positions and the swipe
	/// handlers pass them back in.
	/// </summary>
	public Transform[] TabBtn;
	/// <summary>
	/// One scroll view per page (0 to 2); each must have a child named Grid that loadData fills.
	/// </summary>
	public UIScrollView[] tabscroll;
	/// <summary>
	/// Ruby counter; SetRubyNum also resizes the frame sprites that sit beside it under the same
	/// parent.
	/// </summary>
	public IncreasingNum RubyNum;
	public UILabel  MoneyNum;
	public UILabel talkNameView;
    public UILabel talkView;
	public UI2DSprite peopleView;
	/// <summary>
	/// Sprite swapped into a row's money icon for category 2 items.
	/// </summary>
	public Sprite rubySprite;
	/// <summary>
	/// Index of the visible tab (0 to 2); it picks both the purchase branch in itemClick and the
	/// script branch in talkClick at click time.
	/// </summary>
	public int nowPage;
	/// <summary>
	/// Taken from field 4 of the member reply in doLoad; it caps tab 0 upgrade levels at twice its
	/// value and gates tab 1 contracts.
	/// </summary>
	public int playerLevel;
	/// <summary>
	/// When true, the close check reports result 7 and ignores isChanged.
	/// </summary>
	public bool isShow;
	/// <summary>
	/// Set after any successful purchase so the close check reports result 8.
	/// </summary>
	public bool isChanged= false;
	/// <summary>
	/// Set after buying tra; copied into gameScene.isShopNews on close.
	/// </summary>
	public bool isShopNews= false;
	/// <summary>
	/// Blocks a second purchase while one is in flight; it is cleared only inside the reply
	/// handlers, after the tween or at once for tra.
	/// </summary>
	private bool clickDelay;
    /// <summary>
    /// Step of the current dialogue; reset to 0 when a dialogue opens and raised by one on each
    /// talkClick.
    /// </summary>
    private int tkCount;
	/// <summary>
	/// Raw text of the first reply in buyUrl, parsed with int.Parse as the item's new level; a
	/// non-numeric reply throws inside the purchase handler and takes its failure path.
	/// </summary>
	private string getBuyLevel = "1";
	/// <summary>
	/// Copy of the clicked button's data; talkClick reads its shop_tag later, so it is null until
	/// the first itemClick.
	/// </summary>
	private Dictionary<string,string> keep;
	/// <summary>
	/// Required player level from the last showStory call, put into the refusal toast text.
	/// </summary>
	private int level;
	/// <summary>
	/// True while the tab 1 dialogue is a refusal opened by showStory; itemClick clears it at the
	/// start of each tab 1 click.
	/// </summary>
	private bool _showStory= false;
	// Use this for initialization
	void Start () {
		// Switches background music to the shop clip; OnDisable switches it to another clip when
		// this object is disabled.
		GameManager.Instance.Bg_sound (Resources.Load ("Sounds/m_shop", typeof(AudioClip)) as AudioClip);
		// Routes the plus button beside the ruby counter to gameScene's object.
		RubyNum.transform.parent.Find("plus").GetComponent<SpongeBtn>().target = gameScene.gameObject;
		// Shows the cached balances at once; doLoad overwrites them once the server replies.
		SetRubyNum (gameScene.cash);
		MoneyNum.text = SpongeUtils.numToHan(gameScene.money);
		// Starts the two-request load; the tabs stay empty until both replies arrive and the
		// member reply contains ok.
		reload ();
		// Registers onBackPressed as the popup's close check.
		gameObject.GetComponent<UIPopup>().checkBeforeCloseCallback = onBackPressed;
	}

	/// <summary>
	/// Close check that hands the shop's outcome to gameScene. isShow takes priority and sends
	/// result 7 even if purchases were made; otherwise result 8 is sent only after a purchase, with
	/// gameScene.isShopNews raised first if tra was bought. With neither flag set nothing is sent.
	/// Every path returns false.
	/// </summary>
	private bool onBackPressed()
	{
		if(isShow)
		{
			gameScene.setResult (7);
			return false;
		}
		if (isChanged) {
			if (isShopNews) {
				gameScene.isShopNews = true;
			}
			gameScene.setResult (8);	
		}
		return false;
	}

	public void OnDisable()
	{
		GameManager.Instance.Bg_sound (Resources.Load ("Sounds/m_robi", typeof(AudioClip)) as AudioClip);
	}

	/// <summary>
	/// Requests the inventory list (strUrl2) first and the member data (strUrl) second, nesting the
	/// second call in the first callback so getList is complete before readData runs.
	/// </summary>
	void doLoad(string strUrl, string strUrl2)
	{
		GameManager.Instance.WebConnect (strUrl2, (result)=>{
			// The loop skips the last piece after Split, which is empty when the reply ends with
			// the row separator. Example: a reply "a▼3▼N▼5▼con▼1000000▼0▼0◀" gives one row with
			// num 3, level 5, tag con, price 1000000, type 0 and category 0; column 0 is never
			// read.
			string[] rows = result.Split('◀');
			// Clearing first keeps a repeated load from appending to old rows.
			getList.Clear();
			for (int i = 0; i < rows.Length-1; i++) {
				string[] cols = rows [i].Split ('▼');
				Shop t = new Shop ();
				// A short row or a non-numeric column throws here, and nothing in this callback
				// catches it.
				t.setNum( int.Parse(cols[1]));
				t.setName(cols[2]);
				t.setLevel( int.Parse(cols[3]));			
				t.setTag(cols[4]);
				t.setPrice(cols[5]);
				t.setType( int.Parse(cols[6]));	
				t.setCategory( int.Parse(cols[7]));		
				this.getList.Add(t);
			}
			GameManager.Instance.WebConnect (strUrl, (result1) => {	
				// Balances and lists are updated only when the reply contains ok; otherwise the
				// tabs stay as they were.
				if(result1.Contains ("ok")){
					string[] getData = result1.Split ('◀');
					// Fields 1, 2 and 4 are money, cash and player level; field 3 is skipped. A
					// parse failure is swallowed, so fields parsed before it keep their new values
					// and the rest keep the old ones.
					try {	
						gameScene.money=long.Parse(getData [1]);
						gameScene.cash = int.Parse(getData [2]);
						playerLevel = int.Parse(getData [4]);
					}catch (Exception) {
					}			
					MoneyNum.text=SpongeUtils.numToHan(gameScene.money);
					SetRubyNum (gameScene.cash);
					// Builds all three lists and draws every tab.
					readData ();
				}
			}, null);
		}, null);
	}

	/// <summary>
	/// Sends strUrl2, then strUrl once strUrl2 has answered. The first reply is stored in
	/// getBuyLevel before the second request starts, so the receiver, which gets only the second
	/// reply, can read the new level from that field.
	/// </summary>
	private void buyUrl(string strUrl, string strUrl2, postReceiver _postReceiver) {
		GameManager.Instance.WebConnect (strUrl2, (result) => {
			getBuyLevel = result;	
			GameManager.Instance.WebConnect (strUrl, (result1) => {	
				_postReceiver.Invoke(result1);
			}, null);
		}, null);
	}

	/// <summary>
	/// Advances the open dialogue by one line per click. The branch comes from nowPage at click
	/// time and keep's shop_tag, and the line from tkCount, which rises after every click. The last
	/// case of each script hides talk_r and plays a sound; later clicks match no case and only
	/// raise tkCount. Example: after con is bought at level 0, itemClick shows the opening line,
	/// then four clicks show cases 0, 1 and 2 and close on case 3.
	/// </summary>
	private void talkClick(GameObject g)
    {
        switch (nowPage)
        {
            // Tab 0 upgrade scripts; each closes with the sp_buy sound from the folder prefixed by
            // SpongeUtils.getContryPath.
            case 0:
				// con script: three spoken steps, closing on the fourth click.
				if(keep["shop_tag"].Equals("con")){
					switch (tkCount)
					{
					case 0:
						talkNameView.text = GameManager.Instance.getString("기획팀");
						talkNameView.color = SpongeUtils.HexToColor("2da0ff");
						talkView.text = GameManager.Instance.getString("공연장을 증설하면 클릭 당 얻는 금액이 증가합니다.");
						break;
					case 1:
						talkNameView.text = GameManager.Instance.getString("기획팀");
						talkNameView.color = SpongeUtils.HexToColor("2da0ff");
						talkView.text = GameManager.Instance.getString("공연장 레벨을 올릴 수록 멤버들의 스탯합에 곱하기가 되니까 최대한 많이 올리는게 좋겠죠?");
						break;
					case 2:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("좋아요! 바로 증설하죠!");
						break;
					case 3:
						talk_r.SetActive(false);
						GameManager.Instance.Effect_sound(Resources.Load("Sounds/"+SpongeUtils.getContryPath()+"sp_buy", typeof(AudioClip)) as AudioClip);
						break;
					}
				}else if(keep["shop_tag"].Equals("alb")){
					switch (tkCount)
					{
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("음.. 음원을 CD로 만들어서 공연이 끝나면 팬들에게 팔아보세요.");
						break;
					case 1:
						talkNameView.text = GameManager.Instance.getString("기획팀");
						talkNameView.color = SpongeUtils.HexToColor("2da0ff");
						talkView.text = GameManager.Instance.getString("역시 대표님이십니다. 당장 실행하겠습니다!");
						break;
					case 2:
						talk_r.SetActive(false);
						GameManager.Instance.Effect_sound(Resources.Load("Sounds/"+SpongeUtils.getContryPath()+"sp_buy", typeof(AudioClip)) as AudioClip);
						break;
					}
					}else if(keep["shop_tag"].Equals("sla")){
					switch (tkCount)
					{
					case 0:
						peopleView.sprite2D = Resources.Load("Image/npc/npc1",typeof(Sprite)) as Sprite;
						peopleView.GetComponent<TweenScale>().ResetToBeginning();
						peopleView.GetComponent<TweenScale>().enabled = true;
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("계약서만 이렇게 살짝 위조하면 방출할 때 위약금을 어마어마하게 청구할 수 있습니다.");
						break;
					case 1:
						talkNameView.text = GameManager.Instance.getString("기획팀");
						talkNameView.color = SpongeUtils.HexToColor("2da0ff");
						talkView.text = GameManager.Instance.getString("아아 대표님.. 어찌도 이리 스마트하실 수가..");
						break;
					case 2:
						talkNameView.text = GameManager.Instance.getString("기획팀");
						talkNameView.color = SpongeUtils.HexToColor("2da0ff");
						talkView.text =GameManager.Instance.getString("당장 계약서를 날조해놓겠습니다.");
						break;
					case 3:
						talk_r.SetActive(false);
						GameManager.Instance.Effect_sound(Resources.Load("Sounds/"+SpongeUtils.getContryPath()+"sp_buy", typeof(AudioClip)) as AudioClip);
						break;
					}
				}else if(keep["shop_tag"].Equals("sev")){
					switch (tkCount)
					{
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("그거 좋은 생각인데요?! 당장 실행하죠!");
						break;
					case 1:
						talk_r.SetActive(false);
						GameManager.Instance.Effect_sound(Resources.Load("Sounds/"+SpongeUtils.getContryPath()+"sp_buy", typeof(AudioClip)) as AudioClip);
						break;
					}
				}else if(keep["shop_tag"].Equals("exp")){
					switch (tkCount)
					{
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("좋아요! 한번 배워보죠!");
						break;
					case 1:
						talk_r.SetActive(false);
						GameManager.Instance.Effect_sound(Resources.Load("Sounds/"+SpongeUtils.getContryPath()+"sp_buy", typeof(AudioClip)) as AudioClip);
						break;
					}
				}
				tkCount++;

                break;
            case 1:
				// Refusal scripts opened by showStory. Each plays s_lovedown on its first step and
				// ends with a toast whose literal 10 is replaced by the required level in level.
				// Example: mys with level 15 shows 15 where the text had 10; if the localized text
				// has no 10, it is shown unchanged.
				if (_showStory) {
					if (keep ["shop_tag"].Equals ("wol")) {
						switch (tkCount) {
						case 0:	
							talkNameView.color = SpongeUtils.HexToColor ("434343");
							talkNameView.text = gameScene.userName;
							GameManager.Instance.Effect_sound (Resources.Load ("Sounds/s_lovedown", typeof(AudioClip)) as AudioClip);
							talkView.text = GameManager.Instance.getString ("재수없네.. 두고보자..");
							break;
						case 1:
							talk_r.SetActive (false);
							GameManager.Instance.Toast (GameManager.Instance.getString ("적어도 10레벨 이상 올려야 계약을 맺을 수 있습니다..").Replace ("10", level.ToString ()));
							break;
						}					
					} else if (keep ["shop_tag"].Equals ("jus")) {
						switch (tkCount) {
						case 0:	
							talkNameView.color = SpongeUtils.HexToColor ("2da0ff");
							talkNameView.text = GameManager.Instance.getString ("그냥 뮤직 대표");
							GameManager.Instance.Effect_sound (Resources.Load ("Sounds/s_lovedown", typeof(AudioClip)) as AudioClip);
							// Here the literal 9 is replaced instead, so a jus refusal with level
							// 35 puts 35 into the speech line as well as into the closing toast.
							talkView.text = GameManager.Instance.getString ("갈 수 없게 되었습니다.. 최소 레벨 9는 올리고 오세요").Replace ("9", level.ToString ());
							break;
						case 1:
							talkNameView.color = SpongeUtils.HexToColor ("434343");
							talkNameView.text = gameScene.userName;
							talkView.text = GameManager.Instance.getString ("아.. 네 알겠습니다.");
							break;
						case 2:
							talk_r.SetActive (false);
							GameManager.Instance.Toast (GameManager.Instance.getString ("적어도 10레벨 이상 올려야 계약을 맺을 수 있습니다..").Replace ("10", level.ToString ()));
							break;
						}	
					}else {
						switch (tkCount) {
						case 0:	
							
							talkNameView.color = SpongeUtils.HexToColor ("434343");
							GameManager.Instance.Effect_sound (Resources.Load ("Sounds/s_lovedown", typeof(AudioClip)) as AudioClip);
							talkNameView.text = gameScene.userName;
							talkView.text = GameManager.Instance.getString ("아.. 네 알겠습니다.");
							break;
						case 1:
							talk_r.SetActive (false);
							GameManager.Instance.Toast (GameManager.Instance.getString ("적어도 10레벨 이상 올려야 계약을 맺을 수 있습니다..").Replace ("10", level.ToString ()));
							break;
						}
					}
					tkCount++;

				} else {
					if (keep ["shop_tag"].Equals ("neo")) {
						switch (tkCount) {
						case 0:
							talkNameView.text = gameScene.userName;
							talkNameView.color = SpongeUtils.HexToColor ("434343");
							talkView.text = GameManager.Instance.getString ("좋아 이제 첫 계약 성공이다!");
							break;
						case 1:
							talkNameView.color = SpongeUtils.HexToColor ("2da0ff");
							talkNameView.text = GameManager.Instance.getString ("기획팀");
							talkView.text = GameManager.Instance.getString ("앞으로 잘 부탁드립니다. 모든 사업은 10번 계약하시면 인수하실 수 있습니다.");
							break;
						case 2:
							talkNameView.color = SpongeUtils.HexToColor ("434343");
							talkNameView.text = gameScene.userName;
							talkView.text = GameManager.Instance.getString ("그렇군요. 금방 인수해드릴테니 조금만 기다려주세요!");
							break;
						case 3:
							talk_r.SetActive (false);
							GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_buy2", typeof(AudioClip)) as AudioClip);
							break;
						}
					} else if (keep ["shop_tag"].Equals ("ill")) {
						switch (tkCount) {
						case 0:
							talkNameView.color = SpongeUtils.HexToColor ("434343");
							talkNameView.text = gameScene.userName;
							talkView.text = GameManager.Instance.getString ("좋아, 일있네어 레코즈! 잘 부탁해요~");
							break;
						case 1:
							talkNameView.color = SpongeUtils.HexToColor ("2da0ff");
							talkNameView.text = "일있네어 대표";
							talkView.text = GameManager.Instance.getString ("네 대표님, 이제 우린 가족, We Hustle!!");
							break;
						case 2:
							talk_r.SetActive (false);
							GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_buy2", typeof(AudioClip)) as AudioClip);
							break;
						}
					} else if (keep ["shop_tag"].Equals ("yze")) {
						switch (tkCount) {
						case 0:
							talkNameView.color = SpongeUtils.HexToColor ("434343");
							talkNameView.text = gameScene.userName;
							talkView.text = GameManager.Instance.getString ("좋아, YZ 엔터 대표님, 우리 잘 해봅시다!");
							break;
						case 1:
							talkNameView.color = SpongeUtils.HexToColor ("2da0ff");
							talkNameView.text = GameManager.Instance.getString ("YZ 엔터 대표");
							talkView.text = GameManager.Instance.getString ("하하 알겠습니다. 함께 가시죠!");
							break;
						case 2:
							talk_r.SetActive (false);
							GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_buy2", typeof(AudioClip)) as AudioClip);
							break;
						}
					} else if (keep ["shop_tag"].Equals ("kbz")) {
						switch (tkCount) {
						case 0:
							talkNameView.color = SpongeUtils.HexToColor ("434343");
							talkNameView.text = gameScene.userName;
							talkView.text = GameManager.Instance.getString ("좋아요! 우리 잘해봅시다.");
							break;
						case 1:
							talkNameView.color = SpongeUtils.HexToColor ("2da0ff");
							talkNameView.text = GameManager.Instance.getString ("KBZ 국장");
							talkView.text = GameManager.Instance.getString ("이제 출연시키고 싶은 방송을 말해보세요. 팍팍 꽂아 드리겠습니다. 하하");
							break;
						case 2:
							talk_r.SetActive (false);
							GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_buy2", typeof(AudioClip)) as AudioClip);
							break;
						}
					} else if (keep ["shop_tag"].Equals ("mbs")) {
						switch (tkCount) {
						case 0:
							talkNameView.color = SpongeUtils.HexToColor ("434343");
							talkNameView.text = gameScene.userName;
							talkView.text = GameManager.Instance.getString ("이제 시작이군요! 잘 부탁드립니다 국장님.");
							break;
						case 1:
							talkNameView.color = SpongeUtils.HexToColor ("2da0ff");
							talkNameView.text = GameManager.Instance.getString ("MBS 국장");
							talkView.text = GameManager.Instance.getString ("저희 방송국 예능에 출연시킬 아이돌 있으시면 말씀만 주십시오 껄껄");
							break;
						case 2:
							talk_r.SetActive (false);
							GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_buy2", typeof(AudioClip)) as AudioClip);
							break;
						}
					}else {
						switch (tkCount) {
						case 0:
							talkNameView.color = SpongeUtils.HexToColor ("434343");
							talkNameView.text = gameScene.userName;
							talkView.text = GameManager.Instance.getString ("좋아 계약 성공이다!");
							break;
						case 1:
							talkNameView.text = GameManager.Instance.getString ("기획팀");
							talkNameView.color = SpongeUtils.HexToColor ("2da0ff");
							talkView.text = GameManager.Instance.getString ("앞으로 잘 부탁드립니다.");
							break;
						case 2:
							talk_r.SetActive (false);
							GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_buy2", typeof(AudioClip)) as AudioClip);
							break;
						}
					}
					tkCount++;
				}
                break;
            // Tab 2 scripts close with the sp_business_take sound; neo, fan, jus, ill, sne, jip
            // and yze close on the second click, the rest on the third.
            case 2:
				if (keep ["shop_tag"].Equals ("neo")) {
					switch(tkCount){
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("드디어 대주주가 됐어! 네오 엔터테인먼트! 이젠 제겁니다!");
						break;
					case 1:
						talk_r.SetActive (false);
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_business_take", typeof(AudioClip)) as AudioClip);
						break;
					}
				} else if (keep ["shop_tag"].Equals ("wol")) {
					switch(tkCount){
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("좋~~았어!! 울렁엔터! 드디어 인수했어!");
						break;
					case 1:
						talkNameView.text = GameManager.Instance.getString("기획팀");
						talkNameView.color = SpongeUtils.HexToColor("2da0ff");
						talkView.text = GameManager.Instance.getString("앞으로도 잘 부탁드립니다 대표님.");
						break;
					case 2:
						talk_r.SetActive (false);
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_business_take", typeof(AudioClip)) as AudioClip);
						break;
					}
				} else if (keep ["shop_tag"].Equals ("mys")) {
					switch(tkCount){
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("좋아! 미스테리 엔터! 인수 성공이다!");
						break;
					case 1:
						talkNameView.text = GameManager.Instance.getString("기획팀");
						talkNameView.color = SpongeUtils.HexToColor("2da0ff");
						talkView.text = GameManager.Instance.getString("앞으로도 잘 부탁드립니다 대표님.");
						break;
					case 2:
						talk_r.SetActive (false);
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_business_take", typeof(AudioClip)) as AudioClip);
						break;
					}
				} else if (keep ["shop_tag"].Equals ("fan")) {
					switch(tkCount){
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("좋아 뮤직팡 엔터! 넌 내꺼야!");
						break;
					case 1:
						talk_r.SetActive (false);
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_business_take", typeof(AudioClip)) as AudioClip);
						break;
					}
				} else if (keep ["shop_tag"].Equals ("jus")) {
					switch(tkCount){
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("좋아 그냥 뮤직! 세계 최고의 힙합 레이블사로 만들어주지.");
						break;
					case 1:
						talk_r.SetActive (false);
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_business_take", typeof(AudioClip)) as AudioClip);
						break;
					}
				} else if (keep ["shop_tag"].Equals ("ill")) {
					switch(tkCount){
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("좋아! 이제 일있네어는 일이 넘치게 될거야!");
						break;
					case 1:
						talk_r.SetActive (false);
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_business_take", typeof(AudioClip)) as AudioClip);
						break;
					}
				} else if (keep ["shop_tag"].Equals ("sne")) {
					switch(tkCount){
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("이럴수가!\nSN 엔터를 인수했어..! 내가 해냈어!!");
						break;
					case 1:
						talk_r.SetActive (false);
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_business_take", typeof(AudioClip)) as AudioClip);
						break;
					}
				} else if (keep ["shop_tag"].Equals ("jip")) {
					switch(tkCount){
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("좋아! JIP 인수 성공! 이제 아이돌들을 해외로 진출시킬 수 있게 됐어!");
						break;
					case 1:
						talk_r.SetActive (false);
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_business_take", typeof(AudioClip)) as AudioClip);
						break;
					}
				} else if (keep ["shop_tag"].Equals ("yze")) {
					switch(tkCount){
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("와 내가 꿈의 엔터 YZ를 인수하게 될 줄이야! 해냈어!!");
						break;
					case 1:
						talk_r.SetActive (false);
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_business_take", typeof(AudioClip)) as AudioClip);
						break;
					}
				} else if (keep ["shop_tag"].Equals ("knt")) {
					switch(tkCount){
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("와 K-Net도 이제 내거야! 앞으로 우리 아이돌 분량은 방송 60분중 50분이다!!");
						break;
					case 1:
						talkNameView.text = GameManager.Instance.getString("기획팀");
						talkNameView.color = SpongeUtils.HexToColor("2da0ff");
						talkView.text = GameManager.Instance.getString("엇.. 알겠습니다. 국장님 말씀대로 따라야죠!");
						break;
					case 2:
						talk_r.SetActive (false);
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_business_take", typeof(AudioClip)) as AudioClip);
						break;
					}
				} else if (keep ["shop_tag"].Equals ("sbc")) {
					switch(tkCount){
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("드디어 인수했어 SBC! 이제 우리 애들 예능이나 꽂아줄까..");
						break;
					case 1:
						talkNameView.text = GameManager.Instance.getString("기획팀");
						talkNameView.color = SpongeUtils.HexToColor("2da0ff");
						talkView.text = GameManager.Instance.getString("하하 말만 하세요, 국민MC가 나오는 프로에 출연시켜드리겠습니다.");
						break;
					case 2:
						talk_r.SetActive (false);
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_business_take", typeof(AudioClip)) as AudioClip);
						break;
					}
				} else if (keep ["shop_tag"].Equals ("kbz")) {
					switch(tkCount){
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("드디어 해냈다! 이제 음악은행 프로그램도 우리가 접수한다!");
						break;
					case 1:
						talkNameView.text = GameManager.Instance.getString("KBZ 국장");
						talkNameView.color = SpongeUtils.HexToColor("2da0ff");
						talkView.text = GameManager.Instance.getString("허허 저도 좀 잘 부탁드립니다.");
						break;
					case 2:
						talk_r.SetActive (false);
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_business_take", typeof(AudioClip)) as AudioClip);
						break;
					}
				} else if (keep ["shop_tag"].Equals ("mbs")) {
					switch(tkCount){
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("좋아 인수 성공이다! 우리 소속사 애들 드라마나 출연시켜볼까..");
						break;
					case 1:
						talkNameView.text = GameManager.Instance.getString("MBS 국장");
						talkNameView.color = SpongeUtils.HexToColor("2da0ff");
						talkView.text = GameManager.Instance.getString("말만 하시죠. 황금 시간대 드라마에 꽂아넣겠습니다!");
						break;
					case 2:
						talk_r.SetActive (false);
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_business_take", typeof(AudioClip)) as AudioClip);
						break;
					}
				}else{
					switch(tkCount){
					case 0:
						talkNameView.text = gameScene.userName;
						talkNameView.color = SpongeUtils.HexToColor("434343");
						talkView.text = GameManager.Instance.getString("좋아 드디어 인수 성공이야!");
						break;
					case 1:
						talkNameView.text = GameManager.Instance.getString("기획팀");
						talkNameView.color = SpongeUtils.HexToColor("2da0ff");
						talkView.text = GameManager.Instance.getString("앞으로 잘 부탁드립니다 대표님.");
						break;
					case 2:
						talk_r.SetActive (false);
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_business_take", typeof(AudioClip)) as AudioClip);
						break;
					}
				}
				tkCount++;
                break;
        }
    }

	/// <summary>
	/// Handles both buttons of a row: a button named ok starts a purchase for the current tab, and
	/// any other button opens the detail popup. keep is replaced on every click, before any guard,
	/// so talkClick always reads the row that was clicked last.
	/// </summary>
	private void itemClick(GameObject g){
		int shopType = 0;
		this.keep = new Dictionary<string, string> (g.GetComponent<SpongeBtn> ().keep);
		if (g.name.Equals ("ok")) {
			switch (nowPage) {
			case 0:
				// Upgrade cap: the stored level must stay below twice the player level. Example:
				// playerLevel 5 allows buying while the level is 0 to 9; at level 10 only the
				// toast shows and nothing is sent.
				if (int.Parse (keep ["shop_level"]) >= playerLevel*2) {
					GameManager.Instance.Toast (GameManager.Instance.getString ("플레이어 레벨의 2배 이상 레벨을 올릴 수 없습니다!"));
					return;
				}
				// The balance check comes before the clickDelay guard, so a refused click never
				// sets the flag. At level 0 the base price applies; otherwise con and alb use the
				// getItemPrice tiers and other tags use price × level.
				if (keep ["shop_level"].Equals ("0")) {
					if (gameScene.money < long.Parse (keep ["shop_price"])) {
						GameManager.Instance.Toast (GameManager.Instance.getString ("돈이 부족합니다!"));
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_nomoney", typeof(AudioClip)) as AudioClip);
						return;
					}
				} else {
					// Example: con with price 1000000 at level 150 needs 1000000 × 150 × 2 =
					// 300000000.
					if (gameScene.money < ((keep ["shop_tag"].Equals ("con") || keep ["shop_tag"].Equals ("alb")) ? getItemPrice (long.Parse (keep ["shop_price"]), long.Parse (keep ["shop_level"])) : long.Parse (keep ["shop_price"]) * int.Parse (keep ["shop_level"]))) {
						GameManager.Instance.Toast (GameManager.Instance.getString ("돈이 부족합니다!")); 
						GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_nomoney", typeof(AudioClip)) as AudioClip);
						return;
					}
				}
				// Only one purchase runs at a time; after a successful reply the flag is released
				// by the tween callback.
				if (!clickDelay) {
					clickDelay = true;
					// shop_type 1 and 2 pass through; any other value is sent as 0.
					switch (int.Parse (keep ["shop_type"])) {
					case 1:
						shopType = 1;
						break;
					case 2:
						shopType = 2;
						break;
					default:
						shopType = 0;
						break;	
					}
					string price="0";
					// Repeats the getItemPrice tiers so that the amount sent equals the amount
					// checked above; a change to one set of tiers needs the same change in the
					// other.
					if (keep ["shop_tag"].Equals ("con") || keep ["shop_tag"].Equals ("alb")) {
						long nextPrice = 0;
						if (int.Parse (keep ["shop_level"]) == 0) {
							nextPrice = long.Parse (keep ["shop_price"]);	
						} else if (int.Parse (keep ["shop_level"]) > 0 && int.Parse (keep ["shop_level"]) < 100) {
							nextPrice = long.Parse (keep ["shop_price"]) * int.Parse (keep ["shop_level"]);
						} else if (int.Parse (keep ["shop_level"]) >= 100 && int.Parse (keep ["shop_level"]) < 200) {
							nextPrice = long.Parse (keep ["shop_price"]) * int.Parse (keep ["shop_level"]) * 2;
						} else if (int.Parse (keep ["shop_level"]) >= 200 && int.Parse (keep ["shop_level"]) < 400) {
							nextPrice = long.Parse (keep ["shop_price"]) * int.Parse (keep ["shop_level"]) * 4;
						} else if (int.Parse (keep ["shop_level"]) >= 400 && int.Parse (keep ["shop_level"]) < 600) {
							nextPrice = long.Parse (keep ["shop_price"]) * int.Parse (keep ["shop_level"]) * 5;
						} else if (int.Parse (keep ["shop_level"]) >= 600 && int.Parse (keep ["shop_level"]) < 800) {
							nextPrice = long.Parse (keep ["shop_price"]) * int.Parse (keep ["shop_level"]) * 6;
						} else if (int.Parse (keep ["shop_level"]) >= 600 && int.Parse (keep ["shop_level"]) < 800) {
							nextPrice = long.Parse (keep ["shop_price"]) * int.Parse (keep ["shop_level"]) * 7;
						} else if (int.Parse (keep ["shop_level"]) >= 800 && int.Parse (keep ["shop_level"]) < 1000) {
							nextPrice = long.Parse (keep ["shop_price"]) * int.Parse (keep ["shop_level"]) * 8;
						} else if (int.Parse (keep ["shop_level"]) >= 1000) {
							nextPrice = long.Parse (keep ["shop_price"]) * int.Parse (keep ["shop_level"]) * 10;
						}
						price = nextPrice.ToString ();
					} else {
						if (keep ["shop_level"].Equals ("0")) {
							price = long.Parse (keep ["shop_price"]).ToString ();
						} else {
							price = (long.Parse (keep ["shop_price"]) * int.Parse (keep ["shop_level"])).ToString ();
						}
					}					
					// EscapeUriString percent-encodes the name for the query string.
					string name = System.Uri.EscapeUriString (keep ["shop_name"]);
					
					// The Key is an MD5 of qID, the price text and a fixed suffix, so it must be
					// built from the same price string placed in qMoney. Both URLs carry this one
					// key.
					string md5 = IntroScene.Md5Sum (gameScene.qID + "" + price + "SALT_PLACEHOLDER");
					// word1 charges the price with qType set to shopType; word2 creates or levels
					// the inventory entry and is the one buyUrl sends first.
					string word1 = "http://203.0.113.10/Member.php?Type=update_money&qID=" + gameScene.qID + "&qMoney="
						+ price + "&qType=" + shopType + "&qMinor=1" + "&Key=" + md5;
					string word2 = "http://203.0.113.10/Inven.php?Type=create_item&qID=" + gameScene.qID + "&qName="
						+ name + "&qLevel=" + keep ["shop_level"] + "&qTag=" + keep ["shop_tag"] + "&qPrice="+keep["shop_price"]+"&qType=" + shopType 
						+ "&qCategory=" + keep ["shop_category"] + "&Key=" + md5;
                    buyUrl(word1, word2, (result) =>{
						try {
							// Success is detected by the substring ok anywhere in the money-update
							// reply.
							if (result.ToString ().Contains ("ok")) {
								isChanged = true;
								string[] getData = result.Split ('◀');
								try {
									// Money is parsed as decimal so that exponent and
									// decimal-point forms are accepted, then truncated to long;
									// for example 1.5E+12 becomes 1500000000000. Failures are
									// ignored and the old balances stay.
									gameScene.money = (long)(decimal.Parse (getData [1], System.Globalization.NumberStyles.AllowExponent | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.Integer));
									gameScene.cash = int.Parse (getData [2]);
								} catch (Exception) {
								}
								SetRubyNum (gameScene.cash);
								MoneyNum.text = SpongeUtils.numToHan (gameScene.money);
								// news_position is the row's index from the last loadData, which
								// sorted this list in place, so RemoveAt and Insert replace the
								// entry that was clicked.
								lstShop.RemoveAt (int.Parse (keep ["news_position"]));
								// The new entry copies every field from keep except the level,
								// which comes from the first reply stored in getBuyLevel.
								Shop t = new Shop ();
								t.setName (keep ["shop_name"]);
								t.setExplain (keep ["shop_explain"]);
								t.setSkill (keep ["shop_skill"]);
								t.setTag (keep ["shop_tag"]);	
								t.setPrice (keep ["shop_price"]);
								t.setType (int.Parse (keep ["shop_type"]));	
								t.setLevel (int.Parse (getBuyLevel));
								t.setCategory (int.Parse (keep ["shop_category"]));	
								t.setStandard (keep ["shop_standard"]);
								lstShop.Insert (int.Parse (keep ["news_position"]), t);
								// The check uses the level before the purchase, so only a first
								// purchase opens a greeting; later levels just play sp_buy.
								if (keep ["shop_level"].Equals ("0")) {
									tkCount = 0;
									talk_r.SetActive (true);
									peopleView.gameObject.SetActive (true);
									peopleView.sprite2D = Resources.Load ("Image/npc/npc1", typeof(Sprite)) as Sprite;
									peopleView.GetComponent<TweenScale> ().ResetToBeginning ();
									peopleView.GetComponent<TweenScale> ().enabled = true;
									if (keep ["shop_tag"].Equals ("con")) {
										talkNameView.text = GameManager.Instance.getString ("기획팀");
										talkNameView.color = SpongeUtils.HexToColor ("2da0ff");
										talkView.text = GameManager.Instance.getString ("안녕하세요 대표님, 공연장을 증설하러 오셨군요.");
									} else if (keep ["shop_tag"].Equals ("alb")) {
										talkNameView.text = GameManager.Instance.getString ("기획팀");
										talkNameView.color = SpongeUtils.HexToColor ("2da0ff");
										talkView.text = GameManager.Instance.getString ("대표님 공연비 만으론 비용 충당이 안되고 있습니다. 다른 방법이 없을까요?");
									} else if (keep ["shop_tag"].Equals ("sla")) {
										talkNameView.text = GameManager.Instance.getString ("기획팀");
										talkNameView.color = SpongeUtils.HexToColor ("2da0ff");
										talkView.text = GameManager.Instance.getString ("멤버를 방출 할 때 회사가 받는 위약금이 너무 적습니다. 이거 자칫 잘못하면 큰 위험에 처할 수 있겠는데요.");
									} else if (keep ["shop_tag"].Equals ("sev")) {
										talkNameView.text = GameManager.Instance.getString ("기획팀");
										talkNameView.color = SpongeUtils.HexToColor ("2da0ff");
										talkView.text = GameManager.Instance.getString ("공연할 때 숫자에 7이 들어가면 추가금을 주는 이벤트를 해볼까요?");
									} else if (keep ["shop_tag"].Equals ("exp")) {
										talkNameView.text = GameManager.Instance.getString ("기획팀");
										talkNameView.color = SpongeUtils.HexToColor ("2da0ff");
										talkView.text = GameManager.Instance.getString ("경험치 마스터리를 배우면 공연에서 얻는 경험치가 늘어납니다.");
									}
								} else {
									GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_buy", typeof(AudioClip)) as AudioClip);
								}		
								// Moves talk_r's z to 0 over 0.5 s as a delay; its OnComplete
								// releases clickDelay.
								talk_r.transform.DOLocalMoveZ (0, 0.5f).OnComplete (() => {
									clickDelay = false;
								});
								// Redraws tab 0 from the patched list.
								loadData (lstShop, 0);
							} else {
								// A reply without ok, or any exception in this handler, shows a
								// network toast and destroys the shop object.
								GameManager.Instance.Toast (GameManager.Instance.getString ("네트워크 상태를 확인해주세요"));
								Destroy (gameObject);
							}	
						}catch (Exception e) {
							GameManager.Instance.Toast (GameManager.Instance.getString ("네트워크 상태를 확인해주세요"));
							Destroy (gameObject);
						}
                    });
				}
				break;
			case 1:
				// Cleared so this click starts outside refusal mode; showStory sets it again when
				// a gate fails.
				_showStory = false;
				// Each sponsor tag except neo has a fixed player-level gate. Example: wol with
				// playerLevel 7 calls showStory(wol, 10), and no request is sent. sbc, kbz and mbs
				// share the gate of 400.
				if (keep ["shop_tag"].Equals ("wol") && playerLevel < 10) {
					showStory (keep ["shop_tag"], 10);
				} else if (keep ["shop_tag"].Equals ("mys") && playerLevel < 15) {
					showStory (keep ["shop_tag"], 15);
				} else if (keep ["shop_tag"].Equals ("ant") && playerLevel < 20) {
					showStory (keep ["shop_tag"], 20);
				} else if (keep ["shop_tag"].Equals ("fan") && playerLevel < 30) {
					showStory (keep ["shop_tag"], 30);
				} else if (keep ["shop_tag"].Equals ("jus") && playerLevel < 35) {
					showStory (keep ["shop_tag"], 35);
				} else if (keep ["shop_tag"].Equals ("ill") && playerLevel < 40) {
					showStory (keep ["shop_tag"], 40);
				} else if (keep ["shop_tag"].Equals ("roe") && playerLevel < 50) {
					showStory (keep ["shop_tag"], 50);
				} else if (keep ["shop_tag"].Equals ("sne") && playerLevel < 60) {
					showStory (keep ["shop_tag"], 60);
				} else if (keep ["shop_tag"].Equals ("jip") && playerLevel < 100) {
					showStory (keep ["shop_tag"], 100);
				} else if (keep ["shop_tag"].Equals ("yze") && playerLevel < 150) {
					showStory (keep ["shop_tag"], 150);
				} else if (keep ["shop_tag"].Equals ("knt") && playerLevel < 300) {
					showStory (keep ["shop_tag"], 300);
				} else if (keep ["shop_tag"].Equals ("sbc") && playerLevel < 400) {
					showStory (keep ["shop_tag"], 400);
				} else if (keep ["shop_tag"].Equals ("kbz") && playerLevel < 400) {
					showStory (keep ["shop_tag"], 400);
				} else if (keep ["shop_tag"].Equals ("mbs") && playerLevel < 400) {
					showStory (keep ["shop_tag"], 400);
				} else {
					// Tab 1 has no twice-the-player-level cap; instead loadData disables a row
					// once its level reaches 10.
					if (keep ["shop_level"].Equals ("0")) {
						if (gameScene.money < long.Parse (keep ["shop_price"])) {
							GameManager.Instance.Toast (GameManager.Instance.getString ("돈이 부족합니다!"));
							GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_nomoney", typeof(AudioClip)) as AudioClip);
							return;
						}
					} else {
						if (gameScene.money < (long.Parse (keep ["shop_price"]) * int.Parse (keep ["shop_level"]))) {
							GameManager.Instance.Toast (GameManager.Instance.getString ("돈이 부족합니다!")); 
							GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_nomoney", typeof(AudioClip)) as AudioClip);
							return;
						}
					}
					if (!clickDelay) {
						clickDelay = true;
						shopType = 0;
						switch (int.Parse (keep ["shop_type"])) {
						case 1:
							shopType = 1;
							break;
						case 2:
							shopType = 2;
							break;
						default:
							shopType = 0;
							break;	
						}		
						string name = System.Uri.EscapeUriString (keep ["shop_name"]);
						
						// Price is base × level, or the base price at level 0; tab 1 uses no
						// tiers.
						string price = (long.Parse (keep ["shop_price"]) * int.Parse (keep ["shop_level"])).ToString ();

						if (keep ["shop_level"].Equals ("0")) {
							price = long.Parse (keep ["shop_price"]).ToString ();
						}
						string md5 = IntroScene.Md5Sum (gameScene.qID + "" + price + "SALT_PLACEHOLDER");
						string word1 = "http://203.0.113.10/Member.php?Type=update_money&qID=" + gameScene.qID + "&qMoney="
							+ price + "&qType=" + shopType + "&qMinor=1" + "&Key=" + md5;
						string word2 = "http://203.0.113.10/Inven.php?Type=create_item&qID=" + gameScene.qID + "&qName="
							+ name + "&qLevel=" + keep ["shop_level"] + "&qTag=" + keep ["shop_tag"] + "&qPrice="+keep["shop_price"]+"&qType=" + shopType 
							+ "&qCategory=" + keep ["shop_category"] + "&Key=" + md5;
						buyUrl (word1, word2, (result) => {
							try {
								if (result.ToString ().Contains ("ok")) {
									isChanged = true;
									string[] getData = result.Split ('◀');
									try {
										gameScene.money = (long)(decimal.Parse (getData [1], System.Globalization.NumberStyles.AllowExponent | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.Integer));
										gameScene.cash = int.Parse (getData [2]);
									} catch (Exception) {
									}
									SetRubyNum (gameScene.cash);						
									MoneyNum.text = SpongeUtils.numToHan (gameScene.money);
									lstSpon.RemoveAt (int.Parse (keep ["news_position"]));
									Shop t = new Shop ();
									t.setName (keep ["shop_name"]);
									t.setExplain (keep ["shop_explain"]);
									t.setSkill (keep ["shop_skill"]);
									t.setTag (keep ["shop_tag"]);	
									t.setPrice (keep ["shop_price"]);
									t.setType (int.Parse (keep ["shop_type"]));	
									t.setLevel (int.Parse (getBuyLevel));
									t.setCategory (int.Parse (keep ["shop_category"]));	
									t.setStandard (keep ["shop_standard"]);
									lstSpon.Insert (int.Parse (keep ["news_position"]), t);
									// The stored level before this purchase picks the reaction: 9
									// opens a takeover greeting, 0 opens a first-contract
									// greeting, and any other level only plays sp_buy2.
									if (keep ["shop_level"].Equals ("9")) {
										tkCount = 0;
										talk_r.SetActive (true);
										// npc1 is loaded first and kept for the tags below that
										// set no other sprite.
										peopleView.sprite2D = Resources.Load ("Image/npc/npc1", typeof(Sprite)) as Sprite;
										peopleView.GetComponent<TweenScale> ().ResetToBeginning ();
										peopleView.GetComponent<TweenScale> ().enabled = true;	
										talkNameView.color = SpongeUtils.HexToColor ("2da0ff");
										if (keep ["shop_tag"].Equals ("neo")) {
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											talkView.text = GameManager.Instance.getString ("축하드립니다 대표님, 이제 우리 회사는 대표님의 의지대로 움직일겁니다.");
										} else if (keep ["shop_tag"].Equals ("wol")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npc2", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											talkView.text = GameManager.Instance.getString ("축하드립니다 대표님. 울렁 엔터테인먼트는 이제 대표님과 함께 가게 되었습니다. ^^");
										} else if (keep ["shop_tag"].Equals ("mys")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npcm3", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											talkView.text = GameManager.Instance.getString ("후, 축하드립니다. 마음에는 안들지만 미스테리 엔터테인먼트는 이제 대표님과 함께 갑니다.");
										} else if (keep ["shop_tag"].Equals ("fan")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npc3", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											talkView.text = GameManager.Instance.getString ("에구구 인수당해버렸네요~ 잘 부탁해요 대표님");
										} else if (keep ["shop_tag"].Equals ("jus")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/sr2", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											talkView.text = GameManager.Instance.getString ("Yo, 사장! 여기저기 부탁 나도 잘 부탁! Yeah!");
										} else if (keep ["shop_tag"].Equals ("ill")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npcrapper", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("일리네어 대표");
											talkView.text = GameManager.Instance.getString ("인수 축하드립니다 사장님, 앞으로도 Hustle Real Hard!");
										} else if (keep ["shop_tag"].Equals ("sne")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npc4", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											// AAA in the localized text is replaced by the
											// player's team name.
											talkView.text = GameManager.Instance.getString ("AAA의 대표라고 했죠.. 정말 무서운 분이군요. 앞으로 잘 부탁드립니다..").Replace ("AAA", gameScene.teamName);
										} else if (keep ["shop_tag"].Equals ("jip")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npc5", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											talkView.text = GameManager.Instance.getString ("대표님으로 다시 뵙게 될 줄은 몰랐네요. 축하드립니다.");
										} else if (keep ["shop_tag"].Equals ("yze")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npcm4", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("YZ 엔터 대표");
											talkView.text = GameManager.Instance.getString ("결국 저희까지 인수하였군요. 앞으로도 잘 부탁드립니다.");
										} else if (keep ["shop_tag"].Equals ("sbc")) {
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											talkView.text = GameManager.Instance.getString ("AAA 국장을 맡게 되신 것을 축하드립니다. 앞으로 우리는 대표님의 의지대로 움직이겠습니다.").Replace ("AAA", "SBC");
										} else if (keep ["shop_tag"].Equals ("kbz")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npcm1", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("KBZ 국장");
											talkView.text = GameManager.Instance.getString ("AAA 국장을 맡게 되신 것을 축하드립니다. 앞으로 우리는 대표님의 의지대로 움직이겠습니다.").Replace ("AAA", "KBZ");
										} else if (keep ["shop_tag"].Equals ("mbs")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npcm2", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("MBS 국장");
											talkView.text = GameManager.Instance.getString ("AAA 국장을 맡게 되신 것을 축하드립니다. 앞으로 우리는 대표님의 의지대로 움직이겠습니다.").Replace ("AAA", "MBS");
										} else {
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											talkView.text = GameManager.Instance.getString ("인수 축하드립니다. 대표님.");
										}			
									} else if (keep ["shop_level"].Equals ("0")) {
										tkCount = 0;
										talk_r.SetActive (true);
										peopleView.sprite2D = Resources.Load ("Image/npc/npc1", typeof(Sprite)) as Sprite;
										peopleView.GetComponent<TweenScale> ().ResetToBeginning ();
										peopleView.GetComponent<TweenScale> ().enabled = true;	
										talkNameView.color = SpongeUtils.HexToColor ("2da0ff");
										if (keep ["shop_tag"].Equals ("neo")) {
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											talkView.text = GameManager.Instance.getString ("스폰서 계약 축하드립니다 대표님.");
										} else if (keep ["shop_tag"].Equals ("wol")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npc2", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											talkView.text = GameManager.Instance.getString ("스폰서 계약 축하드립니다 대표님.");
										} else if (keep ["shop_tag"].Equals ("mys")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npcm3", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											talkView.text = GameManager.Instance.getString ("스폰서 계약 축하드립니다 대표님.");
										} else if (keep ["shop_tag"].Equals ("fan")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npc3", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											talkView.text = GameManager.Instance.getString ("에구~ 여기다 싸인 하시면 돼요~");
										} else if (keep ["shop_tag"].Equals ("ill")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npcrapper", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("일있네어 대표");
											talkView.text = GameManager.Instance.getString ("여기다 싸인 하시면 됩니다.");
										} else if (keep ["shop_tag"].Equals ("sne")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npc4", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											talkView.text = GameManager.Instance.getString ("스폰서 계약 축하드립니다 대표님.");
										} else if (keep ["shop_tag"].Equals ("jip")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npc5", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											talkView.text = GameManager.Instance.getString ("스폰서 계약 축하드립니다 대표님.");
										} else if (keep ["shop_tag"].Equals ("yze")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npcm4", typeof(Sprite)) as Sprite;
											talkNameView.text = "YZ 엔터 대표";
											talkView.text = GameManager.Instance.getString ("축하해요,") + " " + gameScene.userName + " " + GameManager.Instance.getString ("대표님. 여기 싸인하시면 됩니다."); 
										} else if (keep ["shop_tag"].Equals ("kbz")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npcm1", typeof(Sprite)) as Sprite;
											talkNameView.text = "KBZ 국장";
											talkView.text = GameManager.Instance.getString ("축하해요,") + " " + gameScene.userName + " " + GameManager.Instance.getString ("대표. 잘 해봅시다.");
										} else if (keep ["shop_tag"].Equals ("mbs")) {
											peopleView.sprite2D = Resources.Load ("Image/npc/npcm2", typeof(Sprite)) as Sprite;
											talkNameView.text = GameManager.Instance.getString ("MBS 국장");
											talkView.text = GameManager.Instance.getString ("허허 축하합니다, AAA대표님. 잘 해보자구요.").Replace ("AAA", gameScene.userName);
										} else {
											talkNameView.text = GameManager.Instance.getString ("기획팀");
											talkView.text = GameManager.Instance.getString ("스폰서 계약 축하드립니다 대표님.");
										}	
									} else {
										GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_buy2", typeof(AudioClip)) as AudioClip);
									}
									talk_r.transform.DOLocalMoveZ (0, 0.5f).OnComplete (() => {
										clickDelay = false;
									});						
									// Redraws tab 1 from the patched list.
									loadData (lstSpon, 1);
								} else {
									GameManager.Instance.Toast (GameManager.Instance.getString ("네트워크 상태를 확인해주세요"));
									Destroy (gameObject);
								}
							}catch (Exception e) {
								GameManager.Instance.Toast (GameManager.Instance.getString ("네트워크 상태를 확인해주세요"));
								Destroy (gameObject);
							}
						});
					}
				}
				break;
			case 2:
				// Ruby items are checked against cash at their base price, with no scaling by
				// level.
				if (gameScene.cash < long.Parse (keep ["shop_price"])) {
					GameManager.Instance.noRuby (gameScene);
					GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_noruby", typeof(AudioClip)) as AudioClip);
					return;
				}
				if (!clickDelay) {
					clickDelay = true;
					// Ruby purchases are always sent with qType 1.
					shopType = 1;
					string name = System.Uri.EscapeUriString (keep ["shop_name"]);
					string price = long.Parse (keep ["shop_price"]).ToString ();
					string md5 = IntroScene.Md5Sum (gameScene.qID + "" + price + "SALT_PLACEHOLDER");
					string word1 = "http://203.0.113.10/Member.php?Type=update_money&qID=" + gameScene.qID + "&qMoney="
						+ price + "&qType=" + shopType + "&qMinor=1" + "&Key=" + md5;
					string word2 = "http://203.0.113.10/Inven.php?Type=create_item&qID=" + gameScene.qID + "&qName="
						+ name + "&qLevel=" + keep ["shop_level"] + "&qTag=" + keep ["shop_tag"] + "&qPrice="+keep["shop_price"]+"&qType=" + shopType 
						+ "&qCategory=" + keep ["shop_category"] + "&Key=" + md5;
					// For tra the first request creates a news entry instead of an inventory item,
					// with its own Key built from qID and a different fixed suffix; word1 keeps
					// the price-based Key.
					if (keep ["shop_tag"].Equals ("tra")) {
						md5 = IntroScene.Md5Sum (gameScene.qID + "" + "NEWS_SALT_PLACEHOLDER");
						word2 = "http://203.0.113.10/News.php?Type=create_news&qID=" + gameScene.qID + "&qType=5"
							+ "&qLevel=" + playerLevel + "&Key=" + md5;
					}
					buyUrl (word1, word2, (result) => {
						try {		
							if (result.ToString ().Contains ("ok")) {
								isChanged = true;
							    string[] getData = result.Split ('◀');
							    try {
								    gameScene.money = (long)(decimal.Parse(getData [1], System.Globalization.NumberStyles.AllowExponent | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.Integer));
								    gameScene.cash=int.Parse(getData [2]);
							    }catch (Exception e) {
							    }
							    SetRubyNum (gameScene.cash);
							    MoneyNum.text=SpongeUtils.numToHan(gameScene.money);
								// tra changes no list entry, so the tab is not redrawn and
								// clickDelay is cleared at once instead of after the tween.
								if (keep ["shop_tag"].Equals ("tra")) {
									GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_news", typeof(AudioClip)) as AudioClip);
									isShopNews = true;
									GameManager.Instance.Toast(GameManager.Instance.getString("누군가 사무실에 찾아왔습니다"));
									clickDelay = false;
								} else {
									lstUlti.RemoveAt (int.Parse (keep ["news_position"]));
									Shop t = new Shop ();
									t.setName (keep ["shop_name"]);
									t.setExplain (keep ["shop_explain"]);
									t.setSkill (keep ["shop_skill"]);
									t.setTag (keep ["shop_tag"]);	
									t.setPrice (keep ["shop_price"]);
									t.setType (int.Parse (keep ["shop_type"]));	
									t.setLevel (int.Parse (getBuyLevel));
									t.setCategory (int.Parse (keep ["shop_category"]));	
									t.setStandard (keep ["shop_standard"]);
									lstUlti.Insert (int.Parse (keep ["news_position"]), t);
									GameManager.Instance.Effect_sound (Resources.Load ("Sounds/"+SpongeUtils.getContryPath()+"sp_buy", typeof (AudioClip)) as AudioClip);
									talk_r.transform.DOLocalMoveZ (0, 0.5f).OnComplete (() => {
										clickDelay = false;
									});
									// Redraws tab 2 from the patched list.
									loadData (lstUlti, 2);
								}		
							} else {
								GameManager.Instance.Toast (GameManager.Instance.getString ("네트워크 상태를 확인해주세요"));
								Destroy (gameObject);
							}
						}catch (Exception e) {
							GameManager.Instance.Toast (GameManager.Instance.getString ("네트워크 상태를 확인해주세요"));
							Destroy (gameObject);
						}
					});
				}
				break;
			}
		} else {
			// Opens the detail popup for the clicked row; keep must hold every key that loadData
			// writes.
			setEx (keep ["shop_tag"], keep ["shop_name"], keep ["shop_level"], keep ["shop_price"], keep ["shop_explain"], keep ["shop_standard"], int.Parse (keep ["shop_type"]));
		}
	}

	/// <summary>
	/// Tiered price for con and alb: price × level × a multiplier of 1 below 100, 2 from 100, 4
	/// from 200, 5 from 400, 6 from 600, 8 from 800 and 10 from 1000. Level 0 returns the base
	/// price. Example: price 1000000 at level 250 gives 1000000 × 250 × 4 = 1000000000. A negative
	/// level matches no branch and keeps price × level. The products are plain long multiplications
	/// with no range check.
	/// </summary>
	private long getItemPrice(long price, long level){
		long nextPrice = price * level;

		if (level == 0) {
			nextPrice = price;	
		} else if (level > 0 && level < 100) {
			nextPrice = price * level;
		} else if (level >= 100 && level < 200) {
			nextPrice = price * level * 2;
		} else if (level >= 200 && level < 400) {
			nextPrice = price * level * 4;
		} else if (level >= 400 && level < 600) {
			nextPrice = price * level * 5;
		} else if (level >= 600 && level < 800) {
			nextPrice = price * level * 6;
		} else if (level >= 600 && level < 800) {
			nextPrice = price * level * 7;
		} else if (level >= 800 && level < 1000) {
			nextPrice = price * level * 8;
		} else if (level >= 1000) {
			nextPrice = price * level * 10;
		}
		return nextPrice;
	}

	/// <summary>
	/// Fills and shows the detail popup for one row: title, tag icon, level or not-purchased label,
	/// cost line and effect text. The placeholders lv and mn in the effect text are replaced, and
	/// mn is standard × level, so it reads as zero before the first purchase. A tag not listed
	/// keeps whatever icon the popup showed last.
	/// </summary>
	private void setEx(string tag, string name, string level, string price, string explain, string standard, int type){
		d_shop_notice.SetActive (true);
		d_shop_notice.transform.Find ("Child/top_txt").GetComponent<UILabel> ().text = name;
		UI2DSprite icon = d_shop_notice.transform.Find ("Child/img").GetComponent<UI2DSprite> ();
		if(tag.Equals("con")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_concert",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("alb")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_cd",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("sla")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_slave",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("sev")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_7",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("exp")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_exp",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("neo")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_neo",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("wol")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_wol",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("mys")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_mt",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("ant")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_ant",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("fan")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_fang",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("jus")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_j",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("ill")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_1not",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("roe")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_roem",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("sne")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_sn",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("jip")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_jip",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("yze")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_yz",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("knt")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_knet",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("sbc")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_sbc",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("kbz")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_kbz",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("mbs")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_mbs",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("pop")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_papa",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("fev")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_fev",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("bla")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_bla",typeof(Sprite)) as Sprite;
		}else if(tag.Equals("tra")){
			icon.sprite2D = Resources.Load ("Image/shop/ic_shop_tra",typeof(Sprite)) as Sprite;
		}
		// Level 0 shows the not-purchased label and the base cost.
		if (level.Equals ("0")) {
			d_shop_notice.transform.Find ("Child/name").GetComponent<UILabel>().text = GameManager.Instance.getString("미구매");
			switch (type) {
			case 1:
				// For type 1, the 3 in the localized count text is replaced by the price, the same
				// format loadData uses for ruby rows.
				d_shop_notice.transform.Find ("Child/explain").GetComponent<UILabel>().text=GameManager.Instance.getString("비용") + " "+GameManager.Instance.getString("3개").Replace("3",price.ToString());
				break;
			default:
				d_shop_notice.transform.Find ("Child/explain").GetComponent<UILabel>().text=GameManager.Instance.getString("비용") + " "+SpongeUtils.numToHan(long.Parse(price));
				break;
			}
		} else {
			d_shop_notice.transform.Find ("Child/name").GetComponent<UILabel>().text="Lv. " + level;
			switch (type) {
			// Type 1 cost stays at the base price at every level.
			case 1:
				d_shop_notice.transform.Find ("Child/explain").GetComponent<UILabel>().text=GameManager.Instance.getString("비용") +  " "+GameManager.Instance.getString("3개").Replace("3",price.ToString());
				break;
			default:
				// con and alb show the tiered price; other tags show price × level, for example
				// sla at level 3 with price 1000000 shows 3000000.
				if (tag.Equals ("con") || tag.Equals ("alb")) {
					long nextPrice = getItemPrice (long.Parse (price), long.Parse (level));
					d_shop_notice.transform.Find ("Child/explain").GetComponent<UILabel> ().text = GameManager.Instance.getString ("비용") + " " + SpongeUtils.numToHan (nextPrice); 
				} else {
					d_shop_notice.transform.Find ("Child/explain").GetComponent<UILabel> ().text = GameManager.Instance.getString ("비용") + " " + SpongeUtils.numToHan (long.Parse (price) * int.Parse (level));
				}
				break;
			}
		}
		// standard is parsed with the invariant culture so that values such as 0.5 read the same
		// under any device locale, then it is multiplied by level and truncated. Example: alb with
		// standard 5000 at level 3 gives 15000.
		long nextStandard = (long)(decimal.Parse (standard, System.Globalization.CultureInfo.InvariantCulture) * int.Parse (level));
		// con shows twice the level, or 2 at level 0; for example level 3 replaces lv with 6.
		if (tag.Equals ("con")) {	
			if (int.Parse (level) == 0) {
				d_shop_notice.transform.Find ("Child/text").GetComponent<UILabel> ().text = explain.Replace ("lv", "2").Replace ("mn", SpongeUtils.numToHan (nextStandard));
			} else {
				d_shop_notice.transform.Find ("Child/text").GetComponent<UILabel> ().text = explain.Replace ("lv", (int.Parse (level) * 2).ToString ()).Replace ("mn", SpongeUtils.numToHan (nextStandard));
			}
		} else if (tag.Equals ("bla")) {	
			if (int.Parse (level) == 0) {
				d_shop_notice.transform.Find ("Child/text").GetComponent<UILabel> ().text = explain.Replace ("lv", "0.5").Replace ("mn", SpongeUtils.numToHan (nextStandard));
			} else {
				d_shop_notice.transform.Find ("Child/text").GetComponent<UILabel> ().text = explain.Replace ("lv", (int.Parse(level) * 0.5).ToString ()).Replace ("mn", SpongeUtils.numToHan (nextStandard));
			}
		} else {	
			// Other tags put the raw level string in place of lv.
			d_shop_notice.transform.Find ("Child/text").GetComponent<UILabel> ().text = explain.Replace ("lv", level).Replace ("mn", SpongeUtils.numToHan (nextStandard));
		}	
	}

	/// <summary>
	/// Rebuilds the three lists, then draws tabs 0, 1 and 2 in turn. dataSetting must run first
	/// because loadData only sorts and draws what is already in the lists.
	/// </summary>
	void readData(){
		dataSetting ();
		for (int i = 0; i < 3; i++) {
			switch(i){
			case 0:
			loadData (lstShop, i);
				break;
			case 1:
				loadData (lstSpon, i);
				break;
			case 2:
				loadData (lstUlti, i);
				break;
			}
		}
	}

	/// <summary>
	/// Opens a refusal dialogue for a sponsor whose level gate failed. It stores the required level
	/// for the closing toast, sets _showStory so talkClick uses the refusal scripts, and resets
	/// tkCount to 0. The speaker sprite starts as npc1 and is swapped per tag; a tag without its
	/// own line gets a generic refusal.
	/// </summary>
	private void showStory(string tag, int _level){
		level = _level;
		_showStory = true;
		tkCount = 0;
		talk_r.SetActive (true);
		peopleView.sprite2D = Resources.Load ("Image/npc/npc1", typeof(Sprite)) as Sprite;
		peopleView.GetComponent<TweenScale> ().ResetToBeginning ();
		peopleView.GetComponent<TweenScale> ().enabled = true;
		talkNameView.color = SpongeUtils.HexToColor ("2da0ff");
		if (tag.Equals ("wol")) {
			peopleView.sprite2D = Resources.Load ("Image/npc/npc2", typeof(Sprite)) as Sprite;
			talkNameView.text = GameManager.Instance.getString ("기획팀");
			// The rank title for playerLevel from PackagePage.getTeamTitle is placed before the
			// localized line.
			talkView.text = PackagePage.getTeamTitle (playerLevel) + " " + GameManager.Instance.getString ("따위가 저희랑 스폰서 계약을 맺을 순 없습니다. 돌아가세요.");
		} else if (tag.Equals ("mys")) {
			peopleView.sprite2D = Resources.Load ("Image/npc/npcm3", typeof(Sprite)) as Sprite;
			talkNameView.text = GameManager.Instance.getString ("기획팀");
			// getEga receives the same title, and its result is appended directly after the title.
			talkView.text = PackagePage.getTeamTitle (playerLevel) + SpongeUtils.getEga (PackagePage.getTeamTitle (playerLevel)) + " " + GameManager.Instance.getString ("뭘 믿고 저희랑 계약하러 오신거죠? 나가세요. 당장. ^^");
		} else if (tag.Equals ("fan")) {
			peopleView.sprite2D = Resources.Load ("Image/npc/npc3", typeof(Sprite)) as Sprite;
			talkNameView.text = GameManager.Instance.getString ("기획팀");
			talkView.text = PackagePage.getTeamTitle (playerLevel) + SpongeUtils.getEunnn (PackagePage.getTeamTitle (playerLevel)) + " " + GameManager.Instance.getString ("초보자는 저희가 꺼려하는 편이라서요.. 담에 봬요 ^^");
		} else if (tag.Equals ("jus")) {
			peopleView.sprite2D = Resources.Load ("Image/npc/sr2", typeof(Sprite)) as Sprite;
			talkNameView.text = GameManager.Instance.getString ("그냥 뮤직 대표");
			// AAA in this line is replaced by the player's user name.
			talkView.text = GameManager.Instance.getString ("AAA씨, 당신은 우리와 함께--").Replace("AAA",gameScene.userName);
		} else if (tag.Equals ("ill")) {
			peopleView.sprite2D = Resources.Load ("Image/npc/npcrapper", typeof(Sprite)) as Sprite;
			talkNameView.text = GameManager.Instance.getString ("일있네어 대표");
			talkView.text = GameManager.Instance.getString ( "저희 회사와 스폰서 계약을 맺으시려면 좀 더 Hustle 하실 필요가 있습니다. 돌아가세요.");
		} else if (tag.Equals ("sne")) {
			peopleView.sprite2D = Resources.Load ("Image/npc/npc4", typeof(Sprite)) as Sprite;
			talkNameView.text = GameManager.Instance.getString ("기획팀");
			talkView.text = GameManager.Instance.getString ( "AAA? 참 나.. 고작 그런 인지도로 우리와 계약을 맺으려고 했나요? 가소롭네요.").Replace ("AAA", gameScene.teamName);
		} else if (tag.Equals ("jip")) {
			peopleView.sprite2D = Resources.Load ("Image/npc/npc5", typeof(Sprite)) as Sprite;
			talkNameView.text = GameManager.Instance.getString ("기획팀");
			talkView.text = GameManager.Instance.getString ("당신네 같은 급 떨어지는 회사와 스폰서 계약을 맺어줄 생각은 없습니다.");
		} else if (tag.Equals ("yze")) {
			peopleView.sprite2D = Resources.Load ("Image/npc/npcm4", typeof(Sprite)) as Sprite;
			talkNameView.text = GameManager.Instance.getString ("YZ 엔터 대표");
			talkView.text = GameManager.Instance.getString ("죄송합니다. 좀 더 인지도를 쌓고 오시면 안될까요?");
		} else if (tag.Equals ("sbc")) {
			peopleView.sprite2D = Resources.Load ("Image/npc/npc5", typeof(Sprite)) as Sprite;
			talkNameView.text = GameManager.Instance.getString ("기획팀");
			talkView.text = GameManager.Instance.getString ("어머, 우리 방송국과 계약을 맺기엔 아직 부족하네요. 인지도를 더 쌓고 올래요?");
		} else if (tag.Equals ("kbz")) {
			peopleView.sprite2D = Resources.Load ("Image/npc/npcm", typeof(Sprite)) as Sprite;
			talkNameView.text = GameManager.Instance.getString ("기획팀");
			talkView.text = GameManager.Instance.getString ("허허, 우리 방송국과 계약을 맺기엔 아직 부족하시군요.. 인지도를 더 쌓고 오세요.");
		} else if (tag.Equals ("mbs")) {
			peopleView.sprite2D = Resources.Load ("Image/npc/npcm2", typeof(Sprite)) as Sprite;
			talkNameView.text = GameManager.Instance.getString ("기획팀");
			talkView.text = GameManager.Instance.getString ("음.. 우리 방송국과 계약을 맺기엔 아직 부족하시군요.. 인지도를 더 쌓고 오세요.");
		} else {
			talkNameView.text = GameManager.Instance.getString ("기획팀");
			talkView.text = GameManager.Instance.getString ("저희와 스폰서 계약을 맺기에는 인지도가 너무 낮네요. 좀 더 레벨을 올리고 오세요.");
		}
	}

	/// <summary>
	/// Builds the member-data and inventory URLs for the current qID and hands them to doLoad,
	/// which requests the inventory first.
	/// </summary>
	private void reload(){
		string word1 = "http://203.0.113.10/Member.php?Type=loaddon&qID="+gameScene.qID;

		string word2 = "http://203.0.113.10/Inven.php?Type=load_item&qID="+gameScene.qID;
		doLoad (word1, word2);
	}

	/// <summary>
	/// Redraws one tab from its list. It sorts the list in place by num, clears the grid and
	/// creates one row from the item template per entry, setting labels, icon, price and button
	/// state. Each row's two buttons get separate copies of the entry's data plus news_position,
	/// the entry's index after sorting, which itemClick later uses to replace that entry. The grid
	/// is repositioned once at the end.
	/// </summary>
	void loadData(List<Shop> list, int page){
		list.Sort (NoAscCompare);
		SpongeUtils.DestroyAllChild (tabscroll [page].transform.Find("Grid"));
		for(int i = 0; i < list.Count; i++){
			Shop temp = list [i];
			GameObject o = Instantiate (item);
			o.SetActive(true);
			// Rows are named item0, item1 and so on by their sorted index.
			o.name = "item" + i.ToString ();
			o.transform.parent = tabscroll [page].transform.Find("Grid");
			o.transform.localScale = Vector3.one;
			o.transform.localPosition = Vector3.zero;
			UILabel name =  o.transform.Find("name").GetComponent<UILabel> ();
			UILabel explain = o.transform.Find("explain").GetComponent<UILabel>();
			UILabel ok = o.transform.Find ("ok/text").GetComponent<UILabel> ();
			UILabel ex = o.transform.Find ("ex/text").GetComponent<UILabel> ();
			UI2DSprite icon = o.transform.Find("img").GetComponent<UI2DSprite> ();
			UILabel money = o.transform.Find("money/num").GetComponent<UILabel> ();
			// Shown price: price × level by default, tiered for con and alb, and the base price
			// for other tags at level 0. Example: neo at level 4 with price 1000000 shows 4000000.
			long nextPrice = long.Parse(temp.getPrice()) * temp.getLevel();
			explain.text = temp.getSkill();
			if (temp.getTag ().Equals ("con") || temp.getTag () .Equals ("alb") ) {			
					nextPrice = getItemPrice (long.Parse (temp.getPrice ()), temp.getLevel ());	
				} else if (temp.getLevel () == 0) {
					nextPrice = long.Parse (temp.getPrice ());
				}
			// Category picks the icon set and the button rules; a category outside 0 to 2 leaves
			// the template's icon and money label untouched.
			switch(temp.getCategory()){
			case 0:
				money.text = SpongeUtils.numToHan(nextPrice);
				ok.text = GameManager.Instance.getString("구매");
				if(temp.getTag().Equals("con")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_concert",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("alb")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_cd",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("sla")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_slave",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("exp")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_exp",typeof(Sprite)) as Sprite;
					// On tab 0 only exp changes the button state: it is disabled and given the
					// max-level label from level 10.
					if (temp.getLevel () >= 10) {
						ok.text = GameManager.Instance.getString ("만렙");
						ok.transform.parent.GetComponent<SpongeBtn> ().setEnabled (false);
					} else {
						ok.text = GameManager.Instance.getString ("구매");
						ok.transform.parent.GetComponent<SpongeBtn> ().setEnabled (true);
					}
				}else if(temp.getTag().Equals("sev")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_7",typeof(Sprite)) as Sprite;
				}
				break;
			case 1:
				money.text = SpongeUtils.numToHan(nextPrice);
				if(temp.getTag().Equals("neo")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_neo",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("wol")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_wol",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("mys")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_mt",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("ant")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_ant",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("fan")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_fang",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("jus")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_j",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("ill")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_1not",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("roe")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_roem",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("sne")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_sn",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("jip")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_jip",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("yze")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_yz",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("knt")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_knet",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("sbc")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_sbc",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("kbz")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_kbz",typeof(Sprite)) as Sprite;
				}else if(temp.getTag().Equals("mbs")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_mbs",typeof(Sprite)) as Sprite;
				}
				// Sponsor rows get the takeover label and are disabled from level 10; below that
				// they read as a contract and stay enabled.
				if (temp.getLevel () >= 10) {
					ok.text = GameManager.Instance.getString ("인수");
					ok.transform.parent.GetComponent<SpongeBtn> ().setEnabled (false);
				} else {
					ok.text = GameManager.Instance.getString ("계약");
					ok.transform.parent.GetComponent<SpongeBtn> ().setEnabled (true);
				}
				break;
			case 2:
				// Ruby rows swap the money sprite to rubySprite and show the base price as a
				// count.
				o.transform.Find ("money").GetComponent<UI2DSprite>().sprite2D = rubySprite;
				money.text = GameManager.Instance.getString("3개").Replace("3",temp.getPrice());
				if(temp.getTag().Equals("pop")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_papa",typeof(Sprite)) as Sprite;
					// pop is a single purchase, so any level other than 0 marks it done; fev stops
					// at 5, bla at 10, and tra is always buyable.
					if(temp.getLevel()!=0){	
						ok.text = GameManager.Instance.getString("완료");
						ok.transform.parent.GetComponent<SpongeBtn> ().setEnabled (false);
					}else{
						ok.text = GameManager.Instance.getString("구매");
						ok.transform.parent.GetComponent<SpongeBtn> ().setEnabled (true);
					}
				}else if(temp.getTag().Equals("fev")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_fev",typeof(Sprite)) as Sprite;
					if(temp.getLevel()>=5){					
						ok.text = GameManager.Instance.getString("완료");
						ok.transform.parent.GetComponent<SpongeBtn> ().setEnabled (false);
					}else{						
						ok.text = GameManager.Instance.getString("구매");
						ok.transform.parent.GetComponent<SpongeBtn> ().setEnabled (true);
					}
				}else if(temp.getTag().Equals("bla")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_bla",typeof(Sprite)) as Sprite;
					if(temp.getLevel()>=10){					
						ok.text = GameManager.Instance.getString("완료");
						ok.transform.parent.GetComponent<SpongeBtn> ().setEnabled (false);
					}else{						
						ok.text = GameManager.Instance.getString("구매");
						ok.transform.parent.GetComponent<SpongeBtn> ().setEnabled (true);
					}
				}else if(temp.getTag().Equals("tra")){
					icon.sprite2D = Resources.Load ("Image/shop/ic_shop_tra",typeof(Sprite)) as Sprite;
					ok.text = GameManager.Instance.getString("구매");
					ok.transform.parent.GetComponent<SpongeBtn> ().setEnabled (true);
				}
				break;
			default:
				break;
			}
			// The level is added to the name only once the item has been bought.
			if (temp.getLevel () != 0) {
				name.text = temp.getName () + " Lv." + temp.getLevel ();
			} else {
				name.text = temp.getName ();
			}
			// The same keys are written twice so that the ok and ex buttons each own a separate
			// dictionary; d is cleared and reused between them.
			Dictionary<string,string> d = new Dictionary<string, string>();
			d.Add("shop_name",temp.getName());
			d.Add("shop_explain",temp.getExplain());
			d.Add("shop_skill",temp.getSkill());
			d.Add("shop_level",temp.getLevel().ToString());
			d.Add("shop_tag",temp.getTag());
			d.Add("shop_price",temp.getPrice());
			d.Add("shop_type",temp.getType().ToString());
			d.Add("shop_category",temp.getCategory().ToString());
			d.Add("shop_standard",temp.getStandard());
			// news_position must be the sorted index i, because itemClick uses it as the list
			// index.
			d.Add ("news_position", i.ToString ());
			ok.transform.parent.GetComponent<SpongeBtn> ().keep = new Dictionary<string, string>(d);			
			d.Clear ();
			d.Add("shop_name",temp.getName());
			d.Add("shop_explain",temp.getExplain());
			d.Add("shop_skill",temp.getSkill());
			d.Add("shop_level",temp.getLevel().ToString());
			d.Add("shop_tag",temp.getTag());
			d.Add("shop_price",temp.getPrice());
			d.Add("shop_type",temp.getType().ToString());
			d.Add("shop_category",temp.getCategory().ToString());
			d.Add("shop_standard",temp.getStandard());
			d.Add ("news_position", i.ToString ());
			ex.transform.parent.GetComponent<SpongeBtn> ().keep = new Dictionary<string, string>(d);
			}
		tabscroll[page].transform.Find("Grid").GetComponent<UIGrid>().Reposition();
	}

	/// <summary>
	/// Orders entries by num ascending. num is the slot that dataSetting gives each tag, so the
	/// rows keep a fixed order whatever order the server sent.
	/// </summary>
	public int NoAscCompare(Shop arg0, Shop arg1)
	{
		if (arg0.getNum() < arg1.getNum())
			return -1;
		else if (arg0.getNum() > arg1.getNum())
			return 1;
		else
			return -1;
	}

	/// <summary>
	/// Rebuilds lstShop, lstSpon and lstUlti from the catalogue in this method. For each server row
	/// with a known category and tag it adds that tag's entry with the row's level; afterwards a
	/// has-flag per tag adds a level-0 entry for every tag the server did not return. Rows with
	/// unknown tags or categories are dropped, and a tag returned twice gives two entries. The
	/// first argument of setItems is the display slot used for sorting.
	/// </summary>
	private void dataSetting(){		
		long price = 0;
		bool hasCon,hasAlb,hasSla,hasExp,hasSev,hasNeo,hasWol,hasMys,hasAnt,hasFan,hasJus,hasIll,hasRoe,hasSne,hasJip,hasYze,hasKnt,hasSbc,hasKbz,hasMbs,hasPop,hasFev,hasBla,hasTra;
		hasCon=hasAlb=hasSla=hasExp=hasSev=hasNeo=hasWol=hasMys=hasAnt=hasFan=hasJus=hasIll=hasRoe=hasSne=hasJip=hasYze=hasKnt=hasSbc=hasKbz=hasMbs=hasPop=hasFev=hasBla=hasTra=false;
		// Clearing first makes a repeated load replace the lists instead of appending to them.
		lstShop.Clear ();
		lstSpon.Clear ();
		lstUlti.Clear ();
		for (int qq = 0; qq < getList.Count; qq++) {
			switch(getList [qq].getCategory ()){
			case 0:
				if(getList[qq].getTag().Equals("con")){
					// ToString("#") prints 1000000 as 1000000, without group separators.
					price =	1000000;
					setItems(0,GameManager.Instance.getString("공연장 크기 증설"),GameManager.Instance.getString("공연장 크기를 증설하여 관객을 늘린다. 클릭당 금액이 멤버들의 스탯합의 lv배가 된다."),GameManager.Instance.getString("클릭당 금액 증가"),"con"
					           ,price.ToString("#"),0,0,getList[qq].getLevel(),"1",lstShop);
					hasCon = true;
				} else if(getList[qq].getTag().Equals("alb")){
					price =	1000000;
					setItems(1,GameManager.Instance.getString("앨범 판매"),GameManager.Instance.getString("공연이 끝나고 앨범 판매로 부가적인 수입을 얻는다. 클릭 횟수 당 mn의 수익을 올린다."),GameManager.Instance.getString("공연 종료 후 금액 증가"),"alb"
					           ,price.ToString("#"),0,0,getList[qq].getLevel(),"5000",lstShop);
					hasAlb = true;
				} else if(getList[qq].getTag().Equals("sla")){				
					setItems(2,GameManager.Instance.getString("노예 계약"),GameManager.Instance.getString("계약서를 위조하여 멤버 방출 시 얻는 금액이 mn 만큼 증가한다. "),GameManager.Instance.getString("멤버 방출 시 추가금 획득"),"sla"
					         ,"1000000",0,0,getList[qq].getLevel(),"20000",lstShop);
				hasSla = true;
				}else if(getList[qq].getTag().Equals("sev")){				
					setItems(3,GameManager.Instance.getString("럭키 세븐"),GameManager.Instance.getString("공연 시 클릭 횟수에 7이 포함된 경우 수익금이 mn 증가한다."),GameManager.Instance.getString("클릭 시 7이 포함되면 돈 증가"),"sev"
					         ,"1000000",0,0,getList[qq].getLevel(),"7000",lstShop);
				hasSev=true;
				} else if(getList[qq].getTag().Equals("exp")){				
					setItems(4,GameManager.Instance.getString("경험치 마스터리"),GameManager.Instance.getString("공연 시 클릭 당 얻는 경험치가 lv 증가한다."),GameManager.Instance.getString("클릭 당 경험치 상승량 증가"),"exp"
					         ,"10000000000",0,0,getList[qq].getLevel(),"1",lstShop);
					hasExp=true;					
				}
				break;
			case 1:
				if(getList[qq].getTag().Equals("neo")){								
					setItems(0,GameManager.Instance.getString("네오 엔터테인먼트"),GameManager.Instance.getString("AAA의 전속 스폰서.\n공연 시 초당 금액이 mn 만큼 증가한다.").Replace("AAA",gameScene.teamName),GameManager.Instance.getString("공연 시 금액 자동 증가"),"neo"
					         ,"1000000",0,1,getList[qq].getLevel(),"10000",lstSpon);
					hasNeo=true;
				} else if(getList[qq].getTag().Equals("wol")){		
					setItems(1,GameManager.Instance.getString("울렁 엔터테인먼트"),GameManager.Instance.getString("무대울렁증을 극복하고 싶은 아이돌들을 위한 매니지먼트 소속사. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"wol"
					         ,"10000000",0,1,getList[qq].getLevel(),"20000",lstSpon);
					hasWol=true;
				} else if(getList[qq].getTag().Equals("mys")){		
					setItems(2,GameManager.Instance.getString("미스테리 엔터테인먼트"),GameManager.Instance.getString("언제 설립됐는지 알 수 없는 미스테리한 매니지먼트 소속사. 유명한 싱어송 라이터가 사장으로 있다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"mys"
					         ,"50000000",0,1,getList[qq].getLevel(),"30000",lstSpon);
					hasMys=true;
				} else if(getList[qq].getTag().Equals("ant")){		
					setItems(3,GameManager.Instance.getString("안털어 뮤직"),GameManager.Instance.getString("꽤나 유명한 프로듀서가 설립한 매니지먼트 소속사. 팬들의 돈을 털지 않고 마음을 터는게 설립 취지라고 한다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"ant"
					         ,"100000000",0,1,getList[qq].getLevel(),"40000",lstSpon);
					hasAnt=true;
				} else if(getList[qq].getTag().Equals("fan")){		
					setItems(4,GameManager.Instance.getString("뮤직팡 엔터테인먼트"),GameManager.Instance.getString("소속 아이돌의 돈을 팡팡 불려주겠다는 매니지먼트 소속사. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"fan"
					         ,"500000000",0,1,getList[qq].getLevel(),"50000",lstSpon);
					hasFan=true;
				} else if(getList[qq].getTag().Equals("jus")){		
					setItems(5,GameManager.Instance.getString("그냥 뮤직"),GameManager.Instance.getString("말 그대로 그냥 음악만 하고 싶어하는 아이돌들을 위해 생겨난 소속사. 래퍼들이 많이 소속되어 있다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"jus"
					         ,"10000000000",0,1,getList[qq].getLevel(),"60000",lstSpon);
					hasJus=true;
				} else if(getList[qq].getTag().Equals("ill")){		
					setItems(6,GameManager.Instance.getString("일있네어 레코드"),GameManager.Instance.getString("유명한 아이돌 래퍼들이 소속되어 있는 매니지먼트사. 항상 일을 갈구한다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"ill"
					         ,"10000000000",0,1,getList[qq].getLevel(),"100000",lstSpon);
					hasIll=true;
				} else if(getList[qq].getTag().Equals("roe")){		
					setItems(7,GameManager.Instance.getString("로엠 엔터테인먼트"),GameManager.Instance.getString("이름만 들어도 알 수 있는 아이돌들이 많이 소속되어 있는 매니지먼트 소속사. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"roe"
					         ,"500000000000",0,1,getList[qq].getLevel(),"120000",lstSpon);
					hasRoe=true;
				} else if(getList[qq].getTag().Equals("sne")){		
					setItems(8,GameManager.Instance.getString("S.N 엔터테인먼트"),GameManager.Instance.getString("수많은 아이돌들을 데뷔시킨 특급 매니지먼트 소속사. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"sne"
					         ,"1000000000000",0,1,getList[qq].getLevel(),"150000",lstSpon);
					hasSne=true;
				} else if(getList[qq].getTag().Equals("jip")){		
					setItems(9,GameManager.Instance.getString("JIP 엔터테인먼트"),GameManager.Instance.getString("해외에서까지 명성을 떨치는 아이돌들이 소속되어 있는 매니지먼트사. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"jip"
					         ,"5000000000000",0,1,getList[qq].getLevel(),"200000",lstSpon);
					hasJip=true;
				} else if(getList[qq].getTag().Equals("yze")){		
					setItems(10,GameManager.Instance.getString("YZ 엔터테인먼트"),GameManager.Instance.getString("실력파 아이돌들이 소속된 국내 최대의 소속사. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"yze"
					         ,"10000000000000",0,1,getList[qq].getLevel(),"500000",lstSpon);
					hasYze=true;
				} else if(getList[qq].getTag().Equals("knt")){		
					setItems(11,GameManager.Instance.getString("K-Net"),GameManager.Instance.getString("K-카운트다운이 방송되는 음악 전문 케이블 방송국. 이곳을 접수하면 소속 아이돌의 분량과 무대가 부쩍 뛸 것이다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"knt"
					         ,"50000000000000",0,1,getList[qq].getLevel(),"1000000",lstSpon);
					hasKnt=true;
				} else if(getList[qq].getTag().Equals("sbc")){		
					setItems(12,GameManager.Instance.getString("SBC"),GameManager.Instance.getString("지상파 방송국중 하나. 아이돌의 무대가 되는 '페이머스뮤직' 프로그램을 방송하고 있다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"sbc"
					         ,"100000000000000",0,1,getList[qq].getLevel(),"2000000",lstSpon);
					hasSbc=true;
				} else if(getList[qq].getTag().Equals("kbz")){		
					setItems(13,GameManager.Instance.getString("KBZ"),GameManager.Instance.getString("지상파 방송국중 하나. 아이돌의 무대가 되는 '음악은행' 프로그램을 방송하고 있다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"kbz"
					         ,"100000000000000",0,1,getList[qq].getLevel(),"2000000",lstSpon);
					hasKbz=true;
				} else if(getList[qq].getTag().Equals("mbs")){		
					setItems(14,GameManager.Instance.getString("MBS"),GameManager.Instance.getString("지상파 방송국중 하나. 아이돌의 무대가 되는 '쇼! 뮤직센터' 프로그램을 방송하고 있다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"mbs"
					         ,"100000000000000",0,1,getList[qq].getLevel(),"2000000",lstSpon);
					hasMbs=true;
				}
				break;
			case 2:
				if(getList[qq].getTag().Equals("pop")){				
					setItems(0
					         ,GameManager.Instance.getString("파파라치")
					         ,GameManager.Instance.getString("공연에서 10클릭만 해도 뉴스가 뜬다.")
					         ,GameManager.Instance.getString("10클릭으로 뉴스 획득"),"pop"
					         ,"500",1,2
					         ,getList[qq].getLevel(),"1",lstUlti);
					hasPop=true;
				} else if(getList[qq].getTag().Equals("fev")){				
					setItems(1,GameManager.Instance.getString("피버타임 마스터리"),GameManager.Instance.getString("피버타임이 lv초 증가한다."),GameManager.Instance.getString("피버타임 시간 증가"),"fev"
					         ,"100",1,2
					         ,getList[qq].getLevel(),"1",lstUlti);
					hasFev=true;
				} else if(getList[qq].getTag().Equals("bla")){				
					setItems(2,GameManager.Instance.getString("강화 마스터리"),GameManager.Instance.getString("재료 멤버 하나당 강화 확률이 lv% 증가한다."),GameManager.Instance.getString("멤버 강화 확률 증가"),"bla"
					         ,"200",1,2
					         ,getList[qq].getLevel(),"0.5",lstUlti);
					hasBla=true;
				} else if(getList[qq].getTag().Equals("tra")){		
					setItems(3,GameManager.Instance.getString("이적 제의"),GameManager.Instance.getString("멤버 중 한명을 여러 엔터테인먼트에 제의한다. 운이 좋다면 좋은 금액에 멤버를 이적시킬 수 있을 것이다. 구매 후 뉴스를 확인하면 이적 제의가 와있을 것이다."),GameManager.Instance.getString("이적 제의 뉴스를 얻는다"),"tra"
					         ,"39",1,2
					         ,getList[qq].getLevel(),"1",lstUlti);
					hasTra=true;
				}
				break;
			}

		}
		// Defaults for catalogue items the server did not list, all at level 0.
		if (!hasCon) {
			price =	1000000;
			setItems(0,GameManager.Instance.getString("공연장 크기 증설"),GameManager.Instance.getString("공연장 크기를 증설하여 관객을 늘린다. 클릭당 금액이 멤버들의 스탯합의 lv배가 된다."),GameManager.Instance.getString("클릭당 금액 증가"),"con",price.ToString("#"),0,0,0,"1",lstShop);
		}
		if (!hasAlb) {
			price =	1000000;
			setItems(1,GameManager.Instance.getString("앨범 판매"),GameManager.Instance.getString("공연이 끝나고 앨범 판매로 부가적인 수입을 얻는다. 클릭 횟수 당 mn의 수익을 올린다."),GameManager.Instance.getString("공연 종료 후 금액 증가"),"alb",price.ToString("#"),0,0,0,"2000",lstShop);
		}
		if (!hasSla) {				
			setItems(2,GameManager.Instance.getString("노예 계약"),GameManager.Instance.getString("계약서를 위조하여 멤버 방출 시 얻는 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("멤버 방출 시 추가금 획득"),"sla","1000000",0,0,0,"20000",lstShop);
		}
		if (!hasSev) {	
			setItems(3,GameManager.Instance.getString("럭키 세븐"),GameManager.Instance.getString("공연 시 클릭 횟수에 7이 포함된 경우 수익금이 mn 증가한다."),GameManager.Instance.getString("클릭 시 7이 포함되면 돈 증가"),"sev","1000000",0,0,0,"7000",lstShop);
		}
		if (!hasExp) {
			setItems(4,GameManager.Instance.getString("경험치 마스터리"),GameManager.Instance.getString("공연 시 클릭 당 얻는 경험치가 lv 증가한다."),GameManager.Instance.getString("클릭 당 경험치 상승량 증가"),"exp","10000000000",0,0,0,"1",lstShop);
		}
		if (!hasNeo) {
			setItems(0,GameManager.Instance.getString("네오 엔터테인먼트"),GameManager.Instance.getString("AAA의 전속 스폰서.\n공연 시 초당 금액이 mn 만큼 증가한다.").Replace("AAA",gameScene.teamName),GameManager.Instance.getString("공연 시 금액 자동 증가"),"neo",
			           "1000000",0,1,0,"10000",lstSpon);
		}
		if (!hasWol) {			
			setItems(1,GameManager.Instance.getString("울렁 엔터테인먼트"),GameManager.Instance.getString("무대울렁증을 극복하고 싶은 아이돌들을 위한 매니지먼트 소속사. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"wol",
			         "10000000",0,1,0,"20000",lstSpon);
		}
		if (!hasMys) {				
			setItems(2,GameManager.Instance.getString("미스테리 엔터테인먼트"),GameManager.Instance.getString("언제 설립됐는지 알 수 없는 미스테리한 매니지먼트 소속사. 유명한 싱어송 라이터가 사장으로 있다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"mys",
			         "50000000",0,1,0,"30000",lstSpon);
		}
		if (!hasAnt) {		
			setItems(3,GameManager.Instance.getString("안털어 뮤직"),GameManager.Instance.getString("꽤나 유명한 프로듀서가 설립한 매니지먼트 소속사. 팬들의 돈을 털지 않고 마음을 터는게 설립 취지라고 한다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"ant",
			         "100000000",0,1,0,"40000",lstSpon);
		}
		if (!hasFan) {	
			setItems(4,GameManager.Instance.getString("뮤직팡 엔터테인먼트"),GameManager.Instance.getString("소속 아이돌의 돈을 팡팡 불려주겠다는 매니지먼트 소속사. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"fan",
			         "500000000",0,1,0,"50000",lstSpon);
		}
		if (!hasJus) {	
			setItems(5,GameManager.Instance.getString("그냥 뮤직"),GameManager.Instance.getString("말 그대로 그냥 음악만 하고 싶어하는 아이돌들을 위해 생겨난 소속사. 래퍼들이 많이 소속되어 있다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"jus",
			         "1000000000",0,1,0,"60000",lstSpon);
		}
		if (!hasIll) {		
			setItems(6,GameManager.Instance.getString("일있네어 레코드"),GameManager.Instance.getString("유명한 아이돌 래퍼들이 소속되어 있는 매니지먼트사. 항상 일을 갈구한다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"ill",
			         "10000000000",0,1,0,"100000",lstSpon);
		}
		if (!hasRoe) {		
			setItems(7,GameManager.Instance.getString("로엠 엔터테인먼트"),GameManager.Instance.getString("이름만 들어도 알 수 있는 아이돌들이 많이 소속되어 있는 매니지먼트 소속사. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"roe",
			         "50000000000",0,1,0,"120000",lstSpon);
		}
		if (!hasSne) {	
			setItems(8,GameManager.Instance.getString("S.N 엔터테인먼트"),GameManager.Instance.getString("수많은 아이돌들을 데뷔시킨 특급 매니지먼트 소속사. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"sne",
			         "100000000000",0,1,0,"150000",lstSpon);
		}
		if (!hasJip) {	
			setItems(9,GameManager.Instance.getString("JIP 엔터테인먼트"),GameManager.Instance.getString("해외에서까지 명성을 떨치는 아이돌들이 소속되어 있는 매니지먼트사. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"jip",
			         "500000000000",0,1,0,"200000",lstSpon);
		}
		if (!hasYze) {			
			setItems(10,GameManager.Instance.getString("YZ 엔터테인먼트"),GameManager.Instance.getString("실력파 아이돌들이 소속된 국내 최대의 소속사. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),GameManager.Instance.getString("yze"),
			         "1000000000000",0,1,0,"500000",lstSpon);
		}
		if (!hasKnt) {	
			setItems(11,GameManager.Instance.getString("K-Net"),GameManager.Instance.getString("K-카운트다운이 방송되는 음악 전문 케이블 방송국. 이곳을 접수하면 소속 아이돌의 분량과 무대가 부쩍 뛸 것이다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),"knt",
			         "5000000000000",0,1,0,"1000000",lstSpon);
		}
		if (!hasSbc) {	
			setItems(12,GameManager.Instance.getString("SBC"),GameManager.Instance.getString("지상파 방송국중 하나. 아이돌의 무대가 되는 '페이머스뮤직' 프로그램을 방송하고 있다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),GameManager.Instance.getString("sbc"),
			         "100000000000000",0,1,0,"2000000",lstSpon);
		}
		if (!hasKbz) {	
			setItems(13,GameManager.Instance.getString("KBZ"),GameManager.Instance.getString("지상파 방송국중 하나. 아이돌의 무대가 되는 '음악은행' 프로그램을 방송하고 있다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),GameManager.Instance.getString("kbz"),
			         "100000000000000",0,1,0,"2000000",lstSpon);
		}
		if (!hasMbs) {	
			setItems(14,GameManager.Instance.getString("MBS"),GameManager.Instance.getString("지상파 방송국중 하나. 아이돌의 무대가 되는 '쇼! 뮤직센터' 프로그램을 방송하고 있다. 공연 시 초당 금액이 mn 만큼 증가한다."),GameManager.Instance.getString("공연 시 금액 자동 증가"),GameManager.Instance.getString("mbs"),
			         "100000000000000",0,1,0,"2000000",lstSpon);
		}
		if (!hasPop) {
			setItems(0
			         ,GameManager.Instance.getString("파파라치")
			         ,GameManager.Instance.getString("공연에서 10클릭만 해도 뉴스가 뜬다.")
			         ,GameManager.Instance.getString("10클릭으로 뉴스 획득"),"pop"
			         ,"500",1,2
			         ,0,"1",lstUlti);
		}
		if (!hasFev) {
			setItems(1,GameManager.Instance.getString("피버타임 마스터리"),GameManager.Instance.getString("피버타임이 lv초 증가한다."),GameManager.Instance.getString("피버타임 시간 증가"),"fev"
			         ,"100",1,2
			         ,0,"1",lstUlti);
		}
		if (!hasBla) {
			setItems(2,GameManager.Instance.getString("강화 마스터리"),GameManager.Instance.getString("재료 멤버 하나당 강화 확률이 lv% 증가한다."),GameManager.Instance.getString("멤버 강화 확률 증가"),"bla"
			         ,"200",1,2
			         ,0,"0.5",lstUlti);
		}
		if (!hasTra) {		
			setItems(3,GameManager.Instance.getString("이적 제의"),GameManager.Instance.getString("멤버 중 한명을 여러 엔터테인먼트에 제의한다. 운이 좋다면 좋은 금액에 멤버를 이적시킬 수 있을 것이다. 구매 후 뉴스를 확인하면 이적 제의가 와있을 것이다."),GameManager.Instance.getString("이적 제의 뉴스를 얻는다"),"tra"
			         ,"39",1,2
			         ,0,"1",lstUlti);
		}
	}

	/// <summary>
	/// Builds one Shop entry from the given fields and appends it to shopList. num is the sort key
	/// used by loadData, type 1 selects the count-style cost line in setEx, and category picks the
	/// tab.
	/// </summary>
	private void setItems(int num, string name, string explain, string skill, string tag, string price,int type,int category, int level, string standard, List<Shop> shopList){
		Shop t = new Shop ();
		t.setNum (num);
		t.setName (name);				
		t.setExplain (explain);
		t.setSkill(skill);
		t.setTag (tag);
		t.setPrice (price);
		t.setType (type);
		t.setCategory (category);
		t.setLevel (level);
		t.setStandard (standard);
		shopList.Add(t);
	}
	/// <summary>
	/// Switches tabs from a button named TabBtn plus a 1-based number; for example TabBtn2 gives
	/// nowPage 1. It slides the bar to that tab over 0.2 s, points the drag background at the tab's
	/// scroll view and activates only that view. A name with no number after TabBtn throws in
	/// int.Parse.
	/// </summary>
	private void TabBtnClick(GameObject g){
		nowPage = int.Parse(g.name.Replace("TabBtn",string.Empty)) - 1;
		bar.transform.DOLocalMoveX(TabBtn[nowPage].localPosition.x, 0.2f);
		bg.scrollView = tabscroll [nowPage];
		for(int i = 0; i < 3; i++){
			if(i == nowPage){
				tabscroll[i].gameObject.SetActive(true);
			}else{
				tabscroll[i].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Sets the ruby counter and fits its frame to the label: both line sprites become label width
	/// + 56, and the icon moves at once to x = 43 − width. Example: a label 100 wide gives lines of
	/// 156 and the icon at −57.
	/// </summary>
	public void SetRubyNum(long num){
		RubyNum.SetInitNum(num);
		UILabel label = RubyNum.GetComponent<UILabel>();
		RubyNum.transform.parent.Find("line1").GetComponent<UI2DSprite>().width = label.width+56;
		RubyNum.transform.parent.Find("line2").GetComponent<UI2DSprite>().width = label.width+56;
		RubyNum.transform.parent.Find("image").DOLocalMoveX(13-label.width+30, 0f);
	}

	/// <summary>
	/// Moves to the next tab and stops at tab 2.
	/// </summary>
	void OnSwipeLeft(GameObject g)
    {
        int temp = nowPage + 1;
        if (temp <= 2)
        {
            TabBtnClick(TabBtn[temp].gameObject);
        }
		
    }

    /// <summary>
    /// Moves to the previous tab and stops at tab 0.
    /// </summary>
    void OnSwipRight(GameObject g)
    {
        int temp = nowPage - 1;
        if (temp >= 0)
        {
            TabBtnClick(TabBtn[temp].gameObject);
        }
		
    }
}
