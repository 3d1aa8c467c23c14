/*
 * Drives whole matches through the Play helper and checks the game-over screen, reading the tagged
 * lines the game prints for sounds, ads, URLs and toasts. It covers the score text, the star
 * counts and stored bests, and the ways out of the screen. It also covers when the rate prompt
 * appears, which depends on PlayerPrefs keys, and how the ThirdParties.i ad switches change what
 * is printed. Each test builds its own Play and disposes it at the end, which restores the console
 * and fails the test if any script printed an exception.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverTests
{
	static bool Active(string name) => GameObject.Find(name) != null;
	/// <summary>
	/// Counts how many of the first five children of the named object are active. A missing object
	/// or fewer than five children throws, so a broken star row fails the test instead of counting
	/// as zero.
	/// </summary>
	static int StarsShown(string name) => Enumerable.Range(0, 5).Count(n => GameObject.Find(name).transform.GetChild(n).gameObject.activeSelf);

	[Fact]
	public void GameOverShowsTheScoreStarsAndBestsAndLeadsOn()
	{
		using var p = new Play();
		// Seeds the stored best for the 3-wicket mode so that row of the screen can be checked
		// against a known value; 80 shows two stars in Stars_3.
		PlayerPrefs.SetInt("wickets_3", 80);
		// One 1-wicket match with a single six, then the save-me offer skipped, so the score is 6
		// and the 1-wicket best becomes 6.
		var o = p.SixThenOut();
		Assert.Equal("GameOverScene", Application.loadedLevelName);
		Assert.Contains("[sound] gameover", o);
		Assert.Equal("Score with 1 wicket.", Play.TextOf("SelectedWicketText"));
		Assert.Equal(1, StarsShown("Stars"));
		Assert.Equal("Best : 6", Play.TextOf("bestScore_1"));
		Assert.Equal("Best : 80", Play.TextOf("bestScore_3"));
		Assert.Equal(2, StarsShown("Stars_3"));
		Assert.Equal(0, StarsShown("Stars_5"));
		// Replay returns to match selection. Playing mode 1 again with a tap and no shot loses the
		// only wicket, back on save-me reaches game over, and back there goes to the menu.
		p.Run("call ButtonHandler Replay", "wait 1");
		Assert.Equal("MatchSelection", Application.loadedLevelName);
		p.Run("call ButtonHandler PlayGame 1", "wait 1", "tap", "wait 8", "back", "wait 1");
		Assert.Equal("GameOverScene", Application.loadedLevelName);
		p.Run("back", "wait 1");
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void StarsFollowTheModesThresholds()
	{
		using var p = new Play();
		p.Run("wait 1");
		// Each case is (wickets mode, score, expected stars); for example 0 runs in mode 1 gives
		// no star while 9 gives one, and 449 in mode 3 gives four.
		foreach (var (wickets, score, stars) in new[] { (1, 0, 0), (1, 9, 1), (3, 75, 2), (3, 449, 4), (5, 1050, 5) })
		{
			// Mode and score are written straight into GameManager and the scene is loaded
			// directly, skipping play; two frames let the screen set its stars before they are
			// counted.
			GameManager._obj.WICKETS_SELECTED = wickets;
			GameManager._obj.GAME_SCORE = score;
			p.Run("call ButtonHandler MainMenu");
			Application.LoadLevel("GameOverScene");
			p.Run("frames 2");
			Assert.Equal(stars, StarsShown("Stars"));
		}
	}

	/// <summary>Plays one-wicket matches that end at once, up to the game-over screen.</summary>
	static string Lose(Play p, int matches)
	{
		string o = "";
		// Each pass starts from the menu, picks IND and mode 1, and taps once without a shot so
		// the ball takes the wicket, then presses back on save-me to reach game over. Only the
		// last pass's output is returned.
		for (int n = 0; n < matches; n++)
			o = p.Run("call ButtonHandler MainMenu", "wait 5", "call ButtonHandler PlayBtn", "wait 1", "call ButtonHandler SelectTeam IND", "wait 1",
				"call ButtonHandler PlayGame 1", "wait 1", "tap", "wait 6", "back", "wait 2");
		return o;
	}

	[Fact]
	public void RateMyAppComesAfterTheThirdPlayAndRateNowNeverAsksAgain()
	{
		using var p = new Play();
		// Two finished games leave the prompt off and the third turns it on.
		Lose(p, 2);
		Assert.False(GameManager._obj.b_isRateMyAppOn);
		Lose(p, 1);
		Assert.True(GameManager._obj.b_isRateMyAppOn);
		Assert.Equal(Vector3.one.x, GameObject.Find("RateMyApp").transform.localScale.x, 2);
		Assert.Equal("Enjoying the match? Please rate us!", Play.TextOf("RateMessage"));
		// Rate now prints one [url] line, closes the prompt and stores RATED as 1. The menu's rate
		// button gives the same URL, and three more games do not reopen the prompt.
		var rated = Play.Line(p.Run("call RateMyApp RateNow", "wait 1"), "[url] ");
		Assert.Null(GameObject.Find("RateMyApp"));
		Assert.Equal(1, PlayerPrefs.GetInt("RATED"));
		Assert.Equal(Play.Line(p.Run("call ButtonHandler RateMyApp"), "[url] "), rated);
		Lose(p, 3);
		Assert.False(GameManager._obj.b_isRateMyAppOn);
	}

	[Fact]
	public void RateMyAppWaitsADayAfterRemindLater()
	{
		using var p = new Play();
		// RATE_SHOW set to 1 with today's LAST_DATE keeps the prompt away for three games; moving
		// LAST_DATE back one day lets the next three games show it.
		PlayerPrefs.SetInt("RATE_SHOW", 1);
		PlayerPrefs.SetString("LAST_DATE", DateTime.Now.ToString());
		Lose(p, 3);
		Assert.False(GameManager._obj.b_isRateMyAppOn);
		PlayerPrefs.SetString("LAST_DATE", DateTime.Now.AddDays(-1).ToString());
		Lose(p, 3);
		Assert.True(GameManager._obj.b_isRateMyAppOn);
		// Back on the prompt closes it, stays on game over and writes today's date into LAST_DATE,
		// which starts the wait again.
		p.Run("back", "wait 1");
		Assert.False(GameManager._obj.b_isRateMyAppOn);
		Assert.Equal(DateTime.Now.Date, DateTime.Parse(PlayerPrefs.GetString("LAST_DATE")).Date);
		Assert.Equal("GameOverScene", Application.loadedLevelName);
	}

	[Fact]
	public void RateMyAppSwitchedOffKeepsCountingPlays()
	{
		using var p = new Play();
		Lose(p, 1);
		// Games played while the prompt is switched off still count, so it appears on the very
		// next game once switched back on, the fourth in total.
		ThirdParties.i.isRateUsActive = 0;
		Lose(p, 2);
		Assert.Null(GameObject.Find("RateMyApp"));
		ThirdParties.i.isRateUsActive = 1;
		Lose(p, 1);
		Assert.True(GameManager._obj.b_isRateMyAppOn);
	}

	[Fact]
	public void RateButtonOpensTheStoreOrToastsOffline()
	{
		using var p = new Play();
		// Online the store link is printed; after the offline command the same button prints a
		// toast instead.
		Assert.Contains("[url] market://details?id=", p.Run("call ButtonHandler RateMyApp"));
		Assert.Contains("[toast] Check Your Internet Connection!", p.Run("offline", "call ButtonHandler RateMyApp"));
	}

	[Fact]
	public void BannerFollowsTheSettingsAndTheInterstitialItsFrequency()
	{
		using var p = new Play();
		// The banner shows on the menu, is hidden during a match and returns on game over. Of the
		// two game overs that follow the first, only the second shows the interstitial, and
		// gamePlayCount is 0 afterwards.
		Assert.Contains("[ad] banner shown", p.Run("wait 1"));
		var o = p.StartMatch();
		Assert.Contains("[ad] banner hidden", o);
		Assert.Contains("[ad] banner shown", p.Run("wait 6", "back", "wait 1"));
		o = Lose(p, 1);
		Assert.Contains("[ad] interstitial loaded", o);
		Assert.DoesNotContain("interstitial shown", o);
		o = Lose(p, 1);
		Assert.Contains("[ad] interstitial shown", o);
		Assert.Equal(0, GameManager._obj.gamePlayCount);
	}

	[Fact]
	public void InterstitialEveryGameIsRequestedInPlayAndShownAtGameOver()
	{
		using var p = new Play();
		p.Run("wait 1");
		// With a frequency of 1 the interstitial is loaded as soon as the match starts and shown
		// at its game over; clearing isFullscreenAdActive stops the next game over from showing
		// one.
		ThirdParties.i.interstitialFrequency = 1;
		var o = p.StartMatch();
		Assert.Contains("[ad] interstitial loaded", o);
		Assert.Contains("[ad] interstitial shown", p.Run("wait 6", "back", "wait 1"));
		ThirdParties.i.isFullscreenAdActive = 0;
		p.Run("call ButtonHandler Replay", "wait 1");
		Assert.DoesNotContain("interstitial shown", p.Run("call ButtonHandler PlayGame 1", "wait 1", "tap", "wait 6", "back", "wait 1"));
	}
}
