/*
 * Static helpers for the UI. They broadcast messages to the whole scene, look up and destroy a
 * transform's direct children, and parse hex colours. The text formatters read
 * GameManager.Instance.Launguage. Korean gets number words grouped in fours with 원 appended, plus
 * particles chosen by whether the last syllable ends in a consonant. Japanese gets fixed
 * particles, and other languages get comma-grouped digits or empty strings.
 */
using System;
using System.Globalization;

using System.Collections;

using UnityEngine;

public  static class SpongeUtils
{
	public static void BroadcastAll(string fun , object msg )
	{
		// FindObjectsOfType returns active objects only. Only roots are messaged, since
		// BroadcastMessage already reaches every descendant of each root.
		GameObject[] gameObjects = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
		
		for(int i = 0; i < gameObjects.Length; i++){
			if(gameObjects[i] && gameObjects[i].transform.parent == null){
				gameObjects[i].gameObject.BroadcastMessage(fun, msg, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public static void BroadcastAll(string fun)
	{
		GameObject[] gameObjects = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
		
		for(int i = 0; i < gameObjects.Length; i++){
			if(gameObjects[i] && gameObjects[i].transform.parent == null){
				gameObjects[i].gameObject.BroadcastMessage(fun, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	
	/// <summary>
	/// Searches direct children only and returns the first whose name matches exactly, or null.
	/// </summary>
	public static GameObject getChildGameObject(Transform parent, string withName, bool includeInactive) {
		
		for (int i = 0; i < parent.childCount; i++) {
			if (parent.GetChild(i).gameObject.name==withName) {
				return parent.GetChild(i).gameObject;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the first direct child inactive in the hierarchy. If the parent itself is inactive,
	/// its first child qualifies.
	/// </summary>
	public static GameObject getInActiveGameObject(Transform parent) {
		
		for (int i = 0; i < parent.childCount; i++) {
			if (!parent.GetChild(i).gameObject.activeInHierarchy) {
				return parent.GetChild(i).gameObject;
			}
		}
		return null;
	}
	
	public static GameObject getInActiveGameObject(Transform parent, string withName) {
		
		for (int i = 0; i < parent.childCount; i++) {
			if (!parent.GetChild(i).gameObject.activeInHierarchy && parent.GetChild(i).gameObject.name==withName) {
				return parent.GetChild(i).gameObject;
			}
		}
		return null;
		
	}
	

	public static void DestroyAllChild(Transform t)
	{
	    // Runs from the last index down, because DestroyImmediate removes a child at once and
	    // would shift later indices.
	    for (int i = t.childCount - 1; i >= 0; --i)
	    {
	        GameObject go = t.GetChild(i).gameObject;
	        GameObject.DestroyImmediate(go);
	    }
	}


	public static Color HexToColor(string hex)
	{
		// Reads the first six characters as RRGGBB with full alpha, so "FF8000" gives (255,128,0).
		// Input must begin with the hex digits, and anything shorter than six characters gives
		// white.
		if (hex.Length < 6)
			return Color.white;
		byte red = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
		byte green = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
		byte blue = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
		
		return new Color32(red, green, blue, byte.MaxValue);
	}


	public static string numToHan(this long db)
	{

		// Example: 123456789 splits into "1","2345","6789". Reversed, the groups are formatted as
		// 6,789, 2,345만 and 1억, which joins to "1억 2,345만 6,789원". Zero groups are skipped, so
		// 100000000 gives "1억원".
		if(GameManager.Instance.Launguage == SystemLanguage.Korean) {

			if(db<0)
			{
				// Negative amounts are shown as 0원.
				db=0;
			}
			
			ArrayList inner =new ArrayList();
			string[] moneysosu = new string[]{
				"", "만", "억", "조", "경", "해", "자", "양", "구", "간", "정", "재", "극" , "정", "항하사", "아승기", "나유타", "불가사의", "무량대수"};
			int pos = 4;
			string inputstring = db.ToString("#");
			string dbString = "";
			// Each unit in moneysosu is 10,000 times the previous one, so the index of a reversed
			// four-digit group picks its unit.
			int n = (int)Mathf.Floor(inputstring.Length / pos);
			var m = inputstring.Length - pos * n;
			if (m > 0)
			{
				inner.Add(inputstring.Substring(0, m));
			}
			for(int i = 0; i < n; i++)
			{
				inner.Add(inputstring.Substring((i * pos) + m, pos));
			}
			inner.Reverse();
			for (int i = 0; i < inner.Count; i++)
			{
				string str = "";
				string data = (string)inner[i];
				for (int j = 0; j < data.Length; j++)
				{
					long chcek = long.Parse(data[j].ToString());
					if (chcek >= 0)
					{
						str = str + data[j].ToString();
						// Each group is rebuilt digit by digit with thousands separators, so
						// "0000" becomes "0" and is dropped by the check below.
						str = int.Parse(str).ToString("#,##0");
					}
				}
				if (float.Parse(str) > 0)
				{
					if (i > 0)
					{
						str = str + moneysosu[i] + " ";
					}
					else
					{
						str = str + moneysosu[i];
					}
					dbString = str + dbString;
				}
			}
			// Short results such as "1억 " lose their spaces.
			if(dbString.Length<6)
			{
				dbString =dbString.Replace(" ","");
			}
			if(dbString==string.Empty){dbString="0";}
			dbString +="원";
			
			// Longer results keep inner spaces but join the last unit to 원, so "1,234만 원" becomes
			// "1,234만원".
			dbString= dbString.Replace(" 원","원");
			
			return dbString;
		}else return db.ToString("#,##0");
	}

	public static string getContryPath()
	{
		
		
		// Path prefix per language. Korean and any other unlisted language get an empty prefix.
		if (GameManager.Instance.Launguage == SystemLanguage.English)
			return "en" + "/";
		else if (GameManager.Instance.Launguage == SystemLanguage.Japanese)
			return "ja" + "/";
		else if (GameManager.Instance.Launguage == SystemLanguage.ChineseSimplified)
			return "zh_cn" + "/";
		else if (GameManager.Instance.Launguage == SystemLanguage.ChineseTraditional)
			return "zh_tw" + "/";
		else
		{
			return "";
		}
		
		
	}


	/// <summary>
	/// The word must be non-empty. Returns true when the last character is below the Hangul
	/// syllable block or ends in a final consonant. Syllables come in runs of 28 finals, so an
	/// offset divisible by 28 has none: '가' gives false and '각' gives true.
	/// </summary>
	public static bool eulrlega(string word)
	{
	
		char lastChar = word [word.Length - 1];
		
		//Hangul Syllables: AC00–D7A3
		if (lastChar < '가')
		   return true;
		 
      
      lastChar -= '가';
		
		char jongsung = (char)((lastChar % 28) + 0x11A7);
		
		if(jongsung == 0x11A7)
			return false;
		else
			return true;
		
	}

	
	public static string getEulrl(this string word)
	{
		
		if(GameManager.Instance.Launguage == SystemLanguage.Korean) {

            // Consonant-final words take 을 and others take 를; the getters below follow the same
            // pattern with their own particle pairs.
            return eulrlega(word) ? "을" : "를";
		}else if(GameManager.Instance.Launguage == SystemLanguage.Japanese)
			return "を";
		else
			return string.Empty;
		
	}

	
	public static string getEga(string word)
	{
		
		if(GameManager.Instance.Launguage == SystemLanguage.Korean) {
			
            return eulrlega(word) ? "이" : "가";
		}else  if(GameManager.Instance.Launguage == SystemLanguage.Japanese)
			return "が";
		else
			return string.Empty;
		
	}
	
	
	public static string getEwg(string word)
	{
		
		if(GameManager.Instance.Launguage == SystemLanguage.Korean) {
            return eulrlega(word) ? "과" : "와";
		}else  if(GameManager.Instance.Launguage == SystemLanguage.Japanese)
			return "と";
		else
			return string.Empty;

	}
		
	public static string getEunnn(string word)
	{
		
		if(GameManager.Instance.Launguage == SystemLanguage.Korean) {
			
			 return eulrlega(word)? "은":"는";
		}else  if(GameManager.Instance.Launguage == SystemLanguage.Japanese)
			return "は";
		else
			return string.Empty;
		
	}
	
	public static string getElo(string word)
	{
		
		if(GameManager.Instance.Launguage == SystemLanguage.Korean) {
			
            return eulrlega(word) ? "으로" : "로";
		}else  if(GameManager.Instance.Launguage == SystemLanguage.Japanese)
			return "に";
		else
			return string.Empty;
		
	}
			



}
