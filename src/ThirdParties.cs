/*
 * Holds the game's settings and fronts the outside services: ads, analytics, the game services,
 * the phone's dialogs and its installed apps. One instance lives across scenes, as GameManager's
 * does. At start it loads the settings from the game server, and once the lists of more games,
 * promoted games and apps to install arrive, it fetches their icons and hands them on.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Filled from the settings' installApps entries.
/// </summary>
public class PackageInfo
{
	public string pkgID;
	public string gameName;
}

public class MoreGameInfo
{
	public string game_no;
	public string game_name;
	public string game_link;
	public Texture2D image;
}

public class YoYoGameInfo
{
	public string game_Name;
	public string game_Link;
	public Texture2D image;
}

public class ThirdParties : MonoBehaviour {
	
	/// <summary>
	/// The first instance to wake; later ones destroy themselves.
	/// </summary>
	public static ThirdParties i;
	public string link_settings;
	
	/// <summary>
	/// These defaults hold until settings load. They stay when the device is offline or the request
	/// fails.
	/// </summary>
	public int isBannerActiveOutgame = 1;
	public int isBannerActiveIngame = 1;
	public int interstitialFrequency = 3;
	public int isFullscreenAdActive = 1;
	public int isSaveMeOn = 1;
	public int wicketsOnSave = 1;
	public int wicket1Limit = 100;
	public int wicket3Limit = 300;
	public int wicket5Limit = 500;
	public int isRateUsActive = 1;
	public string RateUsText = string.Empty;
	public int YoYoActive = 1;
	public int showYoyoCounter = 0;
	public int totalYoyoGames = 0;
	public int TotalNumberOfGames = 0;
	public bool b_isInterstitialLoaded = false;
	public bool b_isNewVersionAvailable = false;
	
	public List<PackageInfo> PackageIDList = new List<PackageInfo>();
	public List<MoreGameInfo> moreGamesList = new List<MoreGameInfo>();
	public List<YoYoGameInfo> yoyoGamesList = new List<YoYoGameInfo>();
	
	void Awake()
	{
		// Only the first instance registers the alert handler and loads settings, so the handler
		// is added once.
		if (i)
		{
			Destroy(gameObject);
			return;
		}
		i = this;
		DontDestroyOnLoad(this);
		EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
		// Offline at wake means settings are never fetched by this object.
		if (IsInternetAvailable())
			StartCoroutine(LoadSettings());
	}
	
	IEnumerator LoadSettings()
	{
		WWW _www = new WWW(link_settings);
		yield return _www;
		if (_www.error != null)
		{
			Debug.Log("Settings error : " + _www.error);
			yield break;
		}
		var jd = JSON.Parse(_www.text);
		isBannerActiveOutgame = jd["isBannerActiveOutgame"].AsInt;
		isBannerActiveIngame = jd["isBannerActiveIngame"].AsInt;
		interstitialFrequency = jd["interstitialFrequency"].AsInt;
		isFullscreenAdActive = jd["isFullscreenAdActive"].AsInt;
		isSaveMeOn = jd["isSaveMeOn"].AsInt;
		wicketsOnSave = jd["wicketsOnSave"].AsInt;
		wicket1Limit = jd["wicket1Limit"].AsInt;
		wicket3Limit = jd["wicket3Limit"].AsInt;
		wicket5Limit = jd["wicket5Limit"].AsInt;
		isRateUsActive = jd["isRateUsActive"].AsInt;
		RateUsText = jd["RateUsText"].Value;
		YoYoActive = jd["YoYoActive"].AsInt;
		System.Version newest;
		// Server "1.2.0" against app "1.1" gives true. An unparsable server version gives false.
		b_isNewVersionAvailable = System.Version.TryParse(jd["version"].Value, out newest) && newest > new System.Version(Application.version);
		
		// Entries are appended; the lists are never cleared here.
		for (int n = 0; n < jd["installApps"].Count; n++)
			PackageIDList.Add(new PackageInfo { pkgID = jd["installApps"][n]["pkgID"].Value, gameName = jd["installApps"][n]["gameName"].Value });
		for (int n = 0; n < jd["moreGames"].Count; n++)
		{
			var g = jd["moreGames"][n];
			moreGamesList.Add(new MoreGameInfo { game_no = g["game_no"].Value, game_name = g["game_name"].Value, game_link = g["game_link"].Value });
		}
		for (int n = 0; n < jd["yoyoGames"].Count; n++)
		{
			var g = jd["yoyoGames"][n];
			yoyoGamesList.Add(new YoYoGameInfo { game_Name = g["game_Name"].Value, game_Link = g["game_Link"].Value });
		}
		TotalNumberOfGames = moreGamesList.Count;
		totalYoyoGames = yoyoGamesList.Count;
		// The grid is told once the names are in, before any icon arrives. The null check skips
		// this when no grid exists.
		if (MoreGamesData._obj)
			MoreGamesData._obj.InitGrid();
		
		// Icons come one after another; each list is handed on once its icons are in.
		for (int n = 0; n < moreGamesList.Count; n++)
		{
			WWW icon = new WWW(jd["moreGames"][n]["image"].Value);
			yield return icon;
			// A failed icon leaves that entry's image null, and later icons still load.
			if (icon.error == null)
				moreGamesList[n].image = icon.texture;
		}
		if (MoreGamesData._obj)
			MoreGamesData._obj.SetMoreGamesImage();
		for (int n = 0; n < yoyoGamesList.Count; n++)
		{
			WWW icon = new WWW(jd["yoyoGames"][n]["image"].Value);
			yield return icon;
			if (icon.error == null)
				yoyoGamesList[n].image = icon.texture;
		}
		if (YoYoController._obj)
			YoYoController._obj.GetTextureForYoYo();
	}
	
	/// <summary>
	/// Only "Quit" and "Update" act; any other button is ignored.
	/// </summary>
	void OnAlertButtonClicked(string button)
	{
		if (button == "Quit")
			Application.Quit();
		else if (button == "Update")
			ButtonHandler._obj.RateMyApp();
	}
	
	public void ShowBanner()
	{
		Advertisement.Banner.Show("banner");
	}
	
	public void HideBanner()
	{
		Advertisement.Banner.Hide();
	}
	
	public void RequestInterstitial()
	{
		Advertisement.Load("interstitial");
		// The flag is set as soon as loading is asked for, without a load result.
		b_isInterstitialLoaded = true;
	}
	
	public void ShowInterstitial()
	{
		// Each request allows at most one show, since the flag clears before showing.
		if (!b_isInterstitialLoaded)
			return;
		b_isInterstitialLoaded = false;
		Advertisement.Show("interstitial");
	}
	
	public void FlurryEvents(string eventName)
	{
		FlurryAgent.Instance.logEvent(eventName);
	}
	
	public void GA_LogScreen(string title)
	{
		GoogleAnalyticsV3.instance.LogScreen(title);
	}
	
	public void ReportAchievements(string id, string name, int points)
	{
		// Always reports 100 percent progress; name and points only appear in the log.
		Social.ReportProgress(id, 100.0, (bool success) => { Debug.Log(name + " (" + points + ") reported : " + success); });
	}
	
	public void ReportScoreFunc(int score, string leaderboardId)
	{
		Social.ReportScore(score, leaderboardId, (bool success) => { Debug.Log("Score reported : " + success); });
	}
	
	public void LoadLeaderBoard()
	{
		Social.ShowLeaderboardUI();
	}
	
	public void LoadAchievements()
	{
		Social.ShowAchievementsUI();
	}
	
	public bool IsInternetAvailable()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
	
	public void ShowToastMessage(string message)
	{
		EtceteraAndroid.showToast(message, true);
	}
	
	public bool GetPackageInfo(string pkgID)
	{
		return EtceteraAndroid.isAppInstalled(pkgID);
	}
}
