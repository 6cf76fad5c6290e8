/*
 * Shows a three-tab ranking screen: two server-provided ranking lists and an info tab with the
 * player's own rank and a daily reward. Start and each reward claim call reload, which chains
 * three web requests in order: get_rank fills getList, get_rank2 fills getList2, then load_rank
 * fills cash, point, reward and myRank before readData builds the tabs and bottom bar. Tapping a
 * row fetches that player's idols into five slots. Records are split on '◀' and fields on '▼';
 * isChanged, set only by a reward claim, makes OnDisable report result 8 to gameScene.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml.Serialization;
using DG.Tweening;

public class RankPage : MonoBehaviour {

	public GameScene gameScene;

	public GameObject bar, item, ranker;
	public UIDragScrollView bg;
	public Transform[] TabBtn;
	public UIScrollView[] tabscroll;
	public IncreasingNum RubyNum;
	public Transform Idols, rubyImage;
	public Sprite[] ranks;
	
	/// <summary>
	/// Shown on tab 0 with point labels; getList2 below is shown on tab 1 with "Lv." labels.
	/// </summary>
	List<Rank> getList = new List<Rank>();
	List<Rank> getList2 = new List<Rank>();
	/// <summary>
	/// Maps slot index 0..4 to the raw record of the idol placed there; rebuilt on every row tap.
	/// </summary>
	Dictionary<int, string> memberMap = new Dictionary<int, string>();
	List<Idols> lstIdol = new List<Idols>();

	/// <summary>
	/// Zero-based tab index; rankClick uses it to choose which list a tapped row belongs to.
	/// </summary>
	public int nowPage;
	public bool isShow;
	public bool isChanged;

	/// <summary>
	/// reward is 1 when today's reward can still be claimed; myRank is the zero-based server rank,
	/// so 0 is first place.
	/// </summary>
	int reward, myRank;

	// Use this for initialization
	void Start () {
		rubyImage.gameObject.SetActive(false);
		RubyNum.SetInitNum (gameScene.cash);
		reload();
	}
	
	public void OnDisable()
	{
		if (isChanged)
		{
			gameScene.setResult(8);
		}
	}
	
	public void rankClick(GameObject obj)
	{
		// Row objects are named "item" plus their index by loadData, so "item7" yields 7, an index
		// into the list as sorted there.
		int tag = int.Parse(obj.name.Replace ("item", string.Empty));
		ranker.SetActive(true);
		Rank rank = nowPage == 1 ? getList2[tag] : getList[tag];
		GameManager.Instance.Toast(GameManager.Instance.getString("AAA님의 아이돌입니다.").Replace ("AAA", rank.getName()));
		string value = Uri.EscapeDataString(rank.getName());
		ranker.transform.Find ("Child/ranker_name").GetComponent<UILabel>().text = rank.getName();
		string url = "http://203.0.113.10/Character.php" + "?Type=load_ch_rank&qID="+gameScene.qID+"&qNick="+value;
		GameManager.Instance.WebConnect(url, result => {
			memberMap.Clear ();
			string[] data1 = result.Split ('◀');
			lstIdol.Clear();
			// The last split segment is skipped because each record ends with a separator, leaving
			// an empty tail.
			for (int i = 0; i < data1.Length - 1; i++)
			{
				string[] idolData = data1[i].Split ('▼');
				// Field 17 holds the place "1".."5", stored under slot 0..4; any other value
				// leaves the idol out of the slots but it is still added to lstIdol.
				if (idolData[17].Equals ("1")) memberMap.Add (0, data1[i]);
				else if (idolData[17].Equals ("2")) memberMap.Add (1, data1[i]);
				else if (idolData[17].Equals ("3")) memberMap.Add (2, data1[i]);
				else if (idolData[17].Equals ("4")) memberMap.Add (3, data1[i]);
				else if (idolData[17].Equals ("5")) memberMap.Add (4, data1[i]);

				// Idols 채우기
				Idols idol = new Idols();
				idol.setNum( int.Parse (idolData[1]) );
				idol.setName(idolData[2]);
				idol.setRank( int.Parse (idolData[3]) );
				idol.setStatA( int.Parse (idolData[4]) );
				idol.setStatB( int.Parse (idolData[5]) );
				idol.setStatC( int.Parse (idolData[6]) );
				idol.setStatD( int.Parse (idolData[7]) );
				idol.setStatE( int.Parse (idolData[8]) );
				idol.setStatF( int.Parse (idolData[9]) );
				idol.setStatG( int.Parse (idolData[10]) );
				idol.setSkill( int.Parse(idolData[11]));
				idol.setFace(int.Parse(idolData[12]));
				idol.setSound(int.Parse(idolData[13]));
				idol.setStep(int.Parse (idolData[14]));
				idol.setLove(int.Parse(idolData[15]));
				idol.setLive(int.Parse(idolData[16]));
				idol.setPlace(int.Parse(idolData[17]));
				// A record may lack field 18; the out-of-range index is caught and the title
				// becomes empty.
				try{
				idol.setTitle(idolData[18]);
				}catch{
				idol.setTitle(string.Empty);}
				lstIdol.Add(idol);
			}
			
			for (int i = 0; i < 5; i++)
			{
				string name = string.Format("idol{0}", i+1);
				if (memberMap.ContainsKey (i))
				{
					string[] idolData = memberMap[i].Split ('▼');
					// Shows "+" followed by field 14 and the name, e.g. step 3 and name "Mina"
					// give "+3 Mina".
					Idols.Find (name+"/text").GetComponent<UILabel>().text = "+" + int.Parse (idolData[14]) + " " + idolData[2];
					Idols.Find (name+"/ani").GetComponent<SpriteAni>().enabled = true;
					DogamPage.setFaceImage(Idols.Find (name+"/ani").GetComponent<SpriteAni>(), int.Parse (idolData[12]), 0.52f, null);
				}
				else
				{
					// Unfilled slots are blanked, including both animation frames, so a previous
					// player's idols do not stay visible.
					Idols.Find (name+"/text").GetComponent<UILabel>().text = string.Empty;
					Idols.Find (name+"/ani").GetComponent<SpriteAni>().enabled = false;
					Idols.Find (name+"/ani").GetComponent<SpriteAni>().frames[0] = Idols.Find (name+"/ani").GetComponent<SpriteAni>().frames[1] = null;
					Idols.Find (name+"/ani").GetComponent<UI2DSprite>().sprite2D = null;
				}
			}
		});
	}

	void doLoad(string strUrl, string strUrl2, string strUrl3)
	{
		string[] data;
		// Shared by both list parsers and reset before each one; they carry the previous row's
		// score and assigned position for tie handling.
		int lastPoint = 0, lastRank = 0;
		GameManager.Instance.WebConnect(strUrl2, result1 => {
			data = result1.Split ('◀');
			getList.Clear ();
			lastPoint = 0; lastRank = 0;
			for (int i = 0; i < data.Length - 1; i++)
			{
				string[] rankData = data[i].Split ('▼');
				Rank entry = new Rank();
				// Rows sorted by score get their index as position unless they tie the previous
				// row once lastRank is non-zero; scores 90, 70, 70, 60 give positions 0, 1, 1, 3.
				if (lastPoint != 0 && lastRank != 0 && lastPoint == int.Parse (rankData[0]))
				{
					entry.setNum(lastRank);
				}
				else
				{
					entry.setNum(i);
					lastRank = i;
				}
				lastPoint = int.Parse (rankData[0]);
				entry.setPoint( int.Parse (rankData[0]) );
				entry.setName(rankData[1]);
				getList.Add(entry);
			}
			
			// Nested so getList is complete before getList2 is fetched, and both before the
			// player's data, which readData needs.
			GameManager.Instance.WebConnect(strUrl3, result2 => {
				data = result2.Split ('◀');
				getList2.Clear ();
				lastPoint = 0; lastRank = 0;
				for (int i = 0; i < data.Length - 1; i++)
				{
					string[] rankData = data[i].Split ('▼');
					Rank entry = new Rank();
					if (lastPoint != 0 && lastRank != 0 && lastPoint == int.Parse (rankData[0]))
					{
						entry.setNum(lastRank);
					}
					else
					{
						entry.setNum(i);
						lastRank = i;
					}
					lastPoint = int.Parse (rankData[0]);
					entry.setPoint( int.Parse (rankData[0]) );
					entry.setName(rankData[1]);
					getList2.Add(entry);
				}
				
				GameManager.Instance.WebConnect(strUrl, result => {
					// Only a response containing "ok" updates state; fields 1 to 4 are cash,
					// point, reward flag and myRank.
					if(result.Contains("ok"))
					{
						string[] data1 = result.Split('◀');
						gameScene.cash = int.Parse (data1[1]);
						gameScene.point = int.Parse (data1[2]);
						reward = int.Parse (data1[3]);
						myRank = int.Parse (data1[4]);
						RubyNum.SetNum (gameScene.cash);
						readData();
					}
				});
			});
		});
	}
	
	void readData()
	{
		// Loop index doubles as tab index: 0 and 1 receive a list, 2 receives the explanation text
		// with the reward table.
		for (int i = 0; i < 3; i++)
		{
			switch (i)
			{
			case 0:
				loadData(getList, i);
				break;
			case 1:
				loadData(getList2, i);
				break;
			case 2:
				tabscroll[2].transform.Find ("text_ex").GetComponent<UILabel>().text = "[000000]" + GameManager.Instance.getString("* 팀 배틀을 통해 랭킹 포인트를 얻을 수 있습니다.\n\n* 이기면 포인트를 얻고 지면 포인트를 잃습니다.\n\n* [e9007e]매일 마다 팀 배틀 랭킹 보상으로 루비를 받을 수 있습니다.[-] 루비의 양은 랭킹에 따라 차등 지급됩니다.\n\n* [e9007e]점수는 한달에 한번 리셋[-]됩니다.") + "\n\n" + GameManager.Instance.getString("* 1위 : 15개 \n* 2위 : 13개 \n* 3위 : 12개 \n* 4~10위 : 10개 \n* 11위~50위 : 9개 \n* 51위~100위 : 8개 \n* 101위~200위 : 7개 \n* 201위~500위 : 6개 \n* 501위~1000위 : 4개 \n* 1001위~2000위 : 3개 \n* 2001위~5000위 : 2개 \n* 나머지 : 1개");
				break;
			}
		}
		// A player with no points is shown as unranked whatever myRank says.
		if (gameScene.point > 0)
		{
			// The top three get a ribbon sprite from ranks; others get a number built by replacing
			// "1" in the localized "1위", so myRank 4 shows "5위".
			if (myRank < 3)
			{
				transform.Find ("bottom/icon/ribbon").GetComponent<UI2DSprite>().sprite2D = ranks[myRank];
				transform.Find ("bottom/icon/rank").GetComponent<UILabel>().text = string.Empty;
			}
			else
			{
				transform.Find ("bottom/icon/ribbon").GetComponent<UI2DSprite>().sprite2D = null;
				transform.Find ("bottom/icon/rank").GetComponent<UILabel>().text = GameManager.Instance.getString("1위").Replace("1", (myRank+1) +"");
			}
		}
		else
		{
			transform.Find ("bottom/icon/ribbon").GetComponent<UI2DSprite>().sprite2D = null;
			transform.Find ("bottom/icon/rank").GetComponent<UILabel>().text = GameManager.Instance.getString("순위없음");
		}
		transform.Find ("bottom/text").GetComponent<UILabel>().text = gameScene.teamName + "\n" + GameManager.Instance.getString("내 점수 : 10점").Replace("10", gameScene.point + "");
		if (reward == 1)
		{
			transform.Find ("bottom/reward/text").GetComponent<UILabel>().text = GameManager.Instance.getString("일일 보상");
			transform.Find ("bottom/reward/").GetComponent<SpongeBtn>().setEnabled(true);
		}
		else
		{
			transform.Find ("bottom/reward/text").GetComponent<UILabel>().text = GameManager.Instance.getString("수령 완료");
			transform.Find ("bottom/reward/").GetComponent<SpongeBtn>().setEnabled(false);
		}
	}
	
	/// <summary>
	/// Claiming marks the page changed, disables the button and zeroes reward locally before the
	/// request, so a second tap is not offered.
	/// </summary>
	void rewardClick(GameObject g) {
		isChanged = true;
		transform.Find ("bottom/reward/text").GetComponent<UILabel>().text = GameManager.Instance.getString("수령 완료");
		transform.Find ("bottom/reward/").GetComponent<SpongeBtn>().setEnabled(false);
		reward = 0;
		int deltaCash = 0, deltaStar = 0;
		// Tiers follow zero-based myRank: e.g. myRank 9, which is 10th place, falls in the 3..9
		// branch and gets 10 rubies and 10 stars; 5000 and beyond get 1 of each.
		if (myRank == 0)
		{
			deltaCash = 15; deltaStar = 20;
		}
		else if (myRank == 1)
		{
			deltaCash = 13; deltaStar = 15;
		}
		else if (myRank == 2)
		{
			deltaCash = 12; deltaStar = 12;
		}
		else if (myRank > 2 && myRank < 10)
		{
			deltaCash = 10; deltaStar = 10;
		}
		else if (myRank >= 10 && myRank < 50)
		{
			deltaCash = 9; deltaStar = 8;
		}
		else if (myRank >= 50 && myRank < 100)
		{
			deltaCash = 8; deltaStar = 6;
		}
		else if (myRank >= 100 && myRank < 200)
		{
			deltaCash = 7; deltaStar = 5;
		}
		else if (myRank >= 200 && myRank < 500)
		{
			deltaCash = 6; deltaStar = 4;
		}
		else if (myRank >= 500 && myRank < 1000)
		{
			deltaCash = 4; deltaStar = 3;
		}
		else if (myRank >= 1000 && myRank < 2000)
		{
			deltaCash = 3; deltaStar = 2;
		}
		else if (myRank >= 2000 && myRank < 5000)
		{
			deltaCash = 2; deltaStar = 1;
		}
		else
		{
			deltaCash = 1; deltaStar = 1;
		}

		GameManager.Instance.Toast (GameManager.Instance.getString("팀 배틀 보상으로 루비 AAA개와 별 BBB개를 받았습니다!").Replace ("AAA", deltaCash + string.Empty).Replace ("BBB", deltaStar + string.Empty));

		GameManager.Instance.Effect_sound(Resources.Load ("Sounds/s_coin2", typeof(AudioClip)) as AudioClip);
		rubyImage.gameObject.SetActive(true);
		rubyImage.GetComponent<UI2DSprite>().alpha = 1f;
		// The icon fades out and grows to three times its size over half a second, then is reset
		// to unit scale and hidden for the next claim.
		TweenAlpha.Begin(rubyImage.gameObject, .5f, 0f);
		rubyImage.DOScale(Vector3.one * 3f, .5f).OnComplete(() => {
			rubyImage.localScale = Vector3.one;
			rubyImage.gameObject.SetActive(false);
		});
		
		// The request carries an MD5 of the player id, the ruby amount and a fixed suffix
		// alongside the amounts.
		string Key = IntroScene.Md5Sum(gameScene.qID + string.Empty + deltaCash + ("SALT_PLACEHOLDER"));
		string url = "http://203.0.113.10/Member.php" + "?Type=reset_rank2&qID="+gameScene.qID+"&qMoney="+deltaCash+"&qStar="+deltaStar+"&Key="+Key;
		GameManager.Instance.WebConnect(url, result => {
			// Reloading refetches both lists and the player's cash, point and reward flag, so the
			// page shows the server's values after the claim.
			reload ();
		});
	}

	void reload()
	{
		string strUrl = "http://203.0.113.10/Member.php" + "?Type=load_rank&qID="+gameScene.qID;
		string strUrl2 = "http://203.0.113.10/Member.php?Type=get_rank";
		string strUrl3 = "http://203.0.113.10/Member.php?Type=get_rank2";
		doLoad (strUrl, strUrl2, strUrl3);
	}
	
	void loadData(List<Rank> list, int page)
	{
		// Sorting by position makes row index i match the list index that rankClick reads back
		// from "item" + i.
		list.Sort(NoAscCompare);
		// Old rows are destroyed first so a reload does not stack a second copy of the list.
		SpongeUtils.DestroyAllChild(tabscroll[page].transform.Find ("Grid"));
		for (int i = 0; i < list.Count; i++)
		{
			Rank entry = list[i];
			
			GameObject obj = Instantiate (item);
			obj.SetActive(true);
			obj.name = "item"+i;
			obj.GetComponent<UIDragScrollView>().scrollView = tabscroll[page];
			obj.transform.parent = tabscroll[page].transform.Find ("Grid");
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			
			UI2DSprite ribbon = obj.transform.Find ("icon/ribbon").GetComponent<UI2DSprite>();
			UILabel rank = obj.transform.Find ("icon/rank").GetComponent<UILabel>();
			UILabel txt = obj.transform.Find ("text").GetComponent<UILabel>();
			UILabel pnt = obj.transform.Find ("point").GetComponent<UILabel>();
			
			txt.text = entry.getName();
			if (entry.getNum () < 3)
			{
				ribbon.sprite2D = ranks[entry.getNum()];
				rank.text = string.Empty;
			}
			else
			{
				ribbon.sprite2D = null;
				rank.text = GameManager.Instance.getString("1위").Replace("1", (entry.getNum()+1)+"");
			}
			
			// Tab 1's values are shown as levels; tab 0's use the localized points text with "1"
			// replaced by the value.
			if (page == 1)
			{
				pnt.text = "Lv. " + entry.getPoint ();
			}
			else
			{
				pnt.text = GameManager.Instance.getString("1점").Replace("1", entry.getPoint ()+"");
			}
		}
		// New children are added at the origin, so the grid must be repositioned after all are
		// added.
		tabscroll[page].transform.Find ("Grid").GetComponent<UIGrid>().Reposition();
	}
	
	/// <summary>
	/// Ascending by position; tied rows compare equal, and List.Sort does not keep their earlier
	/// order.
	/// </summary>
	public int NoAscCompare(Rank arg0, Rank arg1)
	{
		if (arg0.getNum() < arg1.getNum()) return -1;
		else if (arg0.getNum() > arg1.getNum()) return 1;
		else return 0;
	}
	
	void TabBtnClick(GameObject g)
	{
		// Buttons are named "TabBtn1".."TabBtn3", giving pages 0..2; the drag background is
		// retargeted so dragging scrolls the visible tab.
		nowPage = int.Parse (g.name.Replace ("TabBtn", string.Empty))-1;
		bar.transform.DOLocalMoveX(TabBtn[nowPage].localPosition.x, 0.2f);
		bg.scrollView = tabscroll[nowPage];
		for (int i = 0; i < 3; i++)
		{
			if (i == nowPage)
				tabscroll[i].gameObject.SetActive(true);
			else
				tabscroll[i].gameObject.SetActive(false);
		}
	}
	
	void OnSwipeLeft(GameObject g)
	{
		// Swipes move one tab and stop at the ends, pages 0 and 2.
		int temp = nowPage + 1;
		if (temp <= 2)
			TabBtnClick(TabBtn[temp].gameObject);
	}
	
	void OnSwipRight(GameObject g)
	{
		int temp = nowPage -1;
		if (temp >= 0)
			TabBtnClick(TabBtn[temp].gameObject);
	}
}

/// <summary>
/// Plain holder for one ranking row: zero-based display position, score or level, and player name.
/// </summary>
public class Rank
{
	int num, point;
	string name;

	public Rank()
	{

	}

	public int getNum()
	{
		return this.num;
	}
	public void setNum(int num)
	{
		this.num = num;
	}

	public int getPoint()
	{
		return this.point;
	}
	public void setPoint(int point)
	{
		this.point = point;
	}

	public string getName()
	{
		return this.name;
	}
	public void setName(string name)
	{
		this.name = name;
	}
}
