/*
 * Shows the player's idols in two parts, five team slots under Idols and a reserve list, and lets
 * a slot be filled. Start calls reload, which fetches the inventory and then the character rows.
 * readData writes team members' names onto their slots and turns the rest into Idols objects in
 * lstIdol, and drawList makes one card for each. A click either opens a detail page or, in place
 * mode, sends update_place and reloads. isChanged makes a later back press report result 7 to
 * gameScene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class MemberPage : MonoBehaviour {

	public GameScene gameScene;
	public Transform Idols;
	public Transform list;
	public GameObject idol;
	public List<Idols> lstIdol = new List<Idols>();
	public int slaveLevel = 0;
	public bool isChanged = false;
	public bool isPlaceMode = false;

	/// <summary>
	/// drawList indexes this with rank - 1, so ranks must run 1 to 5; rank 3 picks the third entry.
	/// </summary>
	static readonly string[] rankColors = { "[9cbf2d]", "[3685fc]", "[fa8910]", "[e23132]", "[c649b9]" };

	void Start() {
		reload();
		// onBackPressed reports result 7 to the scene only when something changed, and it returns
		// false in every case.
		gameObject.GetComponent<UIPopup>().checkBeforeCloseCallback = onBackPressed;
	}

	private bool onBackPressed() {
		if(isChanged) {
			gameScene.setResult(7);
		}
		return false;
	}

	public void setResult(int resultCode) {
		switch(resultCode) {
		// The page reloads its own data first and then passes 7 up, so the scene refreshes as
		// well.
		case 7:
			reload();
			gameScene.setResult(7);
			break;
		}
	}

	public void changeMoney() {
		gameScene.setResult(8);
	}

	public void DownloadTask(string url) {
		GameManager.Instance.WebConnect(url, delegate(string result) {
			// Any answer that contains "ok" anywhere counts as success here.
			if(result.Contains("ok")) {
				changeMoney();
				reload();
			} else {
				GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
			}
		}, null);
	}

	public void reload() {
		string url = "http://203.0.113.10/Inven.php?Type=load_item&qID=" + gameScene.qID;
		GameManager.Instance.WebConnect(url, delegate(string result) {
			// Rows are split on ◀ and fields on ▼; a row of at least five fields whose fifth is
			// "sla" sets slaveLevel from its fourth field, and the last such row wins.
			string[] items = result.Split('◀');
			for(int i=0; i<items.Length; i++) {
				string[] item = items[i].Split('▼');
				if(item.Length > 4 && item[4].Equals("sla")) {
					slaveLevel = int.Parse(item[3]);
				}
			}

			// This request is nested in the first callback, so the character rows are read only
			// after the inventory has arrived.
			string url2 = "http://203.0.113.10/Character.php?Type=load_ch&qID=" + gameScene.qID;
			GameManager.Instance.WebConnect(url2, delegate(string result1) {
				readData(result1);
			}, null);
		}, null);
	}

	private void readData(string result) {
		lstIdol.Clear();
		// The five team labels are cleared first, so a slot that the new data leaves empty shows
		// nothing.
		for(int i=0; i<5; i++) {
			Idols.Find("idol" + (i+1) + "/text").GetComponent<UILabel>().text = string.Empty;
		}
		string[] str = result.Split('◀');
		// The piece after the final ◀ is not a row: "A◀B◀ok" splits into three pieces, and only A
		// and B are read.
		for(int i=0; i<str.Length-1; i++) {
			string[] m = str[i].Split('▼');
			// Field 17 is the place; places 1 to 5 only label that slot with the name in field 2,
			// and any other value sends the idol to the reserve list.
			int place = int.Parse(m[17]);
			if(place >= 1 && place <= 5) {
				Idols.Find("idol" + place + "/text").GetComponent<UILabel>().text = m[2];
				continue;
			}
			Idols temp = new Idols();
			temp.setNum(int.Parse(m[1]));
			temp.setName(m[2]);
			temp.setRank(int.Parse(m[3]));
			temp.setStatA(int.Parse(m[4]));
			temp.setStatB(int.Parse(m[5]));
			temp.setStatC(int.Parse(m[6]));
			temp.setStatD(int.Parse(m[7]));
			temp.setStatE(int.Parse(m[8]));
			temp.setStatF(int.Parse(m[9]));
			temp.setStatG(int.Parse(m[10]));
			temp.setSkill(int.Parse(m[11]));
			temp.setFace(int.Parse(m[12]));
			temp.setSound(int.Parse(m[13]));
			temp.setStep(int.Parse(m[14]));
			temp.setLove(int.Parse(m[15]));
			temp.setLive(int.Parse(m[16]));
			temp.setPlace(place);
			// Field 18 may be absent; the index error is caught, and the title becomes empty.
			try {
				temp.setTitle(m[18]);
			} catch(Exception) {
				temp.setTitle("");
			}
			lstIdol.Add(temp);
		}
		drawList();
	}

	private void drawList() {
		SpongeUtils.DestroyAllChild(list);
		for(int i=0; i<lstIdol.Count; i++) {
			GameObject card = Instantiate(idol);
			card.SetActive(true);
			// The number in the name is the index into lstIdol, which idolClick parses back; the
			// team slots are named idol1 to idol5.
			card.name = "idol" + i;
			card.transform.parent = list;
			card.transform.localScale = Vector3.one;
			card.transform.Find("name").GetComponent<UILabel>().text = rankColors[lstIdol[i].getRank() - 1] + lstIdol[i].getName();
		}
		list.GetComponent<UIGrid>().Reposition();
	}

	private void placeIdol(int place) {
		// The place is the clicked slot (1-5), and the idol sent is gameScene.qNum, which this
		// page never sets.
		string url = "http://203.0.113.10/Character.php?Type=update_place&qID=" + gameScene.qID + "&qPlace=" + place + "&qNum=" + gameScene.qNum;
		GameManager.Instance.WebConnect(url, delegate(string result) {
			if(result.Contains("ok")) {
				isPlaceMode = false;
				isChanged = true;
				// On success, the finger tweens are stopped and the guide and finger are hidden on
				// all five slots before setResult(7) reloads.
				for(int i=0; i<5; i++) {
					Idols.Find("idol" + (i+1) + "/finger").DOKill();
					Idols.Find("idol" + (i+1) + "/guide").gameObject.SetActive(false);
					Idols.Find("idol" + (i+1) + "/finger").gameObject.SetActive(false);
				}
				setResult(7);
			} else {
				GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
			}
		}, null);
	}

	void idolClick(GameObject g) {
		// "idol3" gives 3: as a team slot that is place 3 and memberMap key 2, and as a list card
		// it is lstIdol[3].
		int num = int.Parse(g.name.Replace("idol", string.Empty));
		// Place mode affects only team slots; a reserve card still opens its details.
		if(isPlaceMode && g.transform.parent == Idols) {
			placeIdol(num);
			return;
		}
		GameObject detail = (GameObject)Instantiate(Resources.Load("Prefabs/detailidolPage"));
		detail.name = "detailidolPage";
		detail.transform.parent = Camera.main.transform;
		detail.transform.localScale = Vector3.one;
		detail.transform.localPosition = Vector3.zero;
		detail.GetComponent<DetailidolPage>().gameScene = gameScene;
		if(g.transform.parent == Idols) {
			// An empty team slot has no memberMap entry, so the new page is destroyed and nothing
			// is shown.
			if(!gameScene.memberMap.ContainsKey(num - 1)) {
				Destroy(detail);
				return;
			}
			detail.GetComponent<DetailidolPage>().setPlace(num - 1, this);
		} else {
			detail.GetComponent<DetailidolPage>().viewScout(lstIdol[num], 0, this);
		}
	}
}
