/*
 * Shows a one-time rate request when the scene starts, if the stored state allows it, and then
 * handles its two buttons. Start compares a stored last-prompt date with today and reads the
 * stored RATED and RATE_SHOW flags and GameManager's play counter. If these allow it, ShowRateMy
 * scales the panel in one second later. RateNow and RemindLater both scale the panel out, and
 * OnTweenComplete then hides it. RateNow also marks the game as rated, while RemindLater stores
 * today as the new last date.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
public class RateMyApp : MonoBehaviour {
	
	bool b_canRateShow;
	DateTime curDateTime;
	DateTime lastDateTime;
	
	
	public Text _messageText;
	
	public static RateMyApp Instance = null;
	void Start()
	{
		Instance = this;
		if(ThirdParties.i.isRateUsActive == 0)
		{
			gameObject.SetActive(false);
			return;
		}
		if(_messageText)
		{
			if(ThirdParties.i.RateUsText != string.Empty)
				_messageText.text = ThirdParties.i.RateUsText;
		}
		curDateTime = DateTime.Now;

		string last_data = PlayerPrefs.GetString("LAST_DATE");
		// On first launch no date is stored, so today is saved. lastDateTime then equals today and
		// the date test below fails, so only a zero RATE_SHOW flag can allow the first prompt.
		if(last_data == string.Empty)
		{
			last_data = curDateTime.ToString();
			PlayerPrefs.SetString("LAST_DATE",curDateTime.ToString());
		}
		lastDateTime = DateTime.Parse(last_data);
		
		Debug.Log("lastDateTime  :  "+ lastDateTime.DayOfYear);
		
		if(PlayerPrefs.GetInt("RATED") == 0)
		{
			// Only calendar dates are compared. A date saved yesterday at 23:59 passes at 00:01
			// today, but one saved earlier today does not.
			if(lastDateTime.Date < curDateTime.Date)
			{	
				b_canRateShow = true;
			}
		}
		else
		{	
			b_canRateShow = false;
		}
		Debug.Log("Rate my app  : "+ ThirdParties.i.isRateUsActive);
		
		// Needs more than two plays and no earlier prompt in this session. The counter is reset
		// here whether or not the popup then shows.
		if(!GameManager._obj.b_isRatePopupShown && GameManager._obj.playCount > 2)
		{
			GameManager._obj.playCount = 0;
			if(b_canRateShow || PlayerPrefs.GetInt("RATE_SHOW") == 0)
			{
				Invoke("ShowRateMy",1.0f);
			}
		}
		
	}
	
	public void ShowRateMy(){
		PlayerPrefs.SetInt("RATE_SHOW", 1);
		GameManager._obj.b_isRatePopupShown = true;
		GameManager._obj.b_isRateMyAppOn = true;
		transform.GetComponent<RectTransform>().DOScale(new Vector2(1.0f, 1f), .5f).SetEase(Ease.OutBounce);
	}
	public void RateNow()
	{
		PlayerPrefs.SetInt("RATED",1);
		// Flurry Logger
        ThirdParties.i.FlurryEvents("Rate My App: Popup OK");
		ThirdParties.i.GA_LogScreen("Rate My App: Popup OK");
		
		transform.GetComponent<RectTransform>().DOScale(new Vector2(0.0f, 0.0f), .5f).SetEase(Ease.OutBack).OnComplete(OnTweenComplete);
		string appUrl = "market://details?id=com.telretix.cricketworldcup2015";
		Application.OpenURL(appUrl);
	}
	void OnTweenComplete(){
		GameManager._obj.b_isRateMyAppOn = false;
		gameObject.SetActive(false);
	}
	public void RemindLater()
	{
		// Flurry Logger
		ThirdParties.i.FlurryEvents("Rate My App: Popup Cancel");
		ThirdParties.i.GA_LogScreen("Rate My App: Popup Cancel");
		
		transform.GetComponent<RectTransform>().DOScale(new Vector2(0.0f, 0.0f), .5f).SetEase(Ease.OutBack).OnComplete(OnTweenComplete);
		// The date is stored only on this path, so the next prompt waits at least until tomorrow.
		PlayerPrefs.SetString("LAST_DATE",curDateTime.ToString());
	}
}
