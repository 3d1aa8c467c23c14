/*
 * Stand-in for the AutoFade screen-fade script: loads the scene once the fade-out time has passed.
 */
using UnityEngine;

public class AutoFade
{
	public static void LoadLevel(string levelName, float fadeOutTime, float fadeInTime, Color color) =>
		Engine.timers.Add(new Engine.Timer { action = () => Application.LoadLevel(levelName), left = fadeOutTime, scaled = false });
}
