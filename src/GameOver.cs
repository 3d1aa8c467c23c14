/*
 * Builds the game-over screen from the score state in GameManager: logs the result to analytics,
 * applies night mode, labels the wicket count, shows saved best scores and decides whether to
 * request or show an interstitial. It also rates the score in stars against the per-wicket
 * thresholds.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
	
	public GameObject starContainer;
	public GameObject soundContainer;
	public GameObject Selected_Wicket_Text;
	
	
	// Use this for initialization
	void Awake () {
		
		ThirdParties.i.FlurryEvents("Team "+GameManager._obj.SELECTED_TEAM+" with "+GameManager._obj.WICKETS_SELECTED+" Wickets score "+GameManager._obj.GAME_SCORE);
		ThirdParties.i.GA_LogScreen("Team "+GameManager._obj.SELECTED_TEAM+" with "+GameManager._obj.WICKETS_SELECTED+" Wickets score "+GameManager._obj.GAME_SCORE);
		if(GameManager._obj.b_nightMode)
		{
			GameObject bg = GameObject.Find( "mainBg");
			bg.GetComponent<SpriteRenderer>().sprite = GameManager._obj.nightBg;
		}
		
		int stars = GetStarCount();
		if(GameManager._obj.WICKETS_SELECTED  == 1)
			Selected_Wicket_Text.GetComponent<Text>().text = "Score with "+GameManager._obj.WICKETS_SELECTED+" wicket.";
		else
			Selected_Wicket_Text.GetComponent<Text>().text = "Score with "+GameManager._obj.WICKETS_SELECTED+" wickets.";
		
		CheckForInterstitial();
	}
	
	void CheckForInterstitial()
	{
		if(ThirdParties.i.isFullscreenAdActive == 1)
		{
			// With a frequency of 3, play count 2 preloads an ad, while play count 3 shows it and
			// resets the count to 0; other counts do nothing.
			if(GameManager._obj.gamePlayCount == (ThirdParties.i.interstitialFrequency - 1))
				{
					ThirdParties.i.RequestInterstitial();
				}
			else if(GameManager._obj.gamePlayCount == ThirdParties.i.interstitialFrequency)
			{
				ThirdParties.i.ShowInterstitial();
				GameManager._obj.gamePlayCount = 0;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		
		if(ThirdParties.i.isBannerActiveOutgame == 1)
			ThirdParties.i.ShowBanner();
		else
			ThirdParties.i.HideBanner();
		
		SoundManagaer._obj.soundHandler = soundContainer;
		SoundManagaer._obj.toggleSoundButton();
		SoundManagaer._obj.PlayGameOverMusic();
		 // Restores normal time in case a paused game ended here, since timeScale carries over
		 // between scenes.
		 Time.timeScale = 1;
		GameObject bestScore = GameObject.Find( "bestScore_1");
		// GetInt returns 0 for a wicket mode never played.
		bestScore.GetComponent<Text>().text = "Best : "+PlayerPrefs.GetInt("wickets_1");
		
		GameObject bestScore3 = GameObject.Find( "bestScore_3");
		bestScore3.GetComponent<Text>().text = "Best : "+PlayerPrefs.GetInt("wickets_3");
		
		GameObject bestScore5 = GameObject.Find( "bestScore_5");
		bestScore5.GetComponent<Text>().text = "Best : "+PlayerPrefs.GetInt("wickets_5");
	}
	
	int GetStarCount()
	{
		int score = GameManager._obj.GAME_SCORE;
		int wicketsCount = GameManager._obj.WICKETS_SELECTED;
		int[] wicketArray = new int[5];
		
		if(wicketsCount == 1)
			wicketArray = GameManager._obj.WICKET_STAR_1;
		else if(wicketsCount == 3)
			wicketArray = GameManager._obj.WICKET_STAR_3;
		else if(wicketsCount == 5)
			wicketArray = GameManager._obj.WICKET_STAR_5;
		
		// Starts at 1 so a nonzero score below the first threshold still earns one star. With 3
		// wickets and a score of 160, thresholds 30, 75 and 150 are met and the last match sets 3
		// stars.
		int starCount = 1;
		for(int i=0;i < 5 ; i ++)
		{
			if(score >= wicketArray[i])
			{
				starCount = (i+1);
			}
		}
		
		if(starCount > 5)
			starCount = 5;
		
		// A zero score overrides the loop and gives no stars.
		if(score == 0)
			starCount = 0;
		
		return starCount;
	}
}
