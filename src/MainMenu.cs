/*
 * Runs start-up for the menu, team selection and match selection scenes, branching on the loaded
 * scene name after shared banner, sound and time setup. In the menu it plays the logo intro once
 * per session, tracked in GameManager, and then opens name entry.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	public GameObject EnterName;
	
	public GameObject soundContainer;
		
	public GameObject CompanyLogo;
	
	public GameObject GameLogo;
	
	public GameObject yoyoPopUp;
	
	// Use this for initialization
	void Start () {
		
		if(ThirdParties.i.isBannerActiveOutgame == 1)
			ThirdParties.i.ShowBanner();
		else
			ThirdParties.i.HideBanner();
		
		GameManager._obj.CURRENT_SCREEN = "start";
		SoundManagaer._obj.soundHandler = soundContainer;
		SoundManagaer._obj.toggleSoundButton();
		SoundManagaer._obj.StopGameOverMusic();
		SoundManagaer._obj.PlayIntroMusic();
		
		// Converts the screen's top-right corner to world space, which needs a Camera on this
		// object; z is dropped when it is stored as a Vector2.
		GameManager._obj.SCREEN_SIZE = gameObject.GetComponent<Camera>().ScreenToWorldPoint(new Vector2( Screen.width,Screen.height ));
		Time.timeScale = 1;
		
		if(Application.loadedLevelName == "MenuScene")
		{
			if(!GameManager._obj.b_IsLoaderShown)
			{
				// The first menu visit waits 4 seconds on the company logo; MoveGameLogo then
				// marks the intro done, so later visits go straight to the game logo.
				Invoke("MoveGameLogo",4.0f);
			}
			else if(GameLogo != null)
			{
				GameLogo.GetComponent<TweenX>().enabled = true;
				CompanyLogo.GetComponent<TweenX>().enabled = false;
				Invoke("EnableEnterName",0.5f);
			}
			
		}else if(Application.loadedLevelName == "TeamSelection")
		{
			ButtonHandler._obj.ShowTeamsSelect();
		}else if(Application.loadedLevelName == "MatchSelection") 
		{
			GameObject bestScore = GameObject.Find( "bestScore_1");
			bestScore.GetComponent<UnityEngine.UI.Text>().text = "Best : "+PlayerPrefs.GetInt("wickets_1");
			
			GameObject bestScore3 = GameObject.Find( "bestScore_3");
			bestScore3.GetComponent<UnityEngine.UI.Text>().text = "Best : "+PlayerPrefs.GetInt("wickets_3");
			
			GameObject bestScore5 = GameObject.Find( "bestScore_5");
			bestScore5.GetComponent<UnityEngine.UI.Text>().text = "Best : "+PlayerPrefs.GetInt("wickets_5");
			ButtonHandler._obj.ShowMatchSelect();
		}
	}
	
	void EnableEnterName()
	{
		EnterName.SetActive(true);
		EnterName.GetComponent<RegesterUserScreen>().enabled = true;
	}
	
	void MoveGameLogo()
	{
		Invoke("EnableEnterName",0.5f);
		GameManager._obj.b_IsLoaderShown = true;
		CompanyLogo.GetComponent<TweenX>().ReverseTweenX();
		GameLogo.GetComponent<TweenX>().enabled = true;
		if(!GameManager._obj.b_updateShown)
		{
			if(ThirdParties.i.b_isNewVersionAvailable)
			{
				// Set before the alert so the update prompt appears at most once while GameManager
				// lives.
				GameManager._obj.b_updateShown = true;
				EtceteraAndroid.showAlert("Update Available","Do you want to Update this Game?","Update","Not Now");	
			}
		}
	}
}
