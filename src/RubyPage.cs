/*
 * Sells rubies and shows the player's ruby and star counts. Start fills price labels from
 * GameManager's price list, matched by PID order to child objects, and registers onBackPressed,
 * which reports result 8 once a purchase response arrived. buyClick shows a waiting overlay, arms
 * a 30-second timeout and asks native billing for the tapped package, or in debug mode feeds a
 * fake billing reply back after two seconds. rubyPurchased cancels the timeout, sends the
 * package's amount to the server and updates both counters from the reply.
 */
using UnityEngine;
using System.Text;
using DG.Tweening;
using System;
using System.Xml.Serialization;
public class RubyPage : MonoBehaviour {

	public GameScene gameScene;
	public GameObject Waiting;
	public IncreasingNum RubyNum;
	public IncreasingNum starView;

	bool isChanged;
	
	public void Start(){
		RubyNum.SetInitNum(gameScene.cash);
		starView.SetInitNum (gameScene.starpoint);
		
		UIGrid grid = GetComponentInChildren<UIGrid>();
		// price show
		if (GameManager.Instance.priceList != null)
		for (int i = 0; i < GameManager.Instance.priceList.Count; i++)
		{
			grid.transform.Find (GameManager.Instance.PID[i]+"/btn/num").GetComponent<UILabel>().text = GameManager.Instance.priceList[i];
		}
		
		gameObject.GetComponent<UIPopup>().checkBeforeCloseCallback = onBackPressed;
	}
	
	bool onBackPressed()
	{
		if (isChanged)
		{
			gameScene.setResult(8);
		}
		// Returning false lets the popup close after the result is reported.
		return false;
	}

	void updateRuby(string result){
		Waiting.SetActive (false);
	}

	void rubyPurchased(string package){
		CancelInvoke("InAppTimeout");
		Waiting.SetActive(false);
		// Package names look like "ruby_" plus an amount, so the prefix is stripped to send the
		// bare value.
		string value = package.Replace ("ruby_", string.Empty);
			
		StringBuilder buf = new StringBuilder ();
		buf.Append ("qID").Append ("=").Append (gameScene.qID).Append ("&");
		buf.Append ("qRuby").Append ("=").Append (value).Append ("&");
		buf.Append ("qMoney").Append ("=").Append ("0").Append ("&");
		buf.Append ("qType").Append ("=").Append (0).Append ("&");
		string path = "http://203.0.113.10/Checkj.php?Type=get_ch&" + buf.ToString ();
			
		GameManager.Instance.WebConnect (path, result => {
			isChanged = true;
			if (result.Contains ("ok")) {
				string[] data = result.Split ('◀');
				RubyNum.SetNum (int.Parse (data [2]));
				// Field 2 is the new ruby total, also broadcast so other views update; field 3 is
				// the new star total.
				SpongeUtils.BroadcastAll ("SetRubyNum", long.Parse (data [2]));
				starView.SetNum (int.Parse (data [3]));
			}
		});
	}

	public void buyClick(GameObject obj){
		Waiting.SetActive (true);
		Invoke ("InAppTimeout", 30f);
		if (GameManager.Instance.debugMode)
		{
			// A zero-length move to the current z with a two-second delay acts only as a timer for
			// the fake reply.
			transform.DOLocalMoveZ (transform.localPosition.z, 0f).SetDelay (2f).OnComplete (() => {
				getfakeFromPhone (obj.transform.parent.gameObject.name);
			});
		}
		else
		{ GameManager.Instance.ToMobileNative ("BILLING", obj.transform.parent.gameObject.name); }
	}

	void getfakeFromPhone(string value)
	{
		GameManager.Instance.FromNative ("BILLING|" + value);
	}

	void InAppTimeout()
	{
		// The timeout is routed through the same billing message path with an error value.
		GameManager.Instance.FromNative ("BILLING|error");
	}
}
