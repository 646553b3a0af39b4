using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the example does: its scene, its commands, and what it prints.</summary>
static class game
{
	public static string save;

	/// <summary>Starts on a new save (or the given one) and plays the launch through to intro.</summary>
	public static string start(string folder = null, string screen = "720x1280", string firstWait = "wait 4")
	{
		save = folder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		return run(() => Program.start(save, screen), firstWait);
	}

	/// <summary>Runs the commands and returns what the game printed.</summary>
	public static string run(params string[] commands) => run(null, commands);

	static string run(Action first, params string[] commands)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try
		{
			first?.Invoke();
			foreach (var c in commands) Program.command(c);
		}
		finally { Console.SetOut(console); }
		Assert.DoesNotContain("has no receiver", output.ToString());
		return output.ToString();
	}

	public static T get<T>(string name) where T : Component => (T)GameObject.Find(name).GetComponent(typeof(T));
	public static GameObject find(string path) => GameObject.Find(path);
	public static gameManager gm => get<gameManager>("gameManager");
	public static playManager pm => get<playManager>("playManager");
	public static userData ud => get<userData>("gameManager");
	public static signInService signIn => get<signInService>("gameManager");

	/// <summary>Starts a run and stacks that many floors with precise landings.</summary>
	public static string play(int floors = 0)
	{
		var shown = run("send gameManager setScene play", "wait 2");
		for (int i = 0; i < floors; i++) shown += drop(0);
		return shown;
	}

	/// <summary>Drops the swinging floor at that phase of its swing: 0 lands on the floor below, 0.25 two units off.</summary>
	public static string drop(float phase, float seconds = 2) => run("set playManager controlLoopValue " + phase, "key Space", "wait " + seconds);

	/// <summary>Drops the floor two units off the one below, so that it tips off, and waits out the fall.</summary>
	public static string fall() => drop(0.25f, 3.5f);
}
