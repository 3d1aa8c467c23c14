/*
 * Test helper: a new player's phone (a fresh data folder) running the example's Host against the
 * server stand-in started in-process on a free loopback port, with the console captured.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	public readonly Host Host;
	public readonly string Data, Server;
	readonly WebApplication app;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	/// <summary>Starts the game on MenuScene; a later run of the same phone passes the earlier Play, another phone on the same server passes serverOf.</summary>
	public Play(int seed = 1, bool offline = false, Play phoneOf = null, Play serverOf = null)
	{
		Data = phoneOf?.Data ?? Directory.CreateTempSubdirectory("phone").FullName;
		Server = (phoneOf ?? serverOf)?.Server;
		if (Server == null)
		{
			app = GameServer.Server.Create("http://127.0.0.1:0");
			app.StartAsync().Wait();
			Server = app.Urls.First();
		}
		Console.SetOut(output);
		Host = new Host(Server, seed, Data);
		if (offline) Host.Run("offline");
		Host.Start();
	}

	public string Output => output.ToString();

	/// <summary>Runs the command lines and gives what they printed.</summary>
	public string Run(params string[] lines)
	{
		int from = output.GetStringBuilder().Length;
		foreach (var line in lines) Host.Run(line);
		return output.ToString().Substring(from);
	}

	/// <summary>Runs a call into the game and gives what it printed.</summary>
	public string Do(Action action)
	{
		int from = output.GetStringBuilder().Length;
		action();
		return output.ToString().Substring(from);
	}

	/// <summary>The one line of what a run printed that starts with the tag.</summary>
	public static string Line(string printed, string tag) => printed.Split('\n').Single(l => l.StartsWith(tag)).TrimEnd('\r');

	public static string TextOf(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;

	/// <summary>From the menu through team and match selection into the team's scene, with the first tap made.</summary>
	public string StartMatch(string team = "IND", int wickets = 1) =>
		Run("wait 5", "call ButtonHandler PlayBtn", "wait 1", "call ButtonHandler SelectTeam " + team, "wait 1",
			"call ButtonHandler PlayGame " + wickets, "wait 1", "tap");

	/// <summary>A match of one wicket with one six, then the save-me screen skipped.</summary>
	public string SixThenOut(string team = "IND")
	{
		StartMatch(team);
		Shot(0);
		return Run("wait 8", "call InstallApp SkipInstallation", "wait 2");
	}

	// Each ball's windows from PlayerController.SetUpperAndLowerBound: six max, six min = three max,
	// three min = two max, two min.
	static readonly float[][] windows = { null, new[] { 1.3f, 0.5f, 0.1f, -0.8f }, new[] { 2.3f, 1.5f, 1.1f, 0.4f }, new[] { 2.25f, 1.45f, 1.05f, -0.15f } };
	static readonly FieldInfo bowled = typeof(PlayerController).GetField("ballInstance_Bowl", BindingFlags.NonPublic | BindingFlags.Instance);

	/// <summary>Waits for the next bowled ball and taps in its window: 0 six, 1 three, 2 two; then waits for the outcome.</summary>
	public string Shot(int window)
	{
		int from = output.GetStringBuilder().Length;
		for (int n = 0; n < 600; n++)
		{
			var ball = (GameObject)bowled.GetValue(PlayerController._obj);
			var w = windows[Math.Min(GameManager._obj.BALL_NUMBER, 3)];
			if (ball && ball.transform.position.x <= w[window] && ball.transform.position.x > w[window + 1])
			{
				Run("tap", "wait 2");
				return output.ToString().Substring(from);
			}
			Host.Run("frames 1");
		}
		throw new Exception("no ball came");
	}

	/// <summary>Stops the server; a script that threw during the test fails it.</summary>
	public void Dispose()
	{
		Console.SetOut(console);
		if (app != null) app.StopAsync().Wait();
		Assert.DoesNotContain("[exception]", Output);
	}
}
