/*
 * Holds the menu and in-game button callbacks, with one instance per scene exposed through the
 * static _obj. Play leads through the menu, team selection, match selection and then the team's
 * own scene. PlayBtn, SelectTeam and PlayGame each write the choice into GameManager and fade to
 * the next scene, while the Show and Hide methods slide panels with TweenY. Pause, resume and main
 * menu set Time.timeScale and audio. The online buttons check connectivity first and show a toast
 * when there is none. Sharing saves a screen capture as a PNG and passes its path to the native
 * share sheet.
 */
using UnityEngine;
using System.Collections;
using System.IO;
public class ButtonHandler : MonoBehaviour {
	
	public static ButtonHandler _obj;
	
	public RectTransform _rect;
	
	bool b_IsTeamSelected;
	bool b_isWicketsSelected;
	
	public GameObject SelectTeamText;
	public GameObject SelectMatchText;
	
	
	GameObject TeamContainer;
	
	GameObject wicket_1;
	GameObject wicket_3;
	GameObject wicket_5;
	
	string TeamSelected;
	
	public GameObject moreGames;
	public bool b_isMoreGamesOn = false;
	
	string img_path;
	
	public GameObject YoYoSprite;
	void Awake()
	{
		_obj = this;
		// These objects are looked up only in the two selection scenes. In other scenes the fields
		// stay null, so the selection panel methods must not be called there.
		if(Application.loadedLevelName == "TeamSelection" || Application.loadedLevelName == "MatchSelection"){
			wicket_1 = GameObject.Find("Wickets_1");
			wicket_3 = GameObject.Find("Wickets_3");
			wicket_5 = GameObject.Find("Wickets_5");	
			TeamContainer = GameObject.Find("TeamContainer");
		}
		
	}
	public void SoundOnOff(){
		SoundManagaer._obj.soundOnOff();
	}
	
	public void PlayBtn(){
		if(YoYoSprite){
			YoYoSprite.SetActive(false);
		}
		GameManager._obj.CURRENT_SCREEN = "TeamSelection";
		SetActive_TeamSelection();
	}
	
	void EnableSelectTeamTex(){
		SelectTeamText.SetActive(true);
		
	}
	void EnableSelectMatchText(){
		SelectMatchText.SetActive(true);
	}
	public void SelectTeam(string team)
	{
		
		GameManager._obj.SELECTED_TEAM = team;
		// b_IsTeamSelected starts false for each scene instance and is set by
		// SetActive_MatchSelection. After that call a team tap only records the team and stays in
		// the scene.
		if(!b_IsTeamSelected){
			GameManager._obj.CURRENT_SCREEN = "MatchSelection";
			HideTeamsSelect();
			AutoFade.LoadLevel("MatchSelection", 0.5f,0.5f,Color.black);
		}
		
	}
	public void SetActive_TeamSelection(){
		GameManager._obj.CURRENT_SCREEN = "TeamSelection";
		
		GameObject go = GameObject.Find("GameLogo");
		// GameLogo must exist in the current scene, because otherwise Find returns null and the
		// next call throws.
		go.GetComponent<TweenX>().ReverseTweenX();
		
		AutoFade.LoadLevel("TeamSelection", 0.5f,0.5f,Color.black);
		
	}
	public void Deactive_TeamSelection(){
		SelectTeamText.SetActive(false);
	}
	
	//Teams Container
	public void ShowTeamsSelect(){
		TeamContainer.GetComponent<TweenY>().enabled = true;
		
		TeamContainer.GetComponent<TweenY>().PlayForward();
	}
	public void HideTeamsSelect(){
		TeamContainer.GetComponent<TweenY>().enabled = true;
		TeamContainer.GetComponent<TweenY>().ReverseTweenY();
	}
	
	
	/////////////////////////////////////////////////////////////////Match Selection
	
	public void ShowMatchSelect(){
		wicket_1.GetComponent<TweenY>().PlayForward();
		wicket_3.GetComponent<TweenY>().PlayForward();
		wicket_5.GetComponent<TweenY>().PlayForward();
	}
	public void HideMatchSelect(){
		wicket_1.GetComponent<TweenY>().ReverseTweenY();
		wicket_3.GetComponent<TweenY>().ReverseTweenY();
		wicket_5.GetComponent<TweenY>().ReverseTweenY();
	}
	public void SetActive_MatchSelection(){
		if(YoYoSprite){
			YoYoSprite.SetActive(false);
		}
		// The title swap is staggered: the team text hides at 0.4 s and the match text appears at
		// 0.5 s.
		Invoke("Deactive_TeamSelection", 0.4f);
		Invoke("EnableSelectMatchText", 0.5f);
		b_IsTeamSelected = true;
		TeamSelected = GameManager._obj.SELECTED_TEAM;
		wicket_1.GetComponent<TweenY>().PlayForward();
		wicket_3.GetComponent<TweenY>().PlayForward();
		wicket_5.GetComponent<TweenY>().PlayForward();
		TeamContainer.GetComponent<TweenY>().enabled = true;
		TeamContainer.GetComponent<TweenY>().ReverseTweenY();
	}
	public void Deactive_MatchSelection(){
		b_IsTeamSelected = false;
		// The reload of team selection waits one second, so the wicket panels can slide back
		// first.
		Invoke("SetActive_TeamSelection", 1);
		SelectMatchText.SetActive(false);
		wicket_1.GetComponent<TweenY>().ReverseTweenY();
		wicket_3.GetComponent<TweenY>().ReverseTweenY();
		wicket_5.GetComponent<TweenY>().ReverseTweenY();
	}
	
	public void PlayGame(int wickets){
		if(YoYoSprite){
			YoYoSprite.SetActive(false);
		}
		// Only the first wicket choice in a scene takes effect, so a double tap cannot start two
		// scene loads.
		if(!b_isWicketsSelected)
		{
			if(wickets == 5){
				// Flurry logging
				ThirdParties.i.FlurryEvents("Team "+GameManager._obj.SELECTED_TEAM+" with 5 Wickets");
				ThirdParties.i.GA_LogScreen("Team "+GameManager._obj.SELECTED_TEAM+" with 5 Wickets");
			}
			
			SoundManagaer._obj.StopGameOverMusic();
			SoundManagaer._obj.StopIntroMusic();
			
			b_isWicketsSelected = true;
			GameManager._obj.WICKETS_SELECTED = wickets;
			HideMatchSelect();
			// The selected team's name is used directly as the name of the scene to load.
			AutoFade.LoadLevel(GameManager._obj.SELECTED_TEAM, 0.5f,0.5f,Color.black);
			
		}
	}
	
	
	// Game Screen
	///////////////////////////////////////////////////	Replay
	public void Replay(){
		SoundManagaer._obj.StopGameOverMusic();
		
		// Flurry Logger
        ThirdParties.i.FlurryEvents("Replay with team "+GameManager._obj.SELECTED_TEAM);
		ThirdParties.i.GA_LogScreen("Replay with team "+GameManager._obj.SELECTED_TEAM);
		AutoFade.LoadLevel("MatchSelection", 0.5f,0.5f,Color.black);
	}
	
	///////////////////////////////////////////////////	Pause game
	public void PauseGame (){
		// A timeScale of 0 freezes physics and scaled time, and it also stalls pending Invoke
		// calls until ResumeGame sets it back to 1.
		Time.timeScale = 0;
		PlayerController._obj.PauseGame();
	}
	
	///////////////////////////////////////////////////	Resume game
	public void ResumeGame (){
		
		Time.timeScale = 1;
		GameManager._obj.b_isGamePaused = false;
		PlayerController._obj.ResumeGame();
	
	}
	
	
	public void LoadPrevScene(string name){
		if(Application.loadedLevelName == "TeamSelection"){
			HideTeamsSelect();
		}else if(Application.loadedLevelName == "MatchSelection"){
			HideMatchSelect();
		}
		AutoFade.LoadLevel(name, 0.5f,0.5f,Color.black);
		
	}
	
	///////////////////////////////////////////////////	Main To Main Menu	/////////////
	public void MainMenu(){
		GameManager._obj.GAME_SCORE_NEW = 0;
		SoundManagaer._obj.StopAllSounds();
		GameManager._obj.b_isGamePaused = false;
		
		// Audio pause and timeScale are global and survive scene loads, so both are reset before
		// the menu loads.
		AudioListener.pause = false;
		Time.timeScale = 1;
		
		Application.LoadLevel("MenuScene");
	}
	
	// Show Leaderboard 
	public void ShowLeaderboard(){
		if(ThirdParties.i.IsInternetAvailable())
		{
			ThirdParties.i.LoadLeaderBoard();
		}
		else
		{
			// Show Toast Message
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
		
	}
	
	// Show Achievements 
	public void ShowAchievements(){
		if(ThirdParties.i.IsInternetAvailable())
		{
			ThirdParties.i.LoadAchievements();
		}
		else
		{
			// Show Toast Message
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
			
	}
	
	
	public void RateMyApp()
	{
		if(ThirdParties.i.IsInternetAvailable())
		{
			ThirdParties.i.FlurryEvents("Rate This App");
			ThirdParties.i.GA_LogScreen("Rate This App");
			
			string appUrl = "market://details?id=com.telretix.cricketworldcup2015";
			Application.OpenURL(appUrl);
			
		}
		else
		{
			// Show Toast Message
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
	}
	
	public void ShowMoreGames(){
		if(ThirdParties.i.IsInternetAvailable())
		{
			// Scenes without a more-games panel leave this null, and the tap then does nothing
			// beyond the connectivity check.
			if(moreGames) {
				b_isMoreGamesOn = true;
				moreGames.GetComponent<TweenY>().PlayForward();
			}
		}
		else
		{
			// Show Toast Message
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}	
	}
	
	
	
	public void MoreGamesButtonClick(GameObject obj){
		// Buttons are named after their 1-based position, so a button named 3 opens
		// moreGamesList[2]. A name that is not a number throws a FormatException.
		int index = int.Parse(obj.name);
		string url = ThirdParties.i.moreGamesList[index - 1].game_link;
		
		// Flurry Logger
		ThirdParties.i.FlurryEvents("More Games");
		ThirdParties.i.GA_LogScreen("More Games");
		
		Application.OpenURL(url);
	}
	
	public void HideScrollView(){
		if(moreGames) {
			b_isMoreGamesOn = false;
			moreGames.GetComponent<TweenY>().ReverseTweenY();
		}
	}

	//---------------------------------------------------- SOCIAL SHARE
	private IEnumerator  saveScreenshotToSDCard(System.Action<string> completionHandler)
	{
		// The capture waits until the frame has finished rendering, so the pixels it reads are
		// complete.
		yield return new WaitForEndOfFrame();
		
		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		// The whole screen is copied from the bottom-left origin, and RGB24 drops alpha.
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false );
		
		byte[] bytes = tex.EncodeToPNG();
		
		// The texture is freed right after encoding, and only the PNG bytes are kept.
		Destroy(tex);
		// Every share writes to the same file in persistent storage, replacing the previous
		// capture.
		img_path = Path.Combine (Application.persistentDataPath, "myImage.png");
		File.WriteAllBytes (img_path, bytes);
		
		completionHandler (img_path);
	}
	
	
	public void AllShare()
	{
		if(ThirdParties.i.IsInternetAvailable())
		{
			// Flurry Logger
			ThirdParties.i.FlurryEvents("Social Share");
			ThirdParties.i.GA_LogScreen("Social Share");
			
			// The share call sits inside the callback, so it runs only after the file has been
			// written.
			StartCoroutine (saveScreenshotToSDCard (delegate(string path) {
				EtceteraAndroid.shareWithNativeShareIntent("I love Cricket World Cup 2015, you can too install and play: \n https://play.google.com/store/apps/details?id=com.telretix.cricketworldcup2015", "CWC 2015", "CWC 2015 Sharing...", path);
			}));
		}
		else
		{
			// Show Toast Message
			ThirdParties.i.ShowToastMessage("Check Your Internet Connection!");
		}
		
	}
}
