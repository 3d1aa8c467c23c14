/*
 * Stand-in for the Flurry analytics plug-in: prints a [flurry] line for each session call and event.
 */
using UnityEngine;

public class FlurryAgent
{
	public static FlurryAgent Instance { get; } = new FlurryAgent();
	public void onStartSession(string apiKey) => Debug.Log("[flurry] session started");
	public void logEvent(string eventName) => Debug.Log("[flurry] " + eventName);
	public void onEndSession() => Debug.Log("[flurry] session ended");
}
