/*
 * Runs a Unity popup that uses one eligible member as material to raise the current character's
 * stage, capped at 10, for an in-game money cost. Start shows the character and calls reload,
 * which chains two web requests: the first refreshes money and cash, the second fetches the
 * roster. readData filters that roster and loadData draws it as a grid of cards. Clicking a card's
 * checkbox selects it and previews the next stage; the confirm button prices the choice, asks for
 * confirmation, sends the request, plays the result animations and reloads. A success sets
 * isChanged, so closing the popup later reports result 7.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

using DG.Tweening;

public class ChoPage : MonoBehaviour {
	
	public GameScene gameScene;
	public MemberPage memberPage;
	public IncreasingNum RubyNum;
	public UILabel MoneyNum;
	public GameObject story_event;
	public GameObject d_scout;
	public GameObject nomember;//아이돌이 없습니다.
	public GameObject idol;
	public Transform idolGridT;
	public SpriteAni ani;
	public UILabel ch_name;
	public UILabel choose;
	public UILabel expView;
	/// <summary>
	/// Indexed by rank minus one in loadData, so it needs at least five entries for ranks 1 to 5;
	/// cardbgs follows the same rule.
	/// </summary>
	public Sprite[] medals;
	public Sprite[] cardbgs;
	public Sprite ic_lock_little;
	
	/// <summary>
	/// Background music is paused here and resumed in onBackPressed. The bar shows the stage as a
	/// tenth, so stage 4 fills 0.4 and stage 10 fills 1.0.
	/// </summary>
	public void Start() {
		GameManager.Instance.BgAudio.Pause();
		expView.text = gameScene.getChLive + GameManager.Instance.getString("단계");
		progressBar.value = gameScene.getChLive * 0.1f;
		DogamPage.setFaceImage(ani, gameScene.getChFace, 1, null);
		RubyNum.SetInitNum(gameScene.cash);
		ch_name.text = "+" + gameScene.getChStep + " " + gameScene.getChTitle + " " + gameScene.getChName;
		reload();
		// Registers onBackPressed to run whenever this popup is about to close.
		base.gameObject.GetComponent<UIPopup>().checkBeforeCloseCallback = new UIPopup.checkBeforeClose(onBackPressed);
	}
	
	/// <summary>
	/// Reports result 7 only if a stage-up succeeded while the popup was open. It goes to
	/// memberPage when that is set and otherwise to gameScene.
	/// </summary>
	private bool onBackPressed() {
		if(isChanged) {
			if(memberPage != null) {
				memberPage.setResult(7);
			} else {
				gameScene.setResult(7);
			}
		}
		GameManager.Instance.BgAudio.Play();
		return false;
	}
	
	//초월 버튼 클릭
	private void ChoBtnClick(GameObject obj) {
		// Each check runs on the current selection. OnCheckClick clears earlier picks before
		// adding a new one, so this count is 0 or 1.
		if(getCheckedList.Count == 0) {
			GameManager.Instance.Toast(GameManager.Instance.getString("선택한 멤버가 없습니다!"));
			return;
		} else if(getCheckedList.Count > 0) {
			sellmoney = 0;
			// Cost per member is the rank's sell price plus 100000, or plus 200000 for rank 5.
			// Rank 2 costs 500000 + 100000 = 600000, and rank 5 costs 2000000 + 200000 = 2200000.
			// Ranks outside 1 to 5 add nothing.
			for(int i=0; i<getCheckedList.Count; i++) {
				switch(lstIdol[getCheckedList[i]].getRank()) {
				case 1: sellmoney += SELL_C_RANK+100000; break;
				case 2: sellmoney += SELL_B_RANK+100000; break;
				case 3: sellmoney += SELL_A_RANK+100000; break;
				case 4: sellmoney += SELL_S_RANK+100000; break;
				case 5: sellmoney += SELL_S_RANK+200000; break;
				}
			}
			string ment = GameManager.Instance.getString("정말 초월하시겠습니까?") + "\n\n" + GameManager.Instance.getString("재료 멤버") + " : " + getCheckedList.Count + GameManager.Instance.getString("명") + " "
					+ GameManager.Instance.getString("비용") + " : " + SpongeUtils.numToHan(sellmoney);
			GameManager.Instance.Dialog(GameManager.Instance.getString("초월 확인"), ment, delegate{
				// The stage cap and the money check run only after the player confirms the dialog,
				// using the cost worked out above.
				if(gameScene.getChLive >= 10) {
					GameManager.Instance.Toast(GameManager.Instance.getString("더 이상 초월할 수 없습니다!"));
					return;
				}
				
				if(gameScene.money < sellmoney) {
					GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_nomoney") as AudioClip);
					GameManager.Instance.Chat(GameManager.Instance.getString("돈이 모자라!"));
					return;
				}
				
				//초월 분배
				GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + "s_audience") as AudioClip);
				// Sends the character, the selected material's number and the current stage. The
				// reply's second '◀' field holds the new stage.
				string url = "http://203.0.113.10/Character.php?Type=cho_ch&qNum="+gameScene.getChNum+"&qMar="+getChNumMar+"&qLive="+gameScene.getChLive+"&qID="+gameScene.qID;
				GameManager.Instance.WebConnect(url, delegate(string result) { 
					if(result.Contains("ok")) {
						string[] str = result.Split('◀');
						
						try {
							// If the field is missing or not a number, the old stage stays and the
							// display below repeats it.
							gameScene.getChLive = int.Parse(str[1]);
						} catch(Exception) {}
						progressBar.value = gameScene.getChLive * 0.1f;
						expView.text = gameScene.getChLive + GameManager.Instance.getString("단계");
						
						ani.gameObject.SetActive(false);
						story_event.SetActive(true);
						DogamPage.setFaceImage(story_event.transform.Find("ani").GetComponent<SpriteAni>(), gameScene.getChFace, 1, null);
						
						TweenPosition tPos = story_event.transform.Find("bg").GetComponent<TweenPosition>();
						tPos.ResetToBeginning();
						tPos.enabled = true;
						
						tPos = story_event.transform.Find("ani").GetComponent<TweenPosition>();
						tPos.ResetToBeginning();
						tPos.enabled = true;
						
						// Tweening local Z to 0 over 1.2 s acts as the timer for this animation.
						// The first card reappears only when that tween completes.
						story_event.transform.DOLocalMoveZ(0, 1.2f).OnComplete(() => {
							ani.gameObject.SetActive(true);
							story_event.SetActive(false);
							
							//다시 돌아오면
							isChanged = true;
							
							gameScene.getChStep += 1;
							// Kills any running tween on the reward panel without completing it,
							// so a leftover OnComplete cannot open the rating popup a second time.
							d_scout.transform.DOKill(false);
							d_scout.SetActive(true);
							DogamPage.setFaceImage(d_scout.transform.Find("ani").GetComponent<SpriteAni>(), gameScene.getChFace, 1.4f, null);
							d_scout.transform.DOLocalMoveZ(0, 1.5f).OnComplete(() => {
								GameManager.Instance.showRatingPopup(GameManager.Instance.getString("와우! 대표님~ 초월 성공 축하드려요~[e9007e]마켓에 좋은 리뷰를 남겨주시면 좋은 일[-]이 일어날지도 몰라요~(*´∇｀*)"));
							});
							GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_enhance") as AudioClip);
							GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + "s_card_get") as AudioClip);
							
							UILabel t = d_scout.transform.Find("name_mem").GetComponent<UILabel>();
							// The MAX text appears only at stage 10. For ranks 4 and 5 the tables
							// below overwrite it with the stat bonus. For other ranks, stages
							// below 10 keep whatever text the label already had.
							if(gameScene.getChLive == 10) {
								t.text = "MAX!";
							}
							
							if(gameScene.getChRank == 4) {
								switch(gameScene.getChLive) {
									case 1: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +2)"; break;
									case 2: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +4)"; break;
									case 3: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +6)"; break;
									case 4: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +8)"; break;
									case 5: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +10)"; break;
									case 6: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +12)"; break;
									case 7: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +14)"; break;
									case 8: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +16)"; break;
									case 9: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +20)"; break;
									case 10: t.text = "MAX! (기본 스탯 +30)"; break;
								}
							} else if(gameScene.getChRank == 5) {
								switch(gameScene.getChLive) {
									case 1: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +10)"; break;
									case 2: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +20)"; break;
									case 3: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +30)"; break;
									case 4: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +40)"; break;
									case 5: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +50)"; break;
									case 6: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +60)"; break;
									case 7: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +90)"; break;
									case 8: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +120)"; break;
									case 9: t.text = (gameScene.getChLive) + "단계! (기본 스탯 +150)"; break;
									case 10: t.text = "MAX! (기본 스탯 +200)"; break;
								}
							}
							
							// Refreshes money and rebuilds the roster. loadData then clears the
							// selection and redraws the cards.
							reload();
						});
					}
				}, null); 
			});
		}
	}
	
	//다시 실행하기
	private void DownloadTask(string url) {
		//돈, 큐브 갯수 세팅 및 로딩
		GameManager.Instance.WebConnect(url, delegate(string result) { 
			// The reply is split on '◀': field 1 is money, field 2 is cash and field 7 is userAD.
			// Money is parsed as a decimal with Float style, so exponent forms are accepted, and
			// then cast to long.
			if(result.Contains("ok")) {	//Load 끝
				string[] str = result.Split('◀');
				
				try {
					gameScene.money = (long)(decimal.Parse(str[1], System.Globalization.NumberStyles.Float));
					
					gameScene.cash = int.Parse(str[2]);
					gameScene.userAD = int.Parse(str[7]);
				} catch(Exception) {}
				
				RubyNum.SetNum(gameScene.cash);
				MoneyNum.text = SpongeUtils.numToHan(gameScene.money);
				
				//캐릭터 리스트
				string url2 = "http://203.0.113.10/Character.php?Type=load_ch&qID=" + gameScene.qID;
				// The roster request starts only after a successful money reply. Its reply is
				// parsed and then drawn.
				GameManager.Instance.WebConnect(url2, delegate(string result1) { 
					readData(result1);
					
					//화면 세팅
					listViewSettings();
				}, null); 	
			} else {
				GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
			}
		}, null);
	}
	
	private void reload() {
		// The key is the MD5 of the user id followed by a fixed suffix and is sent with the id.
		string key = IntroScene.Md5Sum(gameScene.qID + "SALT_PLACEHOLDER");
		string real_url = "http://203.0.113.10/Member.php?Type=loaddonmem&qID=" + gameScene.qID + "&Key=" + key;
		DownloadTask(real_url);
	}
	
	/// <summary>
	/// Holds indices into lstIdol, matching the "idol" + index names that loadData gives the cards.
	/// </summary>
	private List<int> getCheckedList = new List<int>();
	void OnCheckClick(GameObject obj) {
		// Recovers the list index from the parent card's name, so "idol3" gives 3.
		int num = int.Parse(obj.transform.parent.gameObject.name.Replace("idol", string.Empty));
		Idols idols = lstIdol[num];
		
		switch(idols.getSound()) {
		// Sound value 1 marks a locked member. The click is refused before the selection is
		// touched.
		case 1://자물쇠
			GameManager.Instance.Toast(idols.getName() + SpongeUtils.getEunnn(idols.getName()) + " " + GameManager.Instance.getString("잠금 상태입니다."));
			return;
		default:
			// Unchecks every earlier pick and empties the list, so only one material can be
			// selected at a time.
			if(getCheckedList.Count > 0) {
				for(int i=0; i<getCheckedList.Count; i++) {
					Transform t = idolGridT.Find("idol"+getCheckedList[i]);
					CheckBox checkBox = t.Find("check").GetComponent<CheckBox>();
					checkBox.setChecked(false);
				}
				getCheckedList.Clear();
			}
			
			// Records the clicked member's number as the material that ChoBtnClick sends.
			getChNumMar = idols.getNum();
			percent = 0;
			break;
		}

		if(obj.GetComponent<CheckBox>().boxChecked) {
			if(!getCheckedList.Contains(num)) {
				getCheckedList.Add(num);
			} else {
				//이미 있으면
				return;
			}
		} else {
			getCheckedList.Remove(num);
		}

		choose.text = GameManager.Instance.getString("선택한 멤버") + " : " + getCheckedList.Count + " / " + lstIdol.Count;
		percent = 0;
		// Adds 10 per selected member: 0 with none selected, 10 with one.
		for(int i=0; i<getCheckedList.Count; i++) {
			percent += 10;
		}

		// Previews the stage after the stage-up. With stage 3 and one pick, the label shows 4 and
		// the bar shows 0.3 + 0.1 = 0.4.
		expView.text = (gameScene.getChLive + percent / 10) + GameManager.Instance.getString("단계");
		progressBar.value = gameScene.getChLive * 0.1f + (percent / 100f);
	}
	
	/// <summary>
	/// Base price per rank that ChoBtnClick uses to compute the cost.
	/// </summary>
	public static long SELL_C_RANK = 100000;
	public static long SELL_B_RANK = 500000;
	public static long SELL_A_RANK = 1000000;
	public static long SELL_S_RANK = 2000000;
	
	public UIProgressBar progressBar;
	/// <summary>
	/// Ten times the number of selected members, used for the stage preview.
	/// </summary>
	private long percent;
	private long sellmoney;
	/// <summary>
	/// Set after a successful stage-up and read when the popup closes.
	/// </summary>
	private bool isChanged;
	private int getChNumMar;
	
	private void listViewSettings() {
		//dataSetting
		loadData();
		
		choose.text = GameManager.Instance.getString("선택한 멤버") + " : 0 / " + lstIdol.Count;
	}

	private List<Idols> lstIdol = new List<Idols>();
	
	private void loadData() {
		// Old cards are destroyed before the rebuild, so repeated reloads do not stack rows.
		SpongeUtils.DestroyAllChild(idolGridT);
		
		// With an empty list the grid stays empty and the no-member notice is shown.
		if(lstIdol.Count == 0) {
			nomember.SetActive(true);
		} else {
			for(int i=0; i<lstIdol.Count; i++) {
				Idols info = lstIdol[i];
				
				GameObject idolObj = Instantiate(idol);
				idolObj.SetActive(true);
				idolObj.name = "idol" + i;
				idolObj.transform.parent = idolGridT;
				idolObj.transform.localScale = Vector3.one;
				
				UILabel nameLabel = idolObj.transform.Find("name").GetComponent<UILabel>();
				UILabel titleLabel = idolObj.transform.Find("title").GetComponent<UILabel>();
				
				switch(info.getRank()) {
				case 1:	//C
					// Each label starts with a rank colour tag, and the text is appended after it.
					// Rank 1 is green, 4 is red and 5 is purple.
					nameLabel.text = titleLabel.text = "[9cbf2d]";
					break;
				case 2:	//B
					nameLabel.text = titleLabel.text = "[3685fc]";
					break;
				case 3:	//A
					nameLabel.text = titleLabel.text = "[fa8910]";
					break;
				case 4:	//S
					nameLabel.text = titleLabel.text = "[e23132]";
					break;
				case 5:	//5
					nameLabel.text = titleLabel.text = "[c649b9]";
					break;
				}
				
				if(info.getStep() >= 1) {
					nameLabel.text += "+" + info.getStep() + " " + info.getName();
				} else {
					nameLabel.text += info.getName();
				}
				
				if(info.getTitle().Equals(string.Empty)) {
					titleLabel.text += GameManager.Instance.getString("아이돌");
				} else {
					titleLabel.text += info.getTitle();
				}
				
				UI2DSprite img_right = idolObj.transform.Find("img_right").GetComponent<UI2DSprite>();
				UI2DSprite bg = idolObj.transform.Find("bg").GetComponent<UI2DSprite>();
				
				// The medal and the card background are chosen by rank minus one, so rank 1 uses
				// element 0.
				img_right.sprite2D = medals[info.getRank()-1];
				img_right.MakePixelPerfect();
				
				bg.sprite2D = cardbgs[info.getRank()-1];
				
				UI2DSprite image = idolObj.transform.Find("image").GetComponent<UI2DSprite>();
				
				switch(info.getSound()) {
				case 1:	//닫힘
					img_right.sprite2D = ic_lock_little;
					break;
				default://열림
					img_right.gameObject.SetActive(false);
					break;
				}
				
				PackagePage.setFace(info.getFace(), image);
			}
			
			// The new cards start unchecked, so any old selection indices are dropped.
			getCheckedList.Clear();
			
			idolGridT.GetComponent<UIGrid>().Reposition();
		}
	}
	
	private void readData(string result) {
		try {
			// Records are separated by '◀' and fields by '▼'. The last piece after the final
			// separator is skipped.
			string[] str = result.Split('◀');
			lstIdol.Clear();
			
			for(int i=0; i<str.Length-1; i++) {
				string[] charallData = str[i].Split('▼');
				
				//자기 자신은 경험치로 쓸 수 없다.
				if(gameScene.getChNum == int.Parse(charallData[1])) {
					continue;
				} else if(int.Parse(charallData[17]) >= 1 && int.Parse(charallData[17]) <= 5) {
					continue;
				}
				
				//같은 얼굴만 쓸 수 있다.
				if(gameScene.getChFace != int.Parse(charallData[12])) {
					continue;
				}
				
				//초월하는 멤버와 등급이 같아야한다.
				if(gameScene.getChRank != int.Parse(charallData[3])) {
					continue;
				}
				
				// Members whose sound value is 1, which marks them locked, are also left out.
				if(int.Parse(charallData[13]) == 1) {
					continue;
				}
				
				Idols temp = new Idols();
				temp.setNum(int.Parse(charallData[1]));
				temp.setName(charallData[2]);
				temp.setRank(int.Parse(charallData[3]));
				temp.setStatA(int.Parse(charallData[4]));
				temp.setStatB(int.Parse(charallData[5]));
				temp.setStatC(int.Parse(charallData[6]));
				temp.setStatD(int.Parse(charallData[7]));
				temp.setStatE(int.Parse(charallData[8]));
				temp.setStatF(int.Parse(charallData[9]));
				temp.setStatG(int.Parse(charallData[10]));
				temp.setSkill(int.Parse(charallData[11]));
				temp.setFace(int.Parse(charallData[12]));
				temp.setSound(int.Parse(charallData[13]));
				temp.setStep(int.Parse(charallData[14]));
				temp.setLove(int.Parse(charallData[15]));
				temp.setLive(int.Parse(charallData[16]));
				temp.setPlace(int.Parse(charallData[17]));
				
				// Each of the seven stats is raised by the member's step value in field 14.
				int A = int.Parse(charallData[4]) + int.Parse(charallData[14]);
				int B = int.Parse(charallData[5]) + int.Parse(charallData[14]);
				int C = int.Parse(charallData[6]) + int.Parse(charallData[14]);
				int D = int.Parse(charallData[7]) + int.Parse(charallData[14]);
				int E = int.Parse(charallData[8]) + int.Parse(charallData[14]);
				int F = int.Parse(charallData[9]) + int.Parse(charallData[14]);
				int G = int.Parse(charallData[10]) + int.Parse(charallData[14]);
				
				// Steps 11 to 15 add a further step minus 10 to each stat. At step 12 each stat
				// gets 12 + 2, so the total rises by 7 × 14 = 98.
				switch(int.Parse(charallData[14])) { //11단계 이상 보너스
				case 11: A += 1; B += 1; C += 1; D += 1; E += 1; F += 1; G += 1; break;
				case 12: A += 2; B += 2; C += 2; D += 2; E += 2; F += 2; G += 2; break;
				case 13: A += 3; B += 3; C += 3; D += 3; E += 3; F += 3; G += 3; break;
				case 14: A += 4; B += 4; C += 4; D += 4; E += 4; F += 4; G += 4; break;
				case 15: A += 5; B += 5; C += 5; D += 5; E += 5; F += 5; G += 5; break;
				}
				
				temp.setAllStat(A + B + C + D + E + F + G);
				try {
					// Field 18 is optional. If it is missing, the index throws and the title
					// becomes empty, which loadData shows with the default label.
					temp.setTitle(charallData[18]);
				} catch(Exception) {
					temp.setTitle(string.Empty);
				}
				
				lstIdol.Add(temp);
			}
		} catch(Exception) {}
	}
}
