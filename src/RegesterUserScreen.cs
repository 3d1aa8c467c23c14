/*
 * Manages the player's name and its server registration. Awake reads the "P_REGISTEREDUSER" and
 * "m_pname" PlayerPrefs to decide whether to show the name panel or register at once, and may
 * download extra filter words. ContinueGame filters the saved name, stores it and starts
 * registration. A successful reply stores the server key and dId, then posts zero scores for
 * levels 1, 3 and 5. The panel is shown by anchoring it at the origin and hidden by moving it to
 * 10000,10000.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RegesterUserScreen : MonoBehaviour
{
	/// <summary>
	/// Static reference set in Awake; a later instance replaces it.
	/// </summary>
	public static RegesterUserScreen _obj;	
	private string filterStr = "Reg User";
	private string m_uID ;
	public string m_userName;
	public string link_register_user;
	public string link_badwords = "http://www.wordfilter.example/0mobile/badwords/bn.json";
	public string link_update_score;
	public GameObject  EditButn;
	public GameObject WelcomeText, btn_leaderborad;
	/// <summary>
	/// Words searched for in the name. Each pairs by index with the entry at the same index in
	/// addNaughtyWords, which replaces it, so order and length must stay aligned.
	/// </summary>
	private List<string> BadWords = new List<string>()
	{
		"shit",
		"fuck",
		"asshole",	
		"bitches",
		"bitch",
		"cunt",
		"cock",
		"nigger",
		"bastard",
		"faggot",
		"suck",
		"dick",
		"crap",
		"blows",
		"fag",
		"ass",
		"gay",
		"chut",
		"choot",
		"lund",
		"land" 
	};
	private List<string> addNaughtyWords = new List<string>()
	{
		"shoot",
		"fool",
		"animal",	
		"dogs",
		"dog",
		"corn",
		"rooster",
		"newbie",
		"plaster",
		"piglet",
		"rock",
		"deck",
		"rap",
		"shows",
		"pig",
		"donkey",
		"happy",
		"bhut",
		"bhoot",
		"leaf",
		"leaf"
	};

    void Awake()
	{
		_obj = this;
		Debug.Log("Is player registered  :  "+PlayerPrefs.GetInt("P_REGISTEREDUSER"));
        // Nothing here runs while a name edit is in progress.
        if (!GameManager._obj.b_editName)
        {
			if (Application.loadedLevelName == "MenuScene")
			{
				// The download repeats on menu loads, when online, until a reply with words sets
				// the flag.
				if (!GameManager._obj.m_isBadWordsFetched && ThirdParties.i.IsInternetAvailable())
					StartCoroutine(GetBadwordsList());
				if (PlayerPrefs.GetInt("P_REGISTEREDUSER") == 0)
				{
					// A saved name of three or more characters registers without asking; a shorter
					// one brings the panel on screen for entry.
					if (PlayerPrefs.GetString("m_pname").Length > 2)
                    {
                        GameManager._obj.m_userName = PlayerPrefs.GetString("m_pname");
                        m_RegisterGamer();
					}
					else
						GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
				}
                else
                {
                    ShowUserName();
                    GetComponent<RectTransform>().anchoredPosition = new Vector2(10000, 10000);
                }
                   
			}

            else if (ThirdParties.i.IsInternetAvailable() && PlayerPrefs.GetInt("P_REGISTEREDUSER") == 0 && PlayerPrefs.GetString("m_pname").Length > 2)
            {
                m_RegisterGamer();
            }
        }


	}
    IEnumerator GetBadwordsList()
    {
        WWW _www = new WWW(link_badwords);
        yield return _www;
        if (_www.error != null)
        {
            Debug.Log("Errror  bad words data   :  " + _www.error);
        }
        else
        {
            // Data received Successfully
            if (_www != null)
            {
                var jd = JSON.Parse(_www.text);
                Debug.Log("Success  bad words data   :  " + _www.text);
                // The flag is set only for a non-empty list, so an empty reply leaves the download
                // to be tried again.
                if (jd["Badwords"].Count > 0)
                {
                    GameManager._obj.m_isBadWordsFetched = true;
                    // The downloaded lists are read pairwise by index. A bad word that is already
                    // listed is skipped with its replacement, so the two lists keep their pairing.
                    for (int i = 0; i < jd["Badwords"].Count; i++)
                    {
                        if (BadWords.IndexOf((string)jd["Badwords"][i]) == -1)
                        {
                            BadWords.Add((string)jd["Badwords"][i]);
                            addNaughtyWords.Add((string)jd["Naughtywords"][i]);
                        }
                    }
                }
            }
        }
    }
    // On game's menu display user name
	private void ShowUserName()
	{
		if (Application.loadedLevelName == "MenuScene")
		{
                
                Debug.Log("**************Show name************** " + PlayerPrefs.GetString("m_pname"));
                string welcomeStr = FirstCharToUpper(PlayerPrefs.GetString("m_pname"));
                if (welcomeStr.Length > GameManager._obj.maxNameLength)
                {
                    welcomeStr = welcomeStr.Remove(GameManager._obj.maxNameLength, welcomeStr.Length - GameManager._obj.maxNameLength);
                    welcomeStr += "..";
                }

                // Showing the name also reveals the edit, welcome and leaderboard objects, and
                // only on MenuScene.
                EditButn.SetActive(true);
                WelcomeText.SetActive(true);
                btn_leaderborad.SetActive(true);
                WelcomeText.GetComponent<Text>().text = "Welcome " + FirstCharToUpper(welcomeStr);
		}
	}
	// On start editing the name
	public void HideEnterNameBg()
	{
		GameManager._obj.m_isEnterNameOn = false;
		GetComponent<RectTransform>().anchoredPosition = new Vector2(10000, 10000);
	}
		
	public void EditName()
	{
        GameManager._obj.m_isEnterNameOn = true;
		GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
	}
	// Converting firstChar to Captial
	private string FirstCharToUpper(string input)
	{
		return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(input);
	}
	// On Clicked Continue 
	public  void ContinueGame()
	{
		GameManager._obj.b_editName = false;
		// This call still shows the previously saved name; the filtered one is saved and shown
		// further down.
		ShowUserName();

			string name =  PlayerPrefs.GetString("m_pname");
		// Checking bad words
		for (int _i = 0; _i < BadWords.Count; _i++)
		{
			// Matching is case-sensitive and stops at the first listed word found, and Replace
			// swaps every occurrence of it. For example, "glass" first matches index 15 and
			// becomes "gldonkey". Longer forms are listed before their stems, so they match first.
			if (name.Contains(BadWords[_i]))
			{
                string _bname = BadWords[_i];
                Debug.Log("********************************************" + name);
				name = name.Replace(_bname,addNaughtyWords[_i]);
                int _space = 0;
                // Counts only leading spaces and tabs, stopping at the first other character;
                // three or more turn the whole name into "???".
                for (int _j = 0; _j < name.Length; _j++)
                {
                    if (name[_j] == ' '|| name[_j]=='\t')
                    {
                        _space++;
                        name.Remove(_j);
                        Debug.Log("*************Spacecccc****************** :  " + _space);
                    }
						
                    else
                        break;

                }
                if (_space >= 3)
                    name = "???";
                Debug.Log("<<<<<<<----------    name string   ------->>>>>>>>>>>>>>>>>>>> :  " + name);
				break;
			}
		}
        // The same leading-whitespace check runs for every name, replaced or not: "   bob" with
        // three spaces becomes "???".
        int _space1 = 0;
        for (int _k = 0; _k < name.Length; _k++)
        {
            if (name[_k] == ' ' || name[_k] == '\t')
            {
                _space1++;
                name.Remove(_k);
                Debug.Log("*************Spacecccc****************** :  " + _space1);
            }
			
            else
                break;

        }
        if (_space1 >= 3)
            name = "???";

        GameManager._obj.m_userName = name;
        m_userName = GameManager._obj.m_userName;

		GetComponent<RectTransform>().anchoredPosition = new Vector2(10000, 10000);
		PlayerPrefs.SetString("m_pname",GameManager._obj.m_userName);

		// Display user name
		ShowUserName();
		GameManager._obj.b_editName = false;
		// StartCoroutine runs RegisterUser up to its request before returning, so that method's
		// ShowUserName runs first. The text set below then replaces its title-cased greeting with
		// the name as filtered, cut with three dots.
		m_RegisterGamer();
		string welcomeStr = name;
		if (welcomeStr.Length > GameManager._obj.maxNameLength)
		{
			welcomeStr = welcomeStr.Remove(GameManager._obj.maxNameLength, welcomeStr.Length - GameManager._obj.maxNameLength);
			welcomeStr += "...";
		}
		WelcomeText.GetComponent<Text> ().text = "Welcome "+ welcomeStr;
	}

    // On Submit score
    public void m_SubmitScore()
    {
        // One request each for levels 1, 3 and 5 runs in parallel; they finish in any order and
        // nothing waits on them.
        StartCoroutine(SubmitScore(1));
        StartCoroutine(SubmitScore(3));
        StartCoroutine(SubmitScore(5));
    }

    // GetKey for score request
    private string GetHashKey(float score,string key)
	{
		// Score 0 formats as "0", so the hashed text is "0" followed by the stored key.
		// ASCIIEncoding turns non-ASCII characters into '?'. The SHA-1 digest comes back as 40
		// lowercase hex characters with the dashes removed.
		string m_data = score + key; 
		ASCIIEncoding encoding = new ASCIIEncoding();
		System.Security.Cryptography.SHA1Managed sha1 = new System.Security.Cryptography.SHA1Managed();
		byte[] hash = sha1.ComputeHash(encoding.GetBytes(m_data));
		string m_string = BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
		Debug.Log("str  :  "+m_string);
		return m_string;
	}
	// submit score for each level
	private IEnumerator SubmitScore(int level)
	{
		// Send score to server
		// varify key
		string m_hash_key = GetHashKey(0 , PlayerPrefs.GetString("m_key"));
		// dId
		string m_did = PlayerPrefs.GetString("m_did");
		string m_name = PlayerPrefs.GetString("m_pname");
        // Only a zero score and zero balls are posted, with the saved dId and name.
        string m_score = "0";
        string m_balls = "0";
        Debug.Log("hash  :  " + m_hash_key);
		// Json String format
		JSONObject jsonString = new JSONObject();
		jsonString.AddField("dId",m_did);
		jsonString.AddField("pName",m_name);
		jsonString.AddField("score", m_score);
		jsonString.AddField("ball", m_balls);
		jsonString.AddField("hash",m_hash_key);
		jsonString.AddField("level", level);
		Debug.Log(filterStr + "  link_update_score jsonString: "+ jsonString);
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(jsonString.ToString());
		WWW request = new WWW(link_update_score,pData);
		yield return request;

		if (request.error != null)
		{
			Debug.Log(filterStr + "  update_score   request error: "+request.error);
		}
		else
		{		
			Debug.Log(filterStr + "******************score update success*******************"+request.text);
		}
	}
		
	// Register for Users
	public void m_RegisterGamer()
	{
		StartCoroutine(RegisterUser());
	}//RegisterUser
	// IEnumerator for unique Users

	private IEnumerator RegisterUser()
	{
		// device id
		m_uID = SystemInfo.deviceUniqueIdentifier;
		HideEnterNameBg();
		ShowUserName();
		// Json String format
		JSONObject jsonString = new JSONObject();
		// The device identifier is sent only while no dId is stored; the dId field is then empty.
		if (PlayerPrefs.GetString("m_did") == string.Empty)
		{
			jsonString.AddField("uid",m_uID);
		}
		jsonString.AddField("pName",GameManager._obj.m_userName);
		jsonString.AddField("dId",PlayerPrefs.GetString("m_did"));
		Debug.Log(filterStr + "jsonString--------register  : "+ jsonString.ToString());
		byte[] pData = System.Text.Encoding.UTF8.GetBytes(jsonString.ToString());
		WWW request = new WWW(link_register_user,pData);
		yield return request;
		// IF Request Contains Error
		if (request.error != null)
		{
			Debug.Log(filterStr + "-------------register error--------: "+request.error);

		}
		else
		{		
			Debug.Log(filterStr + "******************registration success*******************"+request.text);
			var jd = JSON.Parse(request.text);
			// Only a true "result" marks the player registered. Errors or false results leave
			// P_REGISTEREDUSER at 0, so Awake tries again on a later load.
			if (jd["result"].AsBool == true)
			{
				// set control to 1
				PlayerPrefs.SetInt("P_REGISTEREDUSER",1);

				// Server key
				string m_key = jd["data"]["key"].Value;
				// dId
				string m_did = jd["data"]["dId"].Value;
				// name
				string m_name = jd["data"]["name"].Value;
				// play keys set
				PlayerPrefs.SetString("m_key",m_key);
				// SubmitScore reads this key and dId back for its hash and device field, so both
				// are saved before m_SubmitScore starts.
				PlayerPrefs.SetString("m_did",m_did);
                GetComponent<RectTransform>().anchoredPosition = new Vector2(10000, 10000);
				// Submit score to server
                m_SubmitScore();
			}

		}
	}
}
