/*
 * Checks the menu scene from launch: intro sound, analytics session lines, the sliding logos, the
 * day or night background, and the update alert. It also covers sound toggling that lasts across
 * runs, name registration, and the buttons for achievements, more games, the promoted game, share
 * and exit. A second Play built with phoneOf reuses the first one's data folder, so the later run
 * sees what the earlier one stored. Offline, the buttons print a toast instead of opening
 * anything.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static float X(string name) => GameObject.Find(name).transform.position.x;

	[Fact]
	public void MenuOpensWithMusicLogosNightBackgroundAndAnalytics()
	{
		using var p = new Play();
		var o = p.Run("wait 3");
		Assert.Contains("[sound] intro", o);
		Assert.Contains("[flurry] session started", o);
		Assert.Contains("[ad] banner shown", o);
		// At three seconds the company logo is centred and the name box is not yet shown. Two
		// seconds later that logo is at x -15, the game logo is centred and the box is up.
		Assert.Equal(0, X("CompanyLogo"), 2);
		Assert.Null(GameObject.Find("EnterName"));
		// The expected sprite comes from the local hour: 18 to 23 and 0 to 6 give the night
		// background.
		bool night = DateTime.Now.Hour >= 18 || DateTime.Now.Hour <= 6;
		Assert.Equal(night ? "nightBg" : "dayBg", GameObject.Find("mainBG").GetComponent<SpriteRenderer>().sprite.name);
		p.Run("wait 2");
		Assert.Equal(-15, X("CompanyLogo"), 2);
		Assert.Equal(0, X("GameLogo"), 2);
		Assert.NotNull(GameObject.Find("EnterName"));
		Assert.Contains("[flurry] test update", p.Output);
		// Leaving the menu ends the analytics session.
		Assert.Contains("[flurry] session ended", p.Run("call ButtonHandler PlayBtn", "wait 1"));
	}

	[Fact]
	public void UpdateAlertShowsOnceARunAndItsButtonOpensTheStore()
	{
		using var p = new Play();
		Assert.Contains("[alert] Update Available", p.Run("wait 5"));
		// The alert's Update button opens the same store URL as the rate button, and returning to
		// the menu in the same run does not show the alert again.
		var update = Play.Line(p.Run("alert Update"), "[url] ");
		Assert.Equal(Play.Line(p.Run("call ButtonHandler RateMyApp"), "[url] "), update);
		p.Run("call ButtonHandler PlayBtn", "wait 1", "back", "wait 1");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Assert.DoesNotContain("[alert] Update", p.Run("wait 5"));
	}

	[Fact]
	public void SoundOffMutesSwapsTheIconAndLastsToTheNextRun()
	{
		using var p = new Play();
		// Muting covers every clip in gameSFX and swaps the on icon for off. The next launch with
		// the same data starts silent, and toggling again unmutes.
		p.Run("wait 1", "call ButtonHandler SoundOnOff");
		Assert.All(SoundManagaer._obj.gameSFX, s => Assert.True(s.mute));
		Assert.Null(GameObject.Find("on"));
		Assert.NotNull(GameObject.Find("off"));
		using var next = new Play(phoneOf: p);
		Assert.DoesNotContain("[sound]", next.Run("wait 1"));
		next.Run("call ButtonHandler SoundOnOff");
		Assert.NotNull(GameObject.Find("on"));
		Assert.False(SoundManagaer._obj.gameSFX[0].mute);
	}

	[Fact]
	public void NameBoxRegistersWithTheServerAndTheNextStartWelcomesThePlayer()
	{
		using var p = new Play();
		// Two letters are too short, so Continue stays hidden and Required shows; a longer name
		// shows Continue and a title-cased welcome.
		p.Run("wait 5", "type Da");
		Assert.Null(GameObject.Find("Continue"));
		Assert.NotNull(GameObject.Find("Required"));
		p.Run("type Damn Fan");
		Assert.NotNull(GameObject.Find("Continue"));
		Assert.Null(GameObject.Find("Required"));
		Assert.Equal("Welcome Damn Fan", Play.TextOf("WelcomeText"));
		var o = p.Run("call RegesterUserScreen ContinueGame", "wait 1");
		// "damn" is on the server's list only; its partner is "darn".
		Assert.Equal("darn fan", PlayerPrefs.GetString("m_pname"));
		Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
		Assert.Equal(3, o.Split("score update success").Length - 1);
		// The part before each level marker must hold the zero score and ball fields for that
		// mode.
		foreach (var level in new[] { 1, 3, 5 }) Assert.Contains("\"score\":\"0\",\"ball\":\"0\"", o.Split("\"level\":" + level)[0]);

		// The next launch welcomes the stored name in title case and shows the leaderboard button;
		// EditName brings the name box back to the centre.
		using var next = new Play(phoneOf: p);
		next.Run("wait 5");
		Assert.Equal("Welcome Darn Fan", Play.TextOf("WelcomeText"));
		Assert.NotNull(GameObject.Find("LeaderboardButton"));
		next.Run("call RegesterUserScreen EditName");
		Assert.Equal(new Vector2(0, 0), ((RectTransform)GameObject.Find("EnterName").transform).anchoredPosition);
	}

	[Fact]
	public void SavedNameRegistersByItselfAtTheNextStart()
	{
		// A name typed offline is kept without registering; the next launch, online, registers it
		// without any tap and posts the three zero scores.
		using var p = new Play(offline: true);
		p.Run("wait 5", "type walker");
		Assert.Equal(0, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
		using var next = new Play(phoneOf: p);
		var o = next.Run("wait 5");
		Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
		Assert.Equal(3, o.Split("score update success").Length - 1);
	}

	[Fact]
	public void AchievementAndLeaderboardViewsOpenOnlineAndToastOffline()
	{
		using var p = new Play();
		// Online the achievements and leaderboards views open, and offline the leaderboard button
		// toasts.
		Assert.Contains("[social] achievements view", p.Run("call ButtonHandler ShowAchievements"));
		Assert.Contains("[social] leaderboards view", p.Run("call ButtonHandler ShowLeaderboard"));
		Assert.Contains("[toast] Check Your Internet Connection!", p.Run("offline", "call ButtonHandler ShowLeaderboard"));
	}

	[Fact]
	public void MoreGamesSlideInWithNamesAndIconsAndOpenTheirLinks()
	{
		using var p = new Play();
		// More games slide in to y 0 with three strips named 1 to 3, each holding an icon and a
		// name. Clicking strip 2 opens its link, back moves the panel to y -12, and offline the
		// button toasts.
		p.Run("wait 1", "call ButtonHandler ShowMoreGames", "wait 1");
		Assert.Equal(0, GameObject.Find("MoreGames").transform.position.y, 2);
		var strips = GameObject.Find("MoreGamesGrid").transform;
		Assert.Equal(new[] { "1", "2", "3" }, Enumerable.Range(0, 3).Select(n => strips.GetChild(n).name));
		Assert.Equal("Puzzle Island", strips.GetChild(1).GetChild(1).GetComponent<Text>().text);
		Assert.Equal("puzzleisland", strips.GetChild(1).GetChild(0).GetComponent<Image>().sprite.name);
		Assert.Contains("[url] market://details?id=com.example.puzzleisland", p.Run("click 2"));
		p.Run("back", "wait 1");
		Assert.Equal(-12, GameObject.Find("MoreGames").transform.position.y, 2);
		Assert.Contains("[toast] Check Your Internet Connection!", p.Run("offline", "call ButtonHandler ShowMoreGames"));
	}

	[Fact]
	public void PromotedGameShowsItsIconOnceArrivedAndOpensItsLink()
	{
		using var p = new Play();
		p.Run("wait 5");
		// The first screen shows the next promoted game, the second of two.
		Assert.Equal("goalkeeper", GameObject.Find("YoYo").GetComponent<Image>().sprite.name);
		Assert.Equal(new Vector2(-55, -190), ((RectTransform)GameObject.Find("Rope").transform).anchoredPosition);
		Assert.NotEqual(Vector3.one.x, GameObject.Find("YoYo").transform.localScale.y);
		// Clicking the promoted icon opens the link of the game it shows.
		Assert.Contains("[url] market://details?id=com.example.goalkeeper", p.Run("call YoYoController OnYoyoClicked"));
	}

	[Fact]
	public void ShareWritesAPngAndHandsItsPathToTheShareSheet()
	{
		using var p = new Play();
		var o = p.Run("wait 1", "call ButtonHandler AllShare");
		// The share writes myImage.png into the data folder and prints a share line ending with
		// that path. The file's first four bytes must be the PNG signature.
		string png = Path.Combine(p.Data, "myImage.png");
		Assert.EndsWith(" | " + png, Play.Line(o, "[share] "));
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4));
		Assert.Contains("[toast] Check Your Internet Connection!", p.Run("offline", "call ButtonHandler AllShare"));
	}

	[Fact]
	public void BackKeyOnTheMenuAsksToExitAndQuitEndsTheGame()
	{
		using var p = new Play();
		// Not Now dismisses the update alert so back reaches the exit dialog. Cancel keeps the
		// game running. With an interstitial requested, back shows it, and a further back followed
		// by Quit sets Host.Quit and prints [quit].
		p.Run("wait 5", "alert Not Now");
		Assert.Contains("[alert] Exit Game? Are you sure? (Quit/Cancel)", p.Run("back"));
		p.Run("alert Cancel", "wait 1");
		Assert.False(p.Host.Quit);
		ThirdParties.i.RequestInterstitial();
		Assert.Contains("[ad] interstitial shown", p.Run("back"));
		p.Run("back", "alert Quit");
		Assert.True(p.Host.Quit);
		Assert.Contains("[quit]", p.Output);
	}
}
