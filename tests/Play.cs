// Drives the game as the start does: the scenes that example/ builds, frames and typed input through Host.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Play {
	// What the stand-ins printed during this run.
	public static readonly List<string> Printed = new List<string>();

	// A fresh run on a platform, with its own PlayerPrefs file.
	public static void Start(string platform = "web") {
		Printed.Clear();
		Engine.Log = Printed.Add;
		// The generator's pools are static: a new run must not reuse the last run's objects.
		Generator.sparkles.Clear();
		Generator.fallingStars.Clear();
		Generator.fadingStars.Clear();
		Host.Start(platform, Path.GetTempFileName(), 1);
	}

	// A fresh run, past the intro to the title.
	public static void Title(string platform = "web") {
		Start(platform);
		Host.Key("space");
		Host.Wait(2);
	}

	// A fresh run, past the title to a game with the bird perched.
	public static void Game(string platform = "web") {
		Title(platform);
		Host.Key("space");
		Host.Wait(3);
	}

	public static GameController Controller { get { return GameObject.FindWithTag("GameController").GetComponent<GameController>(); } }
	public static GameObject Bird { get { return GameObject.FindWithTag("PlayerBird"); } }

	public static bool Said(string text) { return Printed.Exists(line => line.Contains(text)); }
}
