/*
 * Builds the idol collection screen: the player's ruby balance and the per-face collection records
 * come from the server, and each face id is shown in a fixed group grid as locked, claimable or
 * collected. Start fills the face-id arrays, then loads rubies, and only after that succeeds calls
 * getDogamInfo. getDogamInfo turns the records into Idols lists and has loadData build one item
 * per idol. Clicking an item either claims its ruby reward, guarded by getRubyAni and followed by
 * a full reload, or opens the detail panel through setFaceImage. isChanged records a claim so that
 * closing the popup can report it back to gameScene.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Popup controller for the collection; the item callbacks getClick, TabBtnClick and the swipe
/// handlers reach it by name from the UI, so they keep a GameObject parameter even where it is
/// unused.
/// </summary>
public class DogamPage : MonoBehaviour {

	/// <summary>
	/// Supplies qID for every server request and receives setResult when the popup closes after a
	/// claim.
	/// </summary>
	public GameScene gameScene;

	/// <summary>
	/// Detail panel, hidden until an item is clicked; it must contain a "Table" child holding
	/// "info", "skill" and "ani".
	/// </summary>
	public GameObject detail;
	/// <summary>
	/// Template for every collection entry; each copy needs "name", "who", "level" and "bg"
	/// children plus a UI2DSprite of its own.
	/// </summary>
	public GameObject item;

	/// <summary>
	/// Highlight bar that slides under the selected tab button.
	/// </summary>
	public GameObject bar;
	/// <summary>
	/// Drag area whose scrollView is swapped on each tab change so that dragging scrolls the
	/// visible tab.
	/// </summary>
	public UIDragScrollView bg;
	/// <summary>
	/// Tab buttons, indexed by page; TabBtnClick reads their x positions and the swipe handlers
	/// pass them back in as senders.
	/// </summary>
	public Transform[] TabBtn;
	/// <summary>
	/// One scroll view per page; TabBtnClick only toggles indices 0 and 1.
	/// </summary>
	public UIScrollView[] tabscroll;

	/// <summary>
	/// Ruby counter: SetInitNum sets it directly on load, while SetNum is used after a claim.
	/// </summary>
	public IncreasingNum RubyNum;
	/// <summary>
	/// Ruby icon that plays the claim animation; it stays hidden until a claim succeeds.
	/// </summary>
	public Transform rubyImage;

	/// <summary>
	/// First page's grids, in the order GakSung, Special, Boss, Aloha, Eyes, Group2; they need at
	/// least six entries and a shared parent carrying a UITable.
	/// </summary>
	public Transform[] gridT1;
	/// <summary>
	/// Second page's grids, in the order School, NormalS, NormalA, NormalB, NormalC; they need at
	/// least five entries and a shared parent carrying a UITable.
	/// </summary>
	public Transform[] gridT2;

	/// <summary>
	/// Overlay sprites: index 0 is the locked question mark and index 1 the claimable marker.
	/// </summary>
	public Sprite[] whos;
    /// <summary>
    /// Indexed by rank minus one, so ranks 1 to 5 need at least five sprites here and in bgImages.
    /// </summary>
    public Sprite[] RankImages;
    public Sprite[] bgImages;

    /// <summary>
    /// Selected page, 0 or 1, derived from the tab button name.
    /// </summary>
    public int nowPage = 0;
	/// <summary>
	/// Set to 1 while a reward claim is in flight or animating, to block a second claim; reset to 0
	/// on completion or failure.
	/// </summary>
	int getRubyAni = 0;
    /// <summary>
    /// Set once any reward is claimed; onBackPressed reports it when the popup closes.
    /// </summary>
    bool isChanged = false;

    /// <summary>
    /// Face-id groups filled by nameList; each array's length must match the number of ids nameList
    /// assigns, or the leftover slots stay 0 and show face 0 again.
    /// </summary>
    int[] namesGakSungEina = new int[5];
    int[] namesSpecialEina = new int[11];
    int[] namesBoss = new int[2];
    int[] namesEyes = new int[7];
    int[] namesGroup2 = new int[3];
    int[] namesAloha = new int[5];
    int[] namesSchoolEina = new int[5];
    int[] namesNormalC = new int[7];
    int[] namesNormalB = new int[7];
    int[] namesNormalA = new int[12];
    int[] namesNormalS = new int[8];

	/// <summary>
	/// Display lists rebuilt from the face-id groups on every getDogamInfo call; each list
	/// corresponds to one grid.
	/// </summary>
	List<Idols> lstIdol_Eina_GakSung = new List<Idols>();
	List<Idols> lstIdol_Eina_Special = new List<Idols>();
	List<Idols> lstIdol_Boss = new List<Idols>();
    List<Idols> lstIdol_Eyes = new List<Idols>();
    List<Idols> lstIdol_Group2 = new List<Idols>();
    List<Idols> lstIdol_Aloha = new List<Idols>();


    List<Idols> lstIdol_Eina_School = new List<Idols>();
    List<Idols> lstIdol_NormalC = new List<Idols>();
    List<Idols> lstIdol_NormalB = new List<Idols>();
    List<Idols> lstIdol_NormalA = new List<Idols>();
    List<Idols> lstIdol_NormalS = new List<Idols>();
    // Use this for initialization
    public void Start () {


        // Hidden up front so the claim icon only appears during the reward animation.
        rubyImage.gameObject.SetActive (false);

        // Must run before getDogamInfo, whose loops read these arrays; unfilled arrays would hold
        // only face 0.
        nameList();//각각의 리스트를 넣어주는 함수

        //루비넘버가 몇개인지 DB에서 불러오기
        string url = "http://203.0.113.10/Member.php?Type=loaddon" + "&qID=" + gameScene.qID;
        // The collection is loaded only inside this callback, so a failed ruby request leaves
        // every grid unbuilt and only shows the toast.
        GameManager.Instance.WebConnect (url, (string result)=>{
			if(result.Contains("ok")) {
				// The reply is split on '◀' and field 2 holds the ruby count; a reply without at
				// least three fields would make the index throw.
				string[] data = result.Split('◀');

				// The count is applied immediately here, with no counting animation.
				RubyNum.SetInitNum(int.Parse(data[2]));//루비넘버판에 데이터 넘김, 단 SET이니까 바로 넘어감

                getDogamInfo();

            } else {
				GameManager.Instance.Toast (GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
			}
		});

        //팝업의 뒤로가기 버튼 오버라이딩 핸들러 - onBackPressed
        gameObject.GetComponent<UIPopup>().checkBeforeCloseCallback = onBackPressed;
    }

    //팝업의 뒤로가기 버튼 핸들러
    bool onBackPressed()
    {
        // isChanged is only ever set by a successful claim in getClick.
        if (isChanged)//현재 상태가 변화하면 8 넘김
        {
            // Hands result 8 to the game scene when at least one reward was claimed during this
            // visit.
            gameScene.setResult(8);
        }

        // Returning false never blocks the close; this handler only adds the side effect above.
        return false;//true일 경우 뒤로가기 차단
    }



    //도감관련 정보 파싱하는 부분
    void getDogamInfo()
    {
		// Clearing first lets getClick call this again after a claim without duplicating entries
		// in the lists.
		lstIdol_Eina_GakSung.Clear();
		lstIdol_Eina_Special.Clear();
        lstIdol_Boss.Clear();
        lstIdol_Eyes.Clear();
        lstIdol_Group2.Clear();
        lstIdol_Aloha.Clear();

        lstIdol_Eina_School.Clear();
        lstIdol_NormalC.Clear();
        lstIdol_NormalS.Clear();
        lstIdol_NormalB.Clear();
        lstIdol_NormalA.Clear();



        // Fetches the user's collection records; each one is later matched to a face id by face
        // alone.
        string url = "http://203.0.113.10/Member.php?Type=load_dogam" + "&qID=" + gameScene.qID;
		GameManager.Instance.WebConnect (url, (string result)=>{
			// Built per reply; if the reply holds no '▼', it stays empty and every idol keeps
			// whatever reward value Idols starts with.
			List<Dogams> dogamsList = new List<Dogams>();
            if (result.Contains("▼"))
            {
                // Records are separated by '◀' and fields by '▼', e.g. "5▼121▼0◀6▼109▼1◀" gives
                // two records, with face 121 at reward 0 and face 109 at reward 1.
                string[] result_tmp = result.Split('◀');
                // Stops one short of the last segment, which is the text after the final '◀' and
                // is not treated as a record.
                for (int i = 0; i < result_tmp.Length - 1; ++i)
                {
                    // Fields are num, face and reward in that order; a non-numeric field makes
                    // int.Parse throw inside the callback.
                    string[] data = result_tmp[i].Split('▼');

                    Dogams dogam = new Dogams();
                    dogam.setNum(int.Parse(data[0]));
                    dogam.setFace(int.Parse(data[1]));
                    dogam.setReward(int.Parse(data[2]));

                    dogamsList.Add(dogam);

                }
            }

            // Every group below rebuilds its idols the same way: set a rank, set the face, and
            // copy the reward of a matching record.
            int dogamRange = dogamsList.Count;
            for(int i=0;i<namesGakSungEina.Length;i++)
            {
                Idols idols = new Idols();
                // Face 121 is the only rank-5 entry in this group; the others get rank 4.
                if (namesGakSungEina[i] == 121)
                {
                    idols.setRank(5);
                }
                else
                {
                    idols.setRank(4);
                }
                idols.setFace(namesGakSungEina[i]);

                //DB에 있는것과 대조
                for (int j=0;j<dogamRange;j++)
                {
                    if(dogamsList[j].getFace() == namesGakSungEina[i])
                    {
                        idols.setReward(dogamsList[j].getReward());
                    }
                }


                lstIdol_Eina_GakSung.Add(idols);
            }

            for (int i = 0; i < namesSpecialEina.Length; i++)
            {
                Idols idols = new Idols();
                // Faces 120 and 112 are rank 5 and the rest rank 4; here the face is set after the
                // reward, which changes nothing because the match uses the array value.
                if (namesSpecialEina[i] == 120 || namesSpecialEina[i] == 112)
                {
                    idols.setRank(5);
                }
                else
                {
                    idols.setRank(4);
                }

                //DB에 있는것과 대조
                for (int j = 0; j < dogamRange; j++)
                {
                    if (dogamsList[j].getFace() == namesSpecialEina[i])
                    {
                        idols.setReward(dogamsList[j].getReward());
                    }
                }

                idols.setFace(namesSpecialEina[i]);
                lstIdol_Eina_Special.Add(idols);
            }

            // Boss entries are all rank 4.
            for (int i = 0; i < namesBoss.Length; i++)
            {
                Idols idols = new Idols();
                idols.setRank(4);
                idols.setFace(namesBoss[i]);
                //DB에 있는것과 대조
                for (int j = 0; j < dogamRange; j++)
                {
                    if (dogamsList[j].getFace() == namesBoss[i])
                    {
                        idols.setReward(dogamsList[j].getReward());
                    }
                }
                lstIdol_Boss.Add(idols);
            }

            for (int i = 0; i < namesEyes.Length; i++)
            {
                Idols idols = new Idols();
                // Faces 122, 123 and 126 are rank 5 in this group.
                if(namesEyes[i] == 122 || namesEyes[i] == 123 || namesEyes[i] == 126)
                {
                    idols.setRank(5);
                } else
                {
                    idols.setRank(4);
                }
                idols.setFace(namesEyes[i]);

                //DB에 있는것과 대조
                for (int j = 0; j < dogamRange; j++)
                {
                    if (dogamsList[j].getFace() == namesEyes[i])
                    {
                        idols.setReward(dogamsList[j].getReward());
                    }
                }
                lstIdol_Eyes.Add(idols);
            }

            for (int i = 0; i < namesGroup2.Length; i++)
            {
                Idols idols = new Idols();
                // All three ids in this group (127, 128, 129) fall into the rank-5 branch, so the
                // rank-4 branch is never taken with the ids from nameList.
                if (namesGroup2[i] == 127 || namesGroup2[i] == 128 || namesGroup2[i] == 129)
                {
                    idols.setRank(5);
                }
                else
                {
                    idols.setRank(4);
                }
                idols.setFace(namesGroup2[i]);

                //DB에 있는것과 대조
                for (int j = 0; j < dogamRange; j++)
                {
                    if (dogamsList[j].getFace() == namesGroup2[i])
                    {
                        idols.setReward(dogamsList[j].getReward());
                    }
                }
                lstIdol_Group2.Add(idols);
            }

            for (int i = 0; i < namesAloha.Length; i++)
            {
                Idols idols = new Idols();
                // Every Aloha entry is rank 5.
                idols.setRank(5);
                idols.setFace(namesAloha[i]);

                //DB에 있는것과 대조
                for (int j = 0; j < dogamRange; j++)
                {
                    if (dogamsList[j].getFace() == namesAloha[i])
                    {
                        idols.setReward(dogamsList[j].getReward());
                    }
                }
                lstIdol_Aloha.Add(idols);
            }

            for (int i = 0; i < namesSchoolEina.Length; i++)
            {
                Idols idols = new Idols();
                // School entries are all rank 4.
                idols.setRank(4);
                idols.setFace(namesSchoolEina[i]);

                //DB에 있는것과 대조
                for (int j = 0; j < dogamRange; j++)
                {
                    if (dogamsList[j].getFace() == namesSchoolEina[i])
                    {
                        idols.setReward(dogamsList[j].getReward());
                    }
                }
                lstIdol_Eina_School.Add(idols);
            }

            for (int i = 0; i < namesNormalC.Length; i++)
            {
                Idols idols = new Idols();
                // The four normal tiers use fixed ranks: C is 1, B is 2, A is 3 and S is 4, which
                // select the first four RankImages and bgImages.
                idols.setRank(1);
                idols.setFace(namesNormalC[i]);

                //DB에 있는것과 대조
                for (int j = 0; j < dogamRange; j++)
                {
                    if (dogamsList[j].getFace() == namesNormalC[i])
                    {
                        idols.setReward(dogamsList[j].getReward());
                    }
                }
                lstIdol_NormalC.Add(idols);
            }

            for (int i = 0; i < namesNormalB.Length; i++)
            {
                Idols idols = new Idols();
                idols.setRank(2);
                idols.setFace(namesNormalB[i]);

                //DB에 있는것과 대조
                for (int j = 0; j < dogamRange; j++)
                {
                    if (dogamsList[j].getFace() == namesNormalB[i])
                    {
                        idols.setReward(dogamsList[j].getReward());
                    }
                }
                lstIdol_NormalB.Add(idols);
            }

            for (int i = 0; i < namesNormalA.Length; i++)
            {
                Idols idols = new Idols();
                idols.setRank(3);
                idols.setFace(namesNormalA[i]);

                //DB에 있는것과 대조
                for (int j = 0; j < dogamRange; j++)
                {
                    if (dogamsList[j].getFace() == namesNormalA[i])
                    {
                        idols.setReward(dogamsList[j].getReward());
                    }
                }
                lstIdol_NormalA.Add(idols);
            }

            for (int i = 0; i < namesNormalS.Length; i++)
            {
                Idols idols = new Idols();
                idols.setRank(4);
                idols.setFace(namesNormalS[i]);

                //DB에 있는것과 대조
                for (int j = 0; j < dogamRange; j++)
                {
                    if (dogamsList[j].getFace() == namesNormalS[i])
                    {
                        idols.setReward(dogamsList[j].getReward());
                    }
                }
                lstIdol_NormalS.Add(idols);
            }


            // The grid index does not follow the build order above: Aloha goes to gridT1[3] and
            // Eyes to gridT1[4].
            loadData(lstIdol_Eina_GakSung, gridT1[0]);
            loadData(lstIdol_Eina_Special, gridT1[1]);
            loadData(lstIdol_Boss, gridT1[2]);
            loadData(lstIdol_Aloha, gridT1[3]);
            loadData(lstIdol_Eyes, gridT1[4]);
            loadData(lstIdol_Group2, gridT1[5]);

            // The second page lists School first, then the normal tiers from S down to C.
            loadData(lstIdol_Eina_School, gridT2[0]);
            loadData(lstIdol_NormalS, gridT2[1]);
            loadData(lstIdol_NormalA, gridT2[2]);
            loadData(lstIdol_NormalB, gridT2[3]);
            loadData(lstIdol_NormalC, gridT2[4]);


            // Every grid is repositioned before its parent table, so the table lays out sections
            // using the grids' updated sizes.
            for (int i=0;i<gridT1.Length;i++)
            {
                gridT1[i].GetComponent<UIGrid>().Reposition();
            }

            for(int i=0;i<gridT2.Length;i++)
            {
                gridT2[i].GetComponent<UIGrid>().Reposition();
            }

            // All grids on a page share one parent table, reached through the first grid.
            gridT1[0].parent.GetComponent<UITable>().Reposition();
            gridT2[0].parent.GetComponent<UITable>().Reposition();
        });
    }


    /// <summary>
    /// Rebuilds one grid from one list, choosing each item's overlay from its reward value: -1
    /// means locked, 0 means claimable and 1 means collected.
    /// </summary>
    void loadData(List<Idols> lst, Transform girdT)
    {
        // Runs before anything is added, so each refresh from getDogamInfo rebuilds the grid from
        // its cleared contents.
        SpongeUtils.DestroyAllChild(girdT);


        for (int i = 0; i < lst.Count; ++i)
        {
            Idols idol = lst[i];

            // Copies the template; SetActive(true) is needed when the template itself is kept
            // inactive.
            GameObject item = GameObject.Instantiate (this.item);
			item.SetActive (true);
			// The face id becomes the object name because getClick parses g.name back into the
			// face for the server request and the detail panel, so it must stay purely numeric.
			item.name = "" + idol.getFace();
			// Reset to unit scale and zero position after parenting so the grid's Reposition
			// decides the layout.
			item.transform.parent = girdT;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;


            //이미지 세팅
            PackagePage.setFace(idol.getFace(), item.GetComponent<UI2DSprite>());

            //이름 세팅
            item.transform.Find("name").GetComponent<UILabel>().text = PackagePage.getIdolName(idol.getFace());

            //물음표 이미지
            UI2DSprite who = item.transform.Find ("who").GetComponent<UI2DSprite> ();

            // Rank r picks index r - 1, e.g. rank 5 uses RankImages[4]; a rank of 0 or above the
            // array length would throw.
            item.transform.Find("level").GetComponent<UI2DSprite>().sprite2D = RankImages[idol.getRank() - 1];
            item.transform.Find("bg").GetComponent<UI2DSprite>().sprite2D = bgImages[idol.getRank() - 1];


            //찾으려는 타켓이 없을때와 있을때의 구분
            if (idol.getReward() == -1 && idol.getFace() != 112 && idol.getFace() != 120 && idol.getFace() != 121
                && idol.getFace() != 122 && idol.getFace() != 123 && idol.getFace() != 124 && idol.getFace() != 125 && idol.getFace() != 126
                && idol.getFace() != 127 && idol.getFace() != 128 && idol.getFace() != 129 && idol.getFace() != 130
                && idol.getFace() != 132 && idol.getFace() != 133 && idol.getFace() != 134 && idol.getFace() != 135 && idol.getFace() != 136)
            {
                // Locked state: the reward is -1 and the face is outside the listed special ids,
                // so the portrait turns black with the 150x150 question mark. A listed id with
                // reward -1 fails this test and the next two, so it lands in the final else with
                // the overlay hidden.
                item.GetComponent<UI2DSprite>().color = Color.black;

                // The who overlay stays active; getClick treats an active overlay that is not 140
                // wide as locked.
                who.gameObject.SetActive(true);
                who.sprite2D = whos[0];
                who.width = who.height = 150;

            } else if(idol.getReward() == 0) {
                // Claimable state: the portrait is shown in colour with the reward marker.
                item.GetComponent<UI2DSprite>().color = Color.white;
                who.gameObject.SetActive(true);
                who.sprite2D = whos[1];
                // Width 140 is the exact value getClick checks to recognise a claimable item, so
                // changing it here breaks claiming.
                who.width = 140;
                who.height = 119;
            } else if (idol.getReward() == 1)
            {
                // Collected state: no overlay and full colour.
                who.gameObject.SetActive(false);
                item.GetComponent<UI2DSprite>().color = Color.white;
            }
			else
            {
                // Any other reward value, including the listed special ids at -1, only hides the
                // overlay and leaves the sprite colour as the template has it.
                who.gameObject.SetActive(false);
            }
        }
    }



    /// <summary>
    /// Handles a tap on a collection item: a claimable item, one whose overlay is active and 140
    /// wide, sends a claim request, and any other item opens the detail panel.
    /// </summary>
    void getClick(GameObject g)
    {
        // Looks up the item's overlay so its state can be read back from what loadData set.
        UI2DSprite who = SpongeUtils.getChildGameObject (g.transform, "who", true).GetComponent<UI2DSprite> ();
		if (who.gameObject.activeInHierarchy && who.width == 140) {//보상을 받을 수 있을 때 클릭한 경우
			// Ignores taps while a previous claim is still pending or animating.
			if (getRubyAni == 1)
				return;

			getRubyAni = 1;

			// The request key is an MD5 digest of the user id joined to a fixed string, computed
			// through IntroScene.Md5Sum.
			string secretKey = IntroScene.Md5Sum (gameScene.qID + "SECRET_SALT");

			// Sends the face id taken from the item name, together with a fixed amount of 5.
			string url = "http://203.0.113.10/Member.php?Type=update_dogam" + "&qID=" + gameScene.qID + "&qMoney=5" + "&qFace=" + g.name + "&Key=" + secretKey;
			GameManager.Instance.WebConnect (url, (string result)=>{
				if(result.Contains("ok")) {
					// As with the load reply, field 2 carries the new ruby total.
					string[] data = result.Split('◀');
					// The guard is still 1 unless something reset it while the request was
					// pending; in that case the grids are only refreshed, without the animation.
					if(getRubyAni == 1) {	//보상 루비 증가시키기
                        // Marks the visit as changed so onBackPressed reports result 8.
                        isChanged = true;
						GameManager.Instance.Effect_sound (Resources.Load("Sounds/s_coin2", typeof(AudioClip)) as AudioClip);
						rubyImage.gameObject.SetActive (true);
						// Restores full opacity before fading, so a repeated claim starts visible
						// again.
						rubyImage.GetComponent<UI2DSprite> ().alpha = 1f;
						// The fade to 0 and the scale to 3x both run for 0.5 seconds, so the icon
						// grows while it vanishes.
						TweenAlpha.Begin (rubyImage.gameObject, 0.5f, 0);
						rubyImage.DOScale (Vector3.one * 3f, 0.5f).OnComplete (()=>{
							// The counter updates only when the animation ends, so the new total
							// appears after the effect.
							RubyNum.SetNum(int.Parse(data[2]));
							GameManager.Instance.Toast (GameManager.Instance.getString("업적 달성 보상으로 루비를 받았습니다!"));
							// Scale is reset for the next claim; the alpha is reset at the start
							// of the next claim instead.
							rubyImage.localScale = Vector3.one;
							// The guard is cleared before the reload, so the item can be tapped
							// again once it is rebuilt from the server's new reward value.
							getRubyAni = 0;
                            getDogamInfo();
						});
					} else {
                        getDogamInfo();
                    }
				} else {
					// A reply without "ok" releases the guard so the user can retry.
					getRubyAni = 0;
					GameManager.Instance.Toast (GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
				}
			}, ()=>{
				// The no-argument callback passed second also releases the guard and shows the
				// network toast.
				getRubyAni = 0;
				GameManager.Instance.Toast (GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
			});
		} else {//정보를 누른 경우
			detail.SetActive (true);

			// Detail layout: the "info" and "skill" sections each hold a text label and a
			// background, and "ani" holds the animated portrait.
			UITable table = detail.transform.Find ("Table").GetComponent<UITable> ();
			UILabel info = table.transform.Find ("info/text").GetComponent<UILabel> ();
			UILabel skillText = table.transform.Find ("skill/text").GetComponent<UILabel> ();
			UI2DSprite bg_1 = table.transform.Find ("info/bg").GetComponent<UI2DSprite> ();
			UI2DSprite bg_2 = table.transform.Find ("skill/bg").GetComponent<UI2DSprite> ();
			SpriteAni ani = table.transform.Find ("ani").GetComponent<SpriteAni> ();
			// Rewinds and restarts the pop-in scale tween on each opening.
			ani.GetComponent<TweenScale> ().ResetToBeginning ();
			ani.GetComponent<TweenScale> ().enabled = true;

			int face = int.Parse (g.name);

            // A height rate of 1.8 takes the height branch of setFaceImage, giving a portrait 720
            // pixels high; the info label is filled with the face's description.
            setFaceImage(ani, int.Parse(g.name), 1.8f, info);


            string skillString = "";
            // Listed faces get fixed skill descriptions assembled from translated strings; every
            // other face falls to the default "random skill" text.
            switch (face)
            {
                // The five school faces and face 130 share the same skill text.
                case 32: //교복 루다
                    skillString = "º" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("각성 : 50 클릭 시 올 스탯 x3");
                    break;
                case 101: //교복 도레
                    skillString = "º" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("각성 : 50 클릭 시 올 스탯 x3");
                    break;
                case 103: //교복 아름
                    skillString = "º" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("각성 : 50 클릭 시 올 스탯 x3");
                    break;
                case 105: //교복 보라
                    skillString = "º" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("각성 : 50 클릭 시 올 스탯 x3");
                    break;
                case 36: //교복 마미
                    skillString = "º" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("각성 : 50 클릭 시 올 스탯 x3");
                    break;
                case 107: //세상을 구한 루다
                    skillString = "º" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("구원의 빛 : 보스전 시작 시 보스의 체력을 30% 깎는다.");
                    break;
                case 115: //세상을 구한 아름
                    skillString = "º" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("정화의 빛 : 보스의 공격력을 50% 감소시킨다.") + "\n- " + GameManager.Instance.getString("회복의 빛 : 팀 전체 체력 스탯 3배 증가") + "\n- " + GameManager.Instance.getString("시선을 뺏는 몸동작 : 배틀 시 적팀 춤을 1로 만든다");
                    break;
                case 117: //세상을 구한 도레
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬") + "\n- " + GameManager.Instance.getString("메두사 : 강화 수치의 50배 만큼 외모 증가") + "\nº" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("회복의 빛 : 팀 전체 체력 스탯 3배 증가");
                    break;
                case 119: //세상을 구한 보라
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬") + "\n- " + GameManager.Instance.getString("사신의 힘 : 강화 수치의 50배 만큼 체력 증가") + "\nº" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("회복의 빛 : 팀 전체 체력 스탯 3배 증가");
                    break;
                case 120: //세상을 구한 여신 마미
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬") + "\n- " + GameManager.Instance.getString("여신의 빛 : 팀 전체 팀워크 스탯 7배 증가");
                    break;
                case 111: //마린룩 루다
                    skillString = "º" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("기술 지원 : 보스전 스킬 사용 횟수를 1회 늘려준다.");
                    break;
                case 112: //마린룩 아름
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬") + "\n- " + GameManager.Instance.getString("교감 : 강화 수치의 50배 만큼 팀워크 증가");
                    break;
                case 113: //마린룩 마미
                    skillString = "º" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("사자후 : 보컬 스탯 7배 증가");
                    break;
                case 114: //나 마미냥 아니다냥
                    skillString = "º" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("댄스마스터 : 춤 스탯 7배 증가");
                    break;
                case 108: //심연의 지배자
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬") + "\n- " + GameManager.Instance.getString("심연의 힘 : 체력 10배 증가");
                    break;
                case 110: //공허의 눈동자
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬") + "\n- " + GameManager.Instance.getString("공허의 힘 : 체력 15배 증가");
                    break;
                case 121: //각성 루다
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬") + "\n- " + GameManager.Instance.getString("연인 : 호감도의 2배만큼 모든 스탯 증가");
                    break;
                case 102: //각성 도레
                    skillString = "º" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("경국지색 : 적팀의 팀워크를 40% 감소시킨다.") + "\n- " + GameManager.Instance.getString("오징어 만들기 : 배틀 시 적팀 외모를 40% 감소시킨다.") + "\n- " + GameManager.Instance.getString("시선을 뺏는 몸동작 : 배틀 시 적팀 춤을 40% 감소시킨다.") + "\n- " + GameManager.Instance.getString("스턴 : 적팀의 경연 수익금을 1초간 0으로 만든다");
                    break;
                case 104: //각성 아름
                    skillString = "º" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("경국지색 : 적팀의 팀워크를 40% 감소시킨다.") + "\n- " + GameManager.Instance.getString("귀여워 : 배틀 시 적팀의 스탯을 20% 감소시킨다");
                    break;
                case 106: //각성 보라
                    skillString = "º" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("희생정신 : 팀워크 스탯 7배 증가") + "\n- " + GameManager.Instance.getString("4차원 아이돌 : 적팀의 도덕심을 1로 만든다.");
                    break;
                case 109: //각성 마미
                    skillString = "º" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("에이나의 리더 : 배틀 시 팀 전체 팀워크 3배 증가") + "\n- " + GameManager.Instance.getString("고양이 춤 : 팀 전체 춤 스탯 4배 증가");
                    break;
                case 116: //걸크러시 루나
                    skillString = "º" + GameManager.Instance.getString("특수 스킬")  + "\n- " + GameManager.Instance.getString("걸크러시 : 춤과 보컬 스탯 5배 증가");
                    break;
                case 122: //달래
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬")  + "\n- " + GameManager.Instance.getString("여우구슬 : 외모와 팀워크 스탯 7배 증가");
                    break;
                case 123: //할로윈 샤리
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬") + "\n- " + GameManager.Instance.getString("위압 : 배틀 시 적팀 팀워크 50% 감소");
                    break;
                case 124: //할로윈 소미
                    skillString = "º" + GameManager.Instance.getString("특수 스킬")  + "\n- " + GameManager.Instance.getString("친화력 : 도덕심 8배 증가");
                    break;
                case 125: //할로윈 루나
                    skillString = "º" + GameManager.Instance.getString("특수 스킬") + "\n- " + GameManager.Instance.getString("마녀의 힘 : 보컬과 팀워크 스탯 5배 증가");
                    break;
                case 126: //각성 달래
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬") + "\n- " + GameManager.Instance.getString("각성 여우구슬 : 팀워크 스탯 10배 증가");
                    break;
                case 127: //셀리야
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬") + "\n- " + GameManager.Instance.getString("빛나는 외모 : 외모 스탯 20배 증가");
                    break;
                case 128: //샤나
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬")  + "\n- " + GameManager.Instance.getString("샤샤샤 : 팀 전체 외모 10배 증가");
                    break;
                case 129: //초아
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬")  + "\n- " + GameManager.Instance.getString("내일부터 우리는 : 춤과 도덕심 스탯 20배 증가");
                    break;
                case 130: //어우동 달래
                    skillString = "º" + GameManager.Instance.getString("특수 스킬")  + "\n- " + GameManager.Instance.getString("각성 : 50 클릭 시 올 스탯 x3");
                    break;
                case 132: //아리
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬")  + "\n- " + GameManager.Instance.getString("사뿐사뿐 : 팀 전체 춤 10배 증가");
                    break;
                case 133: //레나
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬") + "\n- " + GameManager.Instance.getString("짧은치마 : 춤과 인내심 스탯 20배 증가");
                    break;
                case 134: //오필리아
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬") + "\n- " + GameManager.Instance.getString("나 그리고 너 : 춤과 외모 스탯 15배 증가");
                    break;
                case 135: //하니
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬") + "\n- " + GameManager.Instance.getString("휘파람 : 춤 20배 증가");
                    break;
                case 136: //앨리스
                    skillString = "º" + GameManager.Instance.getString("유니크 스킬") + "\n- " + GameManager.Instance.getString("불장난 : 배틀 시 적팀의 스탯을 30% 감소시킨다");
                    break;
                default:
					// Used for every face without its own case, including all normal-tier ids.
					skillString = "º" + GameManager.Instance.getString("랜덤 스킬");
                    break;
            }

            // Assigned before the locked check so the check can overwrite both texts.
            skillText.text = skillString;

            //찾지 못했을 경우
            if (who.gameObject.activeInHierarchy) {
				// Only a locked item reaches here with an active overlay, because claimable ones
				// took the first branch; the portrait is blacked out and both texts hidden.
				ani.GetComponent<UI2DSprite> ().color = Color.black;
				info.text = skillText.text = "??";
			} else {
				// Colour is reset explicitly because the same detail panel is reused across
				// clicks.
				ani.GetComponent<UI2DSprite> ().color = Color.white;
			}

			// Backgrounds are sized to their label height plus 30 pixels of padding, and the table
			// is then relaid so the sections stack without overlap.
			bg_1.height = info.height + 30;
			bg_2.height = skillText.height + 30;
			table.Reposition ();
		}
	}

	/// <summary>
	/// Switches pages based on the sender's name, e.g. "TabBtn2" gives page 1; a name without a
	/// number after "TabBtn" makes int.Parse throw.
	/// </summary>
	void TabBtnClick(GameObject g) {
		nowPage = int.Parse (g.name.Replace ("TabBtn", string.Empty)) - 1;
		// Slides the bar to the selected button over 0.2 seconds.
		bar.transform.DOLocalMoveX (TabBtn [nowPage].localPosition.x, 0.2f);
		// Redirects the shared drag area to the newly shown scroll view.
		bg.scrollView = tabscroll [nowPage];

		// Exactly one of the two scroll views stays active, so hidden pages take no input.
		for(int i=0 ; i<2 ; i++) {
			if (i == nowPage) {
				tabscroll [i].gameObject.SetActive (true);
			} else {
				tabscroll [i].gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// A left swipe moves to the next page, capped at page 1; the call goes through TabBtnClick
	/// with the target button so the name-based index stays consistent.
	/// </summary>
	void OnSwipeLeft(GameObject g) {
		int to = nowPage + 1;
		if (to <= 1)
		{
			TabBtnClick (TabBtn [to].gameObject);
		}
	}

	/// <summary>
	/// A right swipe moves to the previous page, stopping at page 0.
	/// </summary>
	void OnSwipRight(GameObject g) {
		int to = nowPage - 1;
		if (to >= 0)
		{
			TabBtnClick (TabBtn [to].gameObject);
		}
	}

    /// <summary>
    /// Loads a face's animation frames into ani, sizes its sprite from a height rate, and fills
    /// infotext with the face's description when one is given; being static and public, it can be
    /// used with any SpriteAni.
    /// </summary>
    public static void setFaceImage(SpriteAni ani, int sFace, float heightrate, UILabel infotext = null)
    {
        // The frame count depends on the face: seven ids use three frames, face 24 uses four, and
        // all others two, loaded from "Image/idol" plus the id with suffixes _2, _3 and _4.
        switch (sFace)
        {
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 34:
            case 130:
                // A missing resource makes Resources.Load with the as-cast give null, leaving that
                // frame slot empty.
                ani.frames = new Sprite[3];
                ani.frames[0] = Resources.Load("Image/idol" + sFace, typeof(Sprite)) as Sprite;
                ani.frames[1] = Resources.Load("Image/idol" + sFace + "_2", typeof(Sprite)) as Sprite;
                ani.frames[2] = Resources.Load("Image/idol" + sFace + "_3", typeof(Sprite)) as Sprite;
                break;
            case 24:
                ani.frames = new Sprite[4];
                ani.frames[0] = Resources.Load("Image/idol" + sFace, typeof(Sprite)) as Sprite;
                ani.frames[1] = Resources.Load("Image/idol" + sFace + "_2", typeof(Sprite)) as Sprite;
                ani.frames[2] = Resources.Load("Image/idol" + sFace + "_3", typeof(Sprite)) as Sprite;
                ani.frames[3] = Resources.Load("Image/idol" + sFace + "_4", typeof(Sprite)) as Sprite;
                break;
            default:
                ani.frames = new Sprite[2];
                ani.frames[0] = Resources.Load("Image/idol" + sFace, typeof(Sprite)) as Sprite;
                ani.frames[1] = Resources.Load("Image/idol" + sFace + "_2", typeof(Sprite)) as Sprite;
                break;
        }

        UI2DSprite uisp = ani.GetComponent<UI2DSprite>();
        // Frame 0 also becomes the static sprite so it can be measured before resizing.
        uisp.sprite2D = ani.frames[0];
        // Restores the sprite's native size so the aspect ratio below is taken from the image
        // itself.
        uisp.MakePixelPerfect();
        // Height over width, e.g. a native 300x500 image gives 1.667.
        float rate = (float)uisp.height / uisp.width;
        // Rates below 0.6 scale from a 240-pixel base width, e.g. 0.5 gives width 120 and height
        // (int)(120 * 1.667) = 200. Larger rates scale from a 400-pixel base height, e.g. 1.8
        // gives height 720 and width (int)(720 / 1.667) = 432.
        if (heightrate < 0.6f)
        {
            uisp.width = (int)(240 * heightrate);
            uisp.height = (int)(uisp.width * rate);
        }
        else
        {
            uisp.height = (int)(400 * heightrate);
            uisp.width = (int)(uisp.height / rate);
        }

        // Without a label, only the image is set; faces with no case below leave the label's
        // existing text untouched.
        if (infotext != null)
        {
            switch (sFace)
            {
                // Each description is passed through getString, which also serves as the
                // translation lookup key, so editing a Korean string here changes its key.
                case 0:
                    infotext.text = GameManager.Instance.getString("º아이돌 꿈나무 수아 (6세 / 119cm)\n- 부모님이 이혼하고 자폐증을 앓고 있던 어느날 에이나의 공연을 보고 아이돌을 꿈으로 삼게 되었다.");
                    break;
                case 1:
                    infotext.text = GameManager.Instance.getString("º기억을 잃은 소녀 시아나 (??세 / 164cm)\n- 기억을 잃고 방황하다 나에게 스카웃 당했다. 메리는 시아나가 인간은 아니라고 추정하고 있다.");
                    break;
                case 2:
				infotext.text = GameManager.Instance.getString("º수영복 강사 여진 (24세 / 168cm)\n- 아이돌이 되는데 실패한 후 수영강사가 되었다. 아이돌의 자질이 없다는 걸 알지만 누구보다도 아이돌이 되고 싶어한다.");
                    break;
                case 3:
                    infotext.text = GameManager.Instance.getString("º평범한 준희 (27세 / 164cm)\n- 평범하다고 약혼남에게 파혼당한 뒤 복수의 칼을 갈며 아이돌 오디션을 보러 다니고 있다.");
                    break;
                case 4:
				    infotext.text = GameManager.Instance.getString("º중학생 미나 (15세 / 145cm)\n- 백혈병을 앓고 있는 친구의 꿈을 대신 이뤄주기 위해 맹연습중인 중학생 소녀.");
                    break;
                case 5:
				    infotext.text = GameManager.Instance.getString("º스쿨걸 민주 (18세 / 155cm)\n- 아이돌에 관심이 많지만 막상 시도는 못하고 있다. 누가 와서 캐스팅 해주기만 기다리는 소녀.");
                    break;
                case 6:
				    infotext.text = GameManager.Instance.getString("º귀부인 희영 (32세 / 168cm)\n- 남편의 사업이 망하고 남겨진 건 몇십억의 빚과 남편의 실종. 남편을 찾기위해 아이돌이 되기로 결심한다. 연말 가요대전 시상식에서 남편을 망하게 만든 업체의 비리를 생방송으로 퍼뜨릴 생각이다.");
                    break;
                case 7:
				    infotext.text = GameManager.Instance.getString("º일반인 소녀\n- 아이돌에 관심이 많은 소녀");
                    break;
                case 8:
				    infotext.text = GameManager.Instance.getString("º슈미\n- 이상한 나라에서 튀어나온 클로버 소녀. 과묵하지만 이해심 많은 성격이다.");
                    break;
                case 9:
				    infotext.text = GameManager.Instance.getString("º군인 명훈  (21세 / 178cm)\n- 위문공연에 찾아온 알로하의 공연에 홀딱 반했다. 좀 더 알로하를 가까이서 보기 위해 아이돌이 되기로 결심한다.");
                    break;
                case 10:
				    infotext.text = GameManager.Instance.getString("º귀부인 희영 (32세 / 168cm)\n- 남편의 사업이 망하고 남겨진 건 몇십억의 빚과 남편의 실종. 남편을 찾기위해 아이돌이 되기로 결심한다. 연말 가요대전 시상식에서 남편을 망하게 만든 업체의 비리를 생방송으로 퍼뜨릴 생각이다.");
                    break;
                case 11:
				    infotext.text = GameManager.Instance.getString("º할미넴 춘희 (72세 / 164cm)\n- 왕년에 잘나가던 트로트 가수. 대장암 3기라는 청천벽력같은 소식을 듣고 하루아침에 시한부 신세가 되었다. 병은 손쓸 수 없을 때까지 진행되어 이미 한쪽 눈은 보이지 않는 상태. 그녀의 버킷리스트 마지막은 아이돌 되기. 전국민은 춘희를 응원하고 있다.");
                    break;
                case 12:
				    infotext.text = GameManager.Instance.getString("º아이돌 지망생 (17세 / 167cm)\n- 특기가 요리인 여고생. 쿡아이돌로서 뜨기 위해 노력중이다.");
                    break;
                case 13:
				    infotext.text = GameManager.Instance.getString("º아이돌 준희 (28세 / 164cm)\n- 평범하다고 약혼자에게 파혼당한 그녀였지만 매일같이 지옥같은 수련을 해왔다. 결국 네오 엔터테인먼트 대표의 눈에 띄어 아이돌 데뷔에 성공한다.");
                    break;
                case 14:
				    infotext.text = GameManager.Instance.getString("º롱다리\n- 본업은 패션모델, 원래 모델 키우기에 출연중이지만 아이돌이 되고 싶어 오디션을 보고 있다.");
                    break;
                case 15:
				    infotext.text = GameManager.Instance.getString("º간호사 연희\n- 간호사를 하기엔 너무 예쁜 외모 때문에 항상 시기와 질투를 받아왔다. 최근엔 의사를 유혹했다는 누명을 쓰고 병원에서 쫓겨났다. 무기력한 나날을 보내던 어느날 에이나의 공연을 본 후 아이돌이 되기로 다짐한다. 그에게 복수를 하기 위하여..");
                    break;
                case 16:
				    infotext.text = GameManager.Instance.getString("º팜므파탈 연희\n- 누명을 씌운 의사에 대한 복수심으로 연희는 악독해졌다. 예쁜 외모로 손쉽게 아이돌이 된 후 의료계 관계자를 유혹하여 자신에게 누명을 씌운 의사를 파멸시켰다. 그녀는 이제 무서울 것이 없다.");
                    break;
                case 17:
				    infotext.text = GameManager.Instance.getString("º분식집 삼촌\n- 작은 분식집을 운영하고 있는 연령 미상의 사장님. 외모와는 달리 소녀같은 마음을 가지고 있다.");
                    break;
                case 18:
				    infotext.text = GameManager.Instance.getString("º오타쿠 덕환  (31세 / 172cm / 92kg)\n- 청년 백수로 지낸지 어느덧 5년째. 그의 방엔 온통 에이나와 루다 사진 뿐이다. 어느날 엄마와 많이 다투고 집을 나온 날, 그는 문득 생각한다. '아니 그래도.. 나 정도면 잘생긴 편 아니야? 내가 아이돌이 되면 루다찡이 날 알아줄까?' 그 날 이후 그는 아이돌에 도전하기 시작했다.");
                    break;
                case 19:
                    infotext.text = GameManager.Instance.getString("º아이돌\n- 원래 현업 아이돌이지만 소속 팀이 해체되서 새로운 팀을 찾고 있다.");
                    break;
                case 20:
				    infotext.text = GameManager.Instance.getString("º아이돌\n- 원래 현업 아이돌이지만 소속 팀이 해체되서 새로운 팀을 찾고 있다.");
                    break;
                case 21:
                    infotext.text = GameManager.Instance.getString("º아이돌\n- 원래 현업 아이돌이지만 소속 팀이 해체되서 새로운 팀을 찾고 있다.");
                    break;
                case 22:
				    infotext.text = GameManager.Instance.getString("º아이돌\n- 원래 현업 아이돌이지만 소속 팀이 해체되서 새로운 팀을 찾고 있다.");
                    break;
                case 23:
				    infotext.text = GameManager.Instance.getString("º아이돌\n- 원래 현업 아이돌이지만 소속 팀이 해체되서 새로운 팀을 찾고 있다.");
                    break;
                case 24:
				    infotext.text = GameManager.Instance.getString("º외국인 소녀\n- 한류 케이팝에 매료된 금발의 외국인 여고생. 아이돌을 꿈꾸며 한국에 찾아왔다.");
                    break;
                case 25:
				    infotext.text = GameManager.Instance.getString("º회사원 지민 (29세 / 162cm)\n- 회사에서 권고사직을 당한 뒤 자살을 결심했었다. 그녀도 자질이 부족한 것은 알고 있지만 어렸을 때의 꿈인 아이돌 오디션을 마지막 도전이라고 생각하고 있다.");
                    break;
                case 26:
				    infotext.text = GameManager.Instance.getString("º행운의 천사 메리 (??세 / 152cm)\n- 매사에 긍정적인 행운의 천사. 공허의 눈동자를 처리하라는 특명을 받고 지상계로 내려왔으나 그녀가 선택한 것은 아이돌 오디션이었다.");
                    break;
                case 27:
				    infotext.text = GameManager.Instance.getString("º달달한 소녀 (17세 / 156cm)\n- 초콜릿 CF 모델. 기획사 사장이 아이돌로 만들려고 소속사를 알아봐주고 있다.");
                    break;
                case 28:
				    infotext.text = GameManager.Instance.getString("º락커 민지 (23세 / 164cm)\n- 홍대 인디밴드 보컬 출신. 생계걱정에 시달리다 밴드가 해체된 후 락을 알리기 위해 아이돌이 되었다.");
                    break;
                case 29:
				    infotext.text = GameManager.Instance.getString("º기타리스트 (25세 / 163cm)\n- 기타 치는게 좋아서 길거리 공연만 하다보니 생계가 어려워졌다. 기타를 계속 치고 싶어서 아이돌 오디션을 보러다니고 있다.");
                    break;
                case 30:
				    infotext.text = GameManager.Instance.getString("º기억을 되찾은 시아나 (??세 / 164cm)\n- 자신이 기억을 잃은 저승사자였다는 것을 깨달았다. 그리고 자신의 전생이 아이돌의 꿈을 이루지 못하고 죽은 한 노년의 여인이었다는 것도 함께.. 그 여인이 존재하는 시간대에 왔기 때문에 기억을 잃었던 것이다.");
                    break;
                case 32:
                    infotext.text = GameManager.Instance.getString("º교복 루다\n- 전교 1등을 놓치지 않는 수재. 약점은 아이러니하게도 노래다. 어렸을적 합창대회에서 크게 삑사리(?)가 난후, 노래에 대한 트라우마가 생겨서 부르지 않는다");
                    break;
                case 34:
				    infotext.text = GameManager.Instance.getString("º체조특기생 유나 (21세 / 167cm)\n- 체조특기생이지만 치명적인 부상 이후 아이돌의 길로 들어섰다. 한번 실패를 겪어봤기 때문에 여느 아이돌 연습생들보다 열정적이다.");
                    break;
                case 36:
				    infotext.text = GameManager.Instance.getString("º교복 마미\n- 그룹 '에이나'의 리더. 루다와 단짝. 활발하며 애교가 넘친다. 자신을 '마미냥'이라고 부른다. 말투에 '냐아-.'를 섞기도 한다. 초 활발에, 노래도 잘 부르고 춤도 잘춘다.");
                    break;
                case 37:
				    infotext.text = GameManager.Instance.getString("º롱다리\n- 본업은 패션모델, 원래 모델 키우기에 출연중이지만 아이돌이 되고 싶어 오디션을 보고 있다.");
                    break;
                case 38:
				    infotext.text = GameManager.Instance.getString("º롱다리\n- 본업은 패션모델, 원래 모델 키우기에 출연중이지만 아이돌이 되고 싶어 오디션을 보고 있다.");
                    break;
                case 41:
				    infotext.text = GameManager.Instance.getString("º유투브 스타\n- 유투브 스타로 유명한 얼짱. 워낙 많은 팬을 거느리고 있어 그녀가 아이돌이 된다면 인기는 따놓은 당상이다.");
                    break;
                case 42:
				    infotext.text = GameManager.Instance.getString("º곰돌이 소녀 (23세 / 159cm)\n- 항상 곰돌이 복장을 하고 다니는 소녀. 여름에도 곰돌이 복장을 입고다니는 이유는 몸쪽에 입은 화상 때문이라고 한다.");
                    break;
                case 43:
				    infotext.text = GameManager.Instance.getString("º일본인 사치코 (24세 / 156cm)\n- 얼마전 세상을 떠난 남자친구가 그토록 좋아했던 케이팝이 뭔지 궁금해져서 한두번 보기 시작하다 빠져들었다. 이젠 본인이 직접 아이돌이 되서 남자친구를 추억해보고 싶어한다.");
                    break;
                case 44:
				    infotext.text = GameManager.Instance.getString("º신년 아름 (18세 / 164cm)\n- 2017년 새해를 알리기 위해 한복을 차려입은 아름이.");
                    break;
                case 101:
				    infotext.text = GameManager.Instance.getString("º교복 도레\n- 매우 내성적이고 소극적인 성격의 소유자. 노래도 잘 부르고 춤도 잘 추지만 남앞에서는 하지 않는다.");
                    break;
                case 102:
				    infotext.text = GameManager.Instance.getString("º각성 도레\n- 내성적이고 소극적인 성격을 극복하고 진정한 여제가 되었다. 도레의 자신감 있는 눈과 마주치면 매료될 수밖에 없다고..");
                    break;
                case 103:
				    infotext.text = GameManager.Instance.getString("º교복 아름\n- 엄마는 한국인. 아빠는 미국인 혼혈이다. 미국에서 자랐기 때문에 한국말이 매우 서툴다.");
                    break;
                case 104:
				    infotext.text = GameManager.Instance.getString("º각성 아름\n- 그룹 에이나에서 많은 경험을 쌓고 베테랑 아이돌이 되었다.");
                    break;
                case 105:
				    infotext.text = GameManager.Instance.getString("º교복 보라\n- 4차원적인 생각을 가지고 있는 여자아이. 만화 그리는것이 특기이자 취미.");
                    break;
                case 106:
				    infotext.text = GameManager.Instance.getString("º각성 보라\n- 에이나에 들어온 후 아이돌로서 엄청난 성장을 이루었다. 이제 춤과 노래 없는 삶은 상상하기 힘들다고.");
                    break;
                case 107:
				    infotext.text = GameManager.Instance.getString("º세상을 구한 루다\n- 달 근처에 출현한 괴 생명체의 약점이 여자 아이돌의 춤과 노래라는 것이 밝혀지자 루다는 숨겨진 힘을 발휘하여 보스의 약점을 공격한다.");
                    break;
                case 108:
				    infotext.text = GameManager.Instance.getString("º심연의 지배자\n- 우주의 심연속에 존재했지만 웜홀을 통해 태양계로 와서 난장판을 벌였다. 지구의 아이돌에게 당한뒤 남겨진 생체 조각은 사람 형태로 부활하여 아이돌이 되었다.");
                    break;
                case 109:
				    infotext.text = GameManager.Instance.getString("º각성 마미\n- 춤과 노래의 극을 찍었다. 그녀의 활발함은 모두의 팀워크를 향상시킨다.");
                    break;
                case 110:
				    infotext.text = GameManager.Instance.getString("º공허의 눈동자\n- 심연의 지배자에 의해 뒤틀린 공간에서 나타난 또 하나의 위협. 그녀의 힘은 상상을 초월한다. 하지만 의외로 인간에게 호의적이라고.");
                    break;
                case 111:
				    infotext.text = GameManager.Instance.getString("º마린룩 루다\n- 여름 바캉스때 선물받은 마린룩을 입고 있다.");
                    break;
                case 112:
				    infotext.text = GameManager.Instance.getString("º마린룩 아름\n- 여름 바캉스때 선물받은 마린룩을 입고 있다. 멤버중 특히 감동하여 당신과 교감을 할 수 있게 되었다.");
                    break;
                case 113:
				    infotext.text = GameManager.Instance.getString("º마린룩 마미\n- 여름 바캉스때 선물받은 마린룩을 입고 있다.");
                    break;
                case 114:
				    infotext.text = GameManager.Instance.getString("º나 마미냥 아니다냥\n- 생긴건 마미인데 본인은 마미가 아니라고 부인중이다. 왜 그러는지 이유는 알 수 없다.");
                    break;
                case 115:
				    infotext.text = GameManager.Instance.getString("º세상을 구한 아름\n- 루다에 이어 마법소녀로 각성하여 보스와 싸운다. 주인공과 교감이 있는 만큼 강력한 힘을 보여줄 예정.");
                    break;
                case 116:
				    infotext.text = GameManager.Instance.getString("º걸크러시 루나\n- 루다의 언니. 학창시절 아이돌이었으나 팀이 해체되는 아픔을 겪었다. 최근엔 SNS에서 걸크러시 매력으로 많은 인기를 얻고 있다.");
                    break;
                case 117:
				    infotext.text = GameManager.Instance.getString("º세상을 구한 도레\n- 세번째로 각성한 에이나. 아름다운 외모가 마법소녀로 각성하면서 폭발했다.");
                    break;
                case 118:
				    infotext.text = GameManager.Instance.getString("º메이드 보라\n- 카페 1만명 돌파 기념 캐릭터. 쿠폰에 BORA를 치면 얻을 수 있다.");
                    break;
                case 119:
				    infotext.text = GameManager.Instance.getString("º세상을 구한 보라\n- 네번째로 각성한 에이나. 사신의 힘을 손에 넣었다.");
                    break;
                case 120:
				    infotext.text = GameManager.Instance.getString("º세상을 구한 여신 마미\n- 마지막으로 각성한 에이나. 여신의 힘을 각성했다.");
                    break;
                case 121:
				    infotext.text = GameManager.Instance.getString("º각성 루다\n- 당신과의 인연으로 트라우마를 극복하고 완벽한 아이돌로 성장하게 되었다.");
                    break;
                case 122:
				    infotext.text = GameManager.Instance.getString("º달래 (??세 / 162cm)\n- 달래는 여우의 일족이며 과묵한 성격. 하지만 무대에 올라가면 누구보다도 열정적이다.");
                    break;
                case 123:
				    infotext.text = GameManager.Instance.getString("º할로윈 샤리 (28세 / 171cm)\n- 로젠리타의 맏언니. 아이큐 180의 명문대 출신 부자집 아가씨였지만 달래를 보고 걸그룹이 되기로 결심한다.");
                    break;
                case 124:
				    infotext.text = GameManager.Instance.getString("º할로윈 소미 (16세 / 163cm)\n- 로젠리타의 막내. 엄청난 스펙의 언니들에게 기죽어 있는 듯 보이지만 소미가 없으면 로젠리타는 분열된다.");
                    break;
                case 125:
				    infotext.text = GameManager.Instance.getString("º할로윈 루나\n- 할로윈 기념으로 마녀 복장을 입은 루나.");
                    break;
                case 126:
				    infotext.text = GameManager.Instance.getString("º각성 달래 (??세 / 162cm)\n- 할로윈 복장을 입으라고 했더니 본모습을 드러낸 달래. 본모습이 할로윈이라고.");
                    break;
                case 127:
				    infotext.text = GameManager.Instance.getString("º셀리야 (17세 / 168cm)\n- 떠오르는 아이돌 계의 샛별. 새침한 표정으로 어마어마한 안무를 소화해낸다.");
                    break;
                case 128:
				    infotext.text = GameManager.Instance.getString("º샤나 (17세 / 165cm)\n- 중국에서 건너온 아이돌 소녀. 특유의 은색 머리와 눈물점으로 많은 팬들의 마음을 녹인다.");
                    break;
                case 129:
				    infotext.text = GameManager.Instance.getString("º초아 (20세 / 163cm)\n- 혜성같이 나타난 신예 아이돌. 비오는 날 오디션 현장에서 몇번을 넘어진 끝에 아이돌에 합격했다고 한다.");
                    break;
                case 130:
				    infotext.text = GameManager.Instance.getString("º어우동 달래 (??세 / 162cm)\n- 본래 모습으로 있다가 공연 시에 조선시대에 입었던 복장으로 변신한다.");
                    break;
                case 132:
				    infotext.text = GameManager.Instance.getString("º아리 (20세 / 167cm)\n- 그룹 알로하의 리더. 단발머리로 중성적인 매력을 과시한다. 춤 실력 또한 뛰어나 국내에서 남녀를 가리지 않고 팬이 많다. 초아와는 소꿉친구.");
                    break;
                case 133:
				    infotext.text = GameManager.Instance.getString("º레나 (20세 / 166cm)\n- 알로하의 멤버. 다소 외향적인 성격이며 팀의 분위기 메이커다. 항상 긍정적인 모습으로 인기가 많다.");
                    break;
                case 134:
				    infotext.text = GameManager.Instance.getString("º오필리아 (20세 / 167cm)\n- 알로하의 멤버. 예쁜 외모에 마음씨까지 고와 어마어마한 팬층을 가지고 있다. 다소 내향적이지만 레나 덕에 팀에 적응할 수 있었다.");
                    break;
                case 135:
				    infotext.text = GameManager.Instance.getString("º하니 (20세 / 160cm)\n- 알로하의 멤버. 성형중독의 문제아. 4차원. 사람들은 하니에게 예쁜데 왜 자꾸 성형을 하냐고 묻지만 하니는 취미의 일종이라고 말할 뿐이다. 오필리아의 외모에 질투를 느끼는 편.");
                    break;
                case 136:
				    infotext.text = GameManager.Instance.getString("º앨리스 (18세 / 162cm)\n- 알로하의 멤버. 앨리라는 애칭으로 불리며 팀의 막내. 귀여운 처피뱅이 특징이며 아리와 레나를 잘 따른다. 하니와는 사이가 안좋은 편.");
                    break;
            }
        }
    }

    /// <summary>
    /// Fills the face-id groups used by getDogamInfo; each group's order is its display order in
    /// the grid, and each array's declared length must equal the number of assignments here.
    /// </summary>
    void nameList()
    {
        // Awakened group: 121 comes first and is the group's only rank-5 id.
        namesGakSungEina[0] = 121;
        namesGakSungEina[1] = 109;
        namesGakSungEina[2] = 102;
        namesGakSungEina[3] = 104;
        namesGakSungEina[4] = 106;


        // Special group: 120 and 112 come first and are rank 5 in getDogamInfo.
        namesSpecialEina[0] = 120;
        namesSpecialEina[1] = 112;
        namesSpecialEina[2] = 107;
        namesSpecialEina[3] = 115;
        namesSpecialEina[4] = 117;
        namesSpecialEina[5] = 119;
        namesSpecialEina[6] = 111;
        namesSpecialEina[7] = 113;
        namesSpecialEina[8] = 114;
        namesSpecialEina[9] = 118;
        namesSpecialEina[10] = 44;

        // Boss group, both rank 4.
        namesBoss[0] = 108;
        namesBoss[1] = 110;

        // Eyes group: 122, 126 and 123 come first and are rank 5.
        namesEyes[0] = 122;
        namesEyes[1] = 126;
        namesEyes[2] = 123;
        namesEyes[3] = 124;
        namesEyes[4] = 125;
        namesEyes[5] = 116;
        namesEyes[6] = 130;

        // Group2 ids, all rank 5.
        namesGroup2[0] = 127;
        namesGroup2[1] = 128;
        namesGroup2[2] = 129;

        // Aloha ids, all rank 5, and all in the list loadData exempts from the locked state.
        namesAloha[0] = 132;
        namesAloha[1] = 133;
        namesAloha[2] = 134;
        namesAloha[3] = 135;
        namesAloha[4] = 136;



        // School ids, rank 4; they share the awakening skill text in getClick.
        namesSchoolEina[0] = 32;
        namesSchoolEina[1] = 36;
        namesSchoolEina[2] = 101;
        namesSchoolEina[3] = 103;
        namesSchoolEina[4] = 105;

        // Normal C tier, rank 1.
        namesNormalC[0] = 0;
        namesNormalC[1] = 3;
        namesNormalC[2] = 9;
        namesNormalC[3] = 11;
        namesNormalC[4] = 18;
        namesNormalC[5] = 25;
        namesNormalC[6] = 26;

        // Normal B tier, rank 2; ids need not be ascending, since order only sets the display
        // position.
        namesNormalB[0] = 1;
        namesNormalB[1] = 2;
        namesNormalB[2] = 5;
        namesNormalB[3] = 10;
        namesNormalB[4] = 17;
        namesNormalB[5] = 12;
        namesNormalB[6] = 42;

        // Normal A tier, rank 3; ids 19 to 23 and 34 load three animation frames in setFaceImage,
        // and 24 loads four.
        namesNormalA[0] = 4;
        namesNormalA[1] = 15;
        namesNormalA[2] = 27;
        namesNormalA[3] = 34;
        namesNormalA[4] = 24;
        namesNormalA[5] = 14;
        namesNormalA[6] = 37;
        namesNormalA[7] = 23;
        namesNormalA[8] = 19;
        namesNormalA[9] = 20;
        namesNormalA[10] = 21;
        namesNormalA[11] = 22;

        // Normal S tier, rank 4.
        namesNormalS[0] = 41;
        namesNormalS[1] = 30;
        namesNormalS[2] = 13;
        namesNormalS[3] = 16;
        namesNormalS[4] = 28;
        namesNormalS[5] = 29;
        namesNormalS[6] = 8;
        namesNormalS[7] = 43;

    }

}
