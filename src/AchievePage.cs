/*
 * Loads the player's ruby count and trophy progress from a web service and fills a grid of trophy
 * rows with progress bars and claim buttons. Start fetches the ruby balance, then calls
 * getTrophyInfo. getClick sends a claim, plays a ruby animation, updates the count and reloads the
 * list. getRubyAni is a busy flag between a click and its reply, and isChanged lets onBackPressed
 * report result 8 to gameScene.
 */
using UnityEngine;
using DG.Tweening;

public class AchievePage : MonoBehaviour {

	public GameScene gameScene;
	public IncreasingNum RubyNum;
	public Transform rubyImage;
	public Transform gridT;

	int getRubyAni = 0;
	bool isChanged = false;

	/// <summary>
	/// Indexed by trophy type minus one, and by child index when rows are reset, so the grid order
	/// must match and hold at most ten rows.
	/// </summary>
	int[] trophyGoals = { 10, 100, 2, 10, 3, 30, 30, 3, 10, 10 }; //순서대로 트로피 획득 조건

	// Use this for initialization
	public void Start () {
		rubyImage.gameObject.SetActive (false);

		string url = "http://203.0.113.10/Member.php?Type=loaddon&qID=" + gameScene.qID;
		GameManager.Instance.WebConnect(url, (result) => {
			if(result.Contains("ok")) {
				// Fields are split on '◀' and the third is the balance, so "ok◀x◀250" gives 250.
				RubyNum.SetInitNum(int.Parse(result.Split ('◀')[2]));
				getTrophyInfo();
			} else {
				GameManager.Instance.Toast (GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
			}
		}, null);

		gameObject.GetComponent<UIPopup> ().checkBeforeCloseCallback = new UIPopup.checkBeforeClose (onBackPressed);
	}

	bool onBackPressed()
	{
		if(isChanged)
		{
			gameScene.setResult(8);
		}

		return false;
	}

	void getTrophyInfo() {
		// Every row is reset to 0/goal with its button disabled before the reply, so rows missing
		// from the reply stay at zero.
		for(int i=0; i < gridT.childCount; i++) {
			Transform o = gridT.GetChild(i);
			o.Find ("progress/percent").GetComponent<UILabel> ().text = string.Format("{0}/{1}", 0, trophyGoals[i]);
			o.Find ("progress").GetComponent<UIProgressBar> ().value = 0;
			o.Find ("btn").GetComponent<SpongeBtn> ().setDisable (true);
		}

		string url = "http://203.0.113.10/Member.php?Type=load_trophy&qID=" + gameScene.qID;
		GameManager.Instance.WebConnect (url, (result) => {
			if(result.Contains("▼")) {
				string[] data = result.Split ('◀');

				// The loop stops one short, skipping the piece after the last '◀'.
				for(int a=0; a < data.Length - 1; a++) {

					// Each record is type▼progress▼claimed; "3▼1▼0" shows 1/2, fills the bar to
					// 0.5 and enables the button.
					string[] s = data[a].Split ('▼');

					int type = int.Parse (s [0]);

					Transform o = gridT.Find ("trophy" + type.ToString ());

					int progress = int.Parse (s [1]);

					o.Find ("progress/percent").GetComponent<UILabel> ().text = string.Format("{0}/{1}", progress, trophyGoals[type-1]);
					o.Find ("progress").GetComponent<UIProgressBar> ().value = (float)progress / trophyGoals[type-1];

					if(int.Parse (s [2]) == 0) { //보상 미수령 -> 수령 버튼 활성화
						o.Find ("btn").GetComponent<SpongeBtn> ().setDisable (false);
					} else { //수령완료
						o.Find ("btn").GetComponent<SpongeBtn> ().setDisable (true);
					}
				}
			}
		}, null);
	}

	void getClick(GameObject g) {

		if (getRubyAni == 1) {
			return;
		}
		getRubyAni = 1;

		// The type comes from the parent's name, so "trophy7" gives 7.
		int type = int.Parse (g.transform.parent.gameObject.name.Replace ("trophy", string.Empty));

		int getRuby = int.Parse (g.transform.Find ("ruby/num").GetComponent<UILabel> ().text);

		// The request is signed with Md5Sum over qID, the amount and a constant string.
		string intToMD5 = IntroScene.Md5Sum (gameScene.qID.ToString () + getRuby.ToString () + "YOUR_KEY_SALT");

		string url = "http://203.0.113.10/Member.php?Type=update_trophy&qID=" + gameScene.qID + "&qMoney=" + getRuby + "&qType=" + type + "&Key=" + intToMD5;
		GameManager.Instance.WebConnect(url, (result) => {
			if(result.Contains("ok")) {
				string[] data = result.Split ('◀');

				if (getRubyAni == 1) {
					isChanged = true;
					GameManager.Instance.Effect_sound (Resources.Load ("Sounds/s_coin2", typeof(AudioClip)) as AudioClip);

					rubyImage.gameObject.SetActive (true);
					rubyImage.GetComponent<UI2DSprite> ().alpha = 1;
					TweenAlpha.Begin (rubyImage.gameObject, 0.5f, 0);
					rubyImage.DOScale (Vector3.one * 3, 0.5f).OnComplete (delegate {
						RubyNum.SetNum(int.Parse(data[2]));
						// Only types 1, 3, 5, 6 and 9 send a native achievement, numbered 1 to 5.
						switch(type)
						{
						case 1:
							GameManager.Instance.ToMobileNative("achieve","1");
							break;
						case 3:
							GameManager.Instance.ToMobileNative("achieve","2");
							break;
						case 5:
							GameManager.Instance.ToMobileNative("achieve","3");
							break;
						case 6:
							GameManager.Instance.ToMobileNative("achieve","4");
							break;
						case 9:
							GameManager.Instance.ToMobileNative("achieve","5");
							break;
						}
						GameManager.Instance.Toast (GameManager.Instance.getString ("업적 달성 보상으로 루비를 받았습니다!"));
						rubyImage.localScale = Vector3.one;

						// The flag is cleared only after the animation ends, so a second claim
						// can't start during it.
						getRubyAni = 0;
						//보상까지 수령한 트로피이므로 수령 버튼 비활성화, 진행률 업데이트.
						getTrophyInfo();
					});
				} else {
						getTrophyInfo();
				}

			} else {
				getRubyAni = 0;
				GameManager.Instance.Toast (GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
			}
		}, delegate {
			// A failed request also clears the flag so the button works again.
			getRubyAni = 0;
			GameManager.Instance.Toast (GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
		});
	}
}
