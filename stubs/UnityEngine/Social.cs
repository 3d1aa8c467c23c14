/*
 * Stand-in for the sign-in and game services behind UnityEngine.Social: reports and views print a
 * [social] line and are kept in Social.reported; every report succeeds.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Social
	{
		public static List<string> reported = new List<string>();

		static void Say(string line) { reported.Add(line); Debug.Log("[social] " + line); }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Say("achievement " + achievementID); callback?.Invoke(true); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Say("score " + score + " " + board); callback?.Invoke(true); }
		public static void ShowAchievementsUI() => Say("achievements view");
		public static void ShowLeaderboardUI() => Say("leaderboards view");
	}
}
