/*
 * Runs a one-tap batting game, in which a ball is bowled on a repeating timer and a tap while it
 * is in a window of x positions plays a shot. The ball's x position at the tap picks a Six, Three
 * or Two shot, and the hit is carried out once the ball passes x -4.015. UpdateScore keeps runs,
 * wickets, the best score and milestones, and it starts game over, which may offer a save-me
 * screen through a video ad or an install option. Per-game state is shared through the
 * GameManager._obj, ThirdParties.i and SoundManagaer._obj singletons. Pausing freezes
 * Time.timeScale and sets GameManager's paused flag, which Update checks every frame.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerController : MonoBehaviour {



	/// <summary>
	/// Static handle to the controller, assigned in Awake once the scene objects have been looked
	/// up.
	/// </summary>
	public static PlayerController _obj;
	private Animator animator;
	public Text wicket_text;
	public GameObject[] saveMeButtons;
	public GameObject SaveMeScreen;
	public GameObject ScoreBoard;
	public GameObject[] ballObject_Bowl;
	private GameObject ballInstance_Bowl;
	public GameObject ballObject_Bat;
	private GameObject gameBg;
	public GameObject scoreText;
	public GameObject bestScoreText;
	public GameObject wicketsLeftText;
	public GameObject HighScore_popup;
	public GameObject pauseScreen;
	public GameObject SoundHandler;
	public GameObject RunsText;
	public GameObject SlideBanner;
	public GameObject tapToplay;
	public GameObject[] Fireworks;
	private GameObject fireworksContaner;

	/// <summary>
	/// value accumulates the catching hand's swing and bounces between minValue (0) and maxValue.
	/// It starts at 0 with direction -1, so the first frame gives -0.15 and flips the direction to
	/// +1. From there it takes about 200 frames at 0.15 to pass 30 and flip back. The step is per
	/// frame, not per second.
	/// </summary>
	private float value;
	private float minValue ;
	private float maxValue = 30 ;
	private float RotationSpeed = 0.15f;
	private int direction = -1;
	private bool b_GameResumed = true;
	private bool b_CanPlayShot = true;
	private GameObject CatchingHand;
	/// <summary>
	/// Set when a wicket falls in UpdateScore and cleared by ThrowBall. The hand only swings while
	/// it is false.
	/// </summary>
	public bool b_isCaught = false;
	private string BallHitType = string.Empty;
	private bool b_isResuming;
	private bool b_GamePause;
	private bool b_ShotPlayed;
	private bool b_IsGameOver;
	private bool b_isHighScoreshowed;
	private bool b_isPopUp;
	private bool b_HitAnimPlayed;
	private bool b_isGameStarted ;
	public int TEMP_SCORE;
	public float Ball_Pitch_Time = 0f;
    public GameObject Runs_container_new;

	/// <summary>
	/// Time.time at the moment the ball was spawned. Update subtracts it at the tap to get
	/// Ball_Hit_Time in seconds.
	/// </summary>
	private float Ball_Throw_Time = 0f;
	private float Ball_Hit_Time = 0f;
	public float  Ball_Hit_Lower_Bound;
	public float Ball_Hit_Upper_Bound;
	public int Ball_Number =0;
	private float Ball_Distance ;
	private int GAME_SCORE;
	private int WICKETS_FALLEN;
	private Vector2 perfectHItTime;
	private bool b_IsBallAppered ;
	/// <summary>
	/// Reset to -1 at each tap. The swing animation starts once the bowled ball's x reaches it.
	/// </summary>
	private float ShotRange =0 ;
	public int SIX_COUNT =0 ;
	public int FOUR_COUNT =0 ;
	public int TOTAL_SIX_COUNT =0 ;
	public int TOTAL_FOUR_COUNT =0 ;
	/// <summary>
	/// Vertical forces for the batted ball. HitBall picks one entry at random for the shot type and
	/// always pairs it with an x force of 1000.
	/// </summary>
	private int[] sixHitYForce = {480,520,560,600,640,680,720,760};
	private int[] ThreeHitYForce = {300,340,380,420,450};
	private int[] TwoHitYForce ={0,40,80,120,160,200,240,270};

	/// <summary>
	/// x windows for the three shot types, filled in by SetUpperAndLowerBound for the current
	/// Ball_Number before each tap is judged.
	/// </summary>
	private float Ball_minX_Six ;
	private float Ball_maxX_Six;

	private float Ball_maxX_Three ;
	private float Ball_minX_Three ;

	private float Ball_maxX_Two ;
	private float Ball_minX_Two ;

	/// <summary>
	/// Last score bucket seen: range uses buckets of 10 (FlashScore) and range1 uses buckets of 50
	/// (CheckMileStones).
	/// </summary>
	private int range=0;
	private int range1=0;
	/// <summary>
	/// Counts game overs. ShowGameOver offers the save-me screen only when this is 1, and OnSaveMe
	/// does not reset it.
	/// </summary>
	private int saveMeCount = 0;
	/// <summary>
	/// Wickets handed back by a watched video. ShowGameOver sets it and ShowVideoAds passes it to
	/// OnSaveMe.
	/// </summary>
	private int wicketsOnSave = 1;

	/// <summary>
	/// Single characters of GAME_SCORE, written by SetRunsOnScoreBoard. Digits beyond the current
	/// length keep old values but are not read.
	/// </summary>
	private string FirstDigit;
	private string SecondDigit;
	private string ThirdDigit;
	private string FourthDigit;
	private string FifthDigit;
	private string SixthDigit;
	private string LeaderBoardID;

    private GameObject SixAnim;
	private GameObject FourAnim;
	private GameObject HandPosition;

	void Awake()
	{
		// Clears the per-game ball counter and the paused flag, and counts this play in
		// GameManager before anything else reads them.
		GameManager._obj.BALLS_FACED = 0;
		GameManager._obj.gamePlayCount++;
		GameManager._obj.playCount++;
		GameManager._obj.b_isGamePaused = false;
		 
		SixAnim = GameObject.Find ("SIX_TXT");
		FourAnim = GameObject.Find ("FOUR_TXT");
		CatchingHand = GameObject.Find ("Wicket_hand");
		HandPosition = GameObject.Find ("arrow");

		// On a 4:3 screen the orthographic size is raised to 5.7, which shows more of the world
		// vertically.
		if(AspectRatio.GetAspectRatio(new Vector2 (Screen.width,Screen.height)) == new Vector2(4,3))
		{
			Camera.main.orthographicSize = 5.7f;
		}
		// World position of the top-right screen corner. It must be taken after the camera size
		// change above, because the runs containers below are placed from it.
		GameManager._obj.SCREEN_SIZE  = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width,Screen.height));

		if(SixAnim)
		{			
			SixAnim.SetActive(false);
		}
		if (FourAnim) 
		{
			FourAnim.SetActive(false);
		}
		fireworksContaner = GameObject.Find ("FireworksPosition");
		// Fireworks spawn at this container, so ShowFireWorks always uses y = 3.
		fireworksContaner.transform.position = new Vector3(fireworksContaner.transform.position.x,3f,0f);

		if(GameManager._obj.b_nightMode)
		{
			GameObject bg = GameObject.Find("inGameBg");
			bg.GetComponent<SpriteRenderer>().sprite = GameManager._obj.nightBg;
		}
		tapToplay.transform.DOMoveY (0f, 0.5f).SetEase (Ease.OutBack);
		_obj = this;
		if (ThirdParties.i.isBannerActiveIngame == 0) {
			ThirdParties.i.HideBanner ();
		} else {
			ThirdParties.i.ShowBanner ();
		}
		// Hands the sound manager this scene's sound button, then refreshes that button's state.
		SoundManagaer._obj.soundHandler = SoundHandler;
		SoundManagaer._obj.toggleSoundButton();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Frame rate affects the hand swing, because Update rotates the hand by a fixed step each
		// frame.
		Application.targetFrameRate = 300;

        GameObject runsContaner = GameObject.Find("Runs_container");

        // Both runs containers sit at the right screen edge. The arrow is then placed 2.5 units to
        // its left.
        runsContaner.transform.position = new Vector3(GameManager._obj.SCREEN_SIZE.x , 0f,0f);
        Runs_container_new.transform.position = new Vector3(GameManager._obj.SCREEN_SIZE.x, 0f, 0f);

		if(HandPosition)
		{			
			HandPosition.transform.position = new Vector3(runsContaner.transform.position.x-2.5f,HandPosition.transform.position.y,0);
		}
	}

	void Start () 
	{
       // An interstitial is requested only when the remote frequency setting is exactly 1.
       if (ThirdParties.i.interstitialFrequency == 1)
        {
            ThirdParties.i.RequestInterstitial();
        }
		ThirdParties.i.FlurryEvents("Play Clicked");
		ThirdParties.i.GA_LogScreen("Play Clicked");

		// Score limit and leaderboard follow the wicket mode. A value other than 1, 3 or 5 leaves
		// LeaderBoardID null and SCORE_LIMIT unchanged.
		if(GameManager._obj.WICKETS_SELECTED == 1)
		{
			GameManager._obj.SCORE_LIMIT = ThirdParties.i.wicket1Limit;
			LeaderBoardID = "LEADERBOARD_ID_1_WICKET";
		}
		else if(GameManager._obj.WICKETS_SELECTED == 3)
		{
			GameManager._obj.SCORE_LIMIT = ThirdParties.i.wicket3Limit;
			LeaderBoardID = "LEADERBOARD_ID_3_WICKETS";

		}
		else if(GameManager._obj.WICKETS_SELECTED == 5)
		{
			GameManager._obj.SCORE_LIMIT = ThirdParties.i.wicket5Limit;
			LeaderBoardID = "LEADERBOARD_ID_5_WICKETS";
		}
		animator = GetComponent<Animator>();
        // Puts the animator in playback mode until the first tap calls StopPlayback.
        animator.StartPlayback ();
		// A zero update fills in the score, best score and wickets-left texts without changing any
		// totals.
		UpdateScore (0, 0);
	}
	


    void Update () 
	{
		// Skips exactly one frame after ResumeGame, so input in that frame is not read as a tap.
		if(b_isResuming)
		{
			b_isResuming = !b_isResuming;
			return;
		}
		if(GameManager._obj.b_isGamePaused)
		{
			return;
		}
		if(b_IsGameOver || b_isPopUp)
		{
			return;
		}
		// The hand swings only after the first tap and until a wicket falls.
		if(CatchingHand && !b_isCaught  && b_isGameStarted)
		{
			CatchingHand.transform.rotation=Quaternion.Euler(0,0,CatchingHand.transform.rotation.eulerAngles.z- RotationSpeed*direction);
			value += RotationSpeed * direction;
			if (value < minValue || value > maxValue)
			{
				direction *=-1;
			}
		}


		if (Input.GetKeyDown (KeyCode.Mouse0) && b_CanPlayShot  ) 
		{
			// The first tap only starts the match: the first ball comes after 2 s, and then one
			// ball every 3.5 s.
			if(!b_isGameStarted)
			{				
				animator.StopPlayback ();
				b_isGameStarted = true;
				tapToplay.transform.DOMoveY (-15f, 0.5f).SetEase (Ease.InBack);
				InvokeRepeating ("ThrowBall", 2f, 3.5f);				
				SoundManagaer._obj.PlayCrowdSound ();
				return;
			}
			else if( !b_ShotPlayed && ballInstance_Bowl )
			{
                
                b_HitAnimPlayed = false;
				SetUpperAndLowerBound (Ball_Number);
				b_CanPlayShot = false;
				Ball_Hit_Time = Time.time - Ball_Throw_Time;
				StopAllAnimations ();
				ShotRange = -1f;
				b_ShotPlayed = true;
				// The three windows touch end to end, so this outer test is their union. For ball
				// 2: at x = 1.8 the shot is a Six (1.5 to 2.3), at x = 1.2 it is a Three (1.1 to
				// 1.5), and at x = 0.2 it falls outside 0.4 to 2.3 and counts as a miss.
				if(ballInstance_Bowl.transform.position.x <= Ball_maxX_Six && ballInstance_Bowl.transform.position.x > Ball_minX_Two)
				{	
					if (ballInstance_Bowl.transform.position.x <= Ball_maxX_Six && ballInstance_Bowl.transform.position.x > Ball_minX_Six) 
					{
						BallHitType = "Six";
					}
					else if (ballInstance_Bowl.transform.position.x <= Ball_maxX_Three && ballInstance_Bowl.transform.position.x > Ball_minX_Three)
					{
						BallHitType = "Three";
					}
					else if (ballInstance_Bowl.transform.position.x <= Ball_maxX_Two && ballInstance_Bowl.transform.position.x > Ball_minX_Two)
					{
						BallHitType = "Two";
					}			
				}
				else
				{
					// On a miss no shot stays pending, and BallMissed plays the swing shortly
					// afterwards.
					b_ShotPlayed = false;
					Invoke ("BallMissed",0.05f);
				}
			} 
		}
		if (Input.GetKeyUp (KeyCode.Mouse0)) 
		{
		}

		// After a valid tap, the swing animation starts once when the ball reaches ShotRange. The
		// actual hit fires once at x -4.015, because clearing b_ShotPlayed stops it from
		// repeating.
		if (b_ShotPlayed && ballInstance_Bowl != null) 
		{
			if (ballInstance_Bowl.transform.position.x <= ShotRange && !b_HitAnimPlayed) 
			{
				b_HitAnimPlayed = true;
				StopAllAnimations ();
				animator.SetBool ("hitBall", true);
			}
			if (ballInstance_Bowl != null) 
			{
				if (ballInstance_Bowl.transform.position.x <= -4.015f && b_ShotPlayed ) 
				{
                   
                    SoundManagaer._obj.PlayBallHitSound();

					b_ShotPlayed = false;
					HitBall ();
				}
			}
		}
	}
	void DisableScoreBoard()
	{
		RunsText.SetActive (false);
		ScoreBoard.SetActive (false);
		SlideBanner.SetActive (true);
	}
	/// <summary>
	/// Shows the board whenever the score enters a new bucket of intervalValue. For example, going
	/// from 18 to 20 moves the bucket from 1 to 2 and flashes the board. At the start, 0/10 = 0
	/// matches range 0, so nothing is shown.
	/// </summary>
	void FlashScore(int intervalValue)
	{
		if (range != GAME_SCORE / intervalValue) 			{
			ScoreBoard.SetActive (true);
			RunsText.SetActive (true);
			SetRunsOnScoreBoard ();
			SlideBanner.SetActive (false);
			Invoke ("DisableScoreBoard", 2f);
		}
		range = GAME_SCORE / intervalValue;
	}
	/// <summary>
	/// Plays the milestone sound and fireworks on crossing any multiple of intervalValue, not only
	/// on landing exactly on it. For example, going from 48 to 52 crosses 50.
	/// </summary>
	void CheckMileStones(int intervalValue)
	{
		if (range1 != GAME_SCORE / intervalValue) 			{
			SoundManagaer._obj.PlayMileStoneSound ();
			ShowFireWorks ();
		}
		range1 = GAME_SCORE / intervalValue;
	}
	public void UpdateScore(int score,int wickets)
	{		
		// TEMP_SCORE holds the runs since the last wicket. The achievement check sees it with this
		// call's runs included, before a wicket resets it.
		GAME_SCORE += score;
		TEMP_SCORE += score;
		GameManager._obj.ACH_SingleWicketScore(TEMP_SCORE);						
		WICKETS_FALLEN += wickets;
		if(wickets == 1)
		{
			b_isCaught = true;
			TEMP_SCORE = 0;
		}
		GameManager._obj.TOTAL_GAME_SCORE += score;
		// The lifetime total is saved on every call, including calls that add 0 runs.
		PlayerPrefs.SetInt("TOTAL_GAME_SCORE",GameManager._obj.TOTAL_GAME_SCORE);
		if(GameManager._obj.TOTAL_GAME_SCORE >= 10000)
		{
			GameManager._obj.ACH_TotalScore();
		}
		GameManager._obj.ACH_GameScore();
		

		// Fours and sixes skip FlashScore, so range is not updated for them. From 18, a six to 24
		// and then 1 run to 25 compares bucket 2 with the old 1 and flashes.
		if (score == 4 || score == 6) 
		{
			SlideBanner.SetActive (false);
			if (score == 4) {
				ShowFourAnim ();
			} else if (score == 6) {
				ShowSixAnim ();
			}
		} 
		else 
		{
			FlashScore (10);
		}
		CheckMileStones (50);
		GameManager._obj.GAME_SCORE = GAME_SCORE;
		wicketsLeftText.GetComponent<Text> ().text = "wickets left : " + (GameManager._obj.WICKETS_SELECTED - WICKETS_FALLEN).ToString ();

		// Game over: throws stop, saveMeCount goes up, and ShowGameOver runs 2 s later.
		if(WICKETS_FALLEN >= GameManager._obj.WICKETS_SELECTED)
		{			
			saveMeCount++; 
			b_IsGameOver = true;
			CancelInvoke("ThrowBall");
			Invoke("ShowGameOver",2f);
		}
		scoreText.GetComponent<Text> ().text = GameManager._obj.SELECTED_TEAM + " : " + GAME_SCORE;
		// The best score is stored per wicket mode. PlayerPrefs.GetInt returns 0 for a missing
		// key, so the first positive score counts as a new best.
		if(GAME_SCORE > PlayerPrefs.GetInt("wickets_"+GameManager._obj.WICKETS_SELECTED))
		{	
			// The popup appears once per game. While b_isPopUp is set, both Update and ThrowBall
			// return early, and HS_PopupNormal restarts the throws.
			if(!b_isHighScoreshowed)
			{ 
				SoundManagaer._obj.PlayMileStoneSound ();
				ShowFireWorks ();
				b_isPopUp = true;
				b_isHighScoreshowed = true;
				HighScore_popup.GetComponent<Animator>().SetBool("normal",false);
				HighScore_popup.GetComponent<Animator>().SetBool("high",true);
				CancelInvoke("ThrowBall");
				Invoke("HS_PopupNormal",2f);
			}	
			// Reported and saved on every call where the score beats the stored best, not only the
			// first time.
			ThirdParties.i.ReportScoreFunc(GAME_SCORE,LeaderBoardID);
			PlayerPrefs.SetInt("wickets_"+GameManager._obj.WICKETS_SELECTED,GAME_SCORE);				
		}
		bestScoreText.GetComponent<Text> ().text = "Best : " + PlayerPrefs.GetInt ("wickets_" + GameManager._obj.WICKETS_SELECTED).ToString ();

	}
	/// <summary>
	/// Ends the high-score popup and brings back bowling 1 s later at the usual 3.5 s interval.
	/// </summary>
	void HS_PopupNormal()
	{
		b_isPopUp = false;
		InvokeRepeating ("ThrowBall", 1f, 3.5f);
		HighScore_popup.GetComponent<Animator>().SetBool("high",false);
		HighScore_popup.GetComponent<Animator>().SetBool("normal",true);
	}
	void ShowGameOver()
	{
		Debug.Log ("ThirdParties.i.isSaveMeOn" + ThirdParties.i.isSaveMeOn);
		// The save-me screen needs the remote switch set to 1, the first game over of this play,
		// and an internet connection. Otherwise the game-over scene loads at once.
		if (ThirdParties.i.isSaveMeOn == 1 && saveMeCount == 1 && ThirdParties.i.IsInternetAvailable()) {
			if (SaveMeScreen) {
				// Disabling the animator freezes the player while the screen is shown. OnSaveMe
				// turns it back on.
				animator.enabled = false;
				GameManager._obj.b_isSaveMeScreen = true;
				SaveMeScreen.SetActive (true);
				Debug.Log ("Score Limit  : " + GameManager._obj.SCORE_LIMIT + "  ad available  :  " + Advertisement.IsReady ());
				// Order of preference: the install button if the score reached SCORE_LIMIT and
				// packages exist, then the video button if an ad is ready, then the install
				// button, and otherwise the game-over scene.
				if(GameManager._obj.GAME_SCORE >= GameManager._obj.SCORE_LIMIT && ThirdParties.i.PackageIDList.Count > 0)
				{
					saveMeButtons [0].SetActive (true);
					saveMeButtons [1].SetActive (false);
				}
				else if (Advertisement.IsReady ()) 
				{
					saveMeButtons [1].SetActive (true);
					saveMeButtons [0].SetActive (false);					
					// Wickets given back for a video: 1, 2 or 3 for the 1, 3 and 5 wicket modes,
					// or always 1 when the remote value is 0.
					if (ThirdParties.i.wicketsOnSave == 0) {
						wicketsOnSave = 1;
					} else if (GameManager._obj.WICKETS_SELECTED == 1) {
						wicketsOnSave = 1;
					} else if (GameManager._obj.WICKETS_SELECTED == 3) {
						wicketsOnSave = 2;
					} else if (GameManager._obj.WICKETS_SELECTED == 5) {
						wicketsOnSave = 3;
					}					
					if (wicketsOnSave == 1) {
						wicket_text.text = "Get 1 more wicket";
					} else {
						wicket_text.text = "Get " + wicketsOnSave + " more wickets";
					}
				}
				else if (ThirdParties.i.PackageIDList.Count > 0)
				{
					saveMeButtons [0].SetActive (true);
					saveMeButtons [1].SetActive (false);
				} 
				else 
				{
					Debug.Log ("********Video ad and install app are unavailable********");
					SoundManagaer._obj.StopAllSounds ();
					Application.LoadLevel ("GameOverScene");
				}
			}
		} else {
			SoundManagaer._obj.StopAllSounds ();
			Application.LoadLevel ("GameOverScene");
		}
	}

	/// <summary>
	/// Sets the three adjacent x windows for the current ball. Each window's lower edge is the next
	/// window's upper edge. Cases 3 to 5 are identical, and any other number keeps the previous
	/// bounds.
	/// </summary>
	void SetUpperAndLowerBound(int ballNumber)
	{
		switch (ballNumber) 
		{
		case 1:
			Ball_maxX_Six= 1.3f;
			Ball_minX_Six = 0.5f;
			
			Ball_maxX_Three = 0.5f;
			Ball_minX_Three = 0.1f;
			
			Ball_maxX_Two = 0.1f;
			Ball_minX_Two = -0.8f;
			break;
		case 2:
			Ball_maxX_Six= 2.3f;
			Ball_minX_Six = 1.5f;
			
			Ball_maxX_Three = 1.5f;
			Ball_minX_Three = 1.1f;
			
			Ball_maxX_Two = 1.1f;
			Ball_minX_Two = 0.4f;
			break;
		case 3:
			Ball_maxX_Six= 2.25f;
			Ball_minX_Six = 1.45f;
			
			Ball_maxX_Three = 1.45f;
			Ball_minX_Three = 1.05f;
			
			Ball_maxX_Two = 1.05f;
			Ball_minX_Two = -0.15f;
			break;
		case 4:
			Ball_maxX_Six= 2.25f;
			Ball_minX_Six = 1.45f;
			
			Ball_maxX_Three = 1.45f;
			Ball_minX_Three = 1.05f;
			
			Ball_maxX_Two = 1.05f;
			Ball_minX_Two = -0.15f;
			break;
		case 5:
			Ball_maxX_Six= 2.25f;
			Ball_minX_Six = 1.45f;
			
			Ball_maxX_Three = 1.45f;
			Ball_minX_Three = 1.05f;
			
			Ball_maxX_Two = 1.05f;
			Ball_minX_Two = -0.15f;
			break;

		}
	}

	/// <summary>
	/// Each call resets the shot flags and the player pose, counts the ball, and spawns the bowled
	/// ball at (9.5, -1.2). It always uses prefab index 0.
	/// </summary>
	void ThrowBall()
	{
		if(b_isPopUp)
		{
			return;
		}
		
		b_IsBallAppered = false;
		b_CanPlayShot = true;
		ResetPlayer ();
		GameManager._obj.BALLS_FACED ++;
		b_isCaught = false;
		Ball_Throw_Time = Time.time;
		// The integer Random.Range excludes its upper value, so Ball_Number is 1 to 5, matching
		// the cases of SetUpperAndLowerBound.
		Ball_Number  = Random.Range (1, 6);
		GameManager._obj.BALL_NUMBER = Ball_Number;
		Debug.Log ("Ball_Number  :  " + Ball_Number);
		ballInstance_Bowl = Instantiate (ballObject_Bowl [0], new Vector3 (9.5f, -1.2f, 0f), Quaternion.identity) as GameObject;
	}
	/// <summary>
	/// A miss clears the six and four counters and plays the swing, then returns to the idle pose
	/// after 0.5 s.
	/// </summary>
	void BallMissed()
	{
		SIX_COUNT = 0;
		FOUR_COUNT = 0;
		StopAllAnimations ();
		animator.SetBool ("hitBall", true);
		Invoke ("ResetPlayer", 0.5f);
	}
	public void ShowVideoAds()
	{
		if (Advertisement.IsReady ()) 
		{
			ShowOptions options = new ShowOptions ();
			options.resultCallback = (result) => {
				// The callback compares the ShowResult name as a string. Only a fully watched
				// video grants the save.
				if(result.ToString() == "Finished"){
					ThirdParties.i.FlurryEvents("Video Watched");
					ThirdParties.i.GA_LogScreen("Video Watched");

					OnSaveMe(wicketsOnSave);				
				}
			};
			Advertisement.Show (null, options);
		} 
		else
		{
			ThirdParties.i.ShowToastMessage ("Video ad is not available!");
		}
	}

	/// <summary>
	/// Gives back wickets and rebuilds the wickets-left text, then resumes bowling after 2 s.
	/// saveMeCount is left as is, so a later game over skips the save-me screen.
	/// </summary>
	public void OnSaveMe(int wickets)
	{
		animator.enabled = true;
		GameManager._obj.b_isSaveMeScreen = false;
		SaveMeScreen.SetActive (false);
		b_IsGameOver = false;
		WICKETS_FALLEN -= wickets;		
		wicketsLeftText.GetComponent<Text> ().text = "wickets left : " + (GameManager._obj.WICKETS_SELECTED - WICKETS_FALLEN).ToString ();
		Debug.Log ("****************WICKETS_FALLEN *************" + WICKETS_FALLEN);
		InvokeRepeating ("ThrowBall", 2f, 3.5f);
	}

	/// <summary>
	/// ScoreBoard child k holds ten digit objects for position k. The branch that matches the
	/// number of digits turns on group k and the right digit in each group, then shifts the board
	/// left to keep it centred. For example, 345 turns on group 2, digits 3, 4 and 5, and sets x to
	/// -0.507.
	/// </summary>
	void SetRunsOnScoreBoard()
	{
		string _scoreString = GAME_SCORE.ToString ();

		FirstDigit = _scoreString.Substring (0, 1);


		if (_scoreString.Length > 1)
			SecondDigit = _scoreString.Substring (1, 1);

		if (_scoreString.Length > 2)
			ThirdDigit = _scoreString.Substring (2, 1);
			
		if (_scoreString.Length > 3)
			FourthDigit = _scoreString.Substring (3, 1);
			
		if (_scoreString.Length > 4)
			FifthDigit = _scoreString.Substring (4, 1);
			
		if (_scoreString.Length > 5)
			SixthDigit = _scoreString.Substring (5, 1);

		DisableAllDigits ();
		if (GAME_SCORE < 10) 
		{			
			ScoreBoard.transform.GetChild (0).transform.GetChild (GAME_SCORE).gameObject.SetActive (true);
		}
		if (GAME_SCORE >= 10 && GAME_SCORE < 100) 
		{			
			ScoreBoard.transform.GetChild (1).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (0).transform.GetChild (int.Parse (FirstDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (1).transform.GetChild (int.Parse (SecondDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.position = new Vector3 (-0.248f, ScoreBoard.transform.position.y, ScoreBoard.transform.position.z);
		}
		if (GAME_SCORE >= 100 && GAME_SCORE < 1000) 
		{			
			ScoreBoard.transform.GetChild (2).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (0).transform.GetChild (int.Parse (FirstDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (1).transform.GetChild (int.Parse (SecondDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (2).transform.GetChild (int.Parse (ThirdDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.position = new Vector3 (-0.507f, ScoreBoard.transform.position.y, ScoreBoard.transform.position.z);
		}
		if (GAME_SCORE >= 1000 && GAME_SCORE < 10000) 
		{			
			ScoreBoard.transform.GetChild (3).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (0).transform.GetChild (int.Parse (FirstDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (1).transform.GetChild (int.Parse (SecondDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (2).transform.GetChild (int.Parse (ThirdDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (3).transform.GetChild (int.Parse (FourthDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.position = new Vector3 (-0.749f, ScoreBoard.transform.position.y, ScoreBoard.transform.position.z);
		}
		if (GAME_SCORE >= 10000 && GAME_SCORE < 100000) 
		{			
			ScoreBoard.transform.GetChild (4).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (0).transform.GetChild (int.Parse (FirstDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (1).transform.GetChild (int.Parse (SecondDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (2).transform.GetChild (int.Parse (ThirdDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (3).transform.GetChild (int.Parse (FourthDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (4).transform.GetChild (int.Parse (FifthDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.position = new Vector3 (-1.000f, ScoreBoard.transform.position.y, ScoreBoard.transform.position.z);
		}
		if (GAME_SCORE >= 100000 && GAME_SCORE < 999999) 
		{			
			ScoreBoard.transform.GetChild (5).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (0).transform.GetChild (int.Parse (FirstDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (1).transform.GetChild (int.Parse (SecondDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (2).transform.GetChild (int.Parse (ThirdDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (3).transform.GetChild (int.Parse (FourthDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (4).transform.GetChild (int.Parse (FifthDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.GetChild (5).transform.GetChild (int.Parse (SixthDigit)).gameObject.SetActive (true);
			ScoreBoard.transform.position = new Vector3 (-1.280f, ScoreBoard.transform.position.y, ScoreBoard.transform.position.z);
		}


	}
	/// <summary>
	/// Needs six groups under ScoreBoard, each with at least ten children. It turns off only the
	/// digit children, not the groups themselves.
	/// </summary>
	void DisableAllDigits()
	{
		for (int i = 0; i < 10; i++) {
			ScoreBoard.transform.GetChild (0).transform.GetChild (i).gameObject.SetActive (false);
			ScoreBoard.transform.GetChild (1).transform.GetChild (i).gameObject.SetActive (false);
			ScoreBoard.transform.GetChild (2).transform.GetChild (i).gameObject.SetActive (false);
			ScoreBoard.transform.GetChild (3).transform.GetChild (i).gameObject.SetActive (false);
			ScoreBoard.transform.GetChild (4).transform.GetChild (i).gameObject.SetActive (false);
			ScoreBoard.transform.GetChild (5).transform.GetChild (i).gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Replaces the bowled ball with a batted ball at the same spot. A Six also turns on the batted
	/// ball's first child. For example, a Six that draws index 3 gets a force of (1000, 600). Any
	/// type other than Six or Three uses the Two forces.
	/// </summary>
	void HitBall()
	{
		if(ballInstance_Bowl)
		{
			GameObject ballHit = Instantiate(ballObject_Bat,ballInstance_Bowl.transform.position,Quaternion.identity) as GameObject;

			ballHit.name = "ballHit";
			if(BallHitType == "Six")
			{
				ballHit.transform.GetChild(0).gameObject.SetActive(true);

				int i = Random.Range (0, sixHitYForce.Length);
				ballHit.GetComponent<Rigidbody2D>().AddForce(new Vector2(1000,sixHitYForce[i]));
			}
			else if(BallHitType == "Three")
			{
				int i = Random.Range (0, ThreeHitYForce.Length);
				ballHit.GetComponent<Rigidbody2D>().AddForce(new Vector2(1000,ThreeHitYForce[i]));
			}
			else
			{
				int i = Random.Range (0, TwoHitYForce.Length);
				ballHit.GetComponent<Rigidbody2D>().AddForce(new Vector2(1000,TwoHitYForce[i]));
			}
			Destroy (ballInstance_Bowl.gameObject);
			ballInstance_Bowl = null;
			Invoke("ResetPlayer",0.7f);
		}	
		
	}
	/// <summary>
	/// Clearing every animator flag first leaves "normal" as the only state flag set.
	/// </summary>
	void ResetPlayer()
	{
		StopAllAnimations ();
		animator.SetBool ("normal", true);
	}


	/// <summary>
	/// Clears the three state bools, so that only the flag set next selects the player's animation.
	/// </summary>
	public void StopAllAnimations()
	{
		animator.SetBool ("startHit",false);
		animator.SetBool ("hitBall",false);
		animator.SetBool ("normal",false);
	}

	public void PauseAnimator()
	{
		if(b_GamePause)
			animator.StopPlayback ();
	}
	/// <summary>
	/// Hides the text and shows the banner again after 2 s through DisableSixFour, which is shared
	/// with ShowFourAnim.
	/// </summary>
	public void ShowSixAnim()
	{
		SixAnim.SetActive (true);
		SixAnim.GetComponent<Animator> ().SetBool ("normal", false);
		SixAnim.GetComponent<Animator> ().SetBool ("show", false);
		SixAnim.GetComponent<Animator> ().SetBool ("show", true);
		Invoke ("DisableSixFour", 2f);
	}
	public void ShowFourAnim()
	{
		FourAnim.SetActive (true);
		FourAnim.GetComponent<Animator> ().SetBool ("normal", false);
		FourAnim.GetComponent<Animator> ().SetBool ("show", false);
		FourAnim.GetComponent<Animator> ().SetBool ("show", true);
		Invoke ("DisableSixFour",2f);
	}
	void DisableSixFour()
	{
		SlideBanner.SetActive (true);
		SixAnim.SetActive (false);
		FourAnim.SetActive (false);
	}
	public void ResumeAnimator()
	{
		if(b_GameResumed)
			animator.StartPlayback ();
	}

	/// <summary>
	/// Pauses when the app goes to the background, unless the save-me screen is showing.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (pause && !GameManager._obj.b_isSaveMeScreen) 
		{
            PauseGame();
		}
	}

	/// <summary>
	/// b_isResuming makes Update skip its next frame. timeScale goes back to 1, so Invoke timers
	/// and Time.time move again.
	/// </summary>
	public void ResumeGame()
	{
		b_isResuming = true;
		GameManager._obj.b_isGamePaused = false;
		Time.timeScale = 1.0f;
		pauseScreen.SetActive (false);
		AudioListener.pause = false;
	}

	public void PauseGame()
	{
		GameManager._obj.b_isGamePaused = true;
		// A timeScale of 0 stops Time.time and the pending Invoke and InvokeRepeating timers.
		// Update still runs but returns early on the paused flag.
		Time.timeScale = 0.0f;
		SoundManagaer._obj.soundHandler = SoundHandler;
		SoundManagaer._obj.toggleSoundButton();
		AudioListener.pause = true;
		pauseScreen.SetActive (true);
	}

	public void ShowFireWorks()
	{
		// Spawns a random fireworks prefab at the container placed in Awake.
		Instantiate (Fireworks [Random.Range (0, Fireworks.Length)], fireworksContaner.transform.position, Quaternion.identity);
	}
}
