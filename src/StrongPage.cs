/*
 * Runs a card enhancement screen. It loads the player's member cards from the server, lets the
 * player tick non-locked cards as material, and works out a success percentage from the material
 * cards and the enhanced character's step and rank. On confirm it rolls that chance, deletes the
 * material cards on the server one request at a time, then raises the step, leaves it unchanged
 * (below step 10) or drops it to 5 (step 10 and up), and charges the cost. Loading runs Start →
 * reload → DownloadTask → readData → listViewSettings → SortList → loadData. getCheckedList holds
 * positions in lstIdol, so it is cleared or guarded whenever the list is reordered.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using DG.Tweening;

/// <summary>
/// NGUI popup component; close handling goes through onBackPressed, which is registered in Start.
/// </summary>
public class StrongPage : MonoBehaviour
{
    public GameScene gameScene;
    public MemberPage memberPage;

    public IncreasingNum RubyNum;
    public UILabel MoneyNum;

    public GameObject DialogMemberSort, story_event, d_scout, nomember;
    public GameObject idol;
    public Transform idolGridT;
    public SpriteAni ani;
    public UILabel ch_name, asc, arrayText;
    public UILabel choose, percentText;
    public Sprite[] medals, cardbgs;
    public Sprite ic_lock_little;
    public UIProgressBar progressBar;

    /// <summary>
    /// Sort key chosen in the sort dialog: 1 total stat, 2 to 8 the stats A to G, 9 love, anything
    /// else (including the initial 0) rank; also selects the number shown in brackets beside each
    /// card name.
    /// </summary>
    private int arrayCode = 0;
    /// <summary>
    /// When true, SortList uses NoDescCompare (largest first, "▽"); when false it uses
    /// NoAscCompare. Toggled by the "asc" button.
    /// </summary>
    private bool isAsc = true;
    /// <summary>
    /// Positions in lstIdol, matching the "idolN" row names built in loadData. They are only valid
    /// for the current order of lstIdol, which is why sorting and the sort dialog are refused while
    /// any are present.
    /// </summary>
    private List<int> getCheckedList = new List<int>();
    private List<Idols> lstIdol = new List<Idols>(); // 아이돌카드리스트
    /// <summary>
    /// Success chance in whole percent. OnCheckClick rebuilds it from zero on every tick change,
    /// and it is reset to 0 after each roll. Below step 10 it can pass 100 (two S cards on a C-rank
    /// character give 200), and the roll then always succeeds.
    /// </summary>
    private long percent = 0;
    private long blaChance = 0;
    /// <summary>
    /// Player level from the server response (field 4 in DownloadTask); each material card adds
    /// level × 100000 to the cost.
    /// </summary>
    private int level = 1;
    /// <summary>
    /// Cost worked out when the "strong" button is pressed. The confirm callback reads this field
    /// when it runs, not a copy taken when the dialog opened.
    /// </summary>
    private long sellmoney = 0;
    /// <summary>
    /// Set once material cards have been sent for deletion; tells onBackPressed to report result 7
    /// so the calling page can refresh.
    /// </summary>
    private bool isChanged = false;

    /// <summary>
    /// Base cost per material card by rank 1 to 4 (C, B, A, S); rank 5 also uses the S value but
    /// with a doubled level term.
    /// </summary>
    public static int SELL_C_RANK = 100000;
    public static int SELL_B_RANK = 500000;
    public static int SELL_A_RANK = 1000000;
    public static int SELL_S_RANK = 2000000;
    private static Dictionary<string, int> la;

    // Use this for initialization
    void Start()
    {
        // Shows the character face and current ruby count. The label format "+step title name" is
        // rebuilt the same way everywhere the step changes.
        DogamPage.setFaceImage(ani, gameScene.getChFace, 0.8f);
        RubyNum.SetInitNum(gameScene.cash);

        ch_name.text = "+" + gameScene.getChStep + " " + gameScene.getChTitle + " " + gameScene.getChName;
        // Starts the asynchronous load of money, level and the card list; the grid stays as it was
        // until the server answers.
        reload();

        // 배경 음악
        GameManager.Instance.BgAudio.Pause();

        // The popup calls this before closing, which is where the paused background music is
        // resumed.
        gameObject.GetComponent<UIPopup>().checkBeforeCloseCallback = onBackPressed;
    }

    /// <summary>
    /// Reports result 7 to memberPage when there is one, otherwise to gameScene, and only if
    /// material was consumed. It always resumes the background audio paused in Start.
    /// </summary>
    private bool onBackPressed()
    {
        if(isChanged)
        {
            if(memberPage!=null)
            {
                memberPage.setResult(7);
            }
            else
            {
                gameScene.setResult(7);
            }
        }
        GameManager.Instance.BgAudio.Play();
        return false;
    }

    /// <summary>
    /// Button handler dispatched on the clicked object's name: "asc" flips sort direction, "strong"
    /// prices and confirms the enhancement, and "array" opens the sort dialog.
    /// </summary>
    private void BtnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "asc":
                isAsc = !isAsc;
                SortList();
                break;
            case "strong":
                if (getCheckedList.Count == 0)
                {
                    GameManager.Instance.Toast(GameManager.Instance.getString("선택한 멤버가 없습니다!"));
                    return;
                }

                int checkedSize = getCheckedList.Count;
                if (checkedSize > 0)
                {
                    // Sums the cost over every checked card: rank base plus level × 100000, or S
                    // base plus level × 200000 for rank 5. Ranks outside 1 to 5 add nothing.
                    // Example at level 2 with one B and one S card: (500000 + 200000) + (2000000 +
                    // 200000) = 2900000.
                    sellmoney = 0;
                    for (int i = 0; i < checkedSize; i++)
                    {
                        int rank = lstIdol[getCheckedList[i]].getRank();
                        switch (rank)
                        {
                            case 1:
                                sellmoney = sellmoney + SELL_C_RANK + (level * 100000);
                                break;
                            case 2:
                                sellmoney = sellmoney + SELL_B_RANK + (level * 100000);
                                break;
                            case 3:
                                sellmoney = sellmoney + SELL_A_RANK + (level * 100000);
                                break;
                            case 4:
                                sellmoney = sellmoney + SELL_S_RANK + (level * 100000);
                                break;
                            case 5:
                                sellmoney = sellmoney + SELL_S_RANK + (level * 200000);
                                break;

                        }
                    }
                    string title, content;
                    // From step 10 the cost is multiplied: steps 10–11 ×2, 12–13 ×3, 14 and above
                    // ×5. Example: 2900000 at step 12 becomes 8700000. The title replaces the "12"
                    // in its text key with the next step number.
                    if (gameScene.getChStep >= 10)
                    {
                        // 고강화
                        // 비용 2배, 3배, 5배
                        if (gameScene.getChStep >= 10 && gameScene.getChStep < 12)
                        {
                            sellmoney = sellmoney * 2;
                        }
                        else if (gameScene.getChStep >= 12 && gameScene.getChStep < 14)
                        {
                            sellmoney = sellmoney * 3;
                        }
                        else if (gameScene.getChStep >= 14)
                        {
                            sellmoney = sellmoney * 5;
                        }

                        title = GameManager.Instance.getString("12강 도전?!").Replace("12", "" + (gameScene.getChStep + 1));
                        content = GameManager.Instance.getString("정말 강화하시겠습니까?") + " " + GameManager.Instance.getString("재료 멤버") + " : " + GameManager.Instance.getString("1명").Replace("1", "" + checkedSize) + " " + GameManager.Instance.getString("비용") + " : " + SpongeUtils.numToHan(sellmoney) + " " + GameManager.Instance.getString("주의사항 : 실패 시 5강으로 떨어집니다!");
                    }
                    else
                    {
                        title = GameManager.Instance.getString("강화 확인");
                        content = GameManager.Instance.getString("정말 강화하시겠습니까?") + " " + GameManager.Instance.getString("재료 멤버") + " : " + GameManager.Instance.getString("1명").Replace("1", "" + checkedSize) + " " + GameManager.Instance.getString("비용") + " : " + SpongeUtils.numToHan(sellmoney);
                    }

                    // Checks run only after the player confirms: step 15 or more refuses, and
                    // money below sellmoney plays a sound and chats instead of proceeding. Nothing
                    // is charged or deleted before the server step lookup succeeds.
                    GameManager.Instance.Dialog(title, content, () =>
                    {
                        if (gameScene.getChStep >= 15) // 최대 강화 확률 수치 넘어가는 경우
                        {
                            GameManager.Instance.Toast(GameManager.Instance.getString("더 이상 강화할 수 없습니다!"));
                            return;
                        }

                        if (gameScene.money < sellmoney)
                        {
                            GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_nomoney", typeof(AudioClip)) as AudioClip);
                            GameManager.Instance.Chat(GameManager.Instance.getString("돈이 모자라!"));
                            return;
                        }

                        GameManager.Instance.Effect_sound(Resources.Load("Sounds/s_audience", typeof(AudioClip)) as AudioClip);

                        // Fetches the character's current step from the server before rolling. The
                        // step is the second '◀'-separated field; if it can't be parsed, the local
                        // step is kept. A response without "ok" ends the flow silently.
                        string getStepUrl = "http://203.0.113.10/Character.php?Type=get_step&qNum=" + gameScene.getChNum + "&qID=" + gameScene.qID;
                        GameManager.Instance.WebConnect(getStepUrl, (result) =>
                        {
                            if (result.Contains("ok"))
                            {
                                string[] getStepArr = result.Split('◀');
                                try { gameScene.getChStep = int.Parse(getStepArr[1]); }
                                catch (Exception) { }

                                ch_name.text = "+" + gameScene.getChStep + " " + gameScene.getChTitle + " " + gameScene.getChName;

                                // Re-applies the step caps from OnCheckClick, because the server
                                // step may differ from the one used when the percentage was
                                // computed.
                                if (gameScene.getChStep == 11 && percent > 40)
                                {
                                    GameManager.Instance.Toast(GameManager.Instance.getString("11강 부터는 최대 확률이 40%로 고정됩니다"));
                                    percent = 40;
                                }
                                else if (gameScene.getChStep > 11 && percent > 30)
                                {
                                    GameManager.Instance.Toast(GameManager.Instance.getString("12강 이후로는 최대 확률이 30%로 고정됩니다"));
                                    percent = 30;
                                }

                                // Swaps the face for the story_event animation and restarts both
                                // tweens from their start so they replay on every attempt.
                                ani.gameObject.SetActive(false);
                                story_event.SetActive(true);
                                DogamPage.setFaceImage(story_event.transform.Find("ani").GetComponent<SpriteAni>(), gameScene.getChFace, 0.8f);

                                TweenPosition tp = story_event.transform.Find("bg").GetComponent<TweenPosition>();
                                tp.ResetToBeginning();
                                tp.enabled = true;
                                tp = story_event.transform.Find("ani").GetComponent<TweenPosition>();
                                tp.ResetToBeginning();
                                tp.enabled = true;

                                // Passes the cost so the result coroutines can charge it after
                                // deleting the material.
                                doDeleteAllCheckedList(sellmoney);
                            }
                        });
                    });
                }
                break;

            case "array":
                // The sort dialog is blocked while cards are ticked, since re-sorting would make
                // the stored positions point at different cards.
                if (getCheckedList.Count >= 1)
                {
                    GameManager.Instance.Toast(GameManager.Instance.getString("멤버를 선택한 상황에서 바꿀 수 없습니다!"));
                    return;
                }
                DialogMemberSort.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Rolls Random.value × 100, a value from 0 to 100, and succeeds when it is not above percent.
    /// Example: percent 30 and roll 45.2 fails; percent 0 fails unless the roll is exactly 0. Both
    /// branches reset the meter, turn the checked positions into a '◀'-joined list of card numbers,
    /// clear the selection and mark the page changed. Failure at step 10+ goes to doDestroy,
    /// failure below 10 to doFail, and success to doSuccess with the next step.
    /// </summary>
    private void doDeleteAllCheckedList(long money)
    {
        float rand = UnityEngine.Random.value * 100;
        if (rand > percent) // 확률에 실패한 경우
        {
            percent = 0;
            progressBar.value = 0;
            percentText.text = "0%";

            try
            {
                // Example: cards numbered 12, 34 and 56 give "12◀34◀56", with no trailing
                // separator, so the coroutines' Split yields exactly the three numbers.
                string idols = string.Empty;
                int count = getCheckedList.Count;
                // Each card is deleted by a separate request half a second apart, so more than 20
                // cards take over 10 seconds; this toast warns about the wait.
                if (count > 20)
                {
                    GameManager.Instance.Toast(GameManager.Instance.getString("강화 재료 멤버의 수가 많아질 경우 대기시간이 있습니다. 조금만 기다려주세요~"));
                }

                for (int i = 0; i < count; i++)
                {
                    if (i == count - 1)
                        idols += lstIdol[getCheckedList[i]].getNum();
                    else
                        idols += lstIdol[getCheckedList[i]].getNum() + "◀";
                }
                // Cleared before the coroutine starts; the coroutine works only from the idols
                // string, so the selection is already free for the refreshed list.
                getCheckedList.Clear();
                isChanged = true;

                if (gameScene.getChStep >= 10)
                {
                    // Reports the defeat with qStep=1 and qDefeat=1; doDestroy then sets the local
                    // step to 5 if the server answers "ok".
                    string strUrl = "http://203.0.113.10/Character.php?Type=strong_ch2&qID=" + gameScene.qID + "&qStep=1&qNum=" + gameScene.getChNum + "&qDefeat=1";
                    StartCoroutine(doDestroy(idols, money, strUrl));
                }
                else
                {
                    StartCoroutine(doFail(idols, money));
                }
            }
            catch (Exception)
            {
                // On any exception while building the request, reloads everything from the server
                // so the grid and selection match server state again.
                reload();
            }
        }
        else // 확률에 성공한 경우
        {
            percent = 0;

            progressBar.value = 0;
            percentText.text = "0%";

            try
            {
                string idols = string.Empty;

                int count = getCheckedList.Count;
                if (count > 20)
                {
                    GameManager.Instance.Toast(GameManager.Instance.getString("강화 재료 멤버의 수가 많아질 경우 대기시간이 있습니다. 조금만 기다려주세요~"));
                }

                for (int i = 0; i < count; i++)
                {
                    if (i == count - 1)
                        idols += lstIdol[getCheckedList[i]].getNum();
                    else
                        idols += lstIdol[getCheckedList[i]].getNum() + "◀";
                }
                getCheckedList.Clear();
                isChanged = true;
                // Requests the step one above the current local step with qDefeat=0; the local
                // step is only incremented after the server accepts it.
                string strUrl = "http://203.0.113.10/Character.php?Type=strong_ch2&qID=" + gameScene.qID + "&qStep=" + (gameScene.getChStep + 1) + "&qNum=" + gameScene.getChNum + "&qDefeat=0";
                StartCoroutine(doSuccess(idols, money, strUrl));
            }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// Sends one delete request per material number every 0.5 s without waiting for responses, then
    /// after a further 0.5 s hides the animation and posts the new step. Only on an "ok" reply does
    /// it raise the local step, show the d_scout result popup, play sounds and post the cost
    /// deduction. DownloadTask then refreshes money and the card list. A non-ok reply leaves the
    /// cost uncharged and the list unrefreshed.
    /// </summary>
    private IEnumerator doSuccess(string nums, long money, string strUrl)
    {
        string[] getNums = nums.Split('◀');
        for (int i = 0; i < getNums.Length; i++)
        {
            yield return new WaitForSeconds(0.5f);

            string strUrl1 = "http://203.0.113.10/Character.php?Type=delete_ch_muti2&qID=" + gameScene.qID + "&qNum=" + getNums[i];
            GameManager.Instance.WebConnect(strUrl1, null);
        }
        yield return new WaitForSeconds(0.5f);
        ani.gameObject.SetActive(true);
        story_event.SetActive(false);

        GameManager.Instance.WebConnect(strUrl, (result) =>
        {
            if (!result.Contains("ok"))
            {
                GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
                return;
            }
            isChanged = true;
            gameScene.getChStep++;

            // Kills any running tweens on the popup and name first, so a second success restarts
            // the animations instead of stacking them.
            DOTween.Kill(d_scout.transform);
            d_scout.SetActive(true);
            DogamPage.setFaceImage(d_scout.transform.Find("ani").GetComponent<SpriteAni>(), gameScene.getChFace, 1.4f);
            Transform name_mem = d_scout.transform.Find("name_mem");
            name_mem.GetComponent<UILabel>().text = "+" + gameScene.getChStep + " " + gameScene.getChTitle + " " + gameScene.getChName;
            DOTween.Kill(name_mem.transform);
            // The name label grows from zero to full size over 0.8 s. The 1.5 s Z move below
            // serves as the delay before the rating popup appears.
            name_mem.transform.localScale = Vector3.zero;
            name_mem.transform.DOScale(1, 0.8f).SetEase(Ease.OutExpo);
            d_scout.transform.DOLocalMoveZ(0, 1.5f).OnComplete(() =>
            {
                GameManager.Instance.showRatingPopup(GameManager.Instance.getString("와우! 대표님~ 강화 성공 축하드려요~[e9007e]마켓에 좋은 리뷰를 남겨주시면 좋은 일[-]이 일어날지도 몰라요~(*´∇｀*)"));
            });
            GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_enhance", typeof(AudioClip)) as AudioClip);
            GameManager.Instance.Effect_sound(Resources.Load("Sounds/s_card_get", typeof(AudioClip)) as AudioClip);

            ch_name.text = "+" + gameScene.getChStep + " " + gameScene.getChTitle + " " + gameScene.getChName;

            // The request is signed with an MD5 of qID, the cost and a fixed salt concatenated as
            // strings. The same formula is used in doFail and doDestroy, so any change to the
            // parameters must keep all three consistent.
            string Key = IntroScene.Md5Sum(gameScene.qID + money + "YOUR_KEY_SALT");
            strUrl = "http://203.0.113.10/Character.php?Type=delete_ch_muti_update&qID=" + gameScene.qID + "&qPoint=" + money + "&qMinor=1" + "&Key=" + Key;
            DownloadTask(strUrl);
        });
    }

    /// <summary>
    /// Failure below step 10: the material is deleted the same way as on success and the cost is
    /// charged unconditionally, but no step request is sent, so the character's step is unchanged.
    /// </summary>
    private IEnumerator doFail(string nums, long money)
    {
        string[] getNums = nums.Split('◀');
        for (int i = 0; i < getNums.Length; i++)
        {
            yield return new WaitForSeconds(0.5f);

            string strUrl = "http://203.0.113.10/Character.php?Type=delete_ch_muti2&qID=" + gameScene.qID + "&qNum=" + getNums[i];
            GameManager.Instance.WebConnect(strUrl, (result) => {
            });
        }
        yield return new WaitForSeconds(0.5f);

        GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_enhance_fail", typeof(AudioClip)) as AudioClip);
        ani.gameObject.SetActive(true);
        story_event.SetActive(false);

        string qKey = IntroScene.Md5Sum(gameScene.qID + money + "YOUR_KEY_SALT");
        string strUrl1 = "http://203.0.113.10/Character.php?Type=delete_ch_muti_update&qID=" + gameScene.qID + "&qPoint=" + money + "&qMinor=1" + "&Key=" + qKey;
        DownloadTask(strUrl1);
    }

    /// <summary>
    /// Failure at step 10 or above: after deleting the material, sends the defeat request built in
    /// doDeleteAllCheckedList. On "ok" it sets the local step to 5, updates the label and charges
    /// the cost. Without "ok" it only toasts.
    /// </summary>
    private IEnumerator doDestroy(string nums, long money, string strUrl)
    {
        string[] getNums = nums.Split('◀');
        for (int i = 0; i < getNums.Length; i++)
        {
            yield return new WaitForSeconds(0.5f);

            string strUrl1 = "http://203.0.113.10/Character.php?Type=delete_ch_muti2&qID=" + gameScene.qID + "&qNum=" + getNums[i];
            GameManager.Instance.WebConnect(strUrl1, (result) => {
            });
        }
        yield return new WaitForSeconds(0.5f);

        ani.gameObject.SetActive(true);
        story_event.SetActive(false);

        GameManager.Instance.WebConnect(strUrl, (result) =>
        {
            if (!result.Contains("ok"))
            {
                GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
                return;
            }
            GameManager.Instance.Effect_sound(Resources.Load("Sounds/" + SpongeUtils.getContryPath() + "sp_enhance_fail", typeof(AudioClip)) as AudioClip);

            GameManager.Instance.Toast(GameManager.Instance.getString("강화실패! 캐릭터의 강화수치가 5로 하락하였습니다!"));
            gameScene.getChStep = 5;

            ch_name.text = "+" + gameScene.getChStep + " " + gameScene.getChTitle + " " + gameScene.getChName;

            string Key = IntroScene.Md5Sum(gameScene.qID + money + "YOUR_KEY_SALT");
            strUrl = "http://203.0.113.10/Character.php?Type=delete_ch_muti_update&qID=" + gameScene.qID + "&qPoint=" + money + "&qMinor=1" + "&Key=" + Key;
            DownloadTask(strUrl);
        });
    }

    /// <summary>
    /// Shared by reload and the three result coroutines. An "ok" response is split on '◀': field 1
    /// money (parsed as decimal with Float style so decimals and exponents are accepted, then
    /// truncated to long), 2 cash, 4 level, 7 userAD. A parse failure part way through leaves the
    /// fields before it updated. It then loads the card list and rebuilds the grid.
    /// </summary>
    private void DownloadTask(string url)
    {
        GameManager.Instance.WebConnect(url, (result) =>
        {
            // Contains, not equality, so any response that includes "ok" anywhere is treated as
            // success.
            if (result.Contains("ok"))
            {
                string[] s = result.Split('◀');
                try
                {
                    gameScene.money = (long)decimal.Parse(s[1], System.Globalization.NumberStyles.Float);
                    gameScene.cash = int.Parse(s[2]);
                    level = int.Parse(s[4]);
                    gameScene.userAD = int.Parse(s[7]);

                }
                catch (Exception)
                {
                }
                RubyNum.SetNum(gameScene.cash);
                MoneyNum.text = SpongeUtils.numToHan(gameScene.money);

                // The card list is fetched only after the account fields are applied. readData
                // replaces lstIdol, and listViewSettings sorts it and rebuilds the rows.
                string strUrl = "http://203.0.113.10/Character.php?Type=load_ch&qID=" + gameScene.qID;
                GameManager.Instance.WebConnect(strUrl, (result1) =>
                {
                    readData(result1);
                    listViewSettings();
                });
            }
            else
            {
                GameManager.Instance.Toast(GameManager.Instance.getString("네트워크 상태를 확인해주세요"));
            }
        });
    }

    /// <summary>
    /// Initial and fallback load. The key is an MD5 of qID plus the same salt used for cost
    /// deductions, and the response has the layout that DownloadTask parses.
    /// </summary>
    private void reload()
    {
        string qKey = IntroScene.Md5Sum(gameScene.qID + "YOUR_KEY_SALT");
        // 데이터 로드
        string strUrl = "http://203.0.113.10/Member.php?Type=loaddonmem&qID=" + gameScene.qID + "&Key=" + qKey;

        DownloadTask(strUrl);
    }

    /// <summary>
    /// Handler for a row's checkbox. The row index comes from the parent name "idolN" set in
    /// loadData. Cards with getSound() equal to 1 are locked and rejected with a toast. Otherwise
    /// the selection is updated and percent is recomputed from zero over every checked card.
    /// </summary>
    private void OnCheckClick(GameObject obj)
    {
        int getCode = int.Parse(obj.transform.parent.gameObject.name.Replace("idol", string.Empty));
        Idols mIdol = lstIdol[getCode];
        if (mIdol.getSound() != 1) // 잠금 카드
        {
        }
        else
        {
            GameManager.Instance.Toast(mIdol.getName() + SpongeUtils.getEunnn(mIdol.getName()) + " " + GameManager.Instance.getString("잠금 상태입니다."));
            return;
        }

        percent = 0;

        if (obj.GetComponent<CheckBox>().boxChecked)
        {
            // A repeated tick of a card already selected returns early, leaving percent at 0 until
            // the next change; the meter text is not updated on that path.
            if (!getCheckedList.Contains(getCode))
            {
                getCheckedList.Add(getCode);
            }
            else
            {
                return;
            }
        }
        else
        {
            getCheckedList.Remove(getCode);
        }

        int checkedSize = getCheckedList.Count;
        // At step 10 and above only the material rank counts: 1, 2, 5, 10 or 20 points for ranks 1
        // to 5, whatever the character's rank, with no skill bonus. Example: two A cards and one S
        // card give 5 + 5 + 10 = 20.
        if (gameScene.getChStep >= 10)
        {
            for (int i = 0; i < checkedSize; i++)
            {
                int rank = lstIdol[getCheckedList[i]].getRank();
                switch (rank)
                {
                    case 1:
                        percent = percent + 1;
                        percent = percent + blaChance;
                        break;
                    case 2:
                        percent = percent + 2;
                        percent = percent + blaChance;
                        break;
                    case 3:
                        percent = percent + 5;
                        percent = percent + blaChance;
                        break;
                    case 4:
                        percent = percent + 10;
                        percent = percent + blaChance;
                        break;
                    case 5:
                        percent = percent + 20;
                        percent = percent + blaChance;
                        break;
                }
            }

            // 익스트림 추가 강화조건
            if (gameScene.getChStep == 11 && percent > 40)
            {
                GameManager.Instance.Toast(GameManager.Instance.getString("11강 부터는 최대 확률이 40%로 고정됩니다"));
                percent = 40;
            }
            else if (gameScene.getChStep > 11 && percent > 30)
            {
                GameManager.Instance.Toast(GameManager.Instance.getString("12강 이후로는 최대 확률이 30%로 고정됩니다"));
                percent = 30;
            }
        }
        else
        {
            // Below step 10 the points per material card come from a table chosen by the
            // character's own rank: the lower the character's rank, the more each card gives.
            // Ranks other than 1 to 4 use the same table as S.
            int rank = gameScene.getChRank;
            switch (rank)
            {
                case 1: // C
                    for (int i = 0; i < checkedSize; i++)
                    {
                        int getrank = lstIdol[getCheckedList[i]].getRank();
                        switch (getrank)
                        {
                            case 1:
                                percent = percent + 25;
                                percent = percent + blaChance;
                                break;
                            case 2:
                                percent = percent + 50;
                                percent = percent + blaChance;
                                break;
                            case 3:
                                percent = percent + 75;
                                percent = percent + blaChance;
                                break;
                            case 4:
                                percent = percent + 100;
                                percent = percent + blaChance;
                                break;
                            case 5:
                                percent = percent + 100;
                                percent = percent + blaChance;
                                break;
                        }
                        // Skills 277, 278 and 279 add 5, 10 or 20 on top of the rank points; other
                        // skill values add nothing. Example for a B-rank character: a C card with
                        // skill 278 (20 + 10) plus an A card (60) gives 90.
                        int skill = lstIdol[getCheckedList[i]].getSkill();
                        switch (skill)
                        {
                            case 277:
                                percent = percent + 5;
                                break;
                            case 278:
                                percent = percent + 10;

                                break;
                            case 279:
                                percent = percent + 20;
                                break;
                        }
                    }
                    break;
                case 2: // B
                    for (int i = 0; i < checkedSize; i++)
                    {
                        int getrank = lstIdol[getCheckedList[i]].getRank();
                        switch (getrank)
                        {
                            case 1:
                                percent = percent + 20;
                                percent = percent + blaChance;
                                break;
                            case 2:
                                percent = percent + 40;
                                percent = percent + blaChance;
                                break;
                            case 3:
                                percent = percent + 60;
                                percent = percent + blaChance;
                                break;
                            case 4:
                                percent = percent + 100;
                                percent = percent + blaChance;
                                break;
                            case 5:
                                percent = percent + 100;
                                percent = percent + blaChance;
                                break;
                        }
                        int skill = lstIdol[getCheckedList[i]].getSkill();
                        switch (skill)
                        {
                            case 277:
                                percent = percent + 5;
                                break;
                            case 278:
                                percent = percent + 10;

                                break;
                            case 279:
                                percent = percent + 20;
                                break;
                        }
                    }
                    break;
                case 3: // A
                    for (int i = 0; i < checkedSize; i++)
                    {
                        int getrank = lstIdol[getCheckedList[i]].getRank();
                        switch (getrank)
                        {
                            case 1:
                                percent = percent + 10;
                                percent = percent + blaChance;
                                break;
                            case 2:
                                percent = percent + 20;
                                percent = percent + blaChance;
                                break;
                            case 3:
                                percent = percent + 30;
                                percent = percent + blaChance;
                                break;
                            case 4:
                                percent = percent + 50;
                                percent = percent + blaChance;
                                break;
                            case 5:
                                percent = percent + 100;
                                percent = percent + blaChance;
                                break;
                        }
                        int skill = lstIdol[getCheckedList[i]].getSkill();
                        switch (skill)
                        {
                            case 277:
                                percent = percent + 5;
                                break;
                            case 278:
                                percent = percent + 10;

                                break;
                            case 279:
                                percent = percent + 20;
                                break;
                        }
                    }
                    break;
                case 4: // S
                    for (int i = 0; i < checkedSize; i++)
                    {
                        int getrank = lstIdol[getCheckedList[i]].getRank();
                        switch (getrank)
                        {
                            case 1:
                                percent = percent + 5;
                                percent = percent + blaChance;
                                break;
                            case 2:
                                percent = percent + 10;
                                percent = percent + blaChance;
                                break;
                            case 3:
                                percent = percent + 15;
                                percent = percent + blaChance;
                                break;
                            case 4:
                                percent = percent + 25;
                                percent = percent + blaChance;
                                break;
                            case 5:
                                percent = percent + 100;
                                percent = percent + blaChance;
                                break;
                        }
                        int skill = lstIdol[getCheckedList[i]].getSkill();
                        switch (skill)
                        {
                            case 277:
                                percent = percent + 5;
                                break;
                            case 278:
                                percent = percent + 10;

                                break;
                            case 279:
                                percent = percent + 20;
                                break;
                        }
                    }
                    break;
                default: // 익스트림
                    for (int i = 0; i < checkedSize; i++)
                    {
                        int getrank = lstIdol[getCheckedList[i]].getRank();
                        switch (getrank)
                        {
                            case 1:
                                percent = percent + 5;
                                percent = percent + blaChance;
                                break;
                            case 2:
                                percent = percent + 10;
                                percent = percent + blaChance;
                                break;
                            case 3:
                                percent = percent + 15;
                                percent = percent + blaChance;
                                break;
                            case 4:
                                percent = percent + 25;
                                percent = percent + blaChance;
                                break;
                            case 5:
                                percent = percent + 100;
                                percent = percent + blaChance;
                                break;
                        }
                        int skill = lstIdol[getCheckedList[i]].getSkill();
                        switch (skill)
                        {
                            case 277:
                                percent = percent + 5;
                                break;
                            case 278:
                                percent = percent + 10;

                                break;
                            case 279:
                                percent = percent + 20;
                                break;
                        }
                    }
                    break;
            }
        }
        // Shows how many cards are selected out of all cards in the list.
        choose.text = GameManager.Instance.getString("선택한 멤버") + " : " + checkedSize + " / " + lstIdol.Count;

        // The meter takes a 0–1 fraction of percent. The text uses the "P" format, so 90 is shown
        // as 90.00 % in typical cultures; exact spacing and symbol depend on the current culture.
        progressBar.value = percent / 100f;
        percentText.text = string.Format("{0:P}", percent / 100f);
    }

    /// <summary>
    /// Used after each load and after a sort choice. Because loadData clears the selection, the
    /// counter is reset to zero here.
    /// </summary>
    private void listViewSettings()
    {
        SortList();
        choose.text = GameManager.Instance.getString("선택한 멤버") + " : 0 / " + lstIdol.Count;
    }

    /// <summary>
    /// Refuses to reorder while cards are ticked, since the stored positions would then name
    /// different cards. List.Sort is not stable, so cards with equal keys may change places between
    /// sorts. Always ends by rebuilding the grid through loadData.
    /// </summary>
    private void SortList()
    {
        if (getCheckedList.Count >= 1)
        {
            GameManager.Instance.Toast(GameManager.Instance.getString("멤버를 선택한 상황에서 바꿀 수 없습니다!"));
            return;
        }

        if (!isAsc)
        {
            asc.text = "△";
			lstIdol.Sort(NoAscCompare);
        }
        else
        {
            asc.text = "▽";
			lstIdol.Sort (NoDescCompare);
		}
        loadData();
    }


	/// <summary>
	/// Comparison for List.Sort putting the smaller value of the arrayCode key first; rank is the
	/// key for 0 and any unlisted code.
	/// </summary>
	public int NoAscCompare(Idols arg0, Idols arg1) {
		switch (arrayCode) {
		case 1:
			if (arg0.getAllStat () < arg1.getAllStat ())
				return -1;
			else if (arg0.getAllStat () > arg1.getAllStat ())
				return 1;
			else
				return 0;
		case 2:
			if (arg0.getStatA () < arg1.getStatA ())
				return -1;
			else if (arg0.getStatA () > arg1.getStatA ())
				return 1;
			else
				return 0;
		case 3:
			if (arg0.getStatB () < arg1.getStatB ())
				return -1;
			else if (arg0.getStatB () > arg1.getStatB ())
				return 1;
			else
				return 0;
		case 4:
			if (arg0.getStatC () < arg1.getStatC ())
				return -1;
			else if (arg0.getStatC () > arg1.getStatC ())
				return 1;
			else
				return 0;
		case 5:
			if (arg0.getStatD () < arg1.getStatD ())
				return -1;
			else if (arg0.getStatD () > arg1.getStatD ())
				return 1;
			else
				return 0;
		case 6:
			if (arg0.getStatE () < arg1.getStatE ())
				return -1;
			else if (arg0.getStatE () > arg1.getStatE ())
				return 1;
			else
				return 0;
		case 7:
			if (arg0.getStatF () < arg1.getStatF ())
				return -1;
			else if (arg0.getStatF () > arg1.getStatF ())
				return 1;
			else
				return 0;
		case 8:
			if (arg0.getStatG () < arg1.getStatG ())
				return -1;
			else if (arg0.getStatG () > arg1.getStatG ())
				return 1;
			else
				return 0;
        case 9:
            if (arg0.getLove() < arg1.getLove())
                return -1;
            else if (arg0.getLove() > arg1.getLove())
                return 1;
            else
                return 0;
        default:
			if (arg0.getRank () < arg1.getRank ())
				return -1;
			else if (arg0.getRank () > arg1.getRank ())
				return 1;
			else
				return 0;
		}
	}

	/// <summary>
	/// Mirror of NoAscCompare with the signs swapped, so the larger value comes first; this is the
	/// order used when isAsc is true.
	/// </summary>
	public int NoDescCompare(Idols arg0, Idols arg1) {
		switch (arrayCode) {
		case 1:
			if (arg0.getAllStat () > arg1.getAllStat ())
				return -1;
			else if (arg0.getAllStat () < arg1.getAllStat ())
				return 1;
			else
				return 0;
		case 2:
			if (arg0.getStatA () > arg1.getStatA ())
				return -1;
			else if (arg0.getStatA () < arg1.getStatA ())
				return 1;
			else
				return 0;
		case 3:
			if (arg0.getStatB () > arg1.getStatB ())
				return -1;
			else if (arg0.getStatB () < arg1.getStatB ())
				return 1;
			else
				return 0;
		case 4:
			if (arg0.getStatC () > arg1.getStatC ())
				return -1;
			else if (arg0.getStatC () < arg1.getStatC ())
				return 1;
			else
				return 0;
		case 5:
			if (arg0.getStatD () > arg1.getStatD ())
				return -1;
			else if (arg0.getStatD () < arg1.getStatD ())
				return 1;
			else
				return 0;
		case 6:
			if (arg0.getStatE () > arg1.getStatE ())
				return -1;
			else if (arg0.getStatE () < arg1.getStatE ())
				return 1;
			else
				return 0;
		case 7:
			if (arg0.getStatF () > arg1.getStatF ())
				return -1;
			else if (arg0.getStatF () < arg1.getStatF ())
				return 1;
			else
				return 0;
		case 8:
			if (arg0.getStatG () > arg1.getStatG ())
				return -1;
			else if (arg0.getStatG () < arg1.getStatG ())
				return 1;
			else
				return 0;
        case 9:
            if (arg0.getLove() > arg1.getLove())
                return -1;
            else if (arg0.getLove() < arg1.getLove())
                return 1;
            else
                return 0;
        default:
			if (arg0.getRank () > arg1.getRank ())
				return -1;
			else if (arg0.getRank () < arg1.getRank ())
				return 1;
			else
				return 0;
		}
	}

	/// <summary>
	/// Rebuilds every row from lstIdol. Each clone is named "idol" plus its list position, which
	/// OnCheckClick parses back, so the names and getCheckedList stay tied to the current order. An
	/// empty list shows the nomember object and builds nothing.
	/// </summary>
	private void loadData() {
		SpongeUtils.DestroyAllChild(idolGridT);

		if (lstIdol.Count == 0) {
			nomember.SetActive (true);
			return;
		}
		for (int i = 0; i < lstIdol.Count; i++) {
			Idols mIdol = lstIdol [i];

			GameObject idolObj = Instantiate (idol);
			idolObj.SetActive (true);

			idolObj.name = "idol" + i;
			idolObj.transform.parent = idolGridT;
			idolObj.transform.localScale = Vector3.one;

			UILabel name = idolObj.transform.Find ("name").GetComponent<UILabel> ();
			UILabel title = idolObj.transform.Find ("title").GetComponent<UILabel> ();

			// NGUI colour markup chosen by rank is put at the start of both the name and the
			// title, so the text appended after it takes that colour.
			switch (mIdol.getRank ()) {
			case 1:
				title.text = name.text = "[9cbf2d]";
				break;
			case 2:
				title.text = name.text = "[3685fc]";
				break;
			case 3:
				title.text = name.text = "[fa8910]";
				break;
			case 4:
				title.text = name.text= "[e23132]";
				break;
			case 5:
				title.text = name.text = "[c649b9]";
				break;
			}

			// The bracketed number shows the active sort key. With the default rank sort, the
			// card's own step is shown as "+N" instead, when it is at least 1.
			switch (arrayCode) {
	            case 1:
	                name.text += mIdol.getName() + "(" + mIdol.getAllStat() + ")";
	                break;
	            case 2:
	                name.text += mIdol.getName() + "(" + mIdol.getStatA() + ")";
	                break;
	            case 3:
	                name.text += mIdol.getName() + "(" + mIdol.getStatB() + ")";
	                break;
	            case 4:
	                name.text += mIdol.getName() + "(" + mIdol.getStatC() + ")";
	                break;
	            case 5:
	                name.text += mIdol.getName() + "(" + mIdol.getStatD() + ")";
	                break;
	            case 6:
	                name.text += mIdol.getName() + "(" + mIdol.getStatE() + ")";
	                break;
	            case 7:
	                name.text += mIdol.getName() + "(" + mIdol.getStatF() + ")";
	                break;
	            case 8:
	                name.text += mIdol.getName() + "(" + mIdol.getStatG() + ")";
	                break;
	            case 9:
	                name.text += mIdol.getName() + "(" + mIdol.getLove() + ")";
	                break;
	            default:
	                if (mIdol.getStep() >= 1)
	                {
	                    name.text += "+" + mIdol.getStep() + " " + mIdol.getName();
	                }
	                else
	                    name.text += mIdol.getName();
	                break;
	        }

			if (mIdol.getTitle ().Equals (string.Empty))
				title.text += GameManager.Instance.getString("아이돌");
			else
				title.text += mIdol.getTitle ();

	        UI2DSprite medal = idolObj.transform.Find("img_right").GetComponent<UI2DSprite>();
	        UI2DSprite bg = idolObj.transform.Find("bg").GetComponent<UI2DSprite>();

	        // Medal and background sprites are indexed by rank − 1, so ranks must be 1 to 5 and
	        // both arrays need at least five entries.
	        medal.sprite2D = medals[mIdol.getRank() - 1];
	        bg.sprite2D = cardbgs[mIdol.getRank() - 1];

			GameObject check = idolObj.transform.Find ("check").gameObject;
			UI2DSprite image = idolObj.transform.Find ("image").GetComponent<UI2DSprite> ();

			// Locked cards lose their checkbox and show the lock icon in the medal slot. Other
			// cards hide the medal and restore the tick from getCheckedList, which is empty
			// whenever SortList has let the rebuild run.
			if (mIdol.getSound() == 1) {
				check.SetActive (false);
				medal.sprite2D = ic_lock_little;
			} else {
				medal.gameObject.SetActive(false);
				check.GetComponent<CheckBox>().setChecked(getCheckedList.Contains(i));
			}
            PackagePage.setFace(mIdol.getFace(), image); // 얼굴 셋팅
		}
		// The rows were rebuilt, so old positions are dropped; Reposition then lays out the new
		// children in the grid.
		getCheckedList.Clear();
		idolGridT.GetComponent<UIGrid>().Reposition();

	}
	
	/// <summary>
	/// Parses the card list: records are separated by '◀', with the final piece after the last
	/// separator ignored, and fields by '▼'. lstIdol is cleared first, so any exception leaves only
	/// the records parsed before it, and the error is swallowed.
	/// </summary>
	private void readData(string result) {
		try {
			string[] idol = result.Split ('◀');
			
			lstIdol.Clear ();
			for (int i = 0; i < idol.Length - 1; i++) {
				string[] str = idol [i].Split ('▼');

				// Skips the character being enhanced (it cannot be its own material) and cards
				// whose field 17 is 1 to 5, which the existing comment marks as dispatched.
				if (gameScene.getChNum == int.Parse (str [1]) || int.Parse(str[17]) >= 1 && int.Parse(str[17]) <= 5) { // 파견중이면 제외
					continue;
				}

		        // Records with field 13 equal to 1 are left out of the list entirely.
		        if (int.Parse(str[13]) == 1)
		        {

		            continue;
		        }

				Idols mIdol = new Idols ();

				mIdol.setNum (int.Parse (str [1]));
				mIdol.setName (str [2]);
				mIdol.setRank (int.Parse (str [3]));
				mIdol.setStatA (int.Parse (str [4]));
				mIdol.setStatB (int.Parse (str [5]));
				mIdol.setStatC (int.Parse (str [6]));
				mIdol.setStatD (int.Parse (str [7]));
				mIdol.setStatE (int.Parse (str [8]));
				mIdol.setStatF (int.Parse (str [9]));
				mIdol.setStatG (int.Parse (str [10]));
				mIdol.setSkill (int.Parse (str [11]));
				mIdol.setFace (int.Parse (str [12]));
				mIdol.setSound (int.Parse (str [13]));
				mIdol.setStep (int.Parse (str [14]));
				mIdol.setLove (int.Parse (str [15]));
				mIdol.setLive (int.Parse (str [16]));
				mIdol.setPlace(int.Parse (str [17]));

				// 강화수치 StatA~StatG까지 포함
				int fa, fb, fc, fd, fe, ff, fg;
					// Each of the seven stats gets the card's step added, and steps 11 to 15 add a
					// further step − 10. Example: all stats 10 at step 12 gives 10 + 12 + 2 = 24
					// each, so AllStat is 168.
					fa = int.Parse (str [4]) + int.Parse(str[14]);
					fb = int.Parse (str [5]) + int.Parse(str[14]);
					fc = int.Parse (str [6]) + int.Parse(str[14]);
					fd = int.Parse (str [7]) + int.Parse(str[14]);
					fe = int.Parse (str [8]) + int.Parse(str[14]);
					ff = int.Parse (str [9]) + int.Parse(str[14]);
					fg = int.Parse (str [10]) + int.Parse(str[14]);
		        switch (int.Parse(str[14]))
		        {
		            case 11:
		                fa = fa + 1;
		                fb = fb + 1;
		                fc = fc + 1;
		                fd = fd + 1;
		                fe = fe + 1;
		                ff = ff + 1;
		                fg = fg + 1;
		                break;
		            case 12:
		                fa = fa + 2;
		                fb = fb + 2;
		                fc = fc + 2;
		                fd = fd + 2;
		                fe = fe + 2;
		                ff = ff + 2;
		                fg = fg + 2;
		                break;
		            case 13:
		                fa = fa + 3;
		                fb = fb + 3;
		                fc = fc + 3;
		                fd = fd + 3;
		                fe = fe + 3;
		                ff = ff + 3;
		                fg = fg + 3;
		                break;
		            case 14:
		                fa = fa + 4;
		                fb = fb + 4;
		                fc = fc + 4;
		                fd = fd + 4;
		                fe = fe + 4;
		                ff = ff + 4;
		                fg = fg + 4;
		                break;
		            case 15:
		                fa = fa + 5;
		                fb = fb + 5;
		                fc = fc + 5;
		                fd = fd + 5;
		                fe = fe + 5;
		                ff = ff + 5;
		                fg = fg + 5;
		                break;
		        }
		        mIdol.setAllStat(fa + fb + fc + fd + fe + ff + fg);
		        // Field 18 (the title) may be absent. A missing index falls back to an empty
		        // title, which loadData replaces with the default label.
		        try
		        {
		            mIdol.setTitle(str[18]);
		        }
		        catch (Exception)
		        {
		            mIdol.setTitle(string.Empty);
		        }
				lstIdol.Add (mIdol);
			}
		} catch (Exception) {
		}
	}

	private void DialogMemberSortClick(GameObject obj) {
		// Sort buttons are named "nameN"; N becomes arrayCode, the button's caption becomes the
		// sort label, and the list is re-sorted and rebuilt.
		arrayCode = int.Parse (obj.name.Replace ("name", ""));
		arrayText.text = obj.transform.Find ("text").GetComponent<UILabel> ().text;
		DialogMemberSort.SetActive (false);
		listViewSettings ();
	}
}
