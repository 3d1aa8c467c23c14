/*
 * Checks the leaderboard filled from scores posted to the server each Play starts in-process. It
 * covers the rows of rank, name and score in LeaderboardGrid, the player's own rank and score, tab
 * colours and panel positions. It also covers name filtering and cutting, and team totals that
 * combine online and offline scores. Registration goes through the menu's name box. A second Play
 * built with serverOf shares the first one's server, so two players can be ranked against each
 * other. The offline and online commands switch the connection mid-test to show what is held back
 * and what is sent later.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LeaderboardTests
{
	/// <summary>
	/// Reads the Text of one child of one grid row; the tests use column 1 for rank, 2 for name and
	/// 3 for score.
	/// </summary>
	static string Strip(int row, int column) => GameObject.Find("LeaderboardGrid").transform.GetChild(row).GetChild(column).GetComponent<Text>().text;
	static Vector2 Anchored(string name) => ((RectTransform)GameObject.Find(name).transform).anchoredPosition;

	/// <summary>
	/// The five-second wait lets the menu intro finish so the name box is up before the name is
	/// typed and confirmed.
	/// </summary>
	static void Register(Play p, string name) => p.Run("wait 5", "type " + name, "call RegesterUserScreen ContinueGame", "wait 1");

	[Fact]
	public void GlobalLeaderboardFillsFromThePostedScoresWithTabsAndOpensFromTheMenu()
	{
		using var p = new Play();
		Register(p, "tester");
		p.SixThenOut();
		// The typed name comes back with its first letter in upper case, and the single six is the
		// posted score.
		Assert.Equal(new[] { "1", "Tester", "6" }, new[] { Strip(0, 1), Strip(0, 2), Strip(0, 3) });
		Assert.Equal("1", Play.TextOf("YourRankNo"));
		Assert.Equal("6", Play.TextOf("YourScore"));
		Assert.Equal(new Vector2(-185, 137), Anchored("TeamLeaderboard"));
		// On the 3-wicket tab this player's score is 0, the value posted at registration. That
		// tab's text turns white while the 1-wicket tab turns black.
		p.Run("call LeaderboardData SetWicketWiseLeaderboard 3", "wait 1");
		Assert.Equal("0", Play.TextOf("YourScore"));
		Assert.Equal(Color.white.r, GameObject.Find("Tab_3").GetComponent<Text>().color.r);
		Assert.Equal(Color.black.r, GameObject.Find("Tab_1").GetComponent<Text>().color.r);

		// From the menu a tab other than the last match's mode fills too.
		p.Run("call ButtonHandler MainMenu", "wait 5", "call LeaderboardData SetWicketWiseLeaderboard 3", "wait 1");
		Assert.Equal(new[] { "Tester", "0" }, new[] { Strip(0, 2), Strip(0, 3) });
		p.Run("call LeaderboardData SetWicketWiseLeaderboard 1", "wait 1");
		Assert.True(GameManager._obj.b_isLeaderboardOn);
		// From the menu the leaderboard panel moves to (0, 228) when opened, and back sends it to
		// (1100, 0).
		Assert.Equal(new Vector2(0, 228), Anchored("Leaderboard"));
		Assert.Equal("Tester", Strip(0, 2));
		p.Run("back");
		Assert.Equal(new Vector2(1100, 0), Anchored("Leaderboard"));
	}

	[Fact]
	public void GameOverRegistersAnUnregisteredPlayerAndHidesTheLeaderboardOffline()
	{
		using var p = new Play(offline: true);
		p.SixThenOut();
		// Offline, the game-over scene has no leaderboard, and opening a tab from the menu prints
		// a toast.
		Assert.Null(GameObject.Find("Leaderboard"));
		Assert.Contains("[toast] Check Internet Connection", p.Run("call ButtonHandler MainMenu", "wait 5", "call LeaderboardData SetWicketWiseLeaderboard 3"));
		p.Run("online");
		// Once online, the next game over registers the player without the name box, storing
		// P_REGISTEREDUSER and a non-empty m_key.
		p.SixThenOut();
		Assert.Equal(1, PlayerPrefs.GetInt("P_REGISTEREDUSER"));
		Assert.NotEqual("", PlayerPrefs.GetString("m_key"));
		// The next score goes to the 1-wicket board; the 3-wicket one has no row of this player's.
		p.Run("call ButtonHandler MainMenu");
		p.SixThenOut();
		Assert.Equal("6", Strip(0, 3));
		p.Run("call LeaderboardData SetWicketWiseLeaderboard 3", "wait 1");
		// No strip is created and YourScore is empty, so a tab with no row for the player shows
		// nothing rather than 0.
		Assert.Null(GameObject.Find("LeaderboardStrip(Clone)"));
		Assert.Equal("", Play.TextOf("YourScore"));
	}

	[Fact]
	public void LeaderboardRanksTheBestFirstAndKeepsEachPlayersBest()
	{
		// Alpha scores 6 in the first match and 0 in the second, yet YourScore still shows 6, so
		// the board keeps each player's best rather than the latest.
		using var first = new Play();
		Register(first, "alpha");
		first.SixThenOut();
		first.Run("call ButtonHandler MainMenu");
		first.StartMatch();
		first.Run("wait 6", "back", "wait 2");
		Assert.Equal("6", Play.TextOf("YourScore"));
		// A separate data folder on the same server makes Beta a second player; Alpha's 6 ranks
		// first, and Beta's own rank is 2.
		using var other = new Play(seed: 2, serverOf: first);
		Register(other, "beta");
		other.StartMatch();
		other.Run("wait 6", "back", "wait 2");
		Assert.Equal(new[] { "Alpha", "6", "Beta", "0" }, new[] { Strip(0, 2), Strip(0, 3), Strip(1, 2), Strip(1, 3) });
		Assert.Equal("2", Play.TextOf("YourRankNo"));
	}

	[Fact]
	public void ScoreWithAWrongKeyIsRefused()
	{
		using var p = new Play();
		Register(p, "cheater");
		// With the stored key overwritten, the server answers result false and the score stays at
		// the registration value 0.
		PlayerPrefs.SetString("m_key", "not the key");
		var o = p.SixThenOut();
		Assert.Contains("score update success*******************{\"result\":false}", o);
		Assert.Equal("0", Play.TextOf("YourScore"));
	}

	[Fact]
	public void BadWordsAreSwappedAndThreeLeadingSpacesHideTheName()
	{
		using var p = new Play();
		p.Run("wait 5");
		// Each pair is (typed name, stored name). Listed words are swapped even inside longer
		// words, as shitake shows. Three leading spaces store ??? whatever follows, while two
		// spaces are kept as typed.
		foreach (var (typed, kept) in new[] { ("bob idiot", "bob genius"), ("   idiot", "???"), ("   bob", "???"), ("  bob", "  bob"), ("shitake", "shootake"), ("moron", "genius") })
		{
			p.Run("type " + typed, "call RegesterUserScreen ContinueGame");
			Assert.Equal(kept, PlayerPrefs.GetString("m_pname"));
		}
	}

	[Fact]
	public void LongNamesAreCutToLength()
	{
		using var p = new Play();
		// A 17-letter name is cut to 12 letters plus an ellipsis in the welcome, and to 15 letters
		// plus an ellipsis, capitalised, on the leaderboard strip.
		Register(p, "abcdefghijklmnopq");
		Assert.Equal("Welcome abcdefghijkl...", Play.TextOf("WelcomeText"));
		p.SixThenOut();
		Assert.Equal("Abcdefghijklmno...", Strip(0, 2));
	}

	[Fact]
	public void TeamTotalsAddTheMatchAndTheOfflineScoresInTheServersOrder()
	{
		using var p = new Play();
		// One six for AUS puts it first with 6. Two offline PAK matches keep 12 in SAVED_SCORE and
		// leave the board unchanged. The next online match posts those 12 plus its own 6, giving
		// PAK 18 ahead of AUS, and SAVED_SCORE goes back to 0.
		p.SixThenOut("AUS");
		Assert.Equal("6", Play.TextOf("TeamScore1"));
		Assert.Equal("AUS", GameObject.Find("TeamSlot1").GetComponent<Image>().sprite.name);
		Assert.Equal("6", Play.TextOf("YourTeamScore"));
		Assert.Equal(new Vector2(5, 26), Anchored("YourScorePopup"));
		p.Run("offline", "call ButtonHandler MainMenu");
		p.SixThenOut("PAK");
		p.Run("call ButtonHandler MainMenu");
		p.SixThenOut("PAK");
		Assert.Equal(12, PlayerPrefs.GetInt("SAVED_SCORE"));
		Assert.Equal("6", Play.TextOf("TeamScore1"));
		p.Run("online", "call ButtonHandler MainMenu");
		p.SixThenOut("PAK");
		Assert.Equal(0, PlayerPrefs.GetInt("SAVED_SCORE"));
		Assert.Equal(new[] { "18", "6" }, new[] { Play.TextOf("TeamScore1"), Play.TextOf("TeamScore2") });
		Assert.Equal("PAK", GameObject.Find("TeamSlot1").GetComponent<Image>().sprite.name);
		Assert.Equal(new Vector2(5, 26), Anchored("YourScorePopup"));
	}

	[Fact]
	public void FirstRunOfflineSeedsTheEightTeams()
	{
		// On a first run offline the board still shows eight team slots, IND first with 1 and ENG
		// last, and the match's 6 is kept in SAVED_SCORE.
		using var p = new Play(offline: true);
		p.SixThenOut("SL");
		Assert.Equal("1", Play.TextOf("TeamScore1"));
		Assert.Equal("IND", GameObject.Find("TeamSlot1").GetComponent<Image>().sprite.name);
		Assert.Equal("ENG", GameObject.Find("TeamSlot8").GetComponent<Image>().sprite.name);
		Assert.Equal(new Vector2(-85 + 250, -153 + 20), Anchored("YourScorePopup"));
		Assert.Equal(6, PlayerPrefs.GetInt("SAVED_SCORE"));
	}
}
