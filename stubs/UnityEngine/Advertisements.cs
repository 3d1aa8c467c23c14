/*
 * Stand-in for the ad network's plug-in (UnityEngine.Advertisements): every ad fills at once, a
 * shown video ends Finished, and each ad prints an [ad] line in place of what the player would see.
 */
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions { public Action<ShowResult> resultCallback; }

	public static class Advertisement
	{
		public static void Initialize(string gameId, bool testMode) => Debug.Log("[ad] initialized " + gameId);
		public static bool IsReady() => true;
		public static void Load(string placementId) => Debug.Log("[ad] " + placementId + " loaded");
		public static void Show(string placementId) => Show(placementId, null);
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("[ad] " + (placementId ?? "video") + " shown");
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}

		public static class Banner
		{
			public static void Show(string placementId) => Debug.Log("[ad] banner shown");
			public static void Hide() => Debug.Log("[ad] banner hidden");
		}
	}
}
