/*
 * Sells idol packages for rubies. A buy click stores which package was picked, sends a product id
 * to native billing (or fakes the reply after a delay in debug mode) and sets a 30-second timeout.
 * rubyPurchased cancels that timeout, rolls an idol with the chance method that matches the
 * package's PRICE_AMOUNT entry, rolls stats, sends it all to the server as a query string and, on
 * an "ok" reply, updates the balances and opens the recruit dialog. The chance methods write their
 * result into the shared face, skill, rank, title and idolname fields, so they must run before the
 * query is built. Public static lookups turn skill ids, face ids and team levels into localized
 * text.
 */
using UnityEngine;
using System.Text;

using DG.Tweening;

/// <summary>
/// A component on a UIPopup. Start wires the back-press check, buyClick begins a purchase, and
/// rubyPurchased ends it.
/// </summary>
public class PackagePage : MonoBehaviour {

	public GameScene gameScene;
	public GameObject Waiting;
	/// <summary>
	/// Shows the ruby count. It starts from gameScene.cash and takes the server's value after a
	/// purchase.
	/// </summary>
	public IncreasingNum RubyNum;
	/// <summary>
	/// Shows money as text made by numToHan, both at start and after a purchase.
	/// </summary>
	public UILabel MoneyNum;
	/// <summary>
	/// prices and orizins are parallel arrays indexed like ChargeKind. Start fills each orizins
	/// label from the matching prices label.
	/// </summary>
	public UILabel[] prices, orizins;
	/// <summary>
	/// Filled in by the getChance methods. Read when building the query and the recruit dialog.
	/// </summary>
	string idolname = string.Empty, title = string.Empty;
	/// <summary>
	/// The roll result for the current purchase. rank starts at 4; the chance methods overwrite it.
	/// </summary>
	int face, sound, statA, statB, statC, statD, statE, statF, statG, skill, rank = 4;
	/// <summary>
	/// Becomes true once any server reply comes back, even one without "ok". onBackPressed then
	/// reports result 8 to the scene.
	/// </summary>
	bool isChanged;
	/// <summary>
	/// Zero-based package index set by buyClick. While it is -1, rubyPurchased does nothing.
	/// </summary>
	int ChargeKind = -1;

	/// <summary>
	/// Indexed by ChargeKind. Each entry selects the chance method in rubyPurchased and fills "AAA"
	/// in the success toast.
	/// </summary>
	string[] PRICE_AMOUNT = {"1100", "1102", "1101", "50", "90", "520", "1103"};
	/// <summary>
	/// Parallel to PRICE_AMOUNT. The entry at ChargeKind is sent as qMoney.
	/// </summary>
	string[] PRICE_AMOUNT2 = {"100000000000", "100000000000", "100000000000", "1000000000", "2000000000", "50000000000", "100000000000"};

	/// <summary>
	/// Runs once the component starts. It seeds the balance labels and registers onBackPressed as
	/// the popup's close check.
	/// </summary>
	public void Start() {
		RubyNum.SetInitNum(gameScene.cash);
		MoneyNum.text = gameScene.money.numToHan();
		gameObject.GetComponent<UIPopup>().checkBeforeCloseCallback = onBackPressed;
		// Only when a price list has been loaded. Otherwise the labels keep their scene text.
		if(GameManager.Instance.priceList != null) {
			// Packages 0, 1, 2 and 6 all use priceList[5]; 3, 4 and 5 use entries 1, 2 and 4.
			prices[0].text = GameManager.Instance.priceList[5];
			prices[1].text = GameManager.Instance.priceList[5];
			prices[2].text = GameManager.Instance.priceList[5];
			prices[3].text = GameManager.Instance.priceList[1];
			prices[4].text = GameManager.Instance.priceList[2];
			prices[5].text = GameManager.Instance.priceList[4];
			prices[6].text = GameManager.Instance.priceList[5];

			// The "[s][b]" prefix is NGUI markup for strikethrough and bold, so each original
			// price shows struck out as the price followed by "x2".
			orizins[0].text = string.Format("[s][b]{0}x2", prices[0].text);
			orizins[1].text = string.Format("[s][b]{0}x2", prices[1].text);
			orizins[2].text = string.Format("[s][b]{0}x2", prices[2].text);
			orizins[3].text = string.Format("[s][b]{0}x2", prices[3].text);
			orizins[4].text = string.Format("[s][b]{0}x2", prices[4].text);
			orizins[5].text = string.Format("[s][b]{0}x2", prices[5].text);
			orizins[6].text = string.Format("[s][b]{0}x2", prices[6].text);
		}
	}

	/// <summary>
	/// Reports result 8 to the scene only if a purchase got a server reply while the page was open.
	/// It returns false in every case.
	/// </summary>
	bool onBackPressed() {
		if(isChanged) gameScene.setResult(8);
		return false;
	}

	void updateRuby(string result) {
		Waiting.SetActive(false);
	}

	/// <summary>
	/// Cancels the timeout set by buyClick and hides the waiting overlay. It then completes the
	/// purchase for the package stored in ChargeKind.
	/// </summary>
	void rubyPurchased(string package) {
		CancelInvoke("InAppTimeout");
		Waiting.SetActive(false);
		if(ChargeKind > -1) {
			// cash is the ruby amount sent to the server. It starts as the package entry; the
			// 1101, 1102 and 1103 packages send "1100" instead.
			string cash = PRICE_AMOUNT[ChargeKind];
			if(PRICE_AMOUNT[ChargeKind].Equals("90")) getChance90();
			else if(PRICE_AMOUNT[ChargeKind].Equals("520")) getChance520();
			else if(PRICE_AMOUNT[ChargeKind].Equals("1100")) getChance1100();
			else if(PRICE_AMOUNT[ChargeKind].Equals("1101")) {
				getChance1101();
				cash = "1100";
			} else if(PRICE_AMOUNT[ChargeKind].Equals("1102")) {
				getChance1102();
				cash = "1100";
			} else if(PRICE_AMOUNT[ChargeKind].Equals("1103")) {
				getChance1103();
				cash = "1100";
			}
			else if(PRICE_AMOUNT[ChargeKind].Equals("50")) getChance();
			else if(PRICE_AMOUNT[ChargeKind].Equals("51")) {
				getChance5500s();
				cash = "50";
			}
			// Seven rolls of 0 to 9, one per stat. They are used only by the non-1100 branch
			// below.
			int upA = Random.Range(0, 10);
			int upB = Random.Range(0, 10);
			int upC = Random.Range(0, 10);
			int upD = Random.Range(0, 10);
			int upE = Random.Range(0, 10);
			int upF = Random.Range(0, 10);
			int upG = Random.Range(0, 10);
			// The four 1100-tier packages give each stat Random.Range(60, 80), which is 60 to 79
			// because the int upper bound is exclusive.
			if(PRICE_AMOUNT[ChargeKind].Equals("1100") || PRICE_AMOUNT[ChargeKind].Equals("1101") ||PRICE_AMOUNT[ChargeKind].Equals("1102") ||PRICE_AMOUNT[ChargeKind].Equals("1103")) {
				int fromA = 60;
				int toA = 80;
				statA = Random.Range(fromA, toA);
				statB = Random.Range(fromA, toA);
				statC = Random.Range(fromA, toA);
				statD = Random.Range(fromA, toA);
				statE = Random.Range(fromA, toA);
				statF = Random.Range(fromA, toA);
				statG = Random.Range(fromA, toA);
			} else {
				// Other packages give (roll + 1) * 4, which is 4 to 40. A roll of 3, for example,
				// gives 16.
				statA = (upA+1) * 4;
				statB = (upB+1) * 4;
				statC = (upC+1) * 4;
				statD = (upD+1) * 4;
				statE = (upE+1) * 4;
				statF = (upF+1) * 4;
				statG = (upG+1) * 4;
			}
			// Face 130 overrides the rolled stats, setting all seven to 40.
			if(face == 130) {
				statA = statB = statC = statD = statE = statF = statG = 40;
			}
			// Builds key=value pairs joined by "&". Only the idol name and title are escaped; the
			// numbers are appended as plain text.
			StringBuilder sb = new StringBuilder();
			sb.Append("qID").Append("=").Append(gameScene.qID).Append("&");
			sb.Append("qRuby").Append("=").Append(cash).Append("&");
			sb.Append("qMoney").Append("=").Append(PRICE_AMOUNT2[ChargeKind]).Append("&");
			sb.Append("qType").Append("=").Append("1").Append("&");
			sb.Append("qName").Append("=").Append(System.Uri.EscapeUriString(idolname)).Append("&");
			sb.Append("qRank").Append("=").Append(rank).Append("&");
			sb.Append("qStatA").Append("=").Append(statA).Append("&");
			sb.Append("qStatB").Append("=").Append(statB).Append("&");
			sb.Append("qStatC").Append("=").Append(statC).Append("&");
			sb.Append("qStatD").Append("=").Append(statD).Append("&");
			sb.Append("qStatE").Append("=").Append(statE).Append("&");
			sb.Append("qStatF").Append("=").Append(statF).Append("&");
			sb.Append("qStatG").Append("=").Append(statG).Append("&");
			sb.Append("qSkill").Append("=").Append(skill).Append("&");
			sb.Append("qFace").Append("=").Append(face).Append("&");
			sb.Append("qSound").Append("=").Append(sound).Append("&");
			sb.Append("qTitle").Append("=").Append(System.Uri.EscapeUriString(title));
			// Sends the query with Type=get_ch. The callback runs when the reply arrives.
			GameManager.Instance.WebConnect("http://203.0.113.10/Checkj.php?Type=get_ch&" + sb.ToString(), (result) => {
				isChanged = true;
				// A reply counts as success if it contains "ok" anywhere. It is then split on '◀',
				// with field 1 read as the money total and field 2 as the ruby total; a reply with
				// fewer fields would throw.
				if(result.Contains("ok")) {
					string[] values = result.Split('◀');
					MoneyNum.text = long.Parse(values[1]).numToHan();
					RubyNum.SetNum(int.Parse(values[2]));
					gameScene.MoneyNum.text = long.Parse(values[1]).numToHan();
					GameManager.Instance.Toast(GameManager.Instance.getString("패키지 구매에 성공하였습니다, 루비 AAA를 충전합니다.").Replace("AAA", PRICE_AMOUNT[ChargeKind]));

					// The dialog is a child named "idolDialog". The child paths below must match
					// the prefab, or Find returns null and the chained calls throw.
					GameObject dialog = transform.Find("idolDialog").gameObject;
					dialog.SetActive(true);
					dialog.transform.Find("Child/top_txt").GetComponent<UILabel>().text = idolname;

					UI2DSprite img = dialog.transform.Find("Child/img").GetComponent<UI2DSprite>();
					setFace(face, img);

					dialog.transform.Find("Child/name").GetComponent<UILabel>().text = idolname;
					// The explain line is title, a space, the name, the text getEulrl returns for
					// the name, a space, then the localized closing phrase.
					dialog.transform.Find("Child/explain").GetComponent<UILabel>().text = title + " " + idolname + idolname.getEulrl() + " " + GameManager.Instance.getString("영입했습니다.");
					dialog.transform.Find("Child/text").GetComponent<UILabel>().text = getSkillText(skill);
				}
			}, null);
		}
	}

	/// <summary>
	/// Maps a skill id to its description, then passes it through getString. An id with no case
	/// leaves the text at its initial empty value.
	/// </summary>
	public static string getSkillText(int skill) {
		string text = string.Empty;
		switch(skill) {
			case 1: text = "인스타 얼짱 : 외모 스탯 2배 증가";  break;
			case 2: text = "페북 얼짱 : 외모 스탯 2배 증가";  break;
			case 3: text = "춤 매니아 : 춤 스탯 2배 증가";  break;
			case 4: text = "리드 보컬 : 보컬 스탯 2배 증가";  break;
			case 5: text = "협조적임 : 팀워크 스탯 2배 증가";  break;
			case 6: text = "두개의 심장 : 체력 스탯 2배 증가";  break;
			case 7: text = "원만한 대인관계 : 팀워크 스탯 3배 증가";  break;
			case 8: text = "비보이 댄서 : 춤 스탯 3배 증가";  break;
			case 9: text = "유투브 스타 : 외모 스탯 3배 증가";  break;
			case 10: text = "전국노래자랑 우수상 : 보컬 스탯 3배 증가";  break;
			case 11: text = "에어로빅 강사 : 춤 스탯 4배 증가";  break;
			case 12: text = "미스코리아 : 외모 스탯 4배 증가";  break;
			case 13: text = "여신의 목소리 : 보컬 스탯 4배 증가";  break;
			case 14: text = "리더 : 팀워크 스탯 4배 증가";  break;
			case 15: text = "현자 : 도덕심 스탯 4배 증가";  break;
			case 16: text = "철인 : 체력 스탯 4배 증가";  break;

			case 888: text = "희생정신 : 팀워크 스탯 7배 증가";  break;
			
			case 185: text = "메두사 : 강화 수치의 50배 만큼 외모 증가";  break;
			case 186: text = "교감 : 강화 수치의 50배 만큼 팀워크 증가";  break;
			
			case 187: text = "사자후 : 보컬 스탯 7배 증가";  break;
			case 188: text = "댄스마스터 : 춤 스탯 7배 증가";  break;
			case 189: text = "걸크러시 : 춤, 보컬 스탯 5배 증가";  break;
			
			case 121: text = "연인 : 호감도의 2배만큼 모든 스탯 증가";  break;
			case 122: text = "여우구슬 : 외모와 팀워크 스탯 7배 증가";  break;
			case 123: text = "위압 : 배틀 시 적팀 팀워크 50% 감소";  break;
			case 124: text = "친화력 : 도덕심 8배 증가";  break;
			case 125: text = "마녀의 힘 : 보컬과 팀워크 스탯 5배 증가";  break;
			case 126: text = "각성 여우구슬 : 팀워크 스탯 10배 증가";  break;
			case 127: text = "빛나는 외모 : 외모 스탯 20배 증가";  break;
			case 128: text = "샤샤샤 : 팀 전체 외모 10배 증가";  break;
			case 129: text = "내일부터 우리는 : 춤과 도덕심 스탯 20배 증가";  break;
			case 132: text = "사뿐사뿐 : 팀 전체 춤 10배 증가";  break;
			case 133: text = "짧은치마 : 춤과 인내심 스탯 20배 증가";  break;
			case 134: text = "나 그리고 너 : 춤과 외모 스탯 15배 증가";  break;
			case 135: text = "휘파람 : 춤 20배 증가";  break;
			case 136: text = "불장난 : 배틀 시 적팀의 스탯을 30% 감소시킨다";  break;
			
			case 17: text = "유혹의 마녀 : 외모 스탯 5배 증가";  break;
			case 18: text = "댄싱머신 : 춤 스탯 5배 증가";  break;
			case 19: text = "여신의 울림 : 보컬 스탯 5배 증가";  break;
			case 20: text = "승리의 여신 : 팀워크 스탯 5배 증가";  break;
			case 21: text = "아발론 : 체력 스탯 5배 증가";  break;
			
			case 777: text = "각성 : 50 클릭 시 올 스탯 x3";  break;
			case 999: text = "심연의 힘 : 체력 스탯 10배 증가";  break;		
			case 555: text = "공허의 힘 : 체력 스탯 15배 증가";  break;		
			case 50: text = "아프로디테 : 팀 전체 외모 스탯 2배 증가";  break;		
			case 51: text = "춤의 여신 : 팀 전체 춤 스탯 2배 증가";  break;		
			case 52: text = "보컬 트레이너 : 팀 전체 보컬 스탯 2배 증가";  break;		
			case 53: text = "전장의 여신 : 배틀 시 팀 전체 팀워크 2배 증가";  break;		
			case 54: text = "오징어 만들기 : 배틀 시 적팀 외모를 40% 감소시킨다.";  break;		
			case 55: text = "귀여워 : 배틀 시 적팀의 스탯을 20% 감소시킨다";  break;		
			case 56: text = "시선을 뺏는 몸동작 : 배틀 시 적팀 춤을 40% 감소시킨다.";  break;		
			case 57: text = "스턴 : 적팀의 경연 수익금을 1초간 0으로 만든다";  break;		
			case 58: text = "4차원 아이돌 : 적팀의 도덕심을 1로 만든다.";  break;		
			case 59: text = "구원의 빛 : 보스전 시작 시 보스의 체력을 30% 깎는다.";  break;		
			case 61: text = "나의 지구를 지켜줘 : 보스의 공격력과 체력 50% 감소.";  break;		
			case 62: text = "회복의 빛 : 팀 전체 체력 스탯 3배 증가";  break;		
			case 60: text = "기술 지원 : 보스전 스킬 사용 횟수를 1회 늘려준다.";  break;		
			case 666: text = "경국지색 : 적팀의 팀워크를 40% 감소시킨다.";  break;
			case 667: text = "에이나의 리더 : 배틀 시 팀 전체 팀워크 3배 증가";  break;
			case 668: text = "고양이 춤 : 팀 전체 춤 스탯 4배 증가";  break;
			case 184: text = "사신의 힘 : 강화 수치의 50배 만큼 체력 증가";  break;
			case 665: text = "여신의 빛 : 팀 전체 팀워크 스탯 7배 증가";  break;
			case 277: text = "제물 : 강화 재료로 사용 시 강화 확률 5% 증가";  break;
			case 278: text = "고급 제물 : 강화 재료로 사용 시 강화 확률 10% 증가";  break;
			case 279: text = "최고급 제물 : 강화 재료로 사용 시 강화 확률 20% 증가"; break;
			default: break;
		}
		return GameManager.Instance.getString(text);
	}

	/// <summary>
	/// Maps a face id to a title, and getIdolName maps one to a display name. Gaps in the ids fall
	/// to default and return the lookup of an empty string.
	/// </summary>
	public static string getIdolTitle(int face) {
		string title = string.Empty;
		switch(face) {
			case 0: title = "아이돌 꿈나무"; break;
			case 1: title = "기억을 잃은"; break;
			case 2: title = "수영복"; break;
			case 3: title = "평범한"; break;
			case 4: title = "중학생"; break;
			case 5: title = "소녀"; break;
			case 6: title = "귀부인"; break;
			case 8: title = "클로버 소녀"; break;
			case 9: title = "중학생"; break;
			case 10: title = "경찰관"; break;
			case 11: title = "할미넴"; break;
			case 12: title = "아이돌 지망생"; break;
			case 14: title = "롱다리"; break;
			case 15: title = "간호사"; break;
			case 16: title = "귀여운"; break;
			case 17: title = "회사원"; break;
			case 18: title = "아이사랑"; break;
			case 19: title = "아이돌"; break;
			case 20: title = "아이돌"; break;
			case 21: title = "아이돌"; break;
			case 22: title = "아이돌"; break;
			case 23: title = "아이돌"; break;
			case 24: title = "금발의 외국인"; break;
			case 25: title = "회사원"; break;
			case 26: title = "행운의 천사"; break;
			case 27: title = "달달한"; break;
			case 28: title = "락커"; break;
			case 29: title = "고급 아이돌"; break;
			case 30: title = "체조특기생"; break;
			case 32: title = "스페셜 아이돌"; break;
			case 34: title = "마술사"; break;
			case 37: title = "롱다리"; break;
			case 38: title = "롱다리"; break;
			case 41: title = "아이돌"; break;
			case 44: title = "신년"; break;
			case 101: title = "스페셜 아이돌"; break;
			case 102: title = "각성"; break;
			case 103: title = "스페셜 아이돌"; break;
			case 104: title = "각성"; break;
			case 105: title = "스페셜 아이돌"; break;
			case 106: title = "각성"; break;
			case 107: title = "세상을 구한"; break;
			case 109: title = "각성"; break;
			case 111: title = "마린룩"; break;
			case 112: title = "마린룩"; break;
			case 113: title = "마린룩"; break;
			case 116: title = "걸크러시"; break;
			case 117: title = "세상을 구한"; break;
			case 119: title = "세상을 구한"; break;
			case 120: title = "세상을 구한 여신"; break;
			case 121: title = "각성"; break;
			case 122: title = "로젠리타"; break;
			case 123: title = "할로원"; break;
			case 124: title = "할로원"; break;
			case 125: title = "할로원"; break;
			case 126: title = "각성"; break;
			case 127: title = "연예인"; break;
			case 128: title = "춤추는"; break;
			case 129: title = "빛나는"; break;
			case 132: title = "알로하"; break;
			default: break;
		}
		return GameManager.Instance.getString(title);
	}

	public static string getIdolName(int face) {
		string name = string.Empty;
		switch(face) {
			case 0: name = "꿈나무 수아"; break;
			case 1: name = "시아나"; break;
			case 2: name = "수영복 여진"; break;
			case 3: name = "평범한 준희"; break;
			case 4: name = "중학생 미나"; break;
			case 5: name = "스쿨걸 민주"; break;
			case 6: name = "귀부인 희영"; break;
			case 7: name = "소녀"; break;
			case 8: name = "슈미"; break;
			case 9: name = "군인 명훈"; break;
			case 10: name = "귀부인 희영"; break;
			case 11: name = "할미넴"; break;
			case 12: name = "지망생"; break;
			case 13: name = "아이돌 준희"; break;
			case 14: name = "롱다리"; break;
			case 15: name = "간호사 연희"; break;
			case 16: name = "팜므파탈"; break;
			case 17: name = "분식집 삼촌"; break;
			case 18: name = "오타쿠 덕환"; break;
			case 19: name = "아이돌"; break;
			case 20: name = "아이돌"; break;
			case 21: name = "아이돌"; break;
			case 22: name = "아이돌"; break;
			case 23: name = "아이돌"; break;
			case 24: name = "외국인"; break;
			case 25: name = "회사원 지민"; break;
			case 26: name = "천사 메리"; break;
			case 27: name = "달달한"; break;
			case 28: name = "락커"; break;
			case 29: name = "기타리스트"; break;
			case 30: name = "각성 시아나"; break;
			case 31: name = "수영복"; break;
			case 32: name = "교복 루다"; break;
			case 34: name = "체조특기생"; break;
			case 35: name = "마미"; break;
			case 36: name = "교복 마미"; break;
			case 37: name = "롱다리"; break;
			case 38: name = "롱다리"; break;
			case 39: name = "좀비"; break;
			case 40: name = "고양이"; break;
			case 41: name = "유투브 스타"; break;
			case 42: name = "곰돌이 소녀"; break;
			case 43: name = "사치코"; break;
			case 44: name = "신년 아름"; break;
			case 101: name = "교복 도레"; break;
			case 102: name = "각성 도레"; break;
			case 103: name = "교복 아름"; break;
			case 104: name = "각성 아름"; break;
			case 105: name = "교복 보라"; break;
			case 106: name = "각성 보라"; break;
			case 107: name = "세구 루다"; break;
			case 108: name = "심연"; break;
			case 109: name = "각성 마미"; break;
			case 110: name = "공허"; break;
			case 111: name = "마린룩 루다"; break;
			case 112: name = "마린룩 아름"; break;
			case 113: name = "마린룩 마미"; break;
			case 114: name = "마미냥"; break;
			case 115: name = "세구 아름"; break;
			case 116: name = "루나"; break;
			case 117: name = "세구 도레"; break;
			case 118: name = "메이드 보라"; break;
			case 119: name = "세구 보라"; break;
			case 120: name = "여신 마미"; break;
			case 121: name = "각성 루다"; break;
			case 122: name = "달래"; break;
			case 123: name = "할로윈 샤리"; break;
			case 124: name = "할로윈 소미"; break;
			case 125: name = "할로윈 루나"; break;
			case 126: name = "각성 달래"; break;
			case 127: name = "셀리야"; break;
			case 128: name = "샤나"; break;
			case 129: name = "초아"; break;
			case 130: name = "달래"; break;
			case 132: name = "아리"; break;
			case 133: name = "레나"; break;
			case 134: name = "오필리아"; break;
			case 135: name = "하니"; break;
			case 136: name = "앨리스"; break;
			default: break;
		}
		return GameManager.Instance.getString(name);
	}

	/// <summary>
	/// Gives a fixed base name for the listed faces. Any other face gets a random entry from
	/// gameScene.names, so that array must not be empty for those faces.
	/// </summary>
	public static string getIdolCreateName(int face, GameScene gameScene) {
		string name = string.Empty;
		switch(face) {
		case 8: name = "슈미"; break;
		case 30: name = "유나"; break;
		case 32: name = "루다"; break;
		case 44: name = "아름"; break;
		case 101: name = "도레"; break;
		case 102: name = "도레"; break;
		case 103: name = "아름"; break;
		case 104: name = "아름"; break;
		case 105: name = "보라"; break;
		case 106: name = "보라"; break;
		case 107: name = "루다"; break;
		case 109: name = "마미"; break;
		case 111: name = "루다"; break;
		case 112: name = "아름"; break;
		case 113: name = "마미"; break;
		case 116: name = "루나"; break;
		case 117: name = "도레"; break;
		case 119: name = "보라"; break;
		case 120: name = "마미"; break;
		case 121: name = "루다"; break;
		case 122: name = "달래"; break;
		case 123: name = "샤리"; break;
		case 124: name = "소미"; break;
		case 125: name = "루나"; break;
		case 126: name = "달래"; break;
		case 127: name = "셀리야"; break;
		case 128: name = "샤나"; break;
		case 129: name = "초아"; break;
		case 132: name = "아리"; break;
		default: 
			// Random.Range with ints excludes the upper bound, so rand is a valid index from 0 to
			// Length - 1.
			int rand = Random.Range(0, gameScene.names.Length);
			name = gameScene.names[rand];
			break;
		}
		return GameManager.Instance.getString(name);
	}

	/// <summary>
	/// Loads "Image/idol" + face + "_l" from Resources, for example "Image/idol133_l" for face 133.
	/// The as-cast leaves the sprite null if no Sprite is at that path.
	/// </summary>
	public static void setFace(int face, UI2DSprite image) {
		image.sprite2D = Resources.Load("Image/idol" + face.ToString() + "_l",typeof(Sprite)) as Sprite;
	}

	/// <summary>
	/// Shows the waiting overlay and arms a 30-second InAppTimeout before billing starts, so a
	/// stalled store still ends the wait.
	/// </summary>
	public void buyClick(GameObject obj) {
		Waiting.SetActive(true);
		Invoke("InAppTimeout", 30f);
		// The clicked button's parent must be named "package_N". For example, "package_3" gives
		// ChargeKind 2, product "ruby_1100" and PRICE_AMOUNT "1101". Any other name makes
		// int.Parse throw.
		ChargeKind = int.Parse(obj.transform.parent.gameObject.name.Replace("package_", string.Empty)) - 1;
		string ruby_value = string.Empty;
		switch(ChargeKind) {
		case 0: ruby_value = "ruby_1100"; break;
		case 1: ruby_value = "ruby_1100"; break;
		case 2: ruby_value = "ruby_1100"; break;
		case 3: ruby_value = "ruby_50"; break;
		case 4: ruby_value = "ruby_90"; break;
		case 5: ruby_value = "ruby_520"; break;
		case 6: ruby_value = "ruby_1100"; break;
		}
		if(GameManager.Instance.debugMode) {
			// In debug mode, a zero-length tween to the current z with a 2-second delay acts as a
			// timer. It then feeds a fake billing reply into the native channel.
			transform.DOLocalMoveZ(transform.localPosition.z, 0, false).SetDelay(2).OnComplete(() => getfakeFromPhone(ruby_value));
		} else {
			GameManager.Instance.ToMobileNative("BILLING", ruby_value);
		}
	}

	/// <summary>
	/// Builds the same "BILLING|" message the native side would send, carrying the product id.
	/// </summary>
	void getfakeFromPhone(string value) {
		GameManager.Instance.FromNative("BILLING|" + value);
	}

	/// <summary>
	/// Sends "BILLING|error" through the same channel when the 30 seconds pass first. rubyPurchased
	/// cancels this call if the purchase ends in time.
	/// </summary>
	void InAppTimeout() {
		GameManager.Instance.FromNative("BILLING|error");
	}

	/// <summary>
	/// The roll for the "50" package. There is a 5% chance (rand below 5 of 0 to 99) of rank 5 with
	/// face and skill 122; otherwise rank 4 from a 1-in-200 style table.
	/// </summary>
	void getChance() {
		int rand = Random.Range(0,100);
		if(rand < 5) {
			rank = 5;
			face = 122;
			skill = 122;
		} else { // 나머지
			rank = 4;
			// Picks a fallback skill first, which the face cases below may overwrite. Rolling 1
			// out of 0 to 4 (20%) gives a team skill from 50 up; any other roll gives one from 7
			// up.
			int rand2 = Random.Range(0,5);
			if(rand2 == 1) {
				// Scales Random.value by the four-id span. For example, 0.6 * 4 = 2.4 truncates to
				// 2, giving skill 52.
				skill = (int)(Random.value * (53 - 50 + 1)) + 50;
			} else {
				skill = (int)(Random.value * (16 - 7 + 1)) + 7;
			}
			// rand3 runs from 1 to 200. Cases 1 to 5 are each about 0.5%, and the default covers
			// the rest.
			int rand3 = (int)(Random.value * (200 - 1 + 1)) + 1;
			switch(rand3) {
			case 1:
				face = 103;
				skill = 777;
				break; 
			case 2:
				statA = 40;
				face = 101;
				skill = 777;
				break; 
			case 3:
				int rand4 = Random.Range(0,20);
				switch(rand4) {
				case 6:
					face = 107;
					skill = 59;
					break;
				case 7:
					face = 106;
					// The inner roll is 1 to 10, so "< 5" gives skill 888 about 4 times in 10 and
					// skill 58 otherwise.
					if((int)(Random.value * (10 - 1 + 1)) + 1 < 5) {
						skill = 888;
					} else {
						skill = 58;
					}
					break;
				default:
					face = 105;
					skill = 777;
					break;
				}
				break; 
			case 4:
				int rand5 = Random.Range(0,40);
				switch(rand5) {
				case 6:
					face = 107;
					skill = 59;
					break;
				case 7:
					face = 109;
					if(Random.Range(1, 10 + 1) < 5) {
						skill = 667;
					} else {
						skill = 668;
					}
					break;
				default:
					face = 103;
					skill = 777;
					break;
				}
				break; 
			case 5:
				// chance runs from 1 to 20, so "< 5" picks skill 666 about 4 times in 20 for faces
				// 102 and 104.
				int chance = (int)(Random.value * (20 - 1 + 1)) + 1;
				int rand6 = Random.Range(0,10);
				switch(rand6) {
				case 0: // 도레
					statA = 40;
					face = 102;
					if(chance < 5) {
						skill = 666;
					} else {
						// Reuses rand2 as a three-way pick among skills 54, 56 and 57.
						rand2 = Random.Range(0,3);
						switch(rand2) {
						case 0:
							skill = 54;
							break;
						case 1:
							skill = 56;
							break;
						case 2:
							skill = 57;
							break;
						}
					}
					break;
				case 1:
					face = 104;
					if(chance < 5) {
						skill = 666;
					} else {
						skill = 55;
					}
					break;
				default: 
					statA = 40;
					face = 101;
					skill = 777;
					break;
				}
				break;
			default: // 기타
				// Spreads the common outcome across 11 faces. Faces that set no skill keep the
				// fallback skill chosen above.
				rand2 = Random.Range(0,11);
				switch(rand2) {
				case 0: 
					face = 116;
					skill = 189;
					break; 
				case 1: 
					face = 13; // 준희
					break;
				case 2: 
					face = 16;
					break;
				case 3: 
					face = 24;
					break;
				case 4: 
					face = 27;
					break;
				case 5: 
					face = 28;
					break;
				case 6: 
					face = 29;
					break;
				case 7: 
					face = 30; // 유나
					break;
				case 8: 
					face = 32;
					skill = 777;
					statC = 10;
					break;
				case 9:
					face = 41;
					break;
				case 10:
					face = 42;
					break;
				}
				break;
			}
		}
		// Title and name come from the face tables. Skill 53 replaces the title, which can only
		// happen when the fallback skill survives.
		title = getIdolTitle(face);
		idolname = getIdolName(face);
		if(skill == 53) title = GameManager.Instance.getString("전장의 여신");
	}

	/// <summary>
	/// The roll for the "90" package. It gives a 10% chance of rank 5, spread over three faces by a
	/// 0-to-2 roll; otherwise rank 4 from ten equal 1-to-10 cases.
	/// </summary>
	void getChance90() {
		int rand = Random.Range(0,100);
		if(rand < 10) {
			rank = 5;
			int rand10 = Random.Range(0,3);
			switch(rand10) {
			case 0: 
				face = 120; // 마미
				skill = 665;
				break; 
			case 1: 
				face = 121; // 루다
				skill = 121;
				break;
			default: 
				face = 122; // 달래
				skill = 122;
				break;
			}
		} else {
			rank = 4;
			int rand2 = Random.Range(0,5);
			if(rand2 == 1) {
				skill = (int)(Random.value * (53 - 50 + 1)) + 50;
			} else {
				skill = (int)(Random.value * (16 - 7 + 1)) + 7;
			}
			// Cases 6 and 7 both give face 104 with skill 55, so that result comes up about 20% of
			// the time within this branch.
			int rand3 = (int)(Random.value * (10 - 1 + 1)) + 1;
			switch(rand3) {
			case 1:
				face = 113;
				skill = 187;
				break;
			case 2:
				face = 107;
				skill = 59;
				break;
			case 3:
				face = 106;
				if((int)(Random.value * (10 - 1 + 1)) + 1 < 5) {
					skill = 888;
				} else {
					skill = 58;
				}
				break;
			case 4:
				int rand5 = Random.Range(0,40);
				switch(rand5) {
				case 6:
					face = 107;
					skill = 59;
					break;
				case 7:
					face = 109;
					skill = 668;
					break;
				default:
					face = 103;
					skill = 777;
					break;
				}
				break;
			case 5:
				statA = 40;
				face = 102;
				rand2 = Random.Range(0,3);
				switch(rand2) {
				case 0:
					skill = 54;
					break;
				case 1:
					skill = 56;
					break;
				case 2:
					skill = 57;
					break;
				}
				break;
			case 6: 
				face = 104;
				skill = 55;
				break;
			case 7: 
				face = 104;
				skill = 55;
				break;
			case 8: 
				face = 115;
				skill = 61;
				break;
			case 9:
				face = 117;
				skill = 62;
				break;
			default: 
				face = 116;
				skill = 189;
				break;
			}
		}
		title = getIdolTitle(face);
		idolname = getIdolName(face);
		if(skill == 53) title = GameManager.Instance.getString("전장의 여신");
	}

	/// <summary>
	/// A fixed result for the "1100" package. The title and name are set directly rather than
	/// through the face tables.
	/// </summary>
	void getChance1100() {
		rank = 5;
		face = 133; // 레나
		skill = 133;
		title = GameManager.Instance.getString("춤추는");
		idolname = GameManager.Instance.getString("레나");
	}
	
	void getChance1102() {
		rank = 5;
		face = 132; // 아리
		skill = 132;
		title = GameManager.Instance.getString("단발머리");
		idolname = GameManager.Instance.getString("아리");
	}
	
	void getChance1103() {
		rank = 5;
		face = 134; // 오필리아
		skill = 134;
		title = GameManager.Instance.getString("리드보컬");
		idolname = GameManager.Instance.getString("오필리아");
	}

	/// <summary>
	/// The "1101" package picks one of 14 rank-5 idols with equal odds (Random.Range(0, 14) is 0 to
	/// 13). Each case sets its own title and name strings.
	/// </summary>
	void getChance1101() {
		rank = 5;
		int rand = Random.Range(0, 14);
		switch(rand) {
		case 0:
			face = 120; // 마미
			skill = 665;
			title = GameManager.Instance.getString("세상을 구한 여신");
			idolname = GameManager.Instance.getString("마미");
			break;
		case 1: 
			face = 121; // 루다
			skill = 121;
			title = GameManager.Instance.getString("각성");
			idolname = GameManager.Instance.getString("루다");
			break;
		case 2: 
			face = 122; // 달래
			skill = 122;
			title = GameManager.Instance.getString("로젠리타");
			idolname = GameManager.Instance.getString("달래");
			break;
		case 3: 
			face = 123; // 샤리
			skill = 123;
			title = GameManager.Instance.getString("할로윈");
			idolname = GameManager.Instance.getString("샤리");
			break;
		case 4: 
			face = 126; // 달래
			skill = 126;
			title = GameManager.Instance.getString("각성");
			idolname = GameManager.Instance.getString("달래");
			break;
		case 5: 
			face = 112; // 아름
			skill = 186;
			title = GameManager.Instance.getString("마린룩");
			idolname = GameManager.Instance.getString("아름");
			break;
		case 6: 
			face = 127; // 셀리야
			skill = 127;
			title = GameManager.Instance.getString("빛나는");
			idolname = GameManager.Instance.getString("셀리야");
			break;
		case 7: 
			face = 128; // 샤나
			skill = 128;
			title = GameManager.Instance.getString("빛나는");
			idolname = GameManager.Instance.getString("샤나");
			break;
		case 8: 
			face = 129; // 초아
			skill = 129;
			title = GameManager.Instance.getString("내일의");
			idolname = GameManager.Instance.getString("초아");
			break;
		case 9:
			face = 132; // 아리
			skill = 132;
			title = GameManager.Instance.getString("단발머리");
			idolname = GameManager.Instance.getString("아리");
			break;
		case 10:
			face = 133; // 레나
			skill = 133;
			title = GameManager.Instance.getString("춤추는");
			idolname = GameManager.Instance.getString("레나");
			break;
		case 11:
			face = 134; // 오필리아
			skill = 134;
			title = GameManager.Instance.getString("리드보컬");
			idolname = GameManager.Instance.getString("오필리아");
			break;
		case 12:
			face = 135; // 하니
			skill = 135;
			title = GameManager.Instance.getString("춤추는");
			idolname = GameManager.Instance.getString("하니");
			break;
		case 13:
			face = 136; // 앨리스
			skill = 136;
			title = GameManager.Instance.getString("불장난");
			idolname = GameManager.Instance.getString("앨리스");
			break;
		}
	}

	/// <summary>
	/// The roll for the "520" package. A coin flip picks rank 5 from an eight-way table; otherwise
	/// it runs the same rank-4 table as getChance90.
	/// </summary>
	void getChance520() {
		int rand = Random.Range(0,2);
		if(rand == 0) {
			rank = 5;
			int rand10 = Random.Range(0,8);
			switch(rand10) {
			case 0: 
				face = 127; // 셀리야
				skill = 127;
				break; 
			case 1: 
				face = 121; // 루다
				skill = 121;
				break;
			case 2: 
				face = 122;
				skill = 122;
				break;
			case 3: 
				face = 126; // 달래
				skill = 126;
				break;
			case 4: 
				face = 112; // 아름
				skill = 186;
				break;
			case 5: 
				face = 135; // 하니
				skill = 135;
				break;
			case 6:
				face = 123;
				skill = 123;
				break;
			case 7:
				// The eighth rank-5 case rolls 0 to 8, and the default covers both 7 and 8. Face
				// 122 therefore gets 1/8 + (1/8)(2/9) = 11/72, about 15%, of rank-5 rolls.
				int rand11 = Random.Range(0,9);
				switch(rand11) {
				case 0:
					face = 128; // 샤나
					skill = 128;
					break;
				case 1: 
					face = 120; // 마미
					skill = 665;
					break;
				case 2: 
					face = 133; // 레나
					skill = 133;
					break;
				case 3: 
					face = 134; // 오필리아
					skill = 134;
					break;
				case 4: 
					face = 136; // 앨리스
					skill = 136;
					break;
				case 5: 
					face = 129; // 초아
					skill = 129;
					break;
				case 6: 
					face = 132; // 아리
					skill = 132;
					break;
				default:
					face = 122; // 달래
					skill = 122;
					break;
				}
				break;
			}
		} else {
			rank = 4;
			int rand2 = Random.Range(0,5);
			if(rand2 == 1) {
				skill = (int)(Random.value * (53 - 50 + 1)) + 50;
			} else {
				skill = (int)(Random.value * (16 - 7 + 1)) + 7;
			}
			int rand3 = (int)(Random.value * (10 - 1 + 1)) + 1;
			switch(rand3) {
			case 1:
				face = 113;
				skill = 187;
				break;
			case 2:
				face = 107;
				skill = 59;
				break;
			case 3:
				face = 106;
				if((int)(Random.value * (10 - 1 + 1)) + 1 < 5) {
					skill = 888;
				} else {
					skill = 58;
				}
				break;
			case 4:
				int rand5 = Random.Range(0,40);
				switch(rand5) {
				case 6:
					face = 107;
					skill = 59;
					break;
				case 7:
					face = 109;
					skill = 668;
					break;
				default:
					face = 103;
					skill = 777;
					break;
				}
				break;
			case 5:
				statA = 40;
				face = 102;
				rand2 = Random.Range(0,3);
				switch(rand2) {
				case 0:
					skill = 54;
					break;
				case 1:
					skill = 56;
					break;
				case 2:
					skill = 57;
					break;
				}
				break;
			case 6: 
				face = 104;
				skill = 55;
				break;
			case 7: 
				face = 104;
				skill = 55;
				break;
			case 8: 
				face = 115;
				skill = 61;
				break;
			case 9:
				face = 117;
				skill = 62;
				break;
			default: 
				face = 116;
				skill = 189;
				break;
			}
		}
		title = getIdolTitle(face);
		idolname = getIdolName(face);
		if(skill == 53) title = GameManager.Instance.getString("전장의 여신");
	}

	/// <summary>
	/// A fixed rank-4 result with face 130. rubyPurchased sets all stats to 40 for that face.
	/// </summary>
	void getChance5500s() {
		rank = 4;
		face = 130; // 달래
		skill = 777;
		title = GameManager.Instance.getString("어우동");
		idolname = GameManager.Instance.getString("달래");
	}

	/// <summary>
	/// Maps a team level to a rank name by half-open bands. For example, level 45 falls in 40 to 49
	/// and gets "슈퍼 루키". Levels below 5, including negative ones, keep the default name, and
	/// anything above 999 gets "전설".
	/// </summary>
	public static string getTeamTitle(int level) {
		string name = "듣보잡";
		if(level >= 5 && level < 7) {
			name = "아이돌 꿈나무";
		} else if(level >= 7 && level < 10) {
			name = "아이돌 연습생";
		} else if(level >= 10 && level < 20) {
			name = "신인 아이돌";
		} else if(level >= 20 && level < 30) {
			name = "초급 아이돌";
		} else if(level >= 30 && level < 35) {
			name = "B급 아이돌";
		} else if(level >= 35 && level < 40) {
			name = "루키";
		} else if(level >= 40 && level < 50) {
			name = "슈퍼 루키";
		} else if(level >= 50 && level < 70) {
			name = "다크호스";
		} else if(level >= 70 && level < 100) {
			name = "핫이슈";
		} else if(level >= 100 && level < 150) {
			name = "A급 아이돌";
		} else if(level >= 150 && level < 200) {
			name = "유명 아이돌";
		} else if(level >= 200 && level < 250) {
			name = "스타";
		} else if(level >= 250 && level < 300) {
			name = "슈팅스타";
		} else if(level >= 300 && level < 500) {
			name = "슈퍼스타";
		} else if(level >= 500 && level < 600) {
			name = "국민 아이돌";
		} else if(level >= 600 && level < 700) {
			name = "한류 스타";
		} else if(level >= 700 && level < 900) {
			name = "세계적 스타";
		} else if(level >= 900 && level < 1000) {
			name = "우주적 스타";
		} else if(level > 999) {
			name = "전설";
		}

		return GameManager.Instance.getString(name);
	}
}
