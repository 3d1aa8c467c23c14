/*
 * Drives the install-an-app offer that restores wickets. Awake decides how many wickets the offer
 * gives. The click opens the store page for the first queued package and polls for it every two
 * seconds. A confirmed install logs analytics, drops that package from ThirdParties' queue and
 * calls PlayerController.OnSaveMe. Skipping returns to GameOverScene instead.
 * GameManager.b_installApp is true from the click until an install or a skip.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InstallApp : MonoBehaviour 
{
	public Text wicket_text;
	public GameObject installation;
    // Use this for initialization
    void Awake()
    {
        if (ThirdParties.i.PackageIDList.Count > 0)
        {
            Debug.Log("*******   App Install pkg id : *********   " + ThirdParties.i.PackageIDList[0].pkgID);
        }
       // Maps the chosen wicket count to the reward: 1 gives 1, 3 gives 2 and 5 gives 3. Any other
       // value leaves saveMeWickets unchanged.
       if(GameManager._obj.WICKETS_SELECTED == 1)
       {
            GameManager._obj.saveMeWickets = 1;
            wicket_text.text = "Get 1 more wicket";
        }
       else if(GameManager._obj.WICKETS_SELECTED == 3)
       {
            GameManager._obj.saveMeWickets = 2;
            wicket_text.text = "Get 2 more wickets";
        }
        else if (GameManager._obj.WICKETS_SELECTED == 5)
        {
            GameManager._obj.saveMeWickets = 3;
            wicket_text.text = "Get 3 more wickets";
        }
    }

	public void InstallationProgress()
	{
		Application.OpenURL("market://details?id="+GameManager._obj.currentPkgID);
	}
    public void OnClickInstallApp()
    {
        if (ThirdParties.i.IsInternetAvailable())
        {
            Debug.Log("*******App install Count********   " + ThirdParties.i.PackageIDList.Count);
            if (ThirdParties.i.PackageIDList.Count > 0)
            {
				installation.SetActive(false);
                // Polling has to keep running while the store is in front. InvokeRepeating runs on
                // scaled time, so a timeScale of 0 would stop it. The first check runs at once.
                Application.runInBackground = true;
                Time.timeScale = 1;
                InvokeRepeating("CheckAppIsIntalled", 0.0f, 2.0f);
                GameManager._obj.b_installApp = true;
				GameManager._obj.currentPkgID = ThirdParties.i.PackageIDList[0].pkgID;     
				Application.OpenURL("market://details?id="+GameManager._obj.currentPkgID);

            }
            else
                EtceteraAndroid.showToast("No App to install!", true);
        }
        else
            EtceteraAndroid.showToast("No Internet Connection!", true);
    }

    public void CheckAppIsIntalled()
    {
		if (ThirdParties.i.GetPackageInfo(GameManager._obj.currentPkgID))
        {
            OnInstalledApp();
        }
    }

    // Installtion skip (back)
    public void SkipInstallation()
    {
		SoundManagaer._obj.StopAllSounds();
        Application.runInBackground = false;
        GameManager._obj.b_installApp = false;
        Application.LoadLevel("GameOverScene");
    }
    // On Installed App
    public void OnInstalledApp()
    {
        // Scale zero hides the panel at once, before it is deactivated at the end.
        GetComponent<RectTransform>().localScale = new Vector2(0f, 0f);
        CancelInvoke("CheckAppIsIntalled");
        Application.runInBackground = false;
        // for next remove App from app Install List
        ThirdParties.i.FlurryEvents("App Install-" + ThirdParties.i.PackageIDList[0].gameName);
        ThirdParties.i.GA_LogScreen("App Install-" + ThirdParties.i.PackageIDList[0].gameName);
        if (ThirdParties.i.PackageIDList[0].pkgID != null)
        {
            // Removing the head makes the next offer use the next package in the list.
            ThirdParties.i.PackageIDList.RemoveAt(0);
        }
        GameManager._obj.b_installApp = false;
        PlayerController._obj.OnSaveMe(GameManager._obj.saveMeWickets);
        gameObject.SetActive(false);
    }

}
