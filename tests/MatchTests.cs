/*
 * Checks play inside a match: the route through team and match selection, scoring on shots,
 * score-board and milestone effects, social reports, pause, and the save-me offers after the last
 * wicket. PlayerController's private fields are read by reflection to see the score, wickets
 * fallen and the bowled ball. Play.Shot taps while that ball is inside a chosen window, and
 * Play.Do calls UpdateScore directly to reach exact totals without bowling. Some tests change
 * ThirdParties.i switches or limits before a match to steer which offer appears.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MatchTests
{
	static bool Active(string name) => GameObject.Find(name) != null;
	/// <summary>
	/// Reads a non-public instance field of the live PlayerController by name; if the name is
	/// wrong, GetField returns null and the call throws.
	/// </summary>
	static T Private<T>(string field) => (T)typeof(PlayerController).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PlayerController._obj);
	static int Score => Private<int>("GAME_SCORE");

	[Fact]
	public void PlayLeadsThroughTeamAndMatchSelectionAndBackStepsBack()
	{
		using var p = new Play();
		// The stored 3-wicket best must appear on match selection as its Best text.
		PlayerPrefs.SetInt("wickets_3", 42);
		p.Run("wait 5", "call ButtonHandler PlayBtn", "wait 1");
		Assert.Equal("TeamSelection", Application.loadedLevelName);
		Assert.Equal(0, GameObject.Find("TeamContainer").transform.position.y, 2);
		p.Run("call ButtonHandler SelectTeam PAK", "wait 1");
		Assert.Equal("MatchSelection", Application.loadedLevelName);
		Assert.Equal("Best : 42", Play.TextOf("bestScore_3"));
		p.Run("back", "wait 1");
		Assert.Equal("TeamSelection", Application.loadedLevelName);
		p.Run("back", "wait 1");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		// The match scene is named after the team, and only that team's player object is active.
		p.StartMatch("PAK", 3);
		Assert.Equal("PAK", Application.loadedLevelName);
		Assert.True(Active("Player_PAK"));
		Assert.False(Active("Player_IND"));
		Assert.Equal("wickets left : 3", Play.TextOf("WicketsLeftText"));
	}

	[Fact]
	public void BattingScoresEachShotAndAMissedBallTakesTheWicket()
	{
		using var p = new Play();
		p.StartMatch("IND", 5);
		// Window 0 is a six: the score becomes 6 and the six effects show. Since 6 beats the empty
		// best, the high-score popup is raised and wickets_5 is saved at once.
		var o = p.Shot(0);
		Assert.Equal(6, Score);
		Assert.Contains("[sound] six", o);
		Assert.True(Active("SIX_TXT"));
		Assert.NotNull(GameObject.Find("Fireworks1(Clone)") ?? GameObject.Find("Fireworks2(Clone)"));
		Assert.True(GameObject.Find("HighScorePopup").GetComponent<Animator>().GetBool("high"));
		Assert.Equal("IND : 6", Play.TextOf("ScoreText"));
		Assert.Equal(6, PlayerPrefs.GetInt("wickets_5"));
		// Window 2 adds one or two runs, so the total is 7 or 8; four seconds without a tap then
		// let the next ball take a wicket.
		p.Shot(2);
		Assert.InRange(Score, 7, 8);
		p.Run("wait 4");
		Assert.Equal("wickets left : 4", Play.TextOf("WicketsLeftText"));
		Assert.Contains("[sound] bowled", p.Output);
	}

	[Fact]
	public void ScoreBoardShowsEveryTenRunsAndFireworksEveryFifty()
	{
		using var p = new Play();
		p.StartMatch("IND", 5);
		// UpdateScore takes runs then wickets, as the later (0, 1) call shows. 8 runs stay under
		// ten, so no score board appears. Adding 3 reaches 11, which shows the board with digits
		// d1 d1 but no milestone sound, and the board hides again after 2.5 seconds.
		p.Do(() => PlayerController._obj.UpdateScore(8, 0));
		p.Run("wait 3");
		Assert.False(Active("ScoreBoard"));
		Assert.DoesNotContain("[sound] milestone", p.Do(() => PlayerController._obj.UpdateScore(3, 0)));
		Assert.True(Active("ScoreBoard"));
		Assert.Equal(new[] { "d1", "d1" }, new[] { 0, 1 }.Select(n => GameObject.Find("Digit" + n).GetComponentsInChildren<Transform>().Last().name));
		Assert.False(Active("SlideBanner"));
		p.Run("wait 2.5");
		Assert.False(Active("ScoreBoard"));
		// 38 more make 49, and 2 more cross 50, which plays the milestone sound and starts
		// fireworks.
		p.Do(() => PlayerController._obj.UpdateScore(38, 0));
		var o = p.Do(() => PlayerController._obj.UpdateScore(2, 0));
		Assert.Contains("[sound] milestone", o);
		Assert.NotNull(GameObject.Find("Fireworks1(Clone)") ?? GameObject.Find("Fireworks2(Clone)"));
	}

	[Fact]
	public void ShotsFallInTheirBandsAndTheHandCatches()
	{
		using var p = new Play(seed: 3);
		p.StartMatch("IND", 5);
		int caught = 0, threes = 0;
		// Shots in the three window continue until both a catch and a 3-or-4 run have been seen,
		// up to 12 balls; with seed 3 both occur.
		for (int ball = 0; ball < 12 && (caught == 0 || threes == 0); ball++)
		{
			int before = Score, wickets = Private<int>("WICKETS_FALLEN");
			p.Shot(1);
			if (Private<int>("WICKETS_FALLEN") > wickets) caught++;
			else { Assert.InRange(Score - before, 3, 4); threes++; }
		}
		Assert.True(caught > 0 && threes > 0);
		int early = Score, fallen = Private<int>("WICKETS_FALLEN");
		// A tap straight away, before the ball reaches any window, scores nothing, and the ball
		// still takes a wicket.
		p.Run("tap", "wait 4");
		Assert.Equal(early, Score);
		Assert.Equal(fallen + 1, Private<int>("WICKETS_FALLEN"));
	}

	[Fact]
	public void HatTrickOfSixesAndANewBestAreReported()
	{
		using var p = new Play();
		p.StartMatch("IND", 3);
		// Starting the count at 22, three sixes in a row reach 25 and report both achievements,
		// and the 18 runs of the 3-wicket mode are posted to its leaderboard.
		PlayerController._obj.TOTAL_SIX_COUNT = 22;
		p.Shot(0); p.Shot(0);
		var o = p.Shot(0);
		Assert.Contains("[social] achievement ACHIEVEMENT_ID_HATTRICK_SIXES", o);
		Assert.Contains("[social] achievement ACHIEVEMENT_ID_25_SIXES", o);
		Assert.Contains("[social] score 18 LEADERBOARD_ID_3_WICKETS", o);
	}

	[Fact]
	public void ScoreBandsSingleWicketCenturyAndTotalRunsAreReported()
	{
		using var p = new Play();
		p.StartMatch("IND", 5);
		// 9990 plus 102 passes 10000 for the total-runs achievement, and 102 runs on one wicket
		// also make a single-wicket century.
		GameManager._obj.TOTAL_GAME_SCORE = 9990;
		var o = p.Do(() => PlayerController._obj.UpdateScore(102, 0));
		Assert.Contains("ACHIEVEMENT_ID_SINGLE_WICKET_CENTURY", o);
		Assert.Contains("ACHIEVEMENT_ID_MASTER_BLASTER", o);
		// The score bands read the score that GameManager last kept, so they come on the next ball.
		Assert.Contains("ACHIEVEMENT_ID_CENTURY", p.Do(() => PlayerController._obj.UpdateScore(0, 1)));
		// The wicket started the single-wicket count again.
		Assert.DoesNotContain("SINGLE_WICKET", p.Do(() => PlayerController._obj.UpdateScore(99, 0)));
		// The 99 and 3 since the wicket make 102 for this wicket, and the match total is now 204.
		o = p.Do(() => PlayerController._obj.UpdateScore(3, 0));
		Assert.Contains("ACHIEVEMENT_ID_DOUBLE_TON", o);
		Assert.Contains("ACHIEVEMENT_ID_SINGLE_WICKET_CENTURY", o);
	}

	[Fact]
	public void PauseStopsPlayAndResumeIgnoresItsOwnTap()
	{
		using var p = new Play();
		p.StartMatch();
		// 150 frames put a ball in flight. Pausing sets timeScale to 0, pauses audio and leaves
		// the ball's x where it was.
		p.Run("frames 150");
		var ball = Private<GameObject>("ballInstance_Bowl");
		float x = ball.transform.position.x;
		p.Run("call ButtonHandler PauseGame", "wait 2");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.True(Active("PauseScreen"));
		Assert.Equal(x, ball.transform.position.x);
		p.Run("call ButtonHandler ResumeGame");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Active("PauseScreen"));
		// After resume the game can still take a shot, so the tap that pressed resume was not used
		// as one.
		Assert.True(Private<bool>("b_CanPlayShot"));
		// Back during play opens the pause screen; back again and then going to the background
		// leave b_isGamePaused set.
		p.Run("back");
		Assert.True(Active("PauseScreen"));
		p.Run("back", "wait 1", "background");
		Assert.True(GameManager._obj.b_isGamePaused);
	}

	[Fact]
	public void SaveMeVideoGivesAWicketBackAndTheSecondGameOverEndsTheMatch()
	{
		using var p = new Play();
		p.StartMatch();
		// With one wicket, six seconds let the ball take it and bring up save-me with a video
		// offer. Watching gives one wicket back, and losing that wicket goes straight to game
		// over.
		p.Run("wait 6");
		Assert.True(Active("SaveMe"));
		Assert.True(Active("VideoButton"));
		Assert.Equal("Get 1 more wicket", Play.TextOf("SaveMeText"));
		Assert.Contains("[ad] video shown", p.Run("call PlayerController ShowVideoAds"));
		Assert.False(Active("SaveMe"));
		Assert.Equal("wickets left : 1", Play.TextOf("WicketsLeftText"));
		p.Run("wait 8");
		Assert.Equal("GameOverScene", Application.loadedLevelName);
	}

	[Fact]
	public void SaveMeGivesWicketsBackByMode()
	{
		// Each case is (mode, wickets given back): 3 wickets give 2 back and 5 give 3. The loop
		// waits out balls until save-me appears, at most one wait per wicket.
		foreach (var (mode, back) in new[] { (3, 2), (5, 3) })
		{
			using var p = new Play();
			p.StartMatch("IND", mode);
			for (int n = 0; n < mode && !Active("SaveMe"); n++) p.Run("wait 3.5");
			p.Run("wait 3");
			Assert.Equal("Get " + back + " more wickets", Play.TextOf("SaveMeText"));
			p.Run("call PlayerController ShowVideoAds");
			Assert.Equal("wickets left : " + back, Play.TextOf("WicketsLeftText"));
		}
	}

	[Fact]
	public void SaveMeSkipAndBackKeyGoToGameOver()
	{
		using var p = new Play();
		p.StartMatch();
		// Both back on save-me and skipping the install offer end the match.
		p.Run("wait 6", "back", "wait 1");
		Assert.Equal("GameOverScene", Application.loadedLevelName);
		p.Run("call ButtonHandler MainMenu", "wait 1");
		p.StartMatch();
		p.Run("wait 6", "call InstallApp SkipInstallation", "wait 1");
		Assert.Equal("GameOverScene", Application.loadedLevelName);
	}

	[Fact]
	public void SaveMeNeedsTheConnectionAndItsSwitch()
	{
		// Offline the save-me screen never appears, and online it stays away when isSaveMeOn is 0.
		using var p = new Play(offline: true);
		p.StartMatch();
		p.Run("wait 6");
		Assert.Equal("GameOverScene", Application.loadedLevelName);
		p.Run("online", "call ButtonHandler MainMenu", "wait 1");
		ThirdParties.i.isSaveMeOn = 0;
		p.StartMatch();
		p.Run("wait 6");
		Assert.Equal("GameOverScene", Application.loadedLevelName);
	}

	[Fact]
	public void InstallOfferOpensTheStoreAndGivesTheWicketOnceInstalled()
	{
		using var p = new Play();
		p.Run("wait 1");
		// With wicket1Limit at 0 save-me shows an install button. The screen stays while nothing
		// is installed. Once the package is installed the wicket is given back and that package
		// leaves PackageIDList, leaving only the other one.
		ThirdParties.i.wicket1Limit = 0;
		p.StartMatch();
		p.Run("wait 6");
		Assert.True(Active("InstallButton"));
		Assert.Contains("[url] market://details?id=com.example.puzzleisland", p.Run("call InstallApp OnClickInstallApp"));
		p.Run("wait 4");
		Assert.True(Active("SaveMe"));
		p.Run("install com.example.puzzleisland", "wait 2.5");
		Assert.False(Active("SaveMe"));
		Assert.Equal("wickets left : 1", Play.TextOf("WicketsLeftText"));
		Assert.Equal("com.example.goalkeeper", ThirdParties.i.PackageIDList.Single().pkgID);
	}

	[Fact]
	public void FourThreeScreenZoomsTheCameraOut()
	{
		// Both overloads give the ratio in lowest terms, 1920x1080 as 16:9; a 4:3 screen sets the
		// camera's orthographic size to 5.7.
		Assert.Equal(new Vector2(16, 9), AspectRatio.GetAspectRatio(1920, 1080));
		Assert.Equal(new Vector2(4, 3), AspectRatio.GetAspectRatio(new Vector2(1024, 768)));
		using var p = new Play();
		Screen.width = 1024; Screen.height = 768;
		p.StartMatch();
		Assert.Equal(5.7f, Camera.main.orthographicSize);
	}
}
