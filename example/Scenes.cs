/*
 * The engine's part: builds each scene's objects in code, with the inspector values set here and
 * blank placeholder art. Only the objects that the scripts look up by name or hold in their fields
 * are made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register maps each scene name to a builder method. Every team code maps to the same Match
/// builder, so loading "IND" or "WI" builds an identical match scene.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each code is a scene name and also names a Player_ object in Match. Its position here
	/// becomes that player's index in PlayerSelection.players: IND is 0, PAK 1, WI 7.
	/// </summary>
	static readonly string[] Teams = { "IND", "PAK", "AUS", "ENG", "NZ", "SA", "SL", "WI" };
	static string server;

	public static void Register(string serverUrl)
	{
		server = serverUrl.TrimEnd('/');
		Engine.Scenes["MenuScene"] = Menu;
		Engine.Scenes["TeamSelection"] = TeamSelection;
		Engine.Scenes["MatchSelection"] = MatchSelection;
		Engine.Scenes["GameOverScene"] = GameOver;
		foreach (var team in Teams) Engine.Scenes[team] = Match;
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are relative to that parent. z is always
	/// 0.
	/// </summary>
	static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, params Type[] types)
	{
		var go = new GameObject(name, types);
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// Adds a RectTransform to the listed types. Show's anchored output and the RectTransform casts
	/// in Leaderboard and GameOver depend on this.
	/// </summary>
	static GameObject Ui(string name, Transform parent = null, params Type[] types) =>
		Go(name, parent, 0, 0, types.Append(typeof(RectTransform)).ToArray());

	/// <summary>
	/// Builds a one-pixel sprite pivoted at its centre. Only the texture carries the given name.
	/// </summary>
	static Sprite Art(string name) => Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));

	static Text Label(string name, Transform parent = null, string text = "")
	{
		var t = Ui(name, parent, typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Returns the same object, so creation and deactivation fit in one expression.
	/// </summary>
	static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }

	/// <summary>
	/// The exact-type test sends TweenX to the x axis and every other T, TweenY included, to y.
	/// Tween&lt;TweenY&gt;(panel, -12, 0, false) puts the panel at y -12 with its tween disabled.
	/// </summary>
	static void Tween<T>(GameObject go, float from, float to, bool enabled) where T : TweenX
	{
		var tween = go.AddComponent<T>();
		tween.from = from;
		tween.to = to;
		tween.enabled = enabled;
		var p = go.transform.position;
		go.transform.position = typeof(T) == typeof(TweenX) ? new Vector3(from, p.y, 0) : new Vector3(p.x, from, 0);
	}

	/// <summary>
	/// Each call builds a new button with on and off children. Every scene gets its own.
	/// </summary>
	static GameObject SoundButton()
	{
		var button = Go("SoundButton");
		Go("on", button.transform);
		Go("off", button.transform);
		return button;
	}

	static GameObject MoreGames()
	{
		var panel = Ui("MoreGames");
		Tween<TweenY>(panel, -12, 0, false);
		// The strip is built at the root, passed through Engine.Prefab, and kept as m_strip, the
		// template for grid rows.
		var strip = Ui("GameStrip", null, typeof(Button));
		Ui("Icon", strip.transform, typeof(Image));
		Label("GameName", strip.transform);
		var grid = Ui("MoreGamesGrid", panel.transform, typeof(MoreGamesData));
		grid.GetComponent<MoreGamesData>().m_strip = Engine.Prefab(strip);
		Ui("Close", panel.transform);
		return panel;
	}

	static GameObject YoYo()
	{
		var yoyo = Ui("YoYo", null, typeof(Image), typeof(YoYoController));
		yoyo.GetComponent<YoYoController>().rope = Ui("Rope", yoyo.transform);
		return yoyo;
	}

	static LeaderboardData Leaderboard()
	{
		var board = Ui("Leaderboard", null, typeof(LeaderboardData));
		((RectTransform)board.transform).anchoredPosition = new Vector2(1100, 0);
		var data = board.GetComponent<LeaderboardData>();
		data.link_register_user = server + "/register";
		data.link_update_score = server + "/update_score";
		data.link_get_leaderboard = server + "/get_leaderboard";
		data.m_leaderboard = board;
		data._btnSprite = Art("tabOn");
		data._btnOriginalSprite = Art("tabOff");
		var strip = Ui("LeaderboardStrip");
		Ui("StripBg", strip.transform);
		foreach (var column in new[] { "Rank", "Name", "Score", "Balls" }) Label(column, strip.transform);
		data.m_strip = Engine.Prefab(strip);
		data._parentLeaderboardData = Ui("LeaderboardGrid", board.transform);
		data.youRank = Ui("YourRank", board.transform);
		foreach (var column in new[] { "YourRankNo", "YourName", "YourScore", "YourBalls" }) Label(column, data.youRank.transform);
		data.buttonsParent = Ui("LeaderboardButtons", board.transform).transform;
		foreach (var name in new[] { "Close", "Title", "Achievements", "Share", "Header" }) Ui(name, data.buttonsParent);
		// Builds tabs for 1, 3 and 5 wickets, each with an image and a label: "1 Wicket", "3
		// Wickets", "5 Wickets".
		foreach (var n in new[] { 1, 3, 5 })
			Label("Tab_" + n, Ui("Tab" + n, data.buttonsParent, typeof(Image)).transform, n + (n == 1 ? " Wicket" : " Wickets"));
		data.teamLeaderboard = Ui("TeamLeaderboardButton").transform;
		data.replayBtn = Ui("ReplayButton").transform;
		return data;
	}

	static void Menu()
	{
		Go("GameManager", null, 0, 0, typeof(GameManager)).GetComponent<GameManager>().nightBg = Art("nightBg");
		var sound = Go("SoundManagaer", null, 0, 0, typeof(SoundManagaer)).GetComponent<SoundManagaer>();
		// gameSFX indices follow this list: 0 is intro, 5 is six, 7 is crowd. Reordering it
		// changes which sound each index plays.
		sound.gameSFX = new[] { "intro", "gameover", "ballhit", "bowled", "bowled2", "six", "milestone", "crowd" }
			.Select(n => Go(n, sound.transform, 0, 0, typeof(AudioSource)).GetComponent<AudioSource>()).ToArray();
		Go("ThirdParties", null, 0, 0, typeof(ThirdParties)).GetComponent<ThirdParties>().link_settings = server + "/settings";
		Go("main", null, 0, 0, typeof(main));
		Go("mainBG", null, 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Art("dayBg");
		// MainMenu sits on the camera object, and the logos and sound button hang off its fields.
		var menu = Go("Main Camera", null, 0, 0, typeof(Camera), typeof(MainMenu)).GetComponent<MainMenu>();
		menu.CompanyLogo = Go("CompanyLogo");
		// The company logo starts at x -15 with its tween enabled. The game logo starts at x 15
		// with its tween disabled.
		Tween<TweenX>(menu.CompanyLogo, -15, 0, true);
		menu.GameLogo = Go("GameLogo");
		Tween<TweenX>(menu.GameLogo, 15, 0, false);
		menu.soundContainer = SoundButton();

		var welcome = Label("WelcomeText");
		// The edit and leaderboard buttons start inactive; RegesterUserScreen receives both.
		var edit = Inactive(Ui("EditName"));
		var leaderboardButton = Inactive(Ui("LeaderboardButton"));
		// Registration starts inactive and its component disabled. The same object also holds the
		// InputBox that Host's type command fills.
		menu.EnterName = Inactive(Ui("EnterName", null, typeof(RegesterUserScreen), typeof(InputBox)));
		var register = menu.EnterName.GetComponent<RegesterUserScreen>();
		register.enabled = false;
		register.link_register_user = server + "/register";
		register.link_update_score = server + "/update_score";
		register.link_badwords = server + "/badwords";
		register.WelcomeText = welcome.gameObject;
		register.EditButn = edit;
		register.btn_leaderborad = leaderboardButton;
		var box = menu.EnterName.GetComponent<InputBox>();
		// ipText must carry an InputField, because Host's type command reads it from here.
		box.ipText = Ui("NameField", menu.EnterName.transform, typeof(InputField));
		box.dummyObject = Label("Placeholder", menu.EnterName.transform, "Enter your name").gameObject;
		// Continue starts inactive while the required-length text shows.
		box.continueButn = Inactive(Ui("Continue", menu.EnterName.transform));
		box.requiredText = Label("Required", menu.EnterName.transform, "Minimum 3 characters required").gameObject;
		box.welcometext = welcome;

		// The menu discards the returned data, while GameOver keeps it to swap in the team
		// leaderboard.
		Leaderboard();
		var buttons = Go("ButtonHandler", null, 0, 0, typeof(ButtonHandler)).GetComponent<ButtonHandler>();
		buttons.moreGames = MoreGames();
		buttons.YoYoSprite = YoYo();
	}

	static void TeamSelection()
	{
		Go("Main Camera", null, 0, 0, typeof(Camera), typeof(MainMenu)).GetComponent<MainMenu>().soundContainer = SoundButton();
		var buttons = Go("ButtonHandler", null, 0, 0, typeof(ButtonHandler)).GetComponent<ButtonHandler>();
		buttons.SelectTeamText = Label("SelectTeamText", null, "Select Your Team").gameObject;
		// Only the team prompt shows at first; the match prompt starts inactive.
		buttons.SelectMatchText = Inactive(Label("SelectMatchText", null, "Select Match").gameObject);
		Tween<TweenY>(Go("TeamContainer"), -12, 0, false);
	}

	static void MatchSelection()
	{
		Go("Main Camera", null, 0, 0, typeof(Camera), typeof(MainMenu)).GetComponent<MainMenu>().soundContainer = SoundButton();
		Go("ButtonHandler", null, 0, 0, typeof(ButtonHandler));
		foreach (var n in new[] { 1, 3, 5 })
		{
			// Places the choices at x = n*3-9: 1 wicket at -6, 3 at 0, 5 at 6. Each starts at y
			// -12 with its tween off.
			Tween<TweenY>(Go("Wickets_" + n, null, n * 3 - 9), -12, 0, false);
			Label("bestScore_" + n);
		}
	}

	static GameObject Prefab(string name, params Type[] types) => Engine.Prefab(Go(name, null, 0, 0, types));

	/// <summary>
	/// The collider's size is centred on the zone's local position, so a zone spans y ± height/2.
	/// </summary>
	static GameObject Zone(string name, Transform parent, float x, float y, float width, float height)
	{
		var zone = Go(name, parent, x, y, typeof(Animator), typeof(BoxCollider2D));
		zone.GetComponent<BoxCollider2D>().size = new Vector2(width, height);
		return zone;
	}

	static void Match()
	{
		Go("Main Camera", null, 0, 0, typeof(Camera));
		Go("inGameBg", null, 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Art("dayGround");
		Go("SIX_TXT", null, 0, 0, typeof(Animator));
		Go("FOUR_TXT", null, 0, 0, typeof(Animator));
		Go("FireworksPosition", null, 0, 3);
		// The zones stand in a column at the right edge of the screen, where every hit ball arrives on
		// the same frame: the six window's shots fly over 0.895, the three window's land in Four or
		// Three, the two window's under -1.385 in Two or One. The hand stands where the highest threes pass.
		var runs = Go("Runs_container");
		// Traced from centre ± half-height, the zones tile y from -12 to 12 with no gap: Six 0.895
		// to 12, Four -0.3 to 0.895, Three -1.385 to -0.3, Two -2.5 to -1.385, One -12 to -2.5.
		Zone("Six", runs.transform, 0, 6.4475f, 1, 11.105f);
		Zone("Four", runs.transform, 0, 0.2975f, 1, 1.195f);
		Zone("Three", runs.transform, 0, -0.8425f, 1, 1.085f);
		Zone("Two", runs.transform, 0, -1.9425f, 1, 1.115f);
		Zone("One", runs.transform, 0, -7.25f, 1, 9.5f);
		var arrow = Go("arrow", null, 0, 0.25f);
		var hand = Go("Wicket_hand", arrow.transform, 0, 0, typeof(Animator));
		// Hand and Wicket_hand sit at their parents' origin, so the 0.5-high collider centres at
		// the arrow's y 0.25 and spans y 0 to 0.5.
		Go("Hand", hand.transform, 0, 0, typeof(RotateHand), typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.5f);
		// Spans x -5.3 to -4.5 and y -4 to -1.5, just behind the batsman at x -4.015.
		Zone("Stumps", null, -4.9f, -2.75f, 0.8f, 2.5f);

		var bowl = Prefab("Ball", typeof(BallController), typeof(BoxCollider2D), typeof(Rigidbody2D));
		bowl.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
		// The bowled ball is kinematic.
		bowl.GetComponent<Rigidbody2D>().isKinematic = true;
		var bat = Prefab("BallHit", typeof(BallhitController), typeof(Rigidbody2D), typeof(BoxCollider2D));
		// The hit ball has a 0.002 collider and a dynamic body, and its Trail child starts
		// inactive.
		bat.GetComponent<BoxCollider2D>().size = new Vector2(0.002f, 0.002f);
		Inactive(Go("Trail", bat.transform));

		var players = Go("Players", null, 0, 0, typeof(PlayerSelection));
		// All eight players start inactive, in Teams order.
		players.GetComponent<PlayerSelection>().players = Teams.Select(t => Inactive(Go("Player_" + t, players.transform))).ToArray();

		var save = Inactive(Ui("SaveMe", null, typeof(InstallApp)));
		var saveText = Label("SaveMeText", save.transform);
		var install = save.GetComponent<InstallApp>();
		// InstallApp and the batsman share one text, so both write the same save-me message.
		install.wicket_text = saveText;
		install.installation = Inactive(Ui("InstallButton", save.transform));
		var video = Inactive(Ui("VideoButton", save.transform));

		var scoreBoard = Inactive(Go("ScoreBoard", null, 0, 2));
		// Six digits sit 0.5 apart, each holding inactive d0 to d9 children, under a scoreboard
		// that starts inactive at y 2.
		for (int d = 0; d < 6; d++)
		{
			var digit = Go("Digit" + d, scoreBoard.transform, d * 0.5f);
			for (int n = 0; n < 10; n++) Inactive(Go("d" + n, digit.transform));
		}
		var slides = Go("SlideBanner", null, 0, 4, typeof(SlideShow));
		Go("Slide", slides.transform, 3, 0, typeof(SpriteRenderer));
		slides.GetComponent<SlideShow>()._sprites = new[] { Art("banner1"), Art("banner2"), Art("banner3") };
		var flash = Go("Flash", null, 0, 0, typeof(FlashController)).GetComponent<FlashController>();
		// Flashes fall within x -8 to 8 and y -4 to 4.
		flash.xRangeMin = -8; flash.xRangeMax = 8; flash.yRangeMin = -4; flash.yRangeMax = 4;

		var batsman = Go("Batsman", null, -4.015f, -2, typeof(Animator), typeof(PlayerController)).GetComponent<PlayerController>();
		batsman.wicket_text = saveText;
		batsman.SaveMeScreen = save;
		batsman.saveMeButtons = new[] { install.installation, video };
		batsman.ScoreBoard = scoreBoard;
		batsman.ballObject_Bowl = new[] { bowl };
		batsman.ballObject_Bat = bat;
		batsman.scoreText = Label("ScoreText").gameObject;
		batsman.bestScoreText = Label("BestScoreText").gameObject;
		batsman.wicketsLeftText = Label("WicketsLeftText").gameObject;
		batsman.HighScore_popup = Go("HighScorePopup", null, 0, 0, typeof(Animator));
		batsman.pauseScreen = Inactive(Go("PauseScreen"));
		batsman.SoundHandler = SoundButton();
		batsman.RunsText = Inactive(Label("RunsText", null, "Runs").gameObject);
		batsman.SlideBanner = slides;
		// Tap-to-play starts at y -15.
		batsman.tapToplay = Go("TapToPlay", null, 0, -15);
		batsman.Fireworks = new[] { Prefab("Fireworks1", typeof(DestroyObj)), Prefab("Fireworks2", typeof(DestroyObj)) };
		batsman.Runs_container_new = Go("Runs_container_new");
		Go("ButtonHandler", null, 0, 0, typeof(ButtonHandler));
	}

	static void GameOver()
	{
		Go("Main Camera", null, 0, 0, typeof(Camera), typeof(SetViewPort));
		Go("mainBg", null, 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Art("dayBg");
		var over = Go("GameOver", null, 0, 0, typeof(GameOver)).GetComponent<GameOver>();
		over.soundContainer = SoundButton();
		over.Selected_Wicket_Text = Label("SelectedWicketText").gameObject;
		// Only the 0-wicket set animates and becomes starContainer. Sets 1, 3 and 5 each get a
		// bestScore_ label instead. Every set holds five inactive stars.
		foreach (var (name, wickets) in new[] { ("Stars", 0), ("Stars_1", 1), ("Stars_3", 3), ("Stars_5", 5) })
		{
			var stars = Go(name, null, 0, 0, typeof(StarController)).GetComponent<StarController>();
			stars.b_animatedStars = wickets == 0;
			stars.num_wickets = wickets;
			stars.emptyStarSprite = Art("emptyStar");
			for (int n = 1; n <= 5; n++) Inactive(Ui("Star" + n, stars.transform, typeof(Image)));
			if (wickets == 0) over.starContainer = stars.gameObject;
			else Label("bestScore_" + wickets);
		}
		var rate = Ui("RateMyApp", null, typeof(RateMyApp));
		// Rate-me starts at scale zero.
		rate.transform.localScale = Vector3.zero;
		rate.GetComponent<RateMyApp>()._messageText = Label("RateMessage", rate.transform, "Enjoying the game? Rate it!");

		var data = Leaderboard();
		var team = Ui("TeamLeaderboard", null, typeof(TeamLeaderboard)).GetComponent<TeamLeaderboard>();
		team.link_team_score = server + "/team_score";
		team.TeamStatsLogo = new List<Image>();
		team.TeamScoreText = new List<Text>();
		team.TeamLogoPosition = new List<RectTransform>();
		for (int n = 0; n < 8; n++)
		{
			var slot = (RectTransform)Ui("TeamSlot" + (n + 1), team.transform, typeof(Image)).transform;
			// Uses n % 4 for the column and n / 4 for the row. Slot 6 (n = 5) sits at x -85, y
			// -153.
			slot.anchoredPosition = new Vector2(new[] { -245, -85, 85, 245 }[n % 4], new[] { 6, -153 }[n / 4]);
			team.TeamLogoPosition.Add(slot);
			team.TeamStatsLogo.Add(slot.GetComponent<Image>());
			team.TeamScoreText.Add(Label("TeamScore" + (n + 1), slot));
		}
		team.yourScorePopup = (RectTransform)Ui("YourScorePopup", team.transform).transform;
		team.yourScore = Label("YourTeamScore", team.yourScorePopup);
		team.indLogo = Art("IND"); team.ausLogo = Art("AUS"); team.saLogo = Art("SA"); team.nzLogo = Art("NZ");
		team.pakLogo = Art("PAK"); team.slLogo = Art("SL"); team.wiLogo = Art("WI"); team.engLogo = Art("ENG");
		// Replaces the TeamLeaderboardButton transform that Leaderboard set, so the board points
		// at the team panel.
		data.teamLeaderboard = team.transform;

		var buttons = Go("ButtonHandler", null, 0, 0, typeof(ButtonHandler)).GetComponent<ButtonHandler>();
		buttons.moreGames = MoreGames();
		buttons.YoYoSprite = YoYo();
	}
}
