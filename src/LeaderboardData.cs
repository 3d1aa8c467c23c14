/*
 * Runs an online leaderboard split by wicket count (1, 3 or 5). It registers the device with a
 * server, submits the last score and fetches and draws ranks. Start highlights the button for the
 * wicket count just played. Then, online and in the game-over scene only, it either submits the
 * score (when the PlayerPrefs flag says the device is registered) or registers. A successful
 * submit fetches that wicket count's board, and GetLeaderBoard fills the matching cached list and
 * RankData before calling SetLeaderboardData to draw pooled strips and the "You" row. The stored
 * key and device id in PlayerPrefs, GameManager._obj and the static _obj tie the steps together.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System.Security.Cryptography;
using System.Text;
using System;
using System.Globalization;
using DG.Tweening;


public class LeaderboardData : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start rather than Awake, so it is null until this component's Start has run.
	/// </summary>
	public static LeaderboardData _obj;

	//LeaderboardStripArray
	List<GameObject> LeaderboardStripArray;

	/// <summary>
	/// Row prefab; its children 1 to 4 must carry Text components for rank, name, score and balls.
	/// </summary>
	public GameObject m_strip;
	/// <summary>parent leaderboard data</summary>
	public GameObject _parentLeaderboardData;
	/// <summary>your data</summary>
	public GameObject youRank;
	/// <summary>
	/// Children 5, 6 and 7 are the 1, 3 and 5 wicket buttons, each with a Text as its first child.
	/// </summary>
	public Transform buttonsParent;
	public Transform teamLeaderboard;
	public Transform replayBtn;

    public string link_register_user;
    public string link_update_score;
    public string link_get_leaderboard;

	private string m_uID;
	public string m_userName;

	/// <summary>
	/// Set to the number of entries in the last fetched board, whatever its wicket count.
	/// </summary>
	public int TOTAL_PLAYERS;
	/// <summary>
	/// The player's own row per wicket count, filled from data.position[0] of a fetch.
	/// </summary>
	public RankData rank_1_wicket, rank_3_wicket, rank_5_wicket;
	#region rank data

	/// <summary>
	/// Every value is kept as the raw string from the server response.
	/// </summary>
	public struct RankData
	{
		public string m_myRank;
		public string m_myName;
		public string m_myScore;
		public string m_myBalls;
	}

	#endregion

	public struct SetLeaderboradData
	{
		public string s_name;
		public string s_score;
		public string s_balls;
	}

    /// <summary>
    /// Per-wicket caches; an empty list counts as not fetched, so SetWicketWiseLeaderboard fetches
    /// again.
    /// </summary>
    public List<SetLeaderboradData> m_LeaderboardData_1 ,m_LeaderboardData_3 ,m_LeaderboardData_5;
    public GameObject m_leaderboard;

    /// <summary>
    /// Prefix written in front of the network log lines.
    /// </summary>
    private string filterStr = "Telretix";

    /// <summary>
    /// _btnSprite marks the selected wicket button, _btnOriginalSprite restores the others.
    /// </summary>
    public Sprite _btnSprite, _btnOriginalSprite;

	void Awake()
    {
    }

	/// <summary>
	/// Resets all three wicket buttons to the normal sprite and black label, then gives btnImage
	/// the selected sprite and whitens the label matching num. The reset must come first or it
	/// would overwrite the highlight. A num other than 1, 3 or 5 leaves every label black.
	/// </summary>
	void SwapImage(Image[] btnImage, int num)
	{
	
		Image[] btnImage1 = buttonsParent.GetChild(5).GetComponentsInChildren<Image>();
		Image[] btnImage2 = buttonsParent.GetChild(6).GetComponentsInChildren<Image>();
		Image[] btnImage3 = buttonsParent.GetChild(7).GetComponentsInChildren<Image>();

		foreach(Image btn in btnImage1)
		{
			btn.sprite = _btnOriginalSprite;
		}
		foreach(Image btn in btnImage2)
		{
			btn.sprite = _btnOriginalSprite;
		}
		foreach(Image btn in btnImage3)
		{
			btn.sprite = _btnOriginalSprite;
		}
		foreach(Image btn in btnImage)
		{
			btn.sprite = _btnSprite;
		} 

		buttonsParent.GetChild(5).transform.GetChild(0).GetComponent<Text>().color = Color.black;
		buttonsParent.GetChild(6).transform.GetChild(0).GetComponent<Text>().color = Color.black;
		buttonsParent.GetChild(7).transform.GetChild(0).GetComponent<Text>().color = Color.black;

		if(num == 1)
		{
			buttonsParent.GetChild(5).transform.GetChild(0).GetComponent<Text>().color = Color.white;
		}
		else if(num == 3)
		{
			buttonsParent.GetChild(6).transform.GetChild(0).GetComponent<Text>().color = Color.white;
		}
		else if(num == 5)
		{
			buttonsParent.GetChild(7).transform.GetChild(0).GetComponent<Text>().color = Color.white;
		}
	}

	// Use this for initialization
	void Start()
	{  	
		Debug.Log("@@@@@@@@@@@@@@___________________@@@@@@@@@@@@@@@@@@   " +  SystemInfo.deviceUniqueIdentifier);

        if (GameManager._obj.WICKETS_SELECTED == 1)
		{
			SwapImage(buttonsParent.GetChild(5).GetComponentsInChildren<Image>(), 1);
		}
		else if (GameManager._obj.WICKETS_SELECTED == 3)
		{
			SwapImage(buttonsParent.GetChild(6).GetComponentsInChildren<Image>(), 3);
		}
		else if (GameManager._obj.WICKETS_SELECTED == 5)
		{
			SwapImage(buttonsParent.GetChild(7).GetComponentsInChildren<Image>(), 5);
		}

        // Moving child 2 to index 4 shifts children 3 and 4 down one place; indices 5 to 7 are
        // unaffected, so the wicket button lookups still hold.
        buttonsParent.GetChild(2).SetSiblingIndex(4);
		
		m_LeaderboardData_1 = new List<SetLeaderboradData>();
		m_LeaderboardData_3 = new List<SetLeaderboradData>();
		m_LeaderboardData_5 = new List<SetLeaderboradData>();
        
		// SubmitScore sends and hashes this copy, not GAME_SCORE.
		GameManager._obj.GAME_SCORE_NEW = GameManager._obj.GAME_SCORE;
		_obj = this;
		LeaderboardStripArray = new List<GameObject>();

		if (ThirdParties.i.IsInternetAvailable() && Application.loadedLevelName == "GameOverScene")
		{
			// Registering does not submit the score in this path; only an already-registered
			// device submits here.
			if (PlayerPrefs.GetInt("P_REGISTEREDUSER") == 1)
			{
				m_SubmitScore();
			}
			else
			{
				m_RegisterGamer();
			}
		}
		else
		{
			Debug.Log("*************Disable Leader board**************");
			// This local shadows the m_leaderboard field, which stays unset on this path.
			GameObject m_leaderboard = GameObject.Find("Leaderboard");
			if (m_leaderboard && Application.loadedLevelName == "GameOverScene")
			{
				m_leaderboard.SetActive(false);
			}

		}
	}

	/// <summary>
	/// Counts the level's entries, grows the strip pool to at least that many, and shows only the
	/// first m_count strips. The inner check makes the loop add exactly the missing strips: with 4
	/// pooled and 10 entries, 6 are created. When a level has more than 10 entries, this object's
	/// height becomes 33 per extra entry (25 entries gives 15 × 33 = 495). Otherwise the old size
	/// is kept.
	/// </summary>
	void SetGridSize(int level)
	{
		int m_count =0;


		if(level == 1)
		{
			m_count = m_LeaderboardData_1.Count;
		}
		else if(level == 3)
		{
			m_count = m_LeaderboardData_3.Count;
		}
		else if(level == 5)
		{
			m_count = m_LeaderboardData_5.Count;
		}

		for (int i = 0; i < m_count; i++)
		{
			if (LeaderboardStripArray.Count < m_count)
			{
				GameObject tempmenuStrip = Instantiate(m_strip, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				tempmenuStrip.transform.SetParent(_parentLeaderboardData.transform);
				tempmenuStrip.transform.localScale = new Vector3(1, 1, 1);
				LeaderboardStripArray.Add(tempmenuStrip);
			}
		}
		// Only the strips of this level's entries show; the others hold another level's rows.
		for (int i = 0; i < LeaderboardStripArray.Count; i++)
		{
			LeaderboardStripArray[i].SetActive(i < m_count);
		}

		RectTransform gridRect = transform.GetComponent<RectTransform>();

		if (m_count > 10)
		{
			int count = (m_count - 10);
            gridRect.sizeDelta = new Vector2(0, (33 * count));      
		}

	}

	/// <summary>
	/// Offline, only a toast is shown and the highlight is not changed. Online, a cached board is
	/// drawn at once; an empty one is fetched, and GetLeaderBoard draws it once the response
	/// arrives.
	/// </summary>
	public void SetWicketWiseLeaderboard(int num)
	{
		Debug.Log("Wickets :  " + num);

		if (ThirdParties.i.IsInternetAvailable())
		{
			if (num == 1)
			{
				SwapImage(buttonsParent.GetChild(5).GetComponentsInChildren<Image>(), 1);

				if (m_LeaderboardData_1.Count > 0)
				{
					SetLeaderboardData(m_LeaderboardData_1, 1);
				}
				else
				{
					m_GetLeaderBoard(1);
				}
			}
			else if (num == 3)
			{
				SwapImage(buttonsParent.GetChild(6).GetComponentsInChildren<Image>(), 3);

				if (m_LeaderboardData_3.Count > 0)
				{
					SetLeaderboardData(m_LeaderboardData_3,3);
				}
				else
				{
					m_GetLeaderBoard(3);
				}
			}
			else if (num == 5)
			{
				SwapImage(buttonsParent.GetChild(7).GetComponentsInChildren<Image>(), 5);

				if (m_LeaderboardData_5.Count > 0)
				{
					SetLeaderboardData(m_LeaderboardData_5, 5);
				}
				else
				{
					m_GetLeaderBoard(5);
				}
			}
		}
		else
		{
			ThirdParties.i.ShowToastMessage("Check Internet Connection");
		}
	}

	/// <summary>
	/// SetGridSize must run first so that a strip exists for every index i. The rank column is the
	/// list position plus one, not a server rank. After the rows, the "You" row is filled from the
	/// level's RankData, and the level's BEST_SCORE entry is raised when the parsed score is
	/// higher. An empty or non-numeric score leaves it unchanged. The final block places the panel
	/// for the current scene.
	/// </summary>
	public void SetLeaderboardData(List<SetLeaderboradData> m_LeaderboardData,int level)
	{
		SetGridSize(level);

		for (int i = 0; i < m_LeaderboardData.Count; i++)
		{
			LeaderboardStripArray[i].transform.GetChild(1).gameObject.GetComponent<Text>().text = (i + 1).ToString(); //Rank
			string name = m_LeaderboardData[i].s_name;
			// Names are title-cased and then cut at maxNameLength: a 20-character name keeps its
			// first 15 characters plus "...", 18 in all.
			name = FirstCharToUpper(name);
			if (name.Length > maxNameLength)
			{
				name = name.Remove(maxNameLength, name.Length - maxNameLength);
				name += "...";
			}

			LeaderboardStripArray[i].transform.GetChild(2).gameObject.GetComponent<Text>().text = name;
			LeaderboardStripArray[i].transform.GetChild(3).gameObject.GetComponent<Text>().text = m_LeaderboardData[i].s_score;
			LeaderboardStripArray[i].transform.GetChild(4).gameObject.GetComponent<Text>().text = m_LeaderboardData[i].s_balls;
		}

        string rank = string.Empty;
        string score = string.Empty;
        string balls = string.Empty;


        if (level == 1)
        {
            rank = rank_1_wicket.m_myRank;
            score = rank_1_wicket.m_myScore;
            balls = rank_1_wicket.m_myBalls;

            // GetFloat gives 0 for a missing key, so the first positive score parsed is stored.
            float oldScore = PlayerPrefs.GetFloat("BEST_SCORE_1");
            if (float.TryParse(score, out float newScore) && newScore > oldScore)
            {
                PlayerPrefs.SetFloat("BEST_SCORE_1", newScore);
            }
        }

        else if (level == 3)
        {
            rank = rank_3_wicket.m_myRank;
            score = rank_3_wicket.m_myScore;
            balls = rank_3_wicket.m_myBalls;

            float oldScore = PlayerPrefs.GetFloat("BEST_SCORE_3");
            if (float.TryParse(score, out float newScore) && newScore > oldScore)
            {
                PlayerPrefs.SetFloat("BEST_SCORE_3", newScore);
            }
        }
        else if (level == 5)
        {
            rank = rank_5_wicket.m_myRank;
            score = rank_5_wicket.m_myScore;
            balls = rank_5_wicket.m_myBalls;

            float oldScore = PlayerPrefs.GetFloat("BEST_SCORE_5");
            if (float.TryParse(score, out float newScore) && newScore > oldScore)
            {
                PlayerPrefs.SetFloat("BEST_SCORE_5", newScore);
            }
        }

        //YOUR SCORE
        youRank.transform.GetChild(0).gameObject.GetComponent<Text>().text = rank;
        youRank.transform.GetChild(1).gameObject.GetComponent<Text>().text = "You";
		youRank.transform.GetChild(2).gameObject.GetComponent<Text>().text = score;
		youRank.transform.GetChild(3).gameObject.GetComponent<Text>().text = balls;

		if (Application.loadedLevelName == "MenuScene")
		{
			GameManager._obj.b_isLeaderboardOn = true;
			ThirdParties.i.HideBanner();
			// When reached from GetLeaderBoard in the menu scene, this runs after that method's
			// (0, 0) placement, so the panel ends at y 228.
			m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 228);
		}


		if (Application.loadedLevelName == "GameOverScene")
		{
			buttonsParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(222, 213);
			teamLeaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(-185, 137);
		}

	}


	/// <summary>
	/// Names longer than this are shortened in SetLeaderboardData.
	/// </summary>
	public int maxNameLength = 15;

	/// <summary>
	/// ToTitleCase capitalises every word with the current culture's rules, so "john smith" becomes
	/// "John Smith"; words that are all capitals are left as they are.
	/// </summary>
	string FirstCharToUpper(string input)
	{
		return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(input);
	}

	public void m_RegisterGamer()
	{
		StartCoroutine(RegisterUser());
	}

	/// <summary>
	/// Posts the device id and the stored player name. When result is true it sets the registered
	/// flag and stores the key and dId that SubmitScore and GetLeaderBoard read later, then hides
	/// the EnterName object. On a network error or a false result nothing is stored, so the next
	/// Start in the game-over scene registers again.
	/// </summary>
	IEnumerator RegisterUser()
	{
		m_uID =  SystemInfo.deviceUniqueIdentifier;
		Debug.Log("m_uID    :    " + m_uID);
		m_userName = PlayerPrefs.GetString("m_pname");

		JSONObject jsonString = new JSONObject();
		jsonString.AddField("uid", m_uID);
		jsonString.AddField("pName", m_userName);
		Debug.Log(filterStr + "jsonString--------register  : " + jsonString.ToString());
		byte[] pData = Encoding.UTF8.GetBytes(jsonString.ToString());
		var request = new WWW(link_register_user, pData);

		// Suspends the coroutine until the response or an error arrives.
		yield return request;

		if (request.error != null)
		{
			Debug.Log(filterStr + "-------------register error--------: " + request.error);
		}
		else
		{
			Debug.Log(filterStr + "******************registration success*******************");
			var jd = JSON.Parse(request.text);

			if (jd["result"].AsBool)
			{
				PlayerPrefs.SetInt("P_REGISTEREDUSER", 1);
				string m_key = jd["data"]["key"].Value;
				string m_did = jd["data"]["dId"].Value;
				string m_name = jd["data"]["name"].Value;

				PlayerPrefs.SetString("m_key", m_key);
				PlayerPrefs.SetString("m_did", m_did);


				GameObject m_login = GameObject.Find("EnterName");
				if (m_login)
				{
					m_login.SetActive(false);
				}
			}

		}

	}




	public void m_SubmitScore()
	{
		// GameObject.Find only returns active objects; if none is found, GetLeaderBoard caches the
		// data but draws nothing.
		m_leaderboard = GameObject.Find("Leaderboard");
		StartCoroutine(SubmitScore());
	}

	/// <summary>
	/// Sends the device id, name, score, balls faced, wicket count and a hash of the score with the
	/// stored key. Errors are only logged. On success the board for the same wicket count is
	/// fetched.
	/// </summary>
	IEnumerator SubmitScore()
	{
		string m_hash_key = GetHashKey(GameManager._obj.GAME_SCORE_NEW, PlayerPrefs.GetString("m_key"));
		string m_did = PlayerPrefs.GetString("m_did");
		string m_name = PlayerPrefs.GetString("m_pname");
		string m_score = GameManager._obj.GAME_SCORE_NEW.ToString();
		string m_balls = GameManager._obj.BALLS_FACED.ToString();

		JSONObject jsonString = new JSONObject();
		jsonString.AddField("dId", m_did);
		jsonString.AddField("pName", m_name);
		jsonString.AddField("score", m_score);
        jsonString.AddField("ball", m_balls);
		jsonString.AddField("hash", m_hash_key);
		jsonString.AddField("level", GameManager._obj.WICKETS_SELECTED);
		

		Debug.Log(filterStr + "  link_update_score jsonString: " + jsonString);
		byte[] pData = Encoding.UTF8.GetBytes(jsonString.ToString());
		var request = new WWW(link_update_score, pData);

		yield return request;

		if (request.error != null)
		{
			Debug.Log(filterStr + "  update_score   request error: " + request.error);
		}
		else
		{
			Debug.Log(filterStr + "******************score update success*******************" + request.text);
			m_GetLeaderBoard(GameManager._obj.WICKETS_SELECTED);
		}
	}

	public void m_GetLeaderBoard(int level)
	{
		StartCoroutine(GetLeaderBoard(level));
	}

	/// <summary>
	/// Shows a preloader, clears the level's cache, posts the device id and level, and hides the
	/// preloader whatever the outcome. On result true it rebuilds the list in server order from
	/// data.leaderboard and reads the player's row from data.position[0]. It then places the panel
	/// and draws the level when m_leaderboard is set. A level other than 1, 3 or 5 stores and draws
	/// nothing. After a failed request the cache stays empty, so the next selection fetches again.
	/// </summary>
	IEnumerator GetLeaderBoard(int Level)
	{

		GameManager._obj.ShowPreloader("Global Leaderboard", "Fetching Leaderboard Data");
		if (Level == 1)
		{
			m_LeaderboardData_1 = new List<SetLeaderboradData>();
		}
		else if (Level == 3)
		{
			m_LeaderboardData_3 = new List<SetLeaderboradData>();
		}
		else if (Level == 5)
		{
			m_LeaderboardData_5 = new List<SetLeaderboradData>();
		}

		string m_dId = PlayerPrefs.GetString("m_did");

		JSONObject jsonString = new JSONObject(JSONObject.Type.OBJECT);
		jsonString.AddField("dId", m_dId);
		jsonString.AddField("level", Level);

		Debug.Log(filterStr + "   link_get_leaderboard jsonString: " + jsonString);
		byte[] pData = Encoding.UTF8.GetBytes(jsonString.ToString());
		var request = new WWW(link_get_leaderboard, pData);

		yield return request;

		GameManager._obj.HidePreloader();

		if (request.error != null)
		{
			Debug.Log(filterStr + "    get_leaderboard  request error: " + request.error);
		}
		else
		{
			// Clearing again after the response means that when two fetches for one level overlap,
			// only the later response's rows remain instead of both sets being appended.
			if (Level == 1)
			{
				m_LeaderboardData_1 = new List<SetLeaderboradData>();
			}
			else if (Level == 3)
			{
				m_LeaderboardData_3 = new List<SetLeaderboradData>();
			}
			else if (Level == 5)
			{
				m_LeaderboardData_5 = new List<SetLeaderboradData>();
			}

			Debug.Log(filterStr + "    ******************get_leaderboard success*******************" + request.text);
			var jd = JSON.Parse(request.text);

			if (jd["result"].AsBool)
			{
				int m_length = jd["data"]["leaderboard"].Count;
                TOTAL_PLAYERS = m_length;

				Debug.Log("name\t\t Score");

				for (int i = 0; i < m_length; i++)
				{
					string s_name = jd["data"]["leaderboard"][i]["name"].Value;
					string s_score = jd["data"]["leaderboard"][i]["highscore"].Value;
                    string s_balls = jd["data"]["leaderboard"][i]["balls"].Value;


					if (Level == 1)
					{
						m_LeaderboardData_1.Add(new SetLeaderboradData { s_name = s_name, s_score = s_score ,s_balls = s_balls});
						Debug.Log("Success sssssssssssssss    " + m_LeaderboardData_1.Count);
					}
					else if (Level == 3)
					{
						m_LeaderboardData_3.Add(new SetLeaderboradData { s_name = s_name, s_score = s_score , s_balls = s_balls});
					}
					else if (Level == 5)
					{
						m_LeaderboardData_5.Add(new SetLeaderboradData { s_name = s_name, s_score = s_score, s_balls = s_balls});
					}

					Debug.Log(s_name + "\t\t" + s_score);
				}


				#region u_rank
				if (Level == 1)
				{
					rank_1_wicket.m_myRank = jd["data"]["position"][0]["rank"].Value;
					rank_1_wicket.m_myName = jd["data"]["position"][0]["name"].Value;
					rank_1_wicket.m_myScore = jd["data"]["position"][0]["highscore"].Value;
                    rank_1_wicket.m_myBalls = jd["data"]["position"][0]["balls"].Value;

					// GetInt defaults to 0, and the cast truncates, so a highscore of "57.8" is
					// stored as 57.
					if (float.TryParse(rank_1_wicket.m_myScore, out float best) && best > PlayerPrefs.GetInt("wickets_1"))
					{
						PlayerPrefs.SetInt("wickets_1", (int)best);
					}
				}
				else if (Level == 3)
				{
					rank_3_wicket.m_myRank = jd["data"]["position"][0]["rank"].Value;
					rank_3_wicket.m_myName = jd["data"]["position"][0]["name"].Value;
					rank_3_wicket.m_myScore = jd["data"]["position"][0]["highscore"].Value;
                    rank_3_wicket.m_myBalls = jd["data"]["position"][0]["balls"].Value;

					if (float.TryParse(rank_3_wicket.m_myScore, out float best) && best > PlayerPrefs.GetInt("wickets_3"))
					{
						PlayerPrefs.SetInt("wickets_3", (int)best);
					}
				}
				else if (Level == 5)
				{
					rank_5_wicket.m_myRank = jd["data"]["position"][0]["rank"].Value;
					rank_5_wicket.m_myName = jd["data"]["position"][0]["name"].Value;
					rank_5_wicket.m_myScore = jd["data"]["position"][0]["highscore"].Value;
                    rank_5_wicket.m_myBalls = jd["data"]["position"][0]["balls"].Value;

					if (float.TryParse(rank_5_wicket.m_myScore, out float best) && best > PlayerPrefs.GetInt("wickets_5"))
					{
						PlayerPrefs.SetInt("wickets_5", (int)best);
					}
				}
				#endregion

				// Only m_SubmitScore assigns this field.
				if (m_leaderboard)
				{

					if (Application.loadedLevelName == "GameOverScene")
					{
						buttonsParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(222, 213);
						teamLeaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(-185, 137);
					}
					else if (Application.loadedLevelName == "MenuScene")
					{
						Debug.Log("**************************************");
						GameManager._obj.b_isLeaderboardOn = true;
						ThirdParties.i.HideBanner();
						m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0);
					}

					if (_obj != null)
					{
						if (Level == 1)
						{
							SetLeaderboardData(m_LeaderboardData_1, Level);
						}
						else if (Level == 3)
						{
							SetLeaderboardData(m_LeaderboardData_3, Level);
						}
						else if (Level == 5)
						{
							SetLeaderboardData(m_LeaderboardData_5, Level);
						}
					}
				}

			}
		}
	}

	/// <summary>
	/// Clears the leaderboard flag, shows the banner again only when isBannerActiveOutgame is 1,
	/// and moves the panel to x 1100. Because the panel is not deactivated, strips and caches are
	/// kept for the next display.
	/// </summary>
	public void HideLeaderboard()
	{

		GameManager._obj.b_isLeaderboardOn = false;
		if (ThirdParties.i.isBannerActiveOutgame == 1)
		{
			ThirdParties.i.ShowBanner();
		}
		m_leaderboard.GetComponent<RectTransform>().anchoredPosition = new Vector2(1100f, 0f);
	}

	/// <summary>
	/// Appends the key to the score text, ASCII-encodes it, takes SHA-1 and returns 40 lowercase
	/// hex characters without dashes. float.ToString follows the current culture, so a fractional
	/// score uses that culture's decimal separator. Non-ASCII characters in the key become '?'
	/// before hashing.
	/// </summary>
	string GetHashKey(float score, string key)
	{
		string m_data = score.ToString() + key;
		Debug.Log("m_data  :  " + score.ToString());
		ASCIIEncoding encoder = new ASCIIEncoding();
		SHA1Managed sha1 = new SHA1Managed();
		byte[] encryptedBytes = sha1.ComputeHash(encoder.GetBytes(m_data));
		String str = BitConverter.ToString(encryptedBytes).Replace("-", String.Empty).ToLowerInvariant();
		Debug.Log("str  :  " + str);
		return str;
	}
}
