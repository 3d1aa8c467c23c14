/*
 * Holds game-wide state in one instance that survives scene loads, reached by the other scene
 * scripts through the static _obj field. On wake it picks night mode from the clock, loads the
 * saved total score and starts ads. Achievement helpers turn score and streak counts into reports
 * through ThirdParties. Update maps the Escape key to a back action per scene, closing the topmost
 * open overlay before navigating, pausing or offering to quit.
 */
using UnityEngine;
using System;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Set by the first instance to wake; any later instance destroys its own GameObject, so the
	/// values read here come from that first one.
	/// </summary>
	public static GameManager _obj;
	public string SELECTED_TEAM = string.Empty;
	public int GAME_SCORE = 0;
	public Vector2 SCREEN_SIZE = Vector3.zero;
	public int WICKETS_SELECTED = 1;
	public int BALL_NUMBER = 0;
	public bool b_IsLoaderShown = false;
	public bool b_isGamePaused = false;
	public int TOTAL_GAME_SCORE = 0;
	public bool b_nightMode = false;
	public bool b_updateShown = false;
	public int gamePlayCount = 0;
	public bool b_installApp = false;
	
	public bool b_isSaveMeScreen = false;
	public Sprite nightBg;
	
	public string TEAM_NAME = string.Empty;
	/// <summary>
	/// Ascending star thresholds for 1, 3 and 5 wickets; GameOver counts how many of them a score
	/// reaches to rate the game.
	/// </summary>
	public int[] WICKET_STAR_1 = new int[5]{10,25,50,100,150};
	public int[] WICKET_STAR_3 = new int[5]{30,75,150,300,450};
	public int[] WICKET_STAR_5 = new int[5]{50,125,250,500,1050};
	
	public int GAME_SCORE_NEW = 0;
	public bool b_isLeaderboardOn = false;
		
	public string CURRENT_SCREEN = string.Empty;
	
	public int BALLS_FACED = 0;
	public int saveMeWickets = 1;
	public string currentPkgID = string.Empty;
	public bool b_editName = false;
	public bool m_isBadWordsFetched = false;
	public bool m_isEnterNameOn = false;
	
	public int SCORE_LIMIT = 100;
	public bool b_isRatePopupShown = false;
	public bool b_isRateMyAppOn = false;
	public int playCount = 0;
	
	public string m_userName = string.Empty;
	
	public int maxNameLength = 12;
	
	void Awake()
	{
		DateTime now = System.DateTime.Now;	
		
		// Night covers 18:00 through 06:59, because any hour from 0 to 6 or from 18 up matches.
		// This runs before the singleton check, so a duplicate instance also swaps the background
		// before it is destroyed.
		if(now.Hour >= 18 || (now.Hour >= 0 && now.Hour <= 6))
		{
			b_nightMode = true;
			GameObject bg = GameObject.Find( "mainBG");
			bg.GetComponent<SpriteRenderer>().sprite = nightBg; 
		}
		
		// GetInt gives 0 when the key was never saved.
		TOTAL_GAME_SCORE = PlayerPrefs.GetInt("TOTAL_GAME_SCORE");
		/** Singleton code **/
		if (_obj) 
		{
			Destroy(this.gameObject);
		}
		else
		{
			_obj = this;
			DontDestroyOnLoad (this);
		}
		/** End Of Singleton Code **/
		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		
	}
	
	public void ACH_HattrickFour(int count)
	{
		// Only counts of exactly 3 and 6 report; any other count, such as 4 or 7, does nothing.
		if(count == 3)
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_HATTRICK_FOURS","Hat Trick - Fours",20);
		else if(count == 6)
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_DOUBLE_HATTRICK_FOURS","Double Hat Trick - Fours",40);
	}
	
	
	public void ACH_HattrickSix(int count)
	{
		if(count == 3)
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_HATTRICK_SIXES","Hat Trick - Sixes",20);
		else if(count == 6)
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_DOUBLE_HATTRICK_SIXES","Double Hat Trick - Sixes",40);
	}
	
	public void ACH_25Fours()
	{
		ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_25_FOURS","25+ Fours",40);
	}
	
	public void ACH_25Sixes()
	{
		ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_25_SIXES","25+ Sixes",40);
	}
	
	public void ACH_SingleWicketScore(int score)
	{
		// Matches 100 to 105 instead of exactly 100, so a score that steps past 100 by up to five
		// still reports; 104 reports and 106 does not.
		if(score > 99 && score <= 105)
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_SINGLE_WICKET_CENTURY","Century on a Single Wicket",40);
	}
	
	public void ACH_GameScore()
	{
		// Each band spans a hundred mark plus five, and the else-if chain reports at most one band
		// per call; a score of 203 reports only the double ton.
		if(GAME_SCORE > 99 && GAME_SCORE <= 105)
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_CENTURY","Century of Score",40);
		else if(GAME_SCORE > 199 && GAME_SCORE <= 205)
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_DOUBLE_TON","Double Ton of Score",80);
		else if(GAME_SCORE > 299 && GAME_SCORE <= 305)
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_TRIPLE_TON","Triple Ton of Score",120);
		else if(GAME_SCORE > 399 && GAME_SCORE <= 405)
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_QUAD_TON","Quad Ton of Score",160);
	    else if(GAME_SCORE > 499 && GAME_SCORE <= 505)
			ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_FIVE_TON","Five Ton of Score",200);
	}
	
	public void ACH_TotalScore()
	{
		ThirdParties.i.ReportAchievements("ACHIEVEMENT_ID_MASTER_BLASTER","Master Blaster",200);
	}
	
	void Update()
	{
		// Escape is the Android back button in Unity. Each branch closes the first open overlay it
		// finds and returns, so one press undoes one layer.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(Application.loadedLevelName == "GameOverScene")
			{
				if(b_isRateMyAppOn){
					RateMyApp.Instance.RemindLater();
					return;
				}
				if(ButtonHandler._obj.b_isMoreGamesOn){
					ButtonHandler._obj.HideScrollView();
					return;
				}
				
				Application.LoadLevel("MenuScene");
			}else if(Application.loadedLevelName == "IND" || Application.loadedLevelName == "AUS" || Application.loadedLevelName == "ENG" || Application.loadedLevelName == "NZ" || Application.loadedLevelName == "SL" || Application.loadedLevelName == "SA" || Application.loadedLevelName =="WI" || Application.loadedLevelName =="PAK")
			{
				// In any team gameplay scene, back on the save-me screen stops sound and goes to
				// game over; otherwise it toggles pause through PlayerController.
				if(b_isSaveMeScreen)
				{
					SoundManagaer._obj.StopAllSounds();
					Application.runInBackground = false;
					b_installApp = false;
					Application.LoadLevel("GameOverScene");
					return;
				}
				if(!b_isGamePaused)
					PlayerController._obj.PauseGame();
				else
					PlayerController._obj.ResumeGame();
			}else if(Application.loadedLevelName == "MatchSelection")
			{
                if(ButtonHandler._obj.b_isMoreGamesOn){
					ButtonHandler._obj.HideScrollView();
					return;
				}
				
                ButtonHandler._obj.LoadPrevScene("TeamSelection");
			}else if(Application.loadedLevelName == "TeamSelection")
			{
				if(ButtonHandler._obj.b_isMoreGamesOn){
					ButtonHandler._obj.HideScrollView();
					return;
				}
				
				ButtonHandler._obj.LoadPrevScene("MenuScene");
			}else if(Application.loadedLevelName == "MenuScene")
			{
				if(b_isLeaderboardOn)
				{
					LeaderboardData._obj.HideLeaderboard();
					return;
				}
				
				if(ButtonHandler._obj.b_isMoreGamesOn){
					ButtonHandler._obj.HideScrollView();
					return;
				}
				
				if(m_isEnterNameOn)
				{
					RegesterUserScreen._obj.HideEnterNameBg();
					return;
				}
				
				// A loaded interstitial takes the back press, so the quit alert appears only when
				// no ad is ready.
				if(ThirdParties.i.b_isInterstitialLoaded)
				{
					ThirdParties.i.ShowInterstitial();
					return;	
				}
				EtceteraAndroid.showAlert("Exit Game?","Are you sure?","Quit","Cancel");
			}
		}
	}
	public void ShowPreloader(string title,string _msg){
		EtceteraAndroid.showProgressDialog(title,_msg );
		// Closes the dialog after 15 seconds even if HidePreloader is never called; Invoke runs on
		// scaled time, so this timer stalls while timeScale is 0.
		Invoke("HidePreloader",15.0f);
	}
	
	public void HidePreloader(){
		EtceteraAndroid.hideProgressDialog();
	}
	
	public void SetEvents(){
		
	}
	
	public void ResetOnReplay()
	{
		GAME_SCORE = 0;
	}
	
	public void PauseGame()
	{
		// Zero freezes scaled time, physics and Invoke timers; the value carries over scene loads
		// until ResumeGame or another script sets it back.
		Time.timeScale = 0;
	}
	
	public void ResumeGame()
	{
		Time.timeScale = 1;
	}
}
