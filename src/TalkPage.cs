/*
 * Runs a timed conversation with one character, driven by the character's love value on gameScene.
 * Start picks a pool of scripted exchanges by that value and builds the love label, then
 * DelayedTalk shows the character and greeting one second later. After that, each click on the
 * talk area goes to narationclick, which moves a counter through the steps: offer two replies,
 * play the chosen exchange, show the love change and close. answerClick and bagClick send the
 * choice or a gift purchase to the server through GameManager.WebConnect. Destroying the page runs
 * OnDisable, which reports result 7 back to the scene.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class TalkPage : MonoBehaviour
{
	public GameScene gameScene;
	public GameObject answerView;
	public GameObject upheart;

	/// <summary>
	/// Index of the first of two adjacent entries in the chosen pool; the second choice always uses
	/// randomAnswer + 1.
	/// </summary>
	private int randomAnswer;

	/// <summary>
	/// Split parts of the two offered exchanges, where index 1 holds the player's line shown on
	/// each answer button.
	/// </summary>
	private string[] ans1;
	private string[] ans2;
	/// <summary>
	/// Split parts of the exchange the player picked, filled by answerClick: [0] outcome digit, [1]
	/// player line, [2] and [3] the character's two replies.
	/// </summary>
	private string[] ans_result;
	public UILabel loveView;
	public UILabel talkNameView;
	public UILabel talkView;
	public UILabel answer1;
	public UILabel answer2;
	public IncreasingNum starView;
	public SpriteAni ani;

	/// <summary>
	/// Step counter for narationclick, and after a gift for talkBagClick, which resets it to 0.
	/// </summary>
	private int tkCount;
	/// <summary>
	/// Love value at Start, kept so answerClick reads the same pool Start used even if a gift
	/// changes the live value first.
	/// </summary>
	private int startLove;
	
	/// <summary>
	/// Status suffix appended to the love label; Start stores it translated, while the gift
	/// callback stores it untranslated and translates it when shown.
	/// </summary>
	private string loveStatus = string.Empty;

	public void Start()
	{
		ani.gameObject.SetActive(false);
		starView.SetInitNum(gameScene.starpoint);
		startLove = gameScene.getChLove;
		if(gameScene.getChLove < -10){
			// Random.Range on ints excludes the upper bound, so with Length - 1 the index stays at
			// most Length - 2 and randomAnswer + 1 is always valid; e.g. the 14-entry angry pool
			// gives 0..12.
			randomAnswer = UnityEngine.Random.Range(0,yourAnswerAngry.Length-1);
			ans1 = getTalkString(yourAnswerAngry[randomAnswer]).Split('@');
			ans2 = getTalkString(yourAnswerAngry[randomAnswer+1]).Split('@');
		}else if(gameScene.getChLove < 80 && gameScene.getChLove >= -10){
			randomAnswer = UnityEngine.Random.Range(0,yourAnswer.Length-1);
			ans1 = getTalkString(yourAnswer[randomAnswer]).Split('@');
			ans2 = getTalkString(yourAnswer[randomAnswer+1]).Split('@');
		}else if(gameScene.getChLove >= 80){
			randomAnswer = UnityEngine.Random.Range(0,yourAnswerLove.Length-1);
			ans1 = getTalkString(yourAnswerLove[randomAnswer]).Split('@');
			ans2 = getTalkString(yourAnswerLove[randomAnswer+1]).Split('@');
		}
			
		// Maps love onto a status band with a lower bound included and an upper bound excluded,
		// e.g. love 45 falls in the 40..49 band and 100 or more in the last.
		if(gameScene.getChLove < -50){
			loveStatus = GameManager.Instance.getString("(혐오함)");
		}else if(gameScene.getChLove < -30 && gameScene.getChLove >= -50){
			loveStatus = GameManager.Instance.getString("(증오함)");
		}else if(gameScene.getChLove < -10 && gameScene.getChLove >= -30){
			loveStatus = GameManager.Instance.getString("(삐짐)");
		}else if(gameScene.getChLove < 0 && gameScene.getChLove >= -10){
			loveStatus = GameManager.Instance.getString("(싫어함)");
		}else if(gameScene.getChLove < 5 && gameScene.getChLove >= 0){
			loveStatus = GameManager.Instance.getString("(무감정)");
		}else if(gameScene.getChLove < 10 && gameScene.getChLove >= 5){
			loveStatus = GameManager.Instance.getString("(관심)");
		}else if(gameScene.getChLove < 20 && gameScene.getChLove >= 10){
			loveStatus = GameManager.Instance.getString("(좋아지는 중)");
		}else if(gameScene.getChLove < 30 && gameScene.getChLove >= 20){
			loveStatus = GameManager.Instance.getString("(좋아함)");
		}else if(gameScene.getChLove < 40 && gameScene.getChLove >= 30){
			loveStatus = GameManager.Instance.getString("(호감)");
		}else if(gameScene.getChLove < 50 && gameScene.getChLove >= 40){
			loveStatus = GameManager.Instance.getString("(매우 호감)");
		}else if(gameScene.getChLove < 60 && gameScene.getChLove >= 50){
			loveStatus = GameManager.Instance.getString("(신뢰)");
		}else if(gameScene.getChLove < 70 && gameScene.getChLove >= 60){
			loveStatus = GameManager.Instance.getString("(매우 신뢰)");
		}else if(gameScene.getChLove < 80 && gameScene.getChLove >= 70){
			loveStatus = GameManager.Instance.getString("(이성적인 호감)");
		}else if(gameScene.getChLove < 90 && gameScene.getChLove >= 80){
			loveStatus = GameManager.Instance.getString("(흔들림)");
		}else if(gameScene.getChLove < 100 && gameScene.getChLove >= 90){
			loveStatus = GameManager.Instance.getString("(사랑)");
		}else if(gameScene.getChLove >= 100){
			loveStatus = GameManager.Instance.getString("(연인)");
		}
		loveView.text = GameManager.Instance.getString("호감도") + " " + gameScene.getChLove.ToString() + " " + loveStatus;

		// Narrates the opening line with the character name, then hides the speaker box until
		// DelayedTalk restores it one second later.
		naraionTalk(gameScene.getChName + SpongeUtils.getEwg(gameScene.getChName) + " " + GameManager.Instance.getString("면담을 시작합니다."));
		talkNameView.transform.parent.gameObject.SetActive(false);
		Invoke("DelayedTalk", 1f);
	}

	/// <summary>
	/// Runs when the page is disabled, including by Destroy at the end of either click sequence,
	/// and passes result 7 to gameScene and to a memberPage under the main camera if one exists.
	/// </summary>
	public void OnDisable(){
		gameScene.setResult(7);
		if(Camera.main.transform.Find("memberPage")!= null){
			Camera.main.transform.Find("memberPage").GetComponent<MemberPage>().setResult(7);
		}
	}

	/// <summary>
	/// Keeps the first two characters, the outcome digit and its '@', untranslated and translates
	/// the rest, e.g. "1@A@B@C" becomes "1@" + getString("A@B@C"). The translated text must keep
	/// its '@' separators for the later Split to yield four parts.
	/// </summary>
	string getTalkString (string text)
	{
		string translated = GameManager.Instance.getString( text.Substring (2, text.Length - 2));
		return text.Substring (0, 2) + translated;

	}

	/// <summary>
	/// Shows the speaker box with the character name in pink, loads the face into ani, plays the
	/// door sound and narrates a greeting chosen by love band.
	/// </summary>
	void DelayedTalk ()
	{
		talkNameView.transform.parent.gameObject.SetActive (true);
		talkView.gameObject.SetActive (true);
		talkNameView.color = SpongeUtils.HexToColor ("ff78b2");
		talkNameView.text = gameScene.getChName;
		DogamPage.setFaceImage (ani, gameScene.getChFace, 1f, null);
		ani.gameObject.SetActive (true);
		GameManager.Instance.Effect_sound (Resources.Load ("Sounds/s_door", typeof(AudioClip)) as AudioClip);
		if(gameScene.getChLove < -50){
			naraionTalk (GameManager.Instance.getString("당신 얼굴 따윈 보고 싶지도 않아."));
		}else if(gameScene.getChLove < -30 && gameScene.getChLove >= -50){
			naraionTalk (GameManager.Instance.getString("당신이 왜?"));
		}else if(gameScene.getChLove < -10 && gameScene.getChLove >= -30){
			naraionTalk (GameManager.Instance.getString("흥, 저한테 관심이라도 생겼나요?"));
		}else if(gameScene.getChLove < 0 && gameScene.getChLove >= -10){
			naraionTalk (GameManager.Instance.getString("무슨 일이죠?"));
		}else if(gameScene.getChLove < 30 && gameScene.getChLove >= 0){
			// Only in the 0..29 band does the greeting depend on the face id; unlisted ids fall to
			// the default line.
			switch(gameScene.getChFace){
			case 11 : naraionTalk (GameManager.Instance.getString("에구구 허리야.. 대표양반이 여긴 무슨 일이신가?")); break;
			case 28 : naraionTalk (GameManager.Instance.getString("나는요~ 대표님이- 좋은 걸~~♬")); break;
			case 39 : naraionTalk (GameManager.Instance.getString("꾸웱?")); break;
			case 40 : naraionTalk (GameManager.Instance.getString("야옹... 야옹.......")); break;
			case 101 : naraionTalk (GameManager.Instance.getString("앗.. 어서오세요..")); break;
			case 103 : naraionTalk (GameManager.Instance.getString("Hello~!")); break;
			case 104 : naraionTalk (GameManager.Instance.getString("Hi~! 대표님♡")); break;
			case 112 : naraionTalk (GameManager.Instance.getString("Hello~!")); break;
			case 36: naraionTalk (GameManager.Instance.getString("어서와라냥!!")); break;
			case 109: naraionTalk (GameManager.Instance.getString("어서와라냥!!")); break;
			case 113: naraionTalk (GameManager.Instance.getString("어서와라냥!!")); break;
			case 114: naraionTalk (GameManager.Instance.getString("나 마미 아니다냥!")); break;
			case 116: naraionTalk (GameManager.Instance.getString("어머, 어서와요.")); break;
			case 118: naraionTalk (GameManager.Instance.getString("후후~ 또 무슨 일일까나 대표님~")); break;
			case 119: naraionTalk (GameManager.Instance.getString("후후~ 역시! 올 줄 알았다구!")); break;
			case 120: naraionTalk (GameManager.Instance.getString("어서와냥.")); break;
			case 105 : naraionTalk (GameManager.Instance.getString("크크크.. 사신님이 말해줬어. 대표님이 나한테 올거라고.")); break;
			case 107 : naraionTalk (GameManager.Instance.getString("세상을 구할 사람은 저 뿐이라구요!")); break;
			case 108 : naraionTalk (GameManager.Instance.getString("훗후.. 사신님이 말해줬어. 대표님이 나한테 올거라고.")); break;
			case 110 : naraionTalk (GameManager.Instance.getString("아무것도 .. 없어..")); break;
			case 121 : naraionTalk (GameManager.Instance.getString("잘 오셨어요 대표님")); break;
			case 122 : naraionTalk (GameManager.Instance.getString("응.. 왔어?")); break;
			case 129 : naraionTalk (GameManager.Instance.getString("반가워요 대표님!")); break;
			default : naraionTalk (GameManager.Instance.getString("대표님 오셨습니까")); break;
			}
		}else if(gameScene.getChLove >= 30 && gameScene.getChLove < 50){
			naraionTalk (GameManager.Instance.getString("대표님 오셨군요~"));
		}else if(gameScene.getChLove >= 50 && gameScene.getChLove < 80){
			naraionTalk (GameManager.Instance.getString("앗, 대표님 오셨습니까"));
		}else if(gameScene.getChLove >= 80 && gameScene.getChLove < 95){
			// Replaces the AAA placeholder after translation, so the translated string must still
			// contain AAA.
			naraionTalk (GameManager.Instance.getString("나 꿍꼬또 AAA님 꿍꼬또!").Replace("AAA", gameScene.userName));
		}else if(gameScene.getChLove >= 95){
			naraionTalk (GameManager.Instance.getString("사랑해요 대표님."));
		}
	}
	/// <summary>
	/// Each click either completes the typing animation or advances one step. Step 0 shows the
	/// player as speaker and fills both answer buttons; steps 1 and 2 need ans_result, which
	/// answerClick sets, and show the character's two replies; step 3 shows the love change; step 4
	/// destroys the page.
	/// </summary>
	void narationclick (GameObject g)
	{
		// A click while text is still typing only finishes it and leaves tkCount unchanged, so no
		// step is skipped.
		if (talkView.GetComponent<TypewriterEffect> ().isActive == true) {
			talkView.GetComponent<TypewriterEffect> ().Finish ();
		} else {
			if (tkCount == 0) {
				talkNameView.text = gameScene.userName;
				talkNameView.color = SpongeUtils.HexToColor ("434343");
				naraionTalk (GameManager.Instance.getString("뭐라고 말할까?"));
				answerView.SetActive (true);
				answer1.text = ans1 [1];
				answer2.text = ans2 [1];
			} else if (tkCount == 1) {
				talkNameView.color = SpongeUtils.HexToColor ("ff78b2");
				talkNameView.text = gameScene.getChName;
				naraionTalk (ans_result [2]);
			} else if (tkCount == 2) {
				talkNameView.color = SpongeUtils.HexToColor ("ff78b2");
				talkNameView.text = gameScene.getChName;
				naraionTalk (ans_result [3]);
			} else if (tkCount == 3) {
				talkNameView.text = string.Empty;
				// Outcome "1" takes the love-up path and "2" the love-down path; the digit comes
				// from the pool entry, not from which button was pressed.
				if (ans_result [0].Equals ("1")) {
					// At 100 or more no server update was sent for this answer, so the heart flies
					// to the label and the narration only says the maximum is reached.
					if (gameScene.getChLove >= 100) {
						upheart.SetActive (true);
						upheart.transform.localPosition = ani.transform.localPosition;
						// Moves the heart from the character's position to the love label's parent
						// over 0.5 seconds after a 0.3 second delay; the sound and text wait for
						// OnComplete.
						upheart.transform.DOMove (loveView.transform.parent.position, 0.5f).SetDelay (0.3f).SetEase (Ease.InCubic).OnComplete (() => {
							upheart.SetActive (false);
							GameManager.Instance.Effect_sound (Resources.Load ("Sounds/s_loveup", typeof(AudioClip)) as AudioClip);
							naraionTalk (GameManager.Instance.getString("호감도가 이미 최대치입니다!"));
						});
						talkView.color = SpongeUtils.HexToColor ("ff0000");
					} else {
						upheart.SetActive (true);
						upheart.transform.localPosition = ani.transform.localPosition;
						upheart.transform.DOMove (loveView.transform.parent.position, 0.5f).SetDelay (0.3f).SetEase (Ease.InCubic).OnComplete (() => {
							talkNameView.transform.parent.gameObject.SetActive (false);
							upheart.SetActive (false);
							GameManager.Instance.Effect_sound (Resources.Load ("Sounds/s_loveup", typeof(AudioClip)) as AudioClip);
							// Shows getChLove + 1 on the label only; gameScene.getChLove itself is
							// not changed here.
							loveView.text = GameManager.Instance.getString("호감도") + " " + (gameScene.getChLove + 1).ToString() + " " + loveStatus;
							talkView.color = SpongeUtils.HexToColor ("ff0000");
							naraionTalk (GameManager.Instance.getString("호감도가 1 증가하였습니다"));
							// Pulses the label's parent to scale 1.5 over 0.3 seconds, then back
							// to 1 over another 0.3.
							loveView.transform.parent.DOScale (1.5f, 0.3f).SetEase (Ease.InCubic).OnComplete (() => {
								loveView.transform.parent.DOScale (1f, 0.3f).SetEase (Ease.OutCubic);
							});
						});
					}
				} else if (ans_result [0].Equals ("2")) {
					talkNameView.transform.parent.gameObject.SetActive (false);
					GameManager.Instance.Effect_sound (Resources.Load ("Sounds/s_lovedown", typeof(AudioClip)) as AudioClip);
					naraionTalk (GameManager.Instance.getString("호감도가 1 하락하였습니다"));
					talkView.color = SpongeUtils.HexToColor ("00a0e9");
					// Shows getChLove - 1 on the label only, with the status suffix from Start
					// unchanged.
					loveView.text = GameManager.Instance.getString("호감도") + " " + (gameScene.getChLove - 1).ToString() + " " + loveStatus;
				}
			} else if (tkCount == 4) {
				Destroy (gameObject);
			}

			// Every non-typing click advances by one, so step 4 is reached on the fifth such
			// click.
			tkCount += 1;
		}
	}

	/// <summary>
	/// Rebuilds the picked exchange from the pool that matches startLove, with answer1 using
	/// randomAnswer and answer2 randomAnswer + 1, matching ans1 and ans2 from Start. Outcome "1"
	/// sends qMinor=0 and outcome "2" sends qMinor=1 through loveTask, except that "1" at love 100
	/// or more skips the server and shows the player's line at once.
	/// </summary>
	void answerClick (GameObject g)
	{
		if (g.name == "answer1") {
			if(startLove < -10){
				ans_result = getTalkString(yourAnswerAngry[randomAnswer]).Split('@');
			}else if(startLove < 80 && startLove >= -10){
				ans_result = getTalkString(yourAnswer[randomAnswer]).Split('@');
			}else if(startLove >= 80){
				ans_result = getTalkString(yourAnswerLove[randomAnswer]).Split('@');
			}
			if (ans_result [0].Equals ("1")) {
				
				if (gameScene.getChLove >= 100) {
					answerView.SetActive (false);
					naraionTalk (ans_result [1]);
				} else {
					string strUrl = "http://203.0.113.10/Character.php?Type=update_ch_love&qID=" + gameScene.qID + "&qNum=" + gameScene.getChNum + "&qMinor=0";
					loveTask (strUrl);
				}
			} else if (ans_result [0].Equals ("2")) {
				string strUrl = "http://203.0.113.10/Character.php?Type=update_ch_love&qID=" + gameScene.qID + "&qNum=" + gameScene.getChNum + "&qMinor=1";
				loveTask (strUrl);
			}
		} else if (g.name == "answer2") {
			if(startLove < -10){
				ans_result = getTalkString(yourAnswerAngry[randomAnswer+1]).Split('@');
			}else if(startLove < 80 && startLove >= -10){
				ans_result = getTalkString(yourAnswer[randomAnswer+1]).Split('@');
			}else if(startLove >= 80){
				ans_result = getTalkString(yourAnswerLove[randomAnswer+1]).Split('@');
			}
			if (ans_result [0].Equals ("1")) {
				if (gameScene.getChLove >= 100) {
					answerView.SetActive (false);
					naraionTalk (ans_result [1]);
				} else {
					string strUrl = "http://203.0.113.10/Character.php?Type=update_ch_love&qID=" + gameScene.qID + "&qNum=" + gameScene.getChNum + "&qMinor=0";
					loveTask (strUrl);
				}
			} else if (ans_result [0].Equals ("2")) {
				string strUrl = "http://203.0.113.10/Character.php?Type=update_ch_love&qID=" + gameScene.qID + "&qNum=" + gameScene.getChNum + "&qMinor=1";
				loveTask (strUrl);
			}
		}
	}
	/// <summary>
	/// At love 100 or more only shows a toast. Otherwise it asks for confirmation, then chains two
	/// requests: the first reads the star count, and only if it is 10 or more does the second send
	/// qMinor=2.
	/// </summary>
	void bagClick (GameObject g)
	{
		if (gameScene.getChLove >= 100) {
			GameManager.Instance.Toast(GameManager.Instance.getString("호감도가 이미 최대치입니다!"));
		}else{
			GameManager.Instance.Dialog(GameManager.Instance.getString("선물 하기"), GameManager.Instance.getString("AAA에게 명품백을 선물하시겠습니까?\n\n☆가격 : 별 10개\n\n☆효과 : 호감도 30 상승").Replace("AAA", gameScene.getChName), () => {
				string strUrl = "http://203.0.113.10/Member.php?Type=get_star&qID=" + gameScene.qID;
				GameManager.Instance.WebConnect(strUrl, new GameManager.wwwTextReceiver((string result) =>
       			{
                    if (result.Contains("ok"))
                    {
                        // The reply is split on '◀' and index 1 parsed as the star count; a reply
                        // containing ok but without that part would make the index or int.Parse
                        // throw.
                        string[] resultSplit = result.Split('◀');
						gameScene.starpoint = int.Parse(resultSplit[1]);
						starView.SetInitNum(gameScene.starpoint);
						if(gameScene.starpoint < 10){
							GameManager.Instance.Toast(GameManager.Instance.getString("별 포인트가 부족합니다!"));
						}else{
							// Reassigns the captured strUrl for the second request; the first
							// request has already been sent.
							strUrl = "http://203.0.113.10/Character.php?Type=update_ch_love&qID="+gameScene.qID+"&qNum="+gameScene.getChNum+"&qMinor=2";
							GameManager.Instance.WebConnect(strUrl, new GameManager.wwwTextReceiver((string result1) =>
							{
				   				if (result1.Contains("ok"))
				    			{
									// The gift reply carries the new love at index 1 and the new
									// star count at index 2, and both overwrite gameScene values
									// directly.
									string[] resultSplit1 = result1.Split('◀');
									gameScene.getChLove = int.Parse(resultSplit1[1]);
									gameScene.starpoint = int.Parse(resultSplit1[2]);
									
									if(gameScene.getChLove < -50){
										loveStatus = "(혐오함)";
									}else if(gameScene.getChLove < -30 && gameScene.getChLove >= -50){
										loveStatus = "(증오함)";
									}else if(gameScene.getChLove < -10 && gameScene.getChLove >= -30){
										loveStatus = "(삐짐)";
									}else if(gameScene.getChLove < 0 && gameScene.getChLove >= -10){
										loveStatus = "(싫어함)";
									}else if(gameScene.getChLove < 5 && gameScene.getChLove >= 0){
										loveStatus = "(무감정)";
									}else if(gameScene.getChLove < 10 && gameScene.getChLove >= 5){
										loveStatus = "(관심)";
									}else if(gameScene.getChLove < 20 && gameScene.getChLove >= 10){
										loveStatus = "(좋아지는 중)";
									}else if(gameScene.getChLove < 30 && gameScene.getChLove >= 20){
										loveStatus = "(좋아함)";
									}else if(gameScene.getChLove < 40 && gameScene.getChLove >= 30){
										loveStatus = "(호감)";
									}else if(gameScene.getChLove < 50 && gameScene.getChLove >= 40){
										loveStatus = "(매우 호감)";
									}else if(gameScene.getChLove < 60 && gameScene.getChLove >= 50){
										loveStatus = "(신뢰)";
									}else if(gameScene.getChLove < 70 && gameScene.getChLove >= 60){
										loveStatus = "(매우 신뢰)";
									}else if(gameScene.getChLove < 80 && gameScene.getChLove >= 70){
										loveStatus = "(이성적인 호감)";
									}else if(gameScene.getChLove < 90 && gameScene.getChLove >= 80){
										loveStatus = "(흔들림)";
									}else if(gameScene.getChLove < 100 && gameScene.getChLove >= 90){
										loveStatus = "(사랑)";
									}else if(gameScene.getChLove >= 100){
										loveStatus = "(연인)";
									}
									starView.SetInitNum(gameScene.starpoint);
									loveView.text = GameManager.Instance.getString("호감도") + " " + gameScene.getChLove.ToString() + " " + GameManager.Instance.getString(loveStatus);
									talkNameView.color = SpongeUtils.HexToColor ("ff78b2");
									talkNameView.text = gameScene.getChName;
									naraionTalk (GameManager.Instance.getString("어머! 고마워요 대표님♥"));
									// Resets the counter and sets the talk area's SpongeBtn
									// message to talkBagClick, the method below that plays the
									// gift ending; both steps start the count over from 0.
									tkCount = 0;
									talkView.parent.GetComponent<SpongeBtn>().message = "talkBagClick";
								}
							}));
                        }
                    }
                }));
			});
		}
	}

	/// <summary>
	/// Gift ending in two clicks: the first flies the heart to the label, narrates the gain of 30
	/// and pulses the label, and the second destroys the page.
	/// </summary>
	public void talkBagClick (GameObject g)
	{
		if (tkCount == 0) {
			upheart.SetActive (true);
			upheart.transform.localPosition = ani.transform.localPosition;
			upheart.transform.DOMove (loveView.transform.parent.position, 0.5f).SetDelay (0.3f).SetEase (Ease.InCubic).OnComplete (() => {
				upheart.SetActive (false);
				GameManager.Instance.Effect_sound (Resources.Load ("Sounds/s_loveup", typeof(AudioClip)) as AudioClip);
				talkNameView.transform.parent.gameObject.SetActive (false);
				naraionTalk (GameManager.Instance.getString("호감도가 30 증가하였습니다"));
				loveView.transform.parent.DOScale (1.5f, 0.3f).SetEase (Ease.InCubic).OnComplete (() => {
					loveView.transform.parent.DOScale (1f, 0.3f).SetEase (Ease.OutCubic);
				});
			});
		} else if (tkCount == 1) {
			Destroy(gameObject);
		}
		tkCount++;
	}
	

	/// <summary>
	/// Exchanges offered when starting love is below -10. Each entry is outcome digit @ player line
	/// @ first reply @ second reply, and Start pairs adjacent entries as the two choices.
	/// </summary>
	private string[] yourAnswerAngry = new string[] {
            "1@요즘 잘 지내?@흥, 남이사?@뭐 그래도.. 챙겨줘서 고맙다구..",
            "1@요즘 힘든 일 없어?@없는데?@대표가 언제 그런거까지 신경썼어?",
            "2@이게 누구야, 월급도둑 아니신가?@그래 나 월급 도둑이다 ㅡㅡ@이번 달 월급이나 내놓고 말하시지?",
            "2@안녕 월급도둑?@가지가지 한다 ㅡㅡ@당신하고 말도 섞기 싫네.",
            "1@연습은 잘 되어가?@치이.. 나도 이래뵈도 프로라구@걱정하지 말고 돌아가.",
            "2@요즘 좀 못생겨졌더라?@에에? 그래도 당신보단 나은데?@기분 나빠 ㅡㅡ",
            "1@사랑해@뭐.. 뭐야! 이제 와서 그런 말 해도..@내가 맘이 돌아갈 것 같아..? (헤헤 웬일이지)",
            "1@너무 열심히 하는 거 아냐? 쉬엄쉬엄 해.@그런 말도 할 줄 아네?@뭐.. 고맙다구..",
            "1@나랑 사귈래?@당신하고 내가 왜?@말이 되는 소리를 해.",
            "2@야 살좀 빼라.@당신이나 좀 빼시지?@불쾌하게 진짜.",
            "2@너 요즘 살쪘지?@찌던 말던 무슨 상관인데?@아 화나네.. 나 오늘 피자 시킬거야.",
            "1@이적 제의가 오면 떠날거야?@아 진짜?@나 당장 이적 시켜주면 안돼? 당신 꼴도 보기 싫은데 ㅋㅋ",
            "1@널 잃어버릴까 두려워@두렵긴 개뿔이?@좀 잃어버려줘라 쫌",
            "2@왜 이렇게 인생이 그지같냐@당신 얼굴이 더 그지같아@내가 이 팀에 있는 것도 그지같고"
	};
	
	/// <summary>
	/// Exchanges for starting love from -10 to 79, in the same four-part format; adjacent entries
	/// appear together as the two choices.
	/// </summary>
	private string[] yourAnswer = new string[] {
            "1@요즘 잘 지내?@잘 지내죠.@관심가져주셔서 감사합니다. ^^",
            "1@요즘 힘든 일 없어?@아니요 괜찮아요.@대표님도 건강 잘 챙기세요.",
            "2@이게 누구야, 월급도둑 아니신가?@뭐라구요? ㅡㅡ@너무하시네요.",
            "2@안녕 월급도둑?@네? ...;@어이없네요.",
            "1@연습은 잘 되어가?@그럼요!@다음 공연에서 제가 연습한 춤을 보여드리죠!",
            "2@요즘 좀 못생겨졌더라?@... 뭐라구요?@기분 나쁘네요.",
            "1@사랑해@앗.. ( ´∀｀)@저도 사.. 사.. 좋아합니다!",
            "1@너무 열심히 하는 거 아냐? 쉬엄쉬엄 해.@아.. 절 생각해주시는 건가요?@감사합니다 그 말을 들으니 힘이 나요!",
            "1@나랑 사귈래?@대표님과 사귀는 건 좋지만..@우리가 스캔들이 나면 팬들이 슬퍼할거에요.",
            "2@난 네가 살좀 뺐으면 좋겠어.@제가 살 찌는게 무슨 상관이죠?@불쾌하네요.",
            "1@SNS 하니?@아 네 팬들하고 소통하고 있어요.@대표님도 하시면 친추해드릴까요?",
            "2@SNS는 인생의 낭비야@저는 다른 사람들과 소통하면 안되나요?@조금 슬프네요..",
            "2@옷 좀 사 입어라@대표님이 돈 주시면 사입을게요.@지금은 돈이 없어요..",
            "1@너 요즘 살쪘지?@앗.. 어떻게.. 아셨죠? ^^;@죄송해요 오늘부터 뺄게요.",
            "2@이적 제의가 오면 떠날거야?@솔직히 이 팀에서 떠나기 싫어요.@하지만 대표님도 돈을 벌어야 하니.. 높은 금액이 제시된다면.. 절 팔아주세요.",
            "1@나 요즘 힘들어@힘든건 모두가 마찬가지군요ㅠ@우리 같이 힘내서 유명해져요 대표님!",
            "1@손가락 아퍼@제가 반창고 붙여드릴까요?@이렇게.. 이렇게.. 자아! 됐다! ^^",
            "1@널 잃어버릴까 두려워@저도 두려워요 절 실수로 팔아버리거나 강화재료로 쓰실까봐..@그러니 잠금 설정을 꼭 해두시라구요!",
            "1@왜 이렇게 인생이 그지같냐@앗 힘든 일 있으세요?@제가 곁에 있을테니 힘내세요 대표님!",
            "2@내 여자 할래?@엇.. 좀 부담스럽네요.@자제해주셨으면 좋겠어요.",
            "1@나 어때?@대표님이요? 항상 감사하죠. 절 캐스팅해주셨으니까요.@앞으로도 잘 부탁드립니다.",
            "1@남자친구 있어?@저요? 있을리가요.@아이돌을 하는 동안은 아무도 사귀지 않을거에요.",
            "2@좀 씻고 다녀라@저한테서 냄새 나나요?@그렇다고 직접적으로 말씀하시면.. 좀 기분 나쁘네요.",
            "2@넌 옷이 한벌밖에 없어?@..... 그럼 협찬을 해주시던가요.@저도 좀 갈아입고 싶다 이 말입니다.",
            "1@아이돌의 덕목은?@노래와 춤이라고 생각합니다.@그리고 팬들을 생각하는 마음이죠.",
            "2@책좀 읽어@지금 무시하시는 건가요?@시간이 나면 읽을겁니다.",
            "1@아 심심하다..@심심하시면 저 공연 한번 더 보내주세요.@아니면 팀 배틀 한번 더 시켜주시던가요~",
            "1@돈이 너무 부족해..@구매쪽에 가서 공연장 증설이나 앨범 판매를 해보세요.@좀 더 잘 벌릴거에요."
	};
	
	/// <summary>
	/// Exchanges for starting love of 80 or more, in the same format.
	/// </summary>
	private string[] yourAnswerLove = new string[] {
            "1@잘하고 있어?@네 ^^ 대표님 덕분에 일이 술술 풀여요!@사랑해요 대표님.",
            "1@요즘 힘든 일 없어?@아니요 괜찮아요.@대표님도 건강 잘 챙기세요.",
            "1@사랑해@앗.. ( ´∀｀)@저도 사랑해요 //ㅅ//",
            "1@넌 사실 게임 캐릭터야@알아요 제가 게임 캐릭터일 뿐이란거..@하지만 대표님과 함께 있을 수 있다면 상관없어요.",
            "2@살좀 빼야할 것 같아..@.. 죄송해요 ㅠㅠ@오늘부터 다이어트 시작할게요..",
            "2@솔직히 저번 공연 별로였어@제가 더 노력할게요..@실망시켜 드려서 죄송해요..",
            "1@너 아이돌 그만 둘래?@제가 아이돌 그만두면..@대표님이랑 결혼해도 되나요?",
            "1@요즘 왜 그렇게 기분이 좋아?@엣.. 제가요?@누구 때문인지 아시면서..",
            "1@널 현실에서도 만나고 싶어..@......@그게 제 소원이에요..",
            "2@이적 제의가 오면 떠날거야?@... 전 대표님을 떠나기 싫어요.@대표님은 제 사랑인데.. 절 버리지 마세요 ㅠㅠ",
            "1@나 요즘 힘들어@인누와요ㅠ 제가 꼭 안아줄게요.@우리 대표님..! 화이팅!",
            "1@요즘 네 생각밖에 안나@저도 요즘엔 대표님만 생각하고 살아요.@아이돌도 그만두고 대표님이랑 정식으로 사귀고 싶어요!",
            "1@아이돌 접고 나랑 사귈까?@어.. 지금 우리 사귀고 있는거 아니었어요?@//ㅅ// ....",
            "1@널 잃어버릴까 두려워@우린 다른 시간을 살고 있지만..@서로 연결되어 있어요. 어딜가시든 저는 대표님과 함께 할거에요. ^^"
	};

	/// <summary>
	/// Shows new text with the NGUI typewriter: Finish ends the current animation, then the text is
	/// replaced and ResetToBeginning types it again from the first character.
	/// </summary>
	void naraionTalk (string _text)
	{
		talkView.GetComponent<TypewriterEffect> ().Finish ();
		talkView.text = _text;
		talkView.GetComponent<TypewriterEffect> ().ResetToBeginning ();
	}

	/// <summary>
	/// Sends the love update and, only when the reply contains ok, hides the answer buttons and
	/// narrates the player's chosen line. On any other reply nothing changes and the buttons stay
	/// visible.
	/// </summary>
	private void loveTask(string strUrl){
		GameManager.Instance.WebConnect(strUrl, new GameManager.wwwTextReceiver((string result) =>
		{
			if (result.Contains("ok"))
			{
				answerView.SetActive (false);
				naraionTalk (ans_result [1]);
			}
		}));
	}

}
