/*
 * Acts as the game's single persistent manager: it sets up saved settings, audio, localization,
 * ads, native Android messaging and PlayFab login, and offers shared UI popups and HTTP helpers to
 * the rest of the game. Awake loads the saved state and builds the audio sources and translation
 * table, and Start then opens the Android bridge, loads ads and logs in. A successful login stores
 * the session ticket and then asks for title data about coupons. Messages from the native side
 * arrive through FromNative as pipe-separated strings and update purchases, prices, the user ID
 * and the bundle version. Interstitials are skipped once the ad-removal flag is saved and are
 * shown at most once every 120 seconds.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using DG.Tweening;
using System.Text;
using JsonFx.Json;
using Timer = System.Timers.Timer ;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Translations keyed by the position of their Korean source text in launguageList, so the two
	/// collections must be cleared and filled together.
	/// </summary>
	private Dictionary<int, string> launguage = new Dictionary<int, string>();
	private List<string> launguageList = new List<string>();
	private List<string> supportlaunguage = new List<string>{ "Korean","Japanese","ChineseSimplified","ChineseTraditional"};
	public List<string> priceList;
	private InterstitialAd interstitial;
	public string[] PID = {"ruby_27","ruby_50","ruby_90","ruby_300","ruby_520","ruby_1100" };
	public string PlayfabTitleId = "YOUR_PLAYFAB_TITLE_ID";
	public string UserID = string.Empty;
	public int newsCount = 0;
	public string getNews;
	public bool isFirst = false;
	public AndroidJavaObject curActivity;
	private string CFBundleVersion;
	public string SessionTicket = string.Empty;

	public AudioSource BgAudio;
	public AudioSource[] EffectAudios;
	private AudioClip btnSound;
	public bool debugMode = false;
	public bool showCoupon = false;

	private GameManager() {
	}

	// instance
	private static GameManager _instance = null;
	/// <summary>
	/// Lazy singleton: it reuses a GameManager already in the scene, or else builds one on a new
	/// object that survives scene loads. After OnApplicationQuit it returns null, so late callers
	/// during shutdown don't create a fresh manager.
	/// </summary>
	public static GameManager Instance
	{
		get
		{
			if(_instance == null)
			{
				if (isShuttingDown) 
				{
					return null;
				}

				_instance = (GameManager)FindObjectOfType(typeof(GameManager));
				if (_instance == null) 
				{
					GameObject container = new GameObject("GameManager");
					container.transform.localScale = Vector3.one;
					DontDestroyOnLoad(container);
					_instance = container.AddComponent<GameManager>();
				}
			}

			return _instance;
		}
	}
	public SystemLanguage Launguage;
	private string videoRequestObject;
	/// <summary>
	/// Translation keys are cut to this many characters, so a 150-character Korean line is matched
	/// by its first 100 characters only.
	/// </summary>
	private int maxlanguageLength = 100;
	private static bool isShuttingDown = false;
	private static Dictionary<string, int> ht;

	/// <summary>
	/// The EncryptedPlayerPrefs keys are set before getInitValue, because that method reads and
	/// writes through EncryptedPlayerPrefs.
	/// </summary>
	private void Awake(){
		EncryptedPlayerPrefs.keys = new string[5];
		EncryptedPlayerPrefs.keys[0] = "YOUR_PREFS_KEY_0";
		EncryptedPlayerPrefs.keys[1] = "YOUR_PREFS_KEY_1";
		EncryptedPlayerPrefs.keys[2] = "YOUR_PREFS_KEY_2";
		EncryptedPlayerPrefs.keys[3] = "YOUR_PREFS_KEY_3";
		EncryptedPlayerPrefs.keys[4] = "YOUR_PREFS_KEY_4";

		getInitValue();
		
		//set up DOTween
		DOTween.Init(true,true);
		DOTween.defaultTimeScaleIndependent = true;
		DOTween.defaultEaseType = Ease.Linear;
	}

	public void Start(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 60;
		// The current Android activity is kept so that ToMobileNative can call into it;
		// ToMobileNative sends nothing while it is null.
		var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		ToMobileNative("key", key);
		ToMobileNative("PlayfabTitleId", PlayfabTitleId);

		AdmobInit ();
		PlayfabLogIn ();
	}

	public void RequestRewardBasedVideo() {
		AdRequest request = new AdRequest.Builder().Build();
		RewardBasedVideoAd.Instance.LoadAd(request, "YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID");
	}

	/// <summary>
	/// In debug mode the reward is broadcast at once with no ad. Otherwise a loaded ad is shown,
	/// and an unloaded one only starts a load, so that request earns no reward.
	/// </summary>
	public void ShowVideo(string objectName)
	{
		// 외부에서 요청한 게임 오브젝트로 메시지를 받아야 하므로 따로 보관합니다.
		videoRequestObject = objectName;

		if (GameManager.Instance.debugMode == true) {
			SpongeUtils.BroadcastAll ("VideoRewarded", videoRequestObject);
		} else {
			if (RewardBasedVideoAd.Instance.IsLoaded ()) {
				RewardBasedVideoAd.Instance.Show ();
			} else {
				GameManager.Instance.RequestRewardBasedVideo ();
			}
		}
	}

	/// <summary>
	/// Sends the reward to the object saved by ShowVideo and then preloads the next video so a
	/// later ShowVideo can find it loaded.
	/// </summary>
	private void HandleRewardBasedVideoRewarded(object sender, Reward args){
		//이전에 보관해둔 요청 게임 오브젝트로 메시지를 보냅니다.
		SpongeUtils.BroadcastAll("VideoRewarded", videoRequestObject);
		RequestRewardBasedVideo ();
	}

	public void AdmobInit(){
		interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");

		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);

		// The reward handler is attached before the first load, so any reward from that video is
		// delivered.
		RewardBasedVideoAd.Instance.OnAdRewarded += HandleRewardBasedVideoRewarded;
		RequestRewardBasedVideo();
	}

	private void PlayfabLogIn(){
		Dictionary<string,object> data = new Dictionary<string,object>();
		data.Add("TitleId", PlayfabTitleId);
		data.Add("CreateAccount", true);
		data.Add("AndroidDeviceId", EncryptedPlayerPrefs.privateKey);
		// This request carries no session ticket (auth false); its reply goes to wwwLoginRecieved,
		// which stores the ticket that later authenticated POSTs send.
		POST ("https://" + PlayfabTitleId + ".playfabapi.com/Client/LoginWithAndroidDeviceID", data, wwwLoginRecieved, false);
	}

	/// <summary>
	/// An empty saved privateKey marks a first run: the device ID becomes the key, sound is
	/// switched on, and the language is taken from the system when supported. Plain Chinese maps to
	/// ChineseSimplified, and anything else maps to English.
	/// </summary>
	public void getInitValue(){
		EncryptedPlayerPrefs.privateKey = PlayerPrefs.GetString ("privateKey", string.Empty);
		if(EncryptedPlayerPrefs.privateKey == string.Empty){
			EncryptedPlayerPrefs.privateKey = SystemInfo.deviceUniqueIdentifier;
			PlayerPrefs.SetString("privateKey",EncryptedPlayerPrefs.privateKey);
			EncryptedPlayerPrefs.SetInt("sound",1);
			if(supportlaunguage.Contains(Application.systemLanguage.ToString())){
				Launguage = Application.systemLanguage;
			}else if(Application.systemLanguage == SystemLanguage.Chinese){
				Launguage = SystemLanguage.ChineseSimplified;
			}else{
				Launguage = SystemLanguage.English;
			}
			EncryptedPlayerPrefs.SetInt("Launguage",(int)Launguage);
		}
		Launguage = (SystemLanguage)EncryptedPlayerPrefs.GetInt("Launguage");
		UserID = EncryptedPlayerPrefs.GetString ("UserID", string.Empty);
		if (UserID == string.Empty) {
			// The ten-second move to Z 0 serves as a timer. If no player ID has come from the
			// native side by then, the user ID falls back to the private key with every "%"
			// replaced by "ABC".
			transform.DOLocalMoveZ (0, 10).OnComplete(new TweenCallback (() => {
				if (UserID == string.Empty) {
					UserID = EncryptedPlayerPrefs.privateKey.Replace ("%", "ABC");
					EncryptedPlayerPrefs.SetString ("UserID", UserID);
				}
			}));
		}

		BgAudio = gameObject.AddComponent<AudioSource> ();
		BgAudio.loop = true;
		// Ten effect sources make up a pool, so up to ten effect clips can overlap; Effect_sound
		// picks from it.
		EffectAudios = new AudioSource[10];
		for (int i = 0; i < EffectAudios.Length; i++) {
			GameObject effectAudio = new GameObject ("EffectAudio");
			effectAudio.transform.parent = gameObject.transform;
			EffectAudios[i] = effectAudio.AddComponent<AudioSource> ();
		}
		btnSound = Resources.Load ("Sounds/s_click", typeof(AudioClip)) as AudioClip;

		// The saved sound flag mutes or unmutes the background source and all the effect sources
		// together.
		if (EncryptedPlayerPrefs.GetInt ("sound") > 0) {
			BgAudio.mute = false;
			for (int i = 0; i < EffectAudios.Length; i++) {
				EffectAudios [i].mute = false;
			}
		} else {
			BgAudio.mute = true;
			for (int i = 0; i < EffectAudios.Length; i++) {
				EffectAudios [i].mute = true;
			}
		}
		lanuageInit();
	}

	/// <summary>
	/// Builds the lookup for the current language from the XML resource. In Korean nothing is
	/// loaded, because getString returns Korean text unchanged.
	/// </summary>
	public void lanuageInit(){
		launguage.Clear();
		launguageList.Clear();
		if(Launguage!=SystemLanguage.Korean){
			string la = Launguage.ToString();
			TextAsset binAsset = (TextAsset)Resources.Load("XmlData/localization", typeof(TextAsset));
			XmlTextReader reader = new XmlTextReader(new StringReader(binAsset.text)); 
			while (reader.Read()) {
				if(reader.NodeType == XmlNodeType.Element){
					// Only elements that carry an attribute for the current language count. The
					// element's Korean attribute, cut to maxlanguageLength, is the key, and a key
					// seen before is logged and skipped, so the first translation wins.
					string attr = reader.GetAttribute(la);
					if(attr!=null){
						try {
							string korean = reader.GetAttribute("Korean");
							int length = korean.Length;
							if(length > maxlanguageLength){
								length = maxlanguageLength;
							}
							string key = korean.Substring(0,length);
							if(!launguageList.Contains(key)){
								launguageList.Add(key);
								// The index is the new entry's position (count minus one), which
								// getString later finds again with IndexOf.
								int index = launguageList.IndexOf(key);
								launguage.Add(index,attr);
							}else{
								Debug.Log(korean);
							}
						} catch (Exception) {
							Debug.Log("throw");
							throw;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Cuts the Korean text the same way lanuageInit does and returns the stored translation. Empty
	/// text, Korean mode, or text with no entry comes back unchanged.
	/// </summary>
	public string getString(string ko){
		if(ko.Equals(string.Empty) || Launguage == SystemLanguage.Korean){
			return ko;
		}
		int length = ko.Length;
		if(length > maxlanguageLength){
			length = maxlanguageLength;
		}
		string find = ko.Substring(0,length);
		if(!launguageList.Contains(find)){
			return ko;
		}
		int index = launguageList.IndexOf(find);
		return launguage[index];
	}

	private void OnApplicationQuit () 
	{
		isShuttingDown = true;
	}
		
	public void Toast(string text){
		// The prefab's own local position is saved and put back after the toast is parented to the
		// main camera, so the position is kept relative to the camera.
		GameObject toast = Instantiate (Resources.Load ("Prefabs/toast")) as GameObject;
		toast.name = "toast";
		Vector3 position =  toast.transform.localPosition;
		toast.transform.parent = Camera.main.transform;
		toast.transform.localScale = Vector3.one;
		toast.transform.localPosition = position;
		UILabel label = toast.transform.Find ("Child/text").GetComponent<UILabel> ();
		label.text = text;
		toast.transform.Find ("Child/Bg").GetComponent<UI2DSprite>().height = label.height + 28;
		// The Z move acts as a 2.5-second timer that destroys the toast. The fade below starts at
		// 1.5 seconds and lasts one second, so the toast is fully transparent just as it is
		// removed.
		toast.transform.DOLocalMoveZ (0, 2.5f).OnComplete(new TweenCallback (() => {Destroy (toast);}));    
		UIPanel panel = toast.GetComponent<UIPanel>();  
		// Tweens the panel's alpha to 0 over one second after the delay.
		DOTween.To(()=> panel.alpha, x=> panel.alpha = x, 0, 1).SetDelay(1.5f);
	}

	public void Chat(string text){
		GameObject chat = Instantiate (Resources.Load ("Prefabs/chat")) as GameObject;
		chat.name = "chat";
		Vector3 position =  chat.transform.localPosition;
		chat.transform.parent = Camera.main.transform;
		chat.transform.localScale = Vector3.one;
		chat.transform.localPosition = position;
		UILabel label = chat.transform.Find ("Child/text").GetComponent<UILabel> ();
		label.text = text;
		chat.transform.Find ("Child/Bg").GetComponent<UI2DSprite>().height = label.height + 40;
		// Same pattern as Toast but shorter: destroyed after 2 seconds, with a fade running from 1
		// to 2 seconds.
		chat.transform.DOLocalMoveZ (0, 2).OnComplete(new TweenCallback (() => {Destroy (chat);}));    
		UIPanel panel = chat.GetComponent<UIPanel>();  
		DOTween.To(()=> panel.alpha, x=> panel.alpha = x, 0, 1).SetDelay(1f);
	}

	public void AlertDialog(string text, Func func = null){
		GameObject dialog = Instantiate (Resources.Load ("Prefabs/AlertDialog")) as GameObject;
		dialog.name = "AlertDialog";
		Vector3 position =  dialog.transform.localPosition;
		dialog.transform.parent = Camera.main.transform;
		dialog.transform.localScale = Vector3.one;
		dialog.transform.localPosition = position;
		// The alert body is localized here, while the Dialog variants below localize only their
		// title.
		dialog.transform.Find ("Child/text").GetComponent<UILabel> ().text = Instance.getString(text);
		if (func != null) {
			UIPopup popup = dialog.GetComponent<UIPopup> ();
			// The popup's yes-callback receives an argument that is ignored; only the caller's
			// func is run.
			popup.OnYesCallback = g => {
				func ();
			};
		}
	}

	public void Dialog(string top_txt, string text, Func func = null){
		GameObject dialog = Instantiate (Resources.Load ("Prefabs/Dialog")) as GameObject;
		dialog.name="Dialog";
		Vector3 position =  dialog.transform.localPosition;
		dialog.transform.parent = Camera.main.transform;
		dialog.transform.localScale = Vector3.one;
		dialog.transform.localPosition = position;
		dialog.transform.Find ("Child/top_txt").GetComponent<UILabel> ().text = Instance.getString(top_txt);
		dialog.transform.Find ("Child/text").GetComponent<UILabel> ().text = text;
		if (func != null) {
			UIPopup popup = dialog.GetComponent<UIPopup> ();
			popup.OnYesCallback = g => {
				func ();
			};
		}
	}

	public void noRuby(GameScene gameScene){
		// Both strings are localized here, and Dialog runs the title through getString again; a
		// translated string that is not a Korean key comes back unchanged.
		Dialog (getString("루비 부족!"), getString("º루비가 부족합니다. 루비샵으로 입장하시겠습니까?"), () => {
			GameObject rubyPage = Instantiate (Resources.Load ("Prefabs/rubyPage")) as GameObject;
			rubyPage.name = "rubyPage";
			rubyPage.transform.parent = Camera.main.transform;
			rubyPage.transform.localScale = Vector3.one;
			rubyPage.transform.localPosition = Vector3.zero;
			rubyPage.GetComponent<RubyPage> ().gameScene = gameScene;
		});
	}

	public void DialogExit(string top_txt, string text, Func func = null){
		GameObject dialog = Instantiate (Resources.Load ("Prefabs/DialogExit")) as GameObject;
		dialog.name="DialogExit";
		Vector3 position =  dialog.transform.localPosition;
		dialog.transform.parent = Camera.main.transform;
		dialog.transform.localScale = Vector3.one;
		dialog.transform.localPosition = position;
		dialog.transform.Find ("Child/top_txt").GetComponent<UILabel> ().text = Instance.getString(top_txt);
		dialog.transform.Find ("Child/text").GetComponent<UILabel> ().text = text;
		if (func != null) {
			UIPopup popup = dialog.GetComponent<UIPopup> ();
			popup.OnYesCallback = g => {
				func ();
			};
		}
	}

	public void Dialog2(string top_txt, string text, Func func = null){
		GameObject dialog = Instantiate (Resources.Load ("Prefabs/Dialog2")) as GameObject;
		dialog.name="Dialog";
		Vector3 position =  dialog.transform.localPosition;
		dialog.transform.parent = Camera.main.transform;
		dialog.transform.localScale = Vector3.one;
		dialog.transform.localPosition = position;
		dialog.transform.Find ("Child/top_txt").GetComponent<UILabel> ().text = Instance.getString(top_txt);
		dialog.transform.Find ("Child/text").GetComponent<UILabel> ().text = text;
		if (func != null) {
			UIPopup popup = dialog.GetComponent<UIPopup> ();
			popup.OnYesCallback = g => {
				func ();
			};
		}
	}

	/// <summary>
	/// Does nothing once the user has accepted a rating. Otherwise it works as a toggle: it
	/// destroys an open rating popup, or else creates one whose yes-callback saves the flag and
	/// tells the native side.
	/// </summary>
	public void showRatingPopup(string text){
		if (EncryptedPlayerPrefs.GetInt ("rating") == 1) {
			return;
		}
		GameObject dialog = GameObject.Find("ratingPopUp");
		if (dialog == null) {
			dialog = Instantiate (Resources.Load ("Prefabs/ratingPopUp")) as GameObject;
			dialog.name="ratingPopUp";
			Vector3 position =  dialog.transform.localPosition;
			dialog.transform.parent = Camera.main.transform;
			dialog.transform.localScale = Vector3.one;
			dialog.transform.localPosition = position;
			dialog.transform.Find ("Child/text").GetComponent<UILabel> ().text = "[000000]"+text;
			UIPopup popup = dialog.GetComponent<UIPopup> ();
			popup.OnYesCallback = g => {
				EncryptedPlayerPrefs.SetInt ("rating",1);
				ToMobileNative ("rating", string.Empty);
			};
			popup.objectdestoy = true;
		} else {
			Destroy (dialog);
		}
	}

	/// <summary>
	/// Stops the current clip before the swap; since BgAudio loops, the new clip repeats until
	/// changed.
	/// </summary>
	public void Bg_sound(AudioClip _clip){
		BgAudio.Stop ();
		BgAudio.clip = _clip;
		BgAudio.Play ();
	}

	public void Btn_sound(){
		Effect_sound (btnSound);
	}

	/// <summary>
	/// Plays the clip on the first idle source in the pool. When all ten are busy the sound is
	/// dropped.
	/// </summary>
	public void Effect_sound(AudioClip _clip){
		for (int i = 0; i < EffectAudios.Length; i++) {
			if (EffectAudios [i].isPlaying == false) {
				EffectAudios [i].clip = _clip;
				EffectAudios [i].Play ();
				break;
			}
		}
	}

	public void Effect_soundStop(){
		for (int i = 0; i < EffectAudios.Length; i++) {
				EffectAudios [i].Stop ();
		}
	}

	public void ToMobileNative(string Command,string value){
		if(curActivity!=null){
			curActivity.Call("ToNative",Command,value);
		}
	}

    /// <summary>
    /// Messages have the form "COMMAND|value|..."; for example "BILLING|ruby_50" broadcasts
    /// rubyPurchased with "ruby_50". Unknown commands are ignored.
    /// </summary>
    public void FromNative(string strMsg)
    {
		string[] val = strMsg.Split ('|');
		switch (val [0]) {
		case "BILLING":
			if (val [1] != "error") {
				// Only product IDs listed in PID are passed on. Buying ruby_1100 also saves the
				// removeadd flag that showInterstitial checks.
				for (int i = 0; i < PID.Length; i++) {
					if (val [1].Equals (PID [i])) {
						if(val[1].Contains("ruby_")){
							SpongeUtils.BroadcastAll ("rubyPurchased", val[1]);
							if (val [1].Equals ("ruby_1100")) {
								EncryptedPlayerPrefs.SetInt ("removeadd", 1);
							}
						}
						break;
					}
				}
			} else {
				Debug.Log ("BILLING error");
				SpongeUtils.BroadcastAll ("updateRuby", "error");
			}
			break;
		case "prices":
			// Needs one field for each PID after the command, in PID order: six prices means at
			// least seven fields.
			priceList = new List<string> ();
			for (int i = 0; i < PID.Length; i++) {
				priceList.Add (val [i + 1]);
			}
			break;
		case "playerId":
			// A native player ID is used only when no user ID has been set yet, so it comes before
			// the ten-second fallback in getInitValue.
			if (UserID == string.Empty) {
				UserID = val [1].Replace ("%", "ABC");
				EncryptedPlayerPrefs.SetString ("UserID", UserID);
			}
			break;
		case "CFBundleVersion":
			CFBundleVersion = val [1];
			break;
		}
    }

	public delegate void wwwTextReceiver(string text);
	/// <summary>
	/// Sends the dictionary as a UTF-8 JSON body and adds the session ticket when auth is true.
	/// With no network it returns null at once, with no callback and no toast.
	/// </summary>
	public WWW POST(string url, Dictionary<string, object> post, wwwTextReceiver _wwwTextReceiver, bool auth, ErrorFunc func = null) {
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			string jsonString = JsonWriter.Serialize (post);
			Dictionary<string, string> headers = new Dictionary<string, string> ();
			headers.Add ("Content-Type", "application/json");
			if (auth) {
				headers.Add ("X-Authentication", SessionTicket);
			}
			WWW www = new WWW (url, Encoding.UTF8.GetBytes (jsonString), headers);
			StartCoroutine (WaitForRequest (www, _wwwTextReceiver, func));
			return www;
		} else {
			return null;
		}
	}

	/// <summary>
	/// Plain GET. Unlike POST, it shows the network toast when offline.
	/// </summary>
	public WWW WebConnect(string url, wwwTextReceiver _wwwTextReceiver, ErrorFunc func = null) {
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			WWW www = new WWW (url);
			StartCoroutine (WaitForRequest (www, _wwwTextReceiver, func));
			return www;
		}else{
			Toast (getString("네트워크 상태를 확인해주세요"));
			return null;
		}
	}

	public WWW POSTSecret(string url, Dictionary<string, object> post, wwwTextReceiver _wwwTextReceiver, ErrorFunc func = null) {
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			string jsonString = JsonWriter.Serialize (post);
			Dictionary<string, string> headers = new Dictionary<string, string> ();
			headers.Add ("Content-Type", "application/json");
			headers.Add ("X-SecretKey", "YOUR_PLAYFAB_SECRET_KEY");
			WWW www = new WWW (url, Encoding.UTF8.GetBytes (jsonString), headers);
			StartCoroutine (WaitForRequest (www, _wwwTextReceiver, func));
			return www;
		} else {
			return null;
		}
	}

	public delegate void ErrorFunc();
	public delegate void Func();
	/// <summary>
	/// Waits for the request to finish. On success it hands the body text to the receiver. On error
	/// it runs the caller's error function and logs anything it throws, or shows the network toast
	/// when no error function is given.
	/// </summary>
	public IEnumerator WaitForRequest(WWW www, wwwTextReceiver _wwwTextReceiver, ErrorFunc func) {
		yield return www;
		if (www.error == null) {
			Debug.Log (www.url);
			if(_wwwTextReceiver!=null){
				_wwwTextReceiver (www.text);
			}			
		} else if (func != null) {
			try {
				func ();	
			} catch (Exception e) {
				Debug.LogException (e);
			}
		}else{
			Toast (getString("네트워크 상태를 확인해주세요"));
		}
	}

	private void wwwLoginRecieved(string text){
		Dictionary<string, object> json = JsonReader.Deserialize (text) as Dictionary<string, object>;
		// Only a code of 200 goes on; any other code stops the login chain without a message.
		int code = (int)json ["code"];
		if (code == 200) {
			Dictionary<string, object> data=json["data"] as Dictionary<string, object>;
			SessionTicket = (string)data ["SessionTicket"];

			ToMobileNative("SessionTicket",SessionTicket);

			Dictionary<string,object> data2 = new Dictionary<string,object>();
			List<string> keys = new List<string> ();
			keys.Add ("coupon");
			data2.Add ("Keys", keys);
			// Only the "coupon" title-data key is requested; the reply goes to wwwCouponStatus.
			POSTSecret ("https://" + PlayfabTitleId + ".playfabapi.com/Admin/GetTitleData", data2, wwwCouponStatus);
		}
	}

	private void wwwCouponStatus(string text){
		Dictionary<string, object> json = JsonReader.Deserialize (text) as Dictionary<string, object>;
		int code = (int)json ["code"];
		if (code == 200) {
			Dictionary<string, object> data=json["data"] as Dictionary<string, object>;
			Dictionary<string, object> data2=data["Data"] as Dictionary<string, object>;
			string coupon = (string)data2 ["coupon"];
			// Coupons are hidden only when the title value equals the bundle version sent by the
			// native side. If that version has not arrived yet, the compare fails and coupons are
			// shown.
			if(coupon.Equals(CFBundleVersion)==true){
				showCoupon = false;
			}else{
				showCoupon = true;
			}
		}
	}

	public void showInterstitial(){
		if (EncryptedPlayerPrefs.GetInt ("removeadd") > 0) {
			return;
		}
        if (interstitial != null && interstitial.IsLoaded())
        {
		bool show = false;
			string timeStr = PlayerPrefs.GetString ("addseetime");
			// Current UTC time in whole seconds, the same unit stored in "addseetime".
			long now = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond;
			if (timeStr.Length > 0) {
				double time = double.Parse (timeStr);
				// Shows only when more than 120 seconds have passed: a last showing at 1000 and
				// now at 1100 gives 100 and no ad, while 1121 gives 121 and shows it. Math.Abs
				// also lets a clock that moved backwards by more than 120 seconds count.
				if (Math.Abs (now - time) > 120) {
					show = true;
				}
			} else {
				show = true;
			}
		if (show == true) {
				PlayerPrefs.SetString ("addseetime", now.ToString ());
            interstitial.Show();
				// After a showing, the ad object is destroyed and a new one is loaded so the next
				// call can find it ready.
				interstitial.Destroy();
				interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
				AdRequest request = new AdRequest.Builder().Build();
				interstitial.LoadAd(request);
			}
        }
	}
}
