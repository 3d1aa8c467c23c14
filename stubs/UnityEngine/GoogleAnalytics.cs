/*
 * Stand-in for the Google Analytics plug-in: prints a [ga] line for each screen logged.
 */
using UnityEngine;

public class GoogleAnalyticsV3
{
	public static GoogleAnalyticsV3 instance { get; } = new GoogleAnalyticsV3();
	public void LogScreen(string title) => Debug.Log("[ga] " + title);
}
