/*
 * Shows one idol's detail popup and runs the actions offered on it. The idol record comes either
 * from parsing a delimited entry of the game scene's member map (setPlace) or from an Idols object
 * passed in (viewScout). Both paths then set the button labels and visibility and call GetInfo,
 * which derives the displayed stats from base stats, enhancement step and, for ranks 4 and 5, a
 * live-level bonus. Paid re-rolls of stats, skill and name send their change to the server through
 * the member page's DownloadTask when one is set, or through GameManager.WebConnect otherwise, and
 * set isChanged so that closing reports a result code. The re-roll animations move the transform
 * stored by diceClick.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using DG.Tweening;

/// <summary>
/// Popup component; the button handlers below are bound by name from the UI, and the popup's close
/// check is hooked in Start.
/// </summary>
public class DetailidolPage : MonoBehaviour {

	public GameScene gameScene;
	public GameObject diceDialog;
	public GameObject lockBtn;
	public GameObject choBtn;

	public SpriteAni ani;
	public UI2DSprite rank;
	public UILabel idolname;
	public UILabel skill;
	public UILabel btn1Text;
	public UILabel btn4Text;
	public UILabel[] text1s;
	public UILabel[] text2s;
	public Sprite[] medals;

	/// <summary>
	/// One more than the member-map index given to setPlace, so it is at least 1 after setPlace and
	/// stays 0 after viewScout; the team-release path only finishes when it is nonzero.
	/// </summary>
	private int curPlace = 0;
	/// <summary>
	/// The dice button's transform, stored by diceClick; every re-roll animation moves this
	/// transform and reads its position, so it must be set before a re-roll runs.
	/// </summary>
	private Transform diceAniT;
	
	/// <summary>
	/// True only after viewScout; it switches the bottom buttons between release/place actions and
	/// cancel/unassign actions.
	/// </summary>
	bool fromMemberPage = false;
	MemberPage memberPage;
	/// <summary>
	/// The idol shown; it is filled by setPlace or viewScout and read by nearly every handler, so
	/// both entry points must run before any click.
	/// </summary>
	public Idols row;
	/// <summary>
	/// Set by any action that sends a change to the server; onBackPressed reads it to tell the
	/// owning page to refresh.
	/// </summary>
	bool isChanged;
	/// <summary>
	/// Cost of a stat re-roll for the current rank, chosen in diceClick, checked against money in
	/// itemClick and sent as qMoney by randomStat.
	/// </summary>
	long moneyR = 0;

	static Dictionary<string, int> hj = null;
	static Dictionary<string, int> hk;

	/// <summary>
	/// Registers onBackPressed as the popup's close check, so every close path goes through it.
	/// </summary>
	public void Start() {
		gameObject.GetComponent<UIPopup>().checkBeforeCloseCallback = onBackPressed;
	}
	
	/// <summary>
	/// Reports result 7 to the member page, or 8 to the game scene when there is no member page,
	/// but only if something changed. It returns false in every case.
	/// </summary>
	private bool onBackPressed() {
		if (isChanged) {
			if (memberPage != null) {
				memberPage.setResult(7);
			} else {
				gameScene.setResult(8);
			}
		}
		
		return false;
	}

	/// <summary>
	/// Loads the idol at a team slot. Each memberMap entry is split on '▼'; field 0 is skipped,
	/// fields 1 to 17 are parsed in a fixed order, and field 18 is an optional title. A non-numeric
	/// field makes int.Parse throw, and an entry with fewer than 18 fields throws IndexOutOfRange,
	/// before anything is shown.
	/// </summary>
	public void setPlace(int place, MemberPage _memberPage){

		memberPage = _memberPage;
		// Stored one-based, so a slot index of 0 gives 1; the release check in BottomBtnClick's
		// "exit" case relies on this being nonzero.
		curPlace = place + 1;

		// Example: an entry with 19 fields yields m[0] to m[18]; with only 18 fields the title
		// lookup below throws and is caught.
		string[] m = gameScene.memberMap[place].Split('▼');
		row = new Idols();
		row.setNum(int.Parse(m[1]));
		row.setName(m[2]);
		row.setRank(int.Parse(m[3]));
		row.setStatA(int.Parse(m[4]));
		row.setStatB(int.Parse(m[5]));
		row.setStatC(int.Parse(m[6]));
		row.setStatD(int.Parse(m[7]));
		row.setStatE(int.Parse(m[8]));
		row.setStatF(int.Parse(m[9]));
		row.setStatG(int.Parse(m[10]));
		row.setSkill(int.Parse(m[11]));
		row.setFace(int.Parse(m[12]));
		row.setSound(int.Parse(m[13]));
		row.setStep(int.Parse(m[14]));
		row.setLove(int.Parse(m[15]));
		row.setLive(int.Parse(m[16]));
		row.setPlace(int.Parse(m[17]));

		// Entries without a title field make m[18] throw; the catch stores an empty title so later
		// name strings still build.
		try {
			row.setTitle(m[18]);
		} catch(System.Exception ex) {
			row.setTitle("");
		}
		
		// Labels and visibility depend on fromMemberPage, memberPage and row, so this has to run
		// after all three are set.
		setBtnLock();

		GetInfo();
	}
	
	/// <summary>
	/// Shows an idol handed over by the member page instead of parsing one. The place argument is
	/// not stored, so curPlace stays 0.
	/// </summary>
	public void viewScout(Idols _row, int place, MemberPage _memberPage) {
		
		// This flag is never cleared, so a popup opened this way keeps the release/place labels
		// and actions.
		fromMemberPage = true;
		
		memberPage = _memberPage;
		row = _row;
		
		setBtnLock();
		
		GetInfo();
	}
	
	
	/// <summary>
	/// Sets the first and fourth button labels from the opening path. It also sets the lock
	/// checkbox from the sound flag, where 1 means locked, and shows the cho button only for rank 4
	/// and above. Without a member page both the lock and cho buttons are hidden.
	/// </summary>
	void setBtnLock()
	{
		// Member-page view: the buttons release and place the idol; team-slot view: they cancel
		// and unassign.
		if (fromMemberPage) {
			btn1Text.text = GameManager.Instance.getString("방출");
			btn4Text.text = GameManager.Instance.getString("팀 배치");
		} else {
			btn1Text.text = GameManager.Instance.getString("취소");
			btn4Text.text = GameManager.Instance.getString("팀 해제");
		}

		if (memberPage != null) {
			lockBtn.SetActive(true);

			// Only the value 1 counts as locked; LockBtnClick stores 2 on unlock, and any other
			// value also shows as unlocked.
			if (row.getSound() == 1) {
				lockBtn.GetComponent<CheckBox>().setChecked(true);
			} else {
				lockBtn.GetComponent<CheckBox>().setChecked(false);
			}

			// Example: rank 3 hides the cho button, while ranks 4 and 5 show it.
			if (row.getRank() < 4) {
				choBtn.SetActive(false);
			} else {
				choBtn.SetActive(true);
			}
		} else {
			lockBtn.SetActive(false);
			choBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Opens the cho page and hands it the idol through gameScene's getCh* fields, because this
	/// popup is destroyed before the new page can read row. The page's references are assigned in
	/// the same call that instantiates it.
	/// </summary>
	void cho_click(GameObject g)
	{
		var chopage = (GameObject)Instantiate(Resources.Load("Prefabs/choPage"));
		chopage.name = "choPage";
		chopage.transform.parent = Camera.main.transform;
		chopage.transform.localScale = Vector3.one;
		chopage.transform.localPosition = Vector3.zero;
		chopage.GetComponent<ChoPage>().gameScene = gameScene;
		chopage.GetComponent<ChoPage>().memberPage = memberPage;

		// These copies are the only way the new page sees this idol once the popup is gone.
		gameScene.getChLive = row.getLive();
		gameScene.getChNum = row.getNum();
		gameScene.getChRank = row.getRank();
		gameScene.getChFace = row.getFace();
		gameScene.getChStep = row.getStep();
		gameScene.getChName = row.getName();
		gameScene.getChTitle = row.getTitle();

		// Unity destroys at the end of the frame, so the assignments above are already complete
		// when this takes effect.
		Destroy(gameObject);
	}

	/// <summary>
	/// Fills every label from row. The name line is "+step title name", with a caught exception
	/// falling back to no title. Each stat is its base value plus the step, plus a step bonus for
	/// steps 11 to 15, plus a live-level bonus only for ranks 4 and 5. The five colour bands are
	/// then applied to each stat and to their sum.
	/// </summary>
	void GetInfo()
	{
		if (row.getStep() != 0) {
			try {
				idolname.text = "+"+row.getStep().ToString() + " " +row.getTitle()+ " " +row.getName();
			} catch(System.Exception ex) {
				idolname.text = "+"+row.getStep().ToString() + " " +row.getName();
			}
		} else {
			try {
				idolname.text = "+"+row.getStep().ToString() + " " +row.getTitle()+ " " +row.getName();
			} catch(System.Exception ex) {
				idolname.text = "+"+row.getStep().ToString() + " " +row.getName();
			}
		}

		// Kills any running scale tween on the name before restarting it from zero, so repeated
		// calls do not stack tweens.
		DOTween.Kill(idolname.transform);
		idolname.transform.localScale = Vector3.zero;
		idolname.transform.DOScale(1, 0.8f).SetEase(Ease.OutExpo);

		// Rank 1 to 5 maps to medal index 0 to 4; any other rank is outside the array.
		rank.sprite2D = medals[row.getRank()-1];

		// Sets the portrait from the face id at scale 1.4, the same call randomfaceOff uses for a
		// new face.
		DogamPage.setFaceImage(ani, row.getFace(), 1.4f);

		// The step is added to every stat once here, before the extra step bonus below.
		int stat1 = row.getStatA() + row.getStep();
		int stat2 = row.getStatB() + row.getStep();
		int stat3 = row.getStatC() + row.getStep();
		int stat4 = row.getStatD() + row.getStep();
		int stat5 = row.getStatE() + row.getStep();
		int stat6 = row.getStatF() + row.getStep();
		int stat7 = row.getStatG() + row.getStep();

		// Extra bonus on top of the step: 11→+2, 12→+4, 13→+6, 14→+10, 15→+15; steps below 11 or
		// above 15 get none.
		switch (row.getStep()) {
		case 11:
			stat1 += 2;
			stat2 += 2;
			stat3 += 2;
			stat4 += 2;
			stat5 += 2;
			stat6 += 2;
			stat7 += 2;
			break;
		case 12:
			stat1 += 4;
			stat2 += 4;
			stat3 += 4;
			stat4 += 4;
			stat5 += 4;
			stat6 += 4;
			stat7 += 4;
			break;
		case 13:
			stat1 += 6;
			stat2 += 6;
			stat3 += 6;
			stat4 += 6;
			stat5 += 6;
			stat6 += 6;
			stat7 += 6;
			break;
		case 14:
			stat1 += 10;
			stat2 += 10;
			stat3 += 10;
			stat4 += 10;
			stat5 += 10;
			stat6 += 10;
			stat7 += 10;
			break;
		case 15:
			stat1 += 15;
			stat2 += 15;
			stat3 += 15;
			stat4 += 15;
			stat5 += 15;
			stat6 += 15;
			stat7 += 15;
			break;
		}

		// Rank 4 live bonus per level 1 to 10: 2, 4, 6, 8, 10, 12, 14, 16, 20, 30. Other live
		// levels add nothing.
		if (row.getRank() == 4) {

			switch (row.getLive()) {
			case 1:
				stat1 += 2;
				stat2 += 2;
				stat3 += 2;
				stat4 += 2;
				stat5 += 2;
				stat6 += 2;
				stat7 += 2;
				break;
			case 2:
				stat1 += 4;
				stat2 += 4;
				stat3 += 4;
				stat4 += 4;
				stat5 += 4;
				stat6 += 4;
				stat7 += 4;
				break;
			case 3:
				stat1 += 6;
				stat2 += 6;
				stat3 += 6;
				stat4 += 6;
				stat5 += 6;
				stat6 += 6;
				stat7 += 6;
				break;
			case 4:
				stat1 += 8;
				stat2 += 8;
				stat3 += 8;
				stat4 += 8;
				stat5 += 8;
				stat6 += 8;
				stat7 += 8;
				break;
			case 5:
				stat1 += 10;
				stat2 += 10;
				stat3 += 10;
				stat4 += 10;
				stat5 += 10;
				stat6 += 10;
				stat7 += 10;
				break;
			case 6:
				stat1 += 12;
				stat2 += 12;
				stat3 += 12;
				stat4 += 12;
				stat5 += 12;
				stat6 += 12;
				stat7 += 12;
				break;
			case 7:
				stat1 += 14;
				stat2 += 14;
				stat3 += 14;
				stat4 += 14;
				stat5 += 14;
				stat6 += 14;
				stat7 += 14;
				break;
			case 8:
				stat1 += 16;
				stat2 += 16;
				stat3 += 16;
				stat4 += 16;
				stat5 += 16;
				stat6 += 16;
				stat7 += 16;
				break;
			case 9:
				stat1 += 20;
				stat2 += 20;
				stat3 += 20;
				stat4 += 20;
				stat5 += 20;
				stat6 += 20;
				stat7 += 20;
				break;
			case 10:
				stat1 += 30;
				stat2 += 30;
				stat3 += 30;
				stat4 += 30;
				stat5 += 30;
				stat6 += 30;
				stat7 += 30;
				break;
			}
		} else if (row.getRank() == 5) {

			// Rank 5 live bonus per level 1 to 10: 10, 20, 30, 40, 50, 60, 90, 120, 150, 200.
			// Example: base 40, step 12, live 3 gives 40+12+4+30 = 86.
			switch (row.getLive()) {
			case 1:
				stat1 += 10;
				stat2 += 10;
				stat3 += 10;
				stat4 += 10;
				stat5 += 10;
				stat6 += 10;
				stat7 += 10;
				break;
			case 2:
				stat1 += 20;
				stat2 += 20;
				stat3 += 20;
				stat4 += 20;
				stat5 += 20;
				stat6 += 20;
				stat7 += 20;
				break;
			case 3:
				stat1 += 30;
				stat2 += 30;
				stat3 += 30;
				stat4 += 30;
				stat5 += 30;
				stat6 += 30;
				stat7 += 30;
				break;
			case 4:
				stat1 += 40;
				stat2 += 40;
				stat3 += 40;
				stat4 += 40;
				stat5 += 40;
				stat6 += 40;
				stat7 += 40;
				break;
			case 5:
				stat1 += 50;
				stat2 += 50;
				stat3 += 50;
				stat4 += 50;
				stat5 += 50;
				stat6 += 50;
				stat7 += 50;
				break;
			case 6:
				stat1 += 60;
				stat2 += 60;
				stat3 += 60;
				stat4 += 60;
				stat5 += 60;
				stat6 += 60;
				stat7 += 60;
				break;
			case 7:
				stat1 += 90;
				stat2 += 90;
				stat3 += 90;
				stat4 += 90;
				stat5 += 90;
				stat6 += 90;
				stat7 += 90;
				break;
			case 8:
				stat1 += 120;
				stat2 += 120;
				stat3 += 120;
				stat4 += 120;
				stat5 += 120;
				stat6 += 120;
				stat7 += 120;
				break;
			case 9:
				stat1 += 150;
				stat2 += 150;
				stat3 += 150;
				stat4 += 150;
				stat5 += 150;
				stat6 += 150;
				stat7 += 150;
				break;
			case 10:
				stat1 += 200;
				stat2 += 200;
				stat3 += 200;
				stat4 += 200;
				stat5 += 200;
				stat6 += 200;
				stat7 += 200;
				break;
			}
		}

		// The first five stats go to the left column and the last two to the right; right slots 2
		// and 3 show love and live level, and slot 4 shows the total.
		text1s[0].text = stat1.ToString();
		text1s[1].text = stat2.ToString();
		text1s[2].text = stat3.ToString();
		text1s[3].text = stat4.ToString();
		text1s[4].text = stat5.ToString();
		text2s[0].text = stat6.ToString();
		text2s[1].text = stat7.ToString();
		text2s[2].text = row.getLove().ToString();
		// Shows the live level followed by a localized unit word.
		text2s[3].text = (row.getLive()).ToString() + GameManager.Instance.getString("단계");
		
		#region color setting
		
		// Each colour string starts as the number itself and is replaced only when the value is
		// above 10.
		string colorF1 = stat1.ToString(); string colorF2 = stat2.ToString(); string colorF3 = stat3.ToString(); string colorF4 = stat4.ToString(); string colorF5 = stat5.ToString(); string colorF6 = stat6.ToString(); string colorF7 = stat7.ToString();
		// Bands: 11–19, 20–29, 30–40, 41–49, 50–69, and 70 or more each pick one colour. Example:
		// 86 falls in the top band and 35 in the 30–40 band.
		if (stat1 > 10 && stat1 < 20){ colorF1 = "dcedc8"; } else if (stat1 >= 20 && stat1 < 30){ colorF1 = "aed581"; } else if (stat1 >= 30 && stat1 < 41){ colorF1 = "ffab00"; } else if (stat1 >= 41 && stat1 < 50){ colorF1 = "d500f9"; } else if (stat1 >= 50 && stat1 < 70){ colorF1 = "e91e63"; } else if (stat1 >= 70){ colorF1 = "ffd740"; }
		if (stat2 > 10 && stat2 < 20){ colorF2 = "dcedc8"; } else if (stat2 >= 20 && stat2 < 30){ colorF2 = "aed581"; } else if (stat2 >= 30 && stat2 < 41){ colorF2 = "ffab00"; } else if (stat2 >= 41 && stat2 < 50){ colorF2 = "d500f9"; } else if (stat2 >= 50 && stat2 < 70){ colorF2 = "e91e63"; } else if (stat2 >= 70){ colorF2 = "ffd740"; }
		if (stat3 > 10 && stat3 < 20){ colorF3 = "dcedc8"; } else if (stat3 >= 20 && stat3 < 30){ colorF3 = "aed581"; } else if (stat3 >= 30 && stat3 < 41){ colorF3 = "ffab00"; } else if (stat3 >= 41 && stat3 < 50){ colorF3 = "d500f9"; } else if (stat3 >= 50 && stat3 < 70){ colorF3 = "e91e63"; } else if (stat3 >= 70){ colorF3 = "ffd740"; } 
		if (stat4 > 10 && stat4 < 20){ colorF4 = "dcedc8"; } else if (stat4 >= 20 && stat4 < 30){ colorF4 = "aed581"; } else if (stat4 >= 30 && stat4 < 41){ colorF4 = "ffab00"; } else if (stat4 >= 41 && stat4 < 50){ colorF4 = "d500f9"; } else if (stat4 >= 50 && stat4 < 70){ colorF4 = "e91e63"; } else if (stat4 >= 70){ colorF4 = "ffd740"; }
		if (stat5 > 10 && stat5 < 20){ colorF5 = "dcedc8"; } else if (stat5 >= 20 && stat5 < 30){ colorF5 = "aed581"; } else if (stat5 >= 30 && stat5 < 41){ colorF5 = "ffab00"; } else if (stat5 >= 41 && stat5 < 50){ colorF5 = "d500f9"; } else if (stat5 >= 50 && stat5 < 70){ colorF5 = "e91e63"; } else if (stat5 >= 70){ colorF5 = "ffd740"; }
		if (stat6 > 10 && stat6 < 20){ colorF6 = "dcedc8"; } else if (stat6 >= 20 && stat6 < 30){ colorF6 = "aed581"; } else if (stat6 >= 30 && stat6 < 41){ colorF6 = "ffab00"; } else if (stat6 >= 41 && stat6 < 50){ colorF6 = "d500f9"; } else if (stat6 >= 50 && stat6 < 70){ colorF6 = "e91e63"; } else if (stat6 >= 70){ colorF6 = "ffd740"; }
		if (stat7 > 10 && stat7 < 20){ colorF7 = "dcedc8"; } else if (stat7 >= 20 && stat7 < 30){ colorF7 = "aed581"; } else if (stat7 >= 30 && stat7 < 41){ colorF7 = "ffab00"; } else if (stat7 >= 41 && stat7 < 50){ colorF7 = "d500f9"; } else if (stat7 >= 50 && stat7 < 70){ colorF7 = "e91e63"; } else if (stat7 >= 70){ colorF7 = "ffd740"; } 
		
		text1s[0].color = SpongeUtils.HexToColor(colorF1);
		text1s[1].color = SpongeUtils.HexToColor(colorF2);
		text1s[2].color = SpongeUtils.HexToColor(colorF3);
		text1s[3].color = SpongeUtils.HexToColor(colorF4);
		text1s[4].color = SpongeUtils.HexToColor(colorF5);
		text2s[0].color = SpongeUtils.HexToColor(colorF6);
		text2s[1].color = SpongeUtils.HexToColor(colorF7);
		
		// Sum of the seven displayed stats after all bonuses; love is not included.
		int totalStat = stat1+stat2+stat3+stat4+stat5+stat6+stat7;
		string colorTotal = totalStat.ToString();
		// Total bands are 71–139, 140–219, 220–279, 280–349, 350–479 and 480 or more. Example:
		// seven stats of 86 sum to 602, which is in the top band.
		if (totalStat > 70 && totalStat < 140){ colorTotal = "dcedc8"; } else if (totalStat >= 140 && totalStat < 220){ colorTotal = "aed581"; } else if (totalStat >= 220 && totalStat < 280){ colorTotal = "ffab00"; } else if (totalStat >= 280 && totalStat < 350){ colorTotal = "d500f9"; } else if (totalStat >= 350 && totalStat < 480){ colorTotal = "e91e63"; } else if (totalStat >= 480){ colorTotal = "ffd740"; }
		
		text2s[4].text = totalStat.ToString();
		text2s[4].color = SpongeUtils.HexToColor(colorTotal);
		
		#endregion
		
		// The skill label text is looked up from the skill id through PackagePage.
		skill.text = PackagePage.getSkillText(row.getSkill());


	}

	/// <summary>
	/// Opens the re-roll dialog and remembers the clicked dice's transform for the animations. It
	/// also sets the stat re-roll cost, which grows tenfold per rank: rank 2 1e8, 3 1e9, 4 1e10, 5
	/// 1e11. The cost label is derived from one localized string by replacing "100".
	/// </summary>
	void diceClick(GameObject obj){
		diceAniT = obj.transform;
		diceDialog.SetActive(true);

		// Default cost; a rank matching none of the branches below, such as rank 1, keeps this
		// value.
		moneyR = 100000000;
		diceDialog.transform.Find("Child/grid/item3/btn/num").GetComponent<UILabel>().text= GameManager.Instance.getString("100억").Replace("100","1");
		// Each branch rewrites both the stat-range text and the cost label, and stores the cost
		// that itemClick checks and randomStat sends.
		if (row.getRank()==2) {
			diceDialog.transform.Find("Child/grid/item3/text").GetComponent<UILabel>().text = GameManager.Instance.getString("모든 스탯이 랜덤으로 재조정됩니다. 1~30 사이에서 조정됩니다.");
			diceDialog.transform.Find("Child/grid/item3/btn/num").GetComponent<UILabel>().text= GameManager.Instance.getString("100억").Replace("100","1");
			moneyR=100000000L;
		} else if(row.getRank()==3) {
			diceDialog.transform.Find("Child/grid/item3/text").GetComponent<UILabel>().text = GameManager.Instance.getString("모든 스탯이 랜덤으로 재조정됩니다. 1~30 사이에서 조정됩니다.").Replace("1~30","1~35");
			diceDialog.transform.Find("Child/grid/item3/btn/num").GetComponent<UILabel>().text= GameManager.Instance.getString("100억").Replace("100","10");
			moneyR=1000000000L;
		} else if(row.getRank()==4) {
			diceDialog.transform.Find("Child/grid/item3/text").GetComponent<UILabel>().text = GameManager.Instance.getString("모든 스탯이 랜덤으로 재조정됩니다. 1~30 사이에서 조정됩니다.").Replace("1~30","15~50");
			diceDialog.transform.Find("Child/grid/item3/btn/num").GetComponent<UILabel>().text= GameManager.Instance.getString("100억");
			moneyR=10000000000L;
		} else if(row.getRank()==5) {
			diceDialog.transform.Find("Child/grid/item3/text").GetComponent<UILabel>().text = GameManager.Instance.getString("모든 스탯이 랜덤으로 재조정됩니다. 1~30 사이에서 조정됩니다.").Replace("1~30","40~90");
			diceDialog.transform.Find("Child/grid/item3/btn/num").GetComponent<UILabel>().text= GameManager.Instance.getString("100억").Replace("100","1000");
			moneyR=100000000000L;
		}
	}

	/// <summary>
	/// Dispatches on the name of the clicked button's parent: item1 random name for money, item2
	/// typed name for rubies, item3 stat re-roll for moneyR, item4 a rewarded video for a skill
	/// re-roll. Money and cash are only checked here; the costs are sent to the server as qMoney
	/// and are not subtracted locally.
	/// </summary>
	void itemClick(GameObject obj){
		GameManager.Instance.Effect_sound(Resources.Load("Sounds/s_click2", typeof(AudioClip)) as AudioClip);

		// The switch uses the parent's name, so the item buttons must keep parents named item1 to
		// item4.
		switch(obj.transform.parent.name){
		case "item1":
			// A random rename needs at least 10,000,000 money, the same amount changeName sends as
			// qMoney when random is true.
			if (gameScene.money<10000000) { 
				GameManager.Instance.Toast(GameManager.Instance.getString("돈이 부족합니다!")); 
				return;
			}
			diceDialog.SetActive(false);
			// Random.Range with int arguments excludes the upper bound, so any index into names is
			// possible and none falls outside it.
			int nameShuffler = UnityEngine.Random.Range(0, gameScene.names.Length);
			changeName(GameManager.Instance.getString(gameScene.names[nameShuffler]));
			break;
		case "item2":
			// A typed rename needs at least 10 cash, matching the qMoney of 10 sent when random is
			// false.
			if (gameScene.cash<10) {  
				GameManager.Instance.noRuby(gameScene); 
				return;
			}
			
			// Builds a text-input popup parented under the main camera at depth 24, so it draws
			// over this popup.
			var InputDialog = (GameObject)Instantiate(Resources.Load("Prefabs/InputDialog"));
			InputDialog.name = "InputDialog";
			InputDialog.transform.parent = Camera.main.transform;
			InputDialog.GetComponent<UIPanel>().depth = 24;
			InputDialog.transform.localScale = Vector3.one;
			InputDialog.transform.localPosition = Vector3.zero;
			UIPopup popup = InputDialog.GetComponent<UIPopup>();
			
			InputDialog.transform.Find("Child/top_txt").GetComponent<UILabel>().text = GameManager.Instance.getString("변경할 이름은?");
			InputDialog.transform.Find("Child/tip").GetComponent<UILabel>().text = row.getName() + GameManager.Instance.getString("의 변경될 이름을 적어주세요! 루비 10개가 소모됩니다!");
			InputDialog.transform.Find("Child/input/hint").GetComponent<UILabel>().text =  GameManager.Instance.getString("이름을 적어주세요");
			InputDialog.transform.Find("Child/YesBtn/text").GetComponent<UILabel>().text =  GameManager.Instance.getString("변경");
			// Runs when the player confirms. An empty input only shows a toast and returns,
			// leaving the input popup open.
			popup.OnYesCallback = delegate(GameObject g) {
				if (InputDialog.transform.Find("Child/input").GetComponent<UIInput>().value.Equals("")) {
					GameManager.Instance.Toast(GameManager.Instance.getString("이름을 입력해주세요!")); 
					return;
				}
				diceDialog.SetActive(false);
				// Passing false makes changeName use the typed-name key, cost and type on the
				// server request.
				changeName(InputDialog.transform.Find("Child/input").GetComponent<UIInput>().value, false);
			};
			// Flag set on the input popup so it destroys its object when closed.
			popup.objectdestoy = true;
			break;
		case "item3":
			// moneyR must already be set by diceClick for the current rank.
			if (gameScene.money<moneyR) { 
				GameManager.Instance.Toast(GameManager.Instance.getString("돈이 부족합니다!")); 
				return;
			}
			diceDialog.SetActive(false);
			randomStat();
			break;
		case "item4":
			// The object's name is passed as a tag; VideoRewarded acts only when the same name
			// comes back.
			GameManager.Instance.ShowVideo(gameObject.name);
			break;
		}
	}

	/// <summary>
	/// Reward callback for item4. Any instance may receive it, so the name check keeps other
	/// objects' rewards from re-rolling this idol.
	/// </summary>
	public void VideoRewarded(string videoRequestObject) {

		if (!videoRequestObject.Equals(gameObject.name)) {
			return;
		}
		diceDialog.SetActive(false);

		randomSkill();
	}

	/// <summary>
	/// Animates the dice up 200 units and back over 1 second. It then rolls seven raw stats in the
	/// rank's range and shows them with the same bonuses and colours as GetInfo. The raw rolls, not
	/// the bonus-adjusted values, are sent to the server with the cost. row is not updated, so only
	/// the labels show the new values.
	/// </summary>
	void randomStat(){
		float posY1 = diceAniT.localPosition.y;
		float posY2 = posY1+200F;
		// All rolling and sending happen in the inner completion callback, after both halves of
		// the animation have finished.
		diceAniT.DOLocalMoveY(posY2, 0.5f).SetEase(Ease.OutBack).OnComplete(delegate{
			diceAniT.DOLocalMoveY(posY1, 0.5f).SetEase(Ease.InBack).OnComplete(delegate {
				GameManager.Instance.Effect_sound(Resources.Load("Sounds/s_dice", typeof(AudioClip)) as AudioClip);

				string qNum = row.getNum().ToString();

				int  stat1 = 0, stat2 = 0, stat3 = 0, stat4 = 0, stat5 = 0, stat6 = 0, stat7 = 0; 
				int minStat = 0, maxStat = 0;

				// Ranges by rank: 1→1–30, 2→1–35, 3→1–40, 4→15–50, 5→40–90. Any other rank leaves
				// 0 and 0, so Range(0, 1) rolls 0.
				if (row.getRank()==1) {
					minStat = 1; maxStat = 30; 
				} else if (row.getRank() == 2) { 
					minStat = 1; maxStat = 35; 
				} else if (row.getRank() == 3) { 
					minStat = 1; maxStat = 40; 
				} else if (row.getRank() == 4) { 
					minStat = 15; maxStat = 50; 
				} else if (row.getRank() == 5) { 
					minStat = 40; maxStat = 90; 
				}

				// Random.Range with ints excludes the upper bound, so maxStat+1 makes maxStat
				// itself possible. Example: rank 4 rolls 15 to 50 inclusive.
				stat1 = UnityEngine.Random.Range(minStat , maxStat+1);
				stat2 = UnityEngine.Random.Range(minStat , maxStat+1);
				stat3 = UnityEngine.Random.Range(minStat , maxStat+1);
				stat4 = UnityEngine.Random.Range(minStat , maxStat+1);
				stat5 = UnityEngine.Random.Range(minStat , maxStat+1);
				stat6 = UnityEngine.Random.Range(minStat , maxStat+1);
				stat7 = UnityEngine.Random.Range(minStat , maxStat+1); 

				// Display values add the step, step bonus and live bonus exactly as GetInfo does.
				// Example: a roll of 50 at step 14, rank 4, live 10 shows 50+14+10+30 = 104.
				int restat1 = stat1 + row.getStep();
				int restat2 = stat2 + row.getStep();
				int restat3 = stat3 + row.getStep();
				int restat4 = stat4 + row.getStep();
				int restat5 = stat5 + row.getStep();
				int restat6 = stat6 + row.getStep();
				int restat7 = stat7 + row.getStep();

				// Must stay identical to the step bonus table in GetInfo, or the displayed stats
				// will differ after a reload.
				switch (row.getStep()) {
				case 11:
					restat1 += 2;
					restat2 += 2;
					restat3 += 2;
					restat4 += 2;
					restat5 += 2;
					restat6 += 2;
					restat7 += 2;
					break;
				case 12:
					restat1 += 4;
					restat2 += 4;
					restat3 += 4;
					restat4 += 4;
					restat5 += 4;
					restat6 += 4;
					restat7 += 4;
					break;
				case 13:
					restat1 += 6;
					restat2 += 6;
					restat3 += 6;
					restat4 += 6;
					restat5 += 6;
					restat6 += 6;
					restat7 += 6;
					break;
				case 14:
					restat1 += 10;
					restat2 += 10;
					restat3 += 10;
					restat4 += 10;
					restat5 += 10;
					restat6 += 10;
					restat7 += 10;
					break;
				case 15:
					restat1 += 15;
					restat2 += 15;
					restat3 += 15;
					restat4 += 15;
					restat5 += 15;
					restat6 += 15;
					restat7 += 15;
					break;
				}

				// Same rank 4 and rank 5 live bonus tables as GetInfo; keep both copies in step.
				if (row.getRank() == 4) {

					switch (row.getLive()) {
					case 1:
						restat1 += 2;
						restat2 += 2;
						restat3 += 2;
						restat4 += 2;
						restat5 += 2;
						restat6 += 2;
						restat7 += 2;
						break;
					case 2:
						restat1 += 4;
						restat2 += 4;
						restat3 += 4;
						restat4 += 4;
						restat5 += 4;
						restat6 += 4;
						restat7 += 4;
						break;
					case 3:
						restat1 += 6;
						restat2 += 6;
						restat3 += 6;
						restat4 += 6;
						restat5 += 6;
						restat6 += 6;
						restat7 += 6;
						break;
					case 4:
						restat1 += 8;
						restat2 += 8;
						restat3 += 8;
						restat4 += 8;
						restat5 += 8;
						restat6 += 8;
						restat7 += 8;
						break;
					case 5:
						restat1 += 10;
						restat2 += 10;
						restat3 += 10;
						restat4 += 10;
						restat5 += 10;
						restat6 += 10;
						restat7 += 10;
						break;
					case 6:
						restat1 += 12;
						restat2 += 12;
						restat3 += 12;
						restat4 += 12;
						restat5 += 12;
						restat6 += 12;
						restat7 += 12;
						break;
					case 7:
						restat1 += 14;
						restat2 += 14;
						restat3 += 14;
						restat4 += 14;
						restat5 += 14;
						restat6 += 14;
						restat7 += 14;
						break;
					case 8:
						restat1 += 16;
						restat2 += 16;
						restat3 += 16;
						restat4 += 16;
						restat5 += 16;
						restat6 += 16;
						restat7 += 16;
						break;
					case 9:
						restat1 += 20;
						restat2 += 20;
						restat3 += 20;
						restat4 += 20;
						restat5 += 20;
						restat6 += 20;
						restat7 += 20;
						break;
					case 10:
						restat1 += 30;
						restat2 += 30;
						restat3 += 30;
						restat4 += 30;
						restat5 += 30;
						restat6 += 30;
						restat7 += 30;
						break;
					}
				} else if (row.getRank() == 5) {

					switch (row.getLive()) {
					case 1:
						restat1 += 10;
						restat2 += 10;
						restat3 += 10;
						restat4 += 10;
						restat5 += 10;
						restat6 += 10;
						restat7 += 10;
						break;
					case 2:
						restat1 += 20;
						restat2 += 20;
						restat3 += 20;
						restat4 += 20;
						restat5 += 20;
						restat6 += 20;
						restat7 += 20;
						break;
					case 3:
						restat1 += 30;
						restat2 += 30;
						restat3 += 30;
						restat4 += 30;
						restat5 += 30;
						restat6 += 30;
						restat7 += 30;
						break;
					case 4:
						restat1 += 40;
						restat2 += 40;
						restat3 += 40;
						restat4 += 40;
						restat5 += 40;
						restat6 += 40;
						restat7 += 40;
						break;
					case 5:
						restat1 += 50;
						restat2 += 50;
						restat3 += 50;
						restat4 += 50;
						restat5 += 50;
						restat6 += 50;
						restat7 += 50;
						break;
					case 6:
						restat1 += 60;
						restat2 += 60;
						restat3 += 60;
						restat4 += 60;
						restat5 += 60;
						restat6 += 60;
						restat7 += 60;
						break;
					case 7:
						restat1 += 90;
						restat2 += 90;
						restat3 += 90;
						restat4 += 90;
						restat5 += 90;
						restat6 += 90;
						restat7 += 90;
						break;
					case 8:
						restat1 += 120;
						restat2 += 120;
						restat3 += 120;
						restat4 += 120;
						restat5 += 120;
						restat6 += 120;
						restat7 += 120;
						break;
					case 9:
						restat1 += 150;
						restat2 += 150;
						restat3 += 150;
						restat4 += 150;
						restat5 += 150;
						restat6 += 150;
						restat7 += 150;
						break;
					case 10:
						restat1 += 200;
						restat2 += 200;
						restat3 += 200;
						restat4 += 200;
						restat5 += 200;
						restat6 += 200;
						restat7 += 200;
						break;
					}
				} 

				// Same label layout as GetInfo: five stats on the left, then two stats, love, live
				// level and total on the right.
				text1s[0].text = restat1.ToString();
				text1s[1].text = restat2.ToString();
				text1s[2].text = restat3.ToString();
				text1s[3].text = restat4.ToString();
				text1s[4].text = restat5.ToString();
				text2s[0].text = restat6.ToString();
				text2s[1].text = restat7.ToString();
				text2s[2].text = row.getLove().ToString();
				text2s[3].text = (row.getLive()).ToString() + GameManager.Instance.getString("단계");
				
				#region color setting

				string colorF1 = restat1.ToString(); string colorF2 = restat2.ToString(); string colorF3 = restat3.ToString(); string colorF4 = restat4.ToString(); string colorF5 = restat5.ToString(); string colorF6 = restat6.ToString(); string colorF7 = restat7.ToString();

				if (restat1 > 10 && restat1 < 20){ colorF1 = "dcedc8"; } else if (restat1 >= 20 && restat1 < 30){ colorF1 = "aed581"; } else if (restat1 >= 30 && restat1 < 41){ colorF1 = "ffab00"; } else if (restat1 >= 41 && restat1 < 50){ colorF1 = "d500f9"; } else if (restat1 >= 50 && restat1 < 70){ colorF1 = "e91e63"; } else if (restat1 >= 70){ colorF1 = "ffd740"; }
				if (restat2 > 10 && restat2 < 20){ colorF2 = "dcedc8"; } else if (restat2 >= 20 && restat2 < 30){ colorF2 = "aed581"; } else if (restat2 >= 30 && restat2 < 41){ colorF2 = "ffab00"; } else if (restat2 >= 41 && restat2 < 50){ colorF2 = "d500f9"; } else if (restat2 >= 50 && restat2 < 70){ colorF2 = "e91e63"; } else if (restat2 >= 70){ colorF2 = "ffd740"; }
				if (restat3 > 10 && restat3 < 20){ colorF3 = "dcedc8"; } else if (restat3 >= 20 && restat3 < 30){ colorF3 = "aed581"; } else if (restat3 >= 30 && restat3 < 41){ colorF3 = "ffab00"; } else if (restat3 >= 41 && restat3 < 50){ colorF3 = "d500f9"; } else if (restat3 >= 50 && restat3 < 70){ colorF3 = "e91e63"; } else if (restat3 >= 70){ colorF3 = "ffd740"; } 
				if (restat4 > 10 && restat4 < 20){ colorF4 = "dcedc8"; } else if (restat4 >= 20 && restat4 < 30){ colorF4 = "aed581"; } else if (restat4 >= 30 && restat4 < 41){ colorF4 = "ffab00"; } else if (restat4 >= 41 && restat4 < 50){ colorF4 = "d500f9"; } else if (restat4 >= 50 && restat4 < 70){ colorF4 = "e91e63"; } else if (restat4 >= 70){ colorF4 = "ffd740"; }
				if (restat5 > 10 && restat5 < 20){ colorF5 = "dcedc8"; } else if (restat5 >= 20 && restat5 < 30){ colorF5 = "aed581"; } else if (restat5 >= 30 && restat5 < 41){ colorF5 = "ffab00"; } else if (restat5 >= 41 && restat5 < 50){ colorF5 = "d500f9"; } else if (restat5 >= 50 && restat5 < 70){ colorF5 = "e91e63"; } else if (restat5 >= 70){ colorF5 = "ffd740"; }
				if (restat6 > 10 && restat6 < 20){ colorF6 = "dcedc8"; } else if (restat6 >= 20 && restat6 < 30){ colorF6 = "aed581"; } else if (restat6 >= 30 && restat6 < 41){ colorF6 = "ffab00"; } else if (restat6 >= 41 && restat6 < 50){ colorF6 = "d500f9"; } else if (restat6 >= 50 && restat6 < 70){ colorF6 = "e91e63"; } else if (restat6 >= 70){ colorF6 = "ffd740"; }
				if (restat7 > 10 && restat7 < 20){ colorF7 = "dcedc8"; } else if (restat7 >= 20 && restat7 < 30){ colorF7 = "aed581"; } else if (restat7 >= 30 && restat7 < 41){ colorF7 = "ffab00"; } else if (restat7 >= 41 && restat7 < 50){ colorF7 = "d500f9"; } else if (restat7 >= 50 && restat7 < 70){ colorF7 = "e91e63"; } else if (restat7 >= 70){ colorF7 = "ffd740"; } 

				text1s[0].color = SpongeUtils.HexToColor(colorF1);
				text1s[1].color = SpongeUtils.HexToColor(colorF2);
				text1s[2].color = SpongeUtils.HexToColor(colorF3);
				text1s[3].color = SpongeUtils.HexToColor(colorF4);
				text1s[4].color = SpongeUtils.HexToColor(colorF5);
				text2s[0].color = SpongeUtils.HexToColor(colorF6);
				text2s[1].color = SpongeUtils.HexToColor(colorF7);
				
				int totalStat = restat1+restat2+restat3+restat4+restat5+restat6+restat7;
				string colorTotal = totalStat.ToString();
				if (totalStat > 70 && totalStat < 140){ colorTotal = "dcedc8"; } else if (totalStat >= 140 && totalStat < 220){ colorTotal = "aed581"; } else if (totalStat >= 220 && totalStat < 280){ colorTotal = "ffab00"; } else if (totalStat >= 280 && totalStat < 350){ colorTotal = "d500f9"; } else if (totalStat >= 350 && totalStat < 480){ colorTotal = "e91e63"; } else if (totalStat >= 480){ colorTotal = "ffd740"; }
				
				text2s[4].text = totalStat.ToString();
				text2s[4].color = SpongeUtils.HexToColor(colorTotal);
				
				#endregion

				// The request key is the MD5 of the user id joined to a fixed string, computed by
				// IntroScene.Md5Sum.
				string m = IntroScene.Md5Sum(gameScene.qID + "KEY_SALT_PLACEHOLDER");
				// stat1 to stat7 are the raw rolls without bonuses; qMoney carries the rank cost
				// chosen in diceClick.
				string url = "http://203.0.113.10/Character.php?Type=update_ch_stat2&qID=" + gameScene.qID + "&qStatA=" + stat1 + "&qStatB=" + stat2 + "&qStatC=" + stat3 + "&qStatD=" + stat4 + "&qStatE=" + stat5 + "&qStatF=" + stat6 + "&qStatG=" + stat7 + "&qNum=" + qNum + "&qMoney="+moneyR+"&Key=" + m;
				// Set before the request completes, so closing the popup reports a change even if
				// the request fails.
				isChanged = true;
				// With a member page the request goes through its DownloadTask; otherwise
				// WebConnect sends it and signals result 7 to the game scene in its callback.
				if (memberPage != null) {
					memberPage.DownloadTask(url);
				} else {
					GameManager.Instance.WebConnect(url, delegate(string sent) { gameScene.setResult(7); }, null);
				}
			});
		});
	}

	/// <summary>
	/// Same dice animation, then picks a new face. Random.Range(0, 8) gives 0 to 7: 1 and 2 each
	/// pick a fixed face (1/8 each), 3 picks from the 201 range (1/8), and the other five values
	/// pick from the 101 range (5/8). It shows the new face, a toast by outcome, and sends the face
	/// id.
	/// </summary>
	void randomfaceOff(){
		float posY1 = diceAniT.localPosition.y;
		float posY2 = posY1+200F;
		diceAniT.DOLocalMoveY(posY2, 0.5f).SetEase(Ease.OutBack).OnComplete(delegate{
			diceAniT.DOLocalMoveY(posY1, 0.5f).SetEase(Ease.InBack).OnComplete(delegate {
				string qNum = row.getNum().ToString();

				int faceR = 0;

				// Integer Range excludes 8, so the default branch covers 0, 4, 5, 6 and 7.
				int faceShuffler = UnityEngine.Random.Range(0, 8);

				switch(faceShuffler){
				case 1 :
					faceR = 1;
					break;
				case 2 :
					faceR = 2;
					break;
				case 3 :
					// Random.value scaled by 11 and truncated, plus 201; a value of 0.5 gives 206.
					int randomStart3 = 201; int randomEnd3 = 211;
					faceR = (int)(UnityEngine.Random.value * (randomEnd3-randomStart3+1)) + randomStart3;
					break;
				default :
					// Scaled by 9 plus 101; a value of 0.5 gives 105.
					int randomStart4 = 101; int randomEnd4 = 109;
					faceR = (int)(UnityEngine.Random.value * (randomEnd4-randomStart4+1)) + randomStart4;
					break;
				}
				
				// The portrait is updated before the server request is sent.
				DogamPage.setFaceImage(ani, faceR, 1.4f);

				// Replays the portrait's scale tween from its start so the change is visible.
				ani.GetComponent<TweenScale>().ResetToBeginning();
				ani.GetComponent<TweenScale>().enabled = true;
				
				if(faceR == 1){
					GameManager.Instance.Toast(GameManager.Instance.getString("전신 성형에 실패하여 좀비가 되버렸습니다!"));
				} else if(faceR == 2){
					GameManager.Instance.Toast(GameManager.Instance.getString("전신 성형에 실패하여 고양이가 되버렸습니다!"));
				} else {
					GameManager.Instance.Toast(GameManager.Instance.getString("랜덤 전신 성형 성공!"));
				}

				// Same key scheme as randomStat; this request carries no cost.
				string m = IntroScene.Md5Sum(gameScene.qID + "KEY_SALT_PLACEHOLDER");
				string url = "http://203.0.113.10/Character.php?Type=update_ch_face&qID=" + gameScene.qID + "&qFace=" + faceR + "&qNum=" + qNum + "&Key=" + m;
				isChanged = true;
				if (memberPage != null) {
					memberPage.DownloadTask(url);
				} else {
					GameManager.Instance.WebConnect(url, delegate(string sent) { gameScene.setResult(7); }, null);
				}
			});
		});
	}

	/// <summary>
	/// Rolls a new skill id after the dice animation. Rank 1 rolls 1–7, rank 2 1–10, rank 3 1–11.
	/// Ranks 4 and up roll 0–99: below 80 (80%) gives 1–16, 80–94 (15%) gives 50–53, and 95–99 (5%)
	/// gives 17–21. The skill label is updated and the id is sent; row keeps its old skill.
	/// </summary>
	void randomSkill(){
		float posY1 = diceAniT.localPosition.y;
		float posY2 = posY1 + 200f;
		diceAniT.DOLocalMoveY(posY2, 0.5f).SetEase(Ease.OutBack).OnComplete(delegate{
			diceAniT.DOLocalMoveY(posY1, 0.5f).SetEase(Ease.InBack).OnComplete(delegate {

				string qNum = row.getNum().ToString();
				int skillR = 0;
				// A rank below 1 matches no branch and leaves skill id 0.
				if(row.getRank()==1){
					int randomStart1 = 1; int randomEnd1 = 7;
					skillR = UnityEngine.Random.Range(randomStart1, randomEnd1+1);
				} else if(row.getRank()==2){
					int randomStart1 = 1; int randomEnd1 = 10;
					skillR = UnityEngine.Random.Range(randomStart1, randomEnd1+1);
				} else if(row.getRank()==3){
					int randomStart1 = 1; int randomEnd1 = 11;
					skillR = UnityEngine.Random.Range(randomStart1, randomEnd1+1);
				} else if(row.getRank()>=4){
					// The integer roll is 0 to 99, so the three bands below cover every value.
					int roll = UnityEngine.Random.Range (0, 100);
					if (roll < 80) {

						int randomStart1 = 1; int randomEnd1 = 16;
						skillR = UnityEngine.Random.Range(randomStart1, randomEnd1+1);

					} else if (roll >= 80 && roll < 95) {

						int randomStart1 = 50; int randomEnd1 = 53;
						skillR = UnityEngine.Random.Range(randomStart1, randomEnd1+1);

					} else if (roll >= 95) {

						int randomStart1 = 17; int randomEnd1 = 21;
						skillR = UnityEngine.Random.Range(randomStart1, randomEnd1+1);

					} 
				}

				// Only the label changes locally; row's skill is not updated.
				skill.text = PackagePage.getSkillText(skillR);
				GameManager.Instance.Toast(GameManager.Instance.getString("랜덤 스킬 변경!"));

				// Same key scheme as the stat and face requests.
				string m = IntroScene.Md5Sum(gameScene.qID + "KEY_SALT_PLACEHOLDER");
				string url = "http://203.0.113.10/Character.php?Type=update_ch_skill&qID=" + gameScene.qID + "&qSkill=" + skillR + "&qNum=" + qNum + "&Key=" + m;
				isChanged = true;
				if (memberPage != null) {
					memberPage.DownloadTask(url);
				} else {
					GameManager.Instance.WebConnect(url, delegate(string sent) { gameScene.setResult(7); }, null);
				}
			});
		});
	}

	/// <summary>
	/// Updates the name label once the dice animation ends, then sends the rename. random selects
	/// between the two cost schemes: true sends qMoney 10000000 and qType 0, false sends qMoney 10
	/// and qType 1. Each scheme has its own hashed key. row's name is not changed locally.
	/// </summary>
	void changeName(string changedName, bool random = true){
		float posY1 = diceAniT.localPosition.y;
		float posY2 = posY1+200F;
		diceAniT.DOLocalMoveY(posY2, 0.5f).SetEase(Ease.OutBack).OnComplete(delegate{
			diceAniT.DOLocalMoveY(posY1, 0.5f).SetEase(Ease.InBack).OnComplete(delegate {
				GameManager.Instance.Toast(GameManager.Instance.getString("이름이 변경되었습니다."));

				// Same "+step title name" format as GetInfo, using the new name.
				if (row.getStep() != 0) {
					try {
						idolname.text = "+"+row.getStep().ToString() + " " +row.getTitle()+ " " +changedName;
					} catch(System.Exception ex) {
						idolname.text = "+"+row.getStep().ToString() + " " +changedName;
					}
				} else {
					try {
						idolname.text = "+"+row.getStep().ToString() + " " +row.getTitle()+ " " +changedName;
					} catch(System.Exception ex) {
						idolname.text = "+"+row.getStep().ToString() + " " +changedName;
					}
				}

				// Percent-escapes the name so spaces and non-ASCII characters survive in the query
				// string.
				var chaName = System.Uri.EscapeDataString(changedName);

				// Pops the label from 0.8 to 1.2 in 0.5 s, then after a 0.5 s delay shrinks it to
				// 1 in 0.2 s; the delay keeps the two tweens from running at once.
				idolname.transform.localScale = Vector3.one*0.8f;
				idolname.transform.DOScale(1.2f, 0.5f).SetEase(Ease.OutBack);
				idolname.transform.DOScale(1f, 0.2f).SetEase(Ease.InBack).SetDelay(0.5f);

				// The hashed text includes the cost, so the key differs between the random and
				// typed renames.
				string m = IntroScene.Md5Sum(gameScene.qID + "10000000NAME_SALT_PLACEHOLDER");
				if (!random) {
					m = IntroScene.Md5Sum(gameScene.qID + "10NAME_SALT_PLACEHOLDER");
				}
				// Uses the escaped name; the raw name is used only for the label.
				string url = "http://203.0.113.10/Character.php?Type=change_ch_name&qID=" + gameScene.qID + "&qMoney=10000000&qName=" + chaName + "&qNum=" + row.getNum() +"&qType=0&Key=" + m;
				if (!random) {
					url = "http://203.0.113.10/Character.php?Type=change_ch_name&qID=" + gameScene.qID + "&qMoney=10&qName=" + chaName + "&qNum=" + row.getNum() +"&qType=1&Key=" + m;
				}
				// Marks the change so onBackPressed reports it when the popup closes.
				isChanged = true;
				if (memberPage != null) {
					memberPage.DownloadTask(url);
				} else {
					GameManager.Instance.WebConnect(url, delegate(string sent) { gameScene.setResult(7); }, null);
				}
			});
		});
	}

	/// <summary>
	/// Toggles the lock after a confirmation dialog. Locked is sound 1; unlocking sends 0 to the
	/// server and stores 2 locally, and locking sends and stores 1. The request is sent without a
	/// callback, and the checkbox and row change at once without waiting for a reply.
	/// </summary>
	void LockBtnClick(GameObject obj){

		// Only the value 1 is treated as locked, so 0 and 2 both lead to the lock dialog.
		if (row.getSound() == 1) {
			GameManager.Instance.Dialog(GameManager.Instance.getString("잠금 해제"), GameManager.Instance.getString("º잠금 상태를 해제 하시겠습니까?\n잠금 상태를 해제하시면 강화 재료, 방출 재료로 쓰실 수 있습니다."), delegate() {
				string unlockUrl = "http://203.0.113.10/Character.php?Type=update_ch_lock&qID=" + gameScene.qID + "&qSound=0"
					+ "&qNum=" + row.getNum();

				// No response handler, so a failed request leaves the local state out of step with
				// the server.
				GameManager.Instance.WebConnect(unlockUrl, null, null);
				GameManager.Instance.Toast(GameManager.Instance.getString("잠금을 해제하였습니다."));

				// Stores 2, not 0; every check in this class only compares with 1, so both mean
				// unlocked.
				row.setSound(2);
				lockBtn.GetComponent<CheckBox>().setChecked(false);
			});
		} else {
			GameManager.Instance.Dialog(GameManager.Instance.getString("캐릭터 잠금"), GameManager.Instance.getString("º멤버를 잠그시겠습니까?\n멤버를 잠그면 강화 재료, 방출 재료에서 선택되지 않습니다."), delegate() {
				string lockUrl = "http://203.0.113.10/Character.php?Type=update_ch_lock&qID=" + gameScene.qID + "&qSound=1"
					+ "&qNum=" + row.getNum();
				
				GameManager.Instance.WebConnect(lockUrl, null, null);
				GameManager.Instance.Toast(GameManager.Instance.getString("멤버를 잠갔습니다."));
				
				row.setSound(1);
				lockBtn.GetComponent<CheckBox>().setChecked(true);
			});
		}
	}

	/// <summary>
	/// Opens a long alert listing localized stat explanations, with the image and second text
	/// hidden.
	/// </summary>
	private void InfoClick(GameObject obj) {

		var AlertDialog = (GameObject)Instantiate(Resources.Load ("Prefabs/AlertDialogLong"));
		AlertDialog.name = "AlertDialogLong";
		// Assigning transform.parent keeps the world position, so the prefab's local position is
		// saved here and restored after reparenting.
		Vector3 pos = AlertDialog.transform.localPosition;
		AlertDialog.transform.parent = Camera.main.transform;
		AlertDialog.transform.localScale = Vector3.one;
		AlertDialog.transform.localPosition = pos;
		
		AlertDialog.transform.Find("Child/top_txt").GetComponent<UILabel>().text = GameManager.Instance.getString("스탯 설명");
		AlertDialog.transform.Find("Child/Scroll/Table/text1").GetComponent<UILabel>().color = new Color (1f, 1f, 1f);
		// The label colour is set to white just above, so the leading colour markup decides the
		// text colour.
		AlertDialog.transform.Find("Child/Scroll/Table/text1").GetComponent<UILabel>().text = "[000000]"+GameManager.Instance.getString(
			"º외모 : 캐릭터를 2, 4번째 자리에 배치하면 가중치가 붙습니다.\n"
			+ "\nº춤 : 캐릭터를 1, 5번째 자리에 배치하면 가중치가 붙습니다.\n"
			+ "\nº보컬 : 캐릭터를 3번째 자리에 배치하면 가중치가 붙습니다.\n"
			+ "\nº체력 : 보스전에서 우리팀의 총 체력이 됩니다.\n"
			+ "\nº인내심 : 미공개\n"
			+ "\nº도덕심 : 10 미만일 경우 공연하다 갑자기 나가버리는 경우가 생깁니다.\n"
			+ "\nº팀워크 : 배틀 시 2배의 보너스 스탯 효과를 받을 수 있습니다.")
			+"\n\n"+GameManager.Instance.getString(
			"º호감도 : 호감도 1당 스탯합이 1 증가합니다. 캐릭터 1명당 호감도를 100까지 올릴 수 있습니다.\n"
			+ "\nº초월 : 10단계 까지 같은 캐릭터로 초월할 수 있으며 초월 할 때 마다 능력치가 크게 상승합니다. [e9007e]SS급은 S급보다 초월 시 상승하는 능력치의 폭이 압도적입니다.[-]\n"
			+ "\nº총합 : 외모, 춤, 보컬, 체력, 인내심, 도덕심, 팀워크 수치의 합산 수치입니다.\n"
			+ "\nº활용 : 자리 배치와 스킬 전략을 잘짜서 공연에 나가면 캐릭터의 스탯합에 따라 클릭 당 공연 수익이 천차만별로 달라집니다!");

		AlertDialog.transform.Find("Child/YesBtn/text").GetComponent<UILabel>().text = GameManager.Instance.getString("확인");

		// Hiding these two rows and repositioning the table closes the gaps they would leave.
		AlertDialog.transform.Find("Child/Scroll/Table/image").gameObject.SetActive(false);
		AlertDialog.transform.Find("Child/Scroll/Table/text2").gameObject.SetActive(false);
		AlertDialog.transform.Find("Child/Scroll/Table").GetComponent<UITable>().Reposition();
		return;
	}

	/// <summary>
	/// Requests a talk-count update. On an "ok" reply it reads cash and the love count from a
	/// '◀'-split response, fields 1 and 2, and shows a toast.
	/// </summary>
	void TalkTask() {

		string url = "http://203.0.113.10/Member.php?Type=update_talk_minor&qID=" + gameScene.qID;
		GameManager.Instance.WebConnect(url, delegate(string result) {
			// Set on every reply, before the "ok" check.
			isChanged = true;
			if (result.Contains("ok") == true) {
				// A reply with fewer than three fields, or non-numeric ones, makes int.Parse or
				// the indexing throw inside the callback.
				string[] info = result.Split('◀');

				gameScene.cash = int.Parse(info[1]);
				gameScene.lovecount = int.Parse(info[2]);

				GameManager.Instance.Toast(GameManager.Instance.getString("면담 횟수가 10회 충전되었습니다!\n즐거운 면담되세요~ ^^"));
			}
		}, null);
	}

	/// <summary>
	/// Handles the bottom buttons, chosen by the clicked object's name: cancel or release, talk,
	/// strong, and unassign or place.
	/// </summary>
	void BottomBtnClick(GameObject obj) {
		switch(obj.name) {
		case "cancel":

			// From a team slot, cancel just closes. From the member page the same button releases
			// the idol for a rank-based price plus slaveLevel × 20000; example: slaveLevel 3 adds
			// 60000.
			if(!fromMemberPage){
				Destroy(gameObject);
			} else {
				// Ranks 4 and 5 share the S price here; any other rank leaves 0.
				long money = 0;
				switch(row.getRank()) {
				case 1:
					money = StrongPage.SELL_C_RANK + memberPage.slaveLevel*20000;
					break;
				case 2:
					money = StrongPage.SELL_B_RANK + memberPage.slaveLevel*20000;
					break;
				case 3:
					money = StrongPage.SELL_A_RANK + memberPage.slaveLevel*20000;
					break;
				case 4:
				case 5:
					money = StrongPage.SELL_S_RANK + memberPage.slaveLevel*20000;
					break;
				}

				// The confirmation dialog shows the price computed above; the checks and the
				// release happen only when it is accepted.
				GameManager.Instance.DialogExit(GameManager.Instance.getString("방출"), row.getName()+SpongeUtils.getEulrl(row.getName())+" "+GameManager.Instance.getString("방출하시겠습니까? 계약 해지시 영입금을 일부 돌려받을 수 있습니다")+".\n\nº "+GameManager.Instance.getString("방출 수익")+" : "+SpongeUtils.numToHan(money), delegate() {
					// Locked idols (sound 1) cannot be released; the dialog returns before
					// anything is sent.
					if( row.getSound() == 1) { 
						GameManager.Instance.Toast(GameManager.Instance.getString("잠궈놓은 멤버입니다! 방출하려면 상단의 자물쇠 버튼을 눌러서 잠금을 풀어주세요!")); 
						return;
					}
					// Blocks a release when the member page's list and the team map together hold
					// exactly one idol.
					if (memberPage.lstIdol.Count + gameScene.memberMap.Count == 1) { GameManager.Instance.Toast(GameManager.Instance.getString("소속 아이돌이 1명 밖에 없습니다! 회사가 망해요!")); return; }
										
					memberPage.changeMoney();
					GameManager.Instance.Effect_sound(Resources.Load("Sounds/s_coin2", typeof(UnityEngine.AudioClip)) as UnityEngine.AudioClip);

					memberPage.isChanged = true;
					memberPage.isPlaceMode = false;

				// The price is computed again at confirm time; this chain covers ranks 1 to 4, so
				// a rank 5 idol keeps the value computed before the dialog.
				if (row.getRank() == 1) {
					
					money = StrongPage.SELL_C_RANK + memberPage.slaveLevel*20000;
					

				} else if(row.getRank() == 2) {
					
					money = StrongPage.SELL_B_RANK + memberPage.slaveLevel*20000;
					
				} else if(row.getRank() == 3) {
					
					money = StrongPage.SELL_A_RANK + memberPage.slaveLevel*20000;
					
				} else if(row.getRank() == 4) {
					
					money = StrongPage.SELL_S_RANK + memberPage.slaveLevel*20000;
					
				}
					
	
					// The price goes to the server as qPoint along with the idol number.
					string deleteUrl = "http://203.0.113.10/Character.php?Type=delete_ch2&qID=" + gameScene.qID + "&qNum=" + row.getNum()
						+"&qPoint="+money.ToString();
					memberPage.DownloadTask(deleteUrl);

					// Closes the popup once the request is handed to the member page.
					Destroy(gameObject);
				});
			}
			break;

		// Copies the idol into gameScene's getCh* fields for the talk page. It then asks the
		// server for the talk count and opens the talk page only when fewer than 10 talks are
		// used.
		case "talk":
			gameScene.getChNum = row.getNum();
			gameScene.getChLove = row.getLove();
			gameScene.getChFace = row.getFace();
			gameScene.getChName = row.getName();

			// The talk page is created only after this reply, so a failed request leaves this
			// popup open.
			string url = "http://203.0.113.10/Member.php?Type=update_talk&qID=" + gameScene.qID;
			GameManager.Instance.WebConnect(url, delegate(string result) {
				if (result.Contains("ok") == true) {
					string[] info = result.Split('◀');
					
					// The talk count is field 1 of the '◀'-split reply.
					gameScene.lovecount = int.Parse(info[1]);
					
					// A count of 10 or more blocks the talk with a toast; 9 or fewer opens the
					// page.
					if (gameScene.lovecount >= 10) {
						GameManager.Instance.Toast(GameManager.Instance.getString("면담은 하루 10회만 가능합니다!"));
					} else {
						var talk = (GameObject)Instantiate(Resources.Load ("Prefabs/talkPage"));
						talk.name = "talkPage";
						talk.transform.parent = Camera.main.transform;
						talk.transform.localScale = Vector3.one;
						talk.transform.localPosition = Vector3.zero;
						talk.GetComponent<TalkPage>().gameScene = gameScene;

						// Closes this popup only on the branch that opened the talk page.
						Destroy(gameObject);
					}
				}
			}, null);
			break;
		// Passes the idol to the strong page through gameScene's fields, then opens it and closes
		// this popup.
		case "strong":
			gameScene.getChNum = row.getNum();
			gameScene.getChRank = row.getRank();
			gameScene.getChFace = row.getFace();
			gameScene.getChStep = row.getStep();
			gameScene.getChName = row.getName();
			// getTitle is guarded as elsewhere, so a missing title becomes empty instead of
			// stopping the hand-off.
			try {
				gameScene.getChTitle = row.getTitle();
			} catch(System.Exception ex) {
				gameScene.getChTitle = "";
			}
			
			var strong = (GameObject)Instantiate(Resources.Load ("Prefabs/strongPage"));
			strong.name = "strongPage";
			strong.transform.parent = Camera.main.transform;
			strong.transform.localScale = Vector3.one;
			strong.transform.localPosition = Vector3.zero;
			strong.GetComponent<StrongPage>().gameScene = gameScene;
			strong.GetComponent<StrongPage>().memberPage = memberPage;
			
			// The strong page already holds gameScene and memberPage, so nothing here is needed
			// after the destroy.
			Destroy(gameObject);
			break;
		// From a team slot this removes the idol from its place on the server; from the member
		// page it starts place mode instead.
		case "exit":
			// The team-slot path waits for an "ok" reply, then signals result 7, reloads the
			// member page if there is one, and closes.
			if(!fromMemberPage){
				// Sets the idol number in gameScene before building the clear request, which reads
				// it back.
				gameScene.qNum = row.getNum();
				string url2 = "http://203.0.113.10/Character.php?Type=clear_place" + "&qID=" + gameScene.qID
					+"&qPlace="+row.getPlace() + "&qNum=" + gameScene.qNum;
				GameManager.Instance.WebConnect(url2, delegate(string result) {
					if (result.Contains("ok") == true) {
						// curPlace is nonzero whenever setPlace ran, so this holds on the
						// team-slot path.
						if (curPlace != 0) {
							gameScene.setResult(7);
							if (memberPage != null) {
								memberPage.reload();
							}
							Destroy(gameObject);
						}
					}
				}, null);
			}else{
				// Place mode: the member page is told to take the next slot click as the place for
				// gameScene.qNum.
				GameManager.Instance.Chat(GameManager.Instance.getString("배치할 자리를 클릭해보자!"));
				memberPage.isPlaceMode = true;

				gameScene.qNum = row.getNum();

				// Destroy takes effect at the end of the frame, so the slot setup below still
				// runs.
				Destroy(gameObject);

				// Each of the five slot labels shows a stat name followed by "x2", matching the
				// slot order given in the stat help text.
				memberPage.Idols.Find("idol1/text").GetComponent<UILabel>().text = GameManager.Instance.getString("춤")+"x2";
				memberPage.Idols.Find("idol2/text").GetComponent<UILabel>().text = GameManager.Instance.getString("외모")+"x2";
				memberPage.Idols.Find("idol3/text").GetComponent<UILabel>().text = GameManager.Instance.getString("보컬")+"x2";
				memberPage.Idols.Find("idol4/text").GetComponent<UILabel>().text = GameManager.Instance.getString("외모")+"x2";
				memberPage.Idols.Find("idol5/text").GetComponent<UILabel>().text = GameManager.Instance.getString("춤")+"x2";

				// Sets up the guide hand on each of the five slots, idol1 to idol5.
				for(int i=0; i<5; i++){
					memberPage.Idols.Find("idol"+(i+1)+"/guide/finger").DOKill();
					// Stops any earlier tween and snaps the finger to y 120 with a zero-length
					// move, so the loop always starts from the same point.
					memberPage.Idols.Find("idol"+(i+1)+"/finger").DOLocalMoveY(120, 0, false);
					memberPage.Idols.Find("idol"+(i+1)+"/guide").gameObject.SetActive(true);
					memberPage.Idols.Find("idol"+(i+1)+"/finger").gameObject.SetActive(true);
					// Loops the finger from 120 to 50 and back every 0.6 s without end until it is
					// killed elsewhere.
					memberPage.Idols.Find("idol"+(i+1)+"/finger").DOLocalMoveY(50, 0.6f, false).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InBack);
				}
			}

			break;
		}
	}
}
