/*
 * Stand-in for the Etcetera Android plug-in (the phone's dialogs, toasts and share sheet) and for
 * the phone's list of installed apps. Each dialog prints a tagged line; the button a player picks
 * in an alert comes back through EtceteraAndroidManager.alertButtonClickedEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroid
{
	static readonly HashSet<string> installed = new HashSet<string>();
	static string[] alertButtons;

	internal static void Reset() { installed.Clear(); alertButtons = null; EtceteraAndroidManager.alertButtonClickedEvent = null; }

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		alertButtons = new[] { positiveButton, negativeButton };
		Debug.Log("[alert] " + title + " " + message + " (" + positiveButton + "/" + negativeButton + ")");
	}

	/// <summary>The player picks a button of the open alert; false when no alert has that button.</summary>
	public static bool chooseAlertButton(string button)
	{
		if (alertButtons == null || Array.IndexOf(alertButtons, button) < 0) return false;
		alertButtons = null;
		EtceteraAndroidManager.alertButtonClickedEvent?.Invoke(button);
		return true;
	}

	public static void showProgressDialog(string title, string message) => Debug.Log("[progress] " + title + ": " + message);
	public static void hideProgressDialog() => Debug.Log("[progress] hidden");
	public static void showToast(string text, bool useShortDuration) => Debug.Log("[toast] " + text);

	public static void shareWithNativeShareIntent(string text, string subject, string chooserTitle, string fullPathToImage) =>
		Debug.Log("[share] " + chooserTitle + " | " + subject + " | " + text.Replace("\n", " ") + " | " + fullPathToImage);

	public static void installApp(string packageName) { installed.Add(packageName); Debug.Log("[phone] installed " + packageName); }
	public static bool isAppInstalled(string packageName) => installed.Contains(packageName);
}

public static class EtceteraAndroidManager
{
	public static Action<string> alertButtonClickedEvent;
}
