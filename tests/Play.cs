using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene that host/Scenes.cs builds, signed out and with an empty PlayerPrefs file, and
/// drives the engine's frame loop as the start does, reading what is printed and drawn.
/// </summary>
public abstract class Play
{
	readonly StringWriter output = new StringWriter();
	protected int frames;

	protected Play()
	{
		var prefs = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		File.Delete(prefs);
		Environment.SetEnvironmentVariable("PLAYGAMES_USER", null);
		PlayGamesPlatform.Activate();
		if (Social.localUser.authenticated) ((PlayGamesPlatform)Social.Active).SignOut();
		Time.timeScale = 1;
		Engine.quit = false;
		Console.SetOut(output);
		Scenes.Add();
	}

	protected void Load(string scene)
	{
		Engine.Load(scene);
		Step(null);
		Said();
	}

	protected void Step(Vector2? tap)
	{
		Engine.Frame(tap);
		frames++;
	}

	protected void Tap(float x, float y) { Step(new Vector2(x, y)); }

	protected void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 30); i++) Step(null);
	}

	protected void SignIn(string user)
	{
		Environment.SetEnvironmentVariable("PLAYGAMES_USER", user);
		Social.localUser.Authenticate(success => { });
	}

	/// <summary>What was printed since the last call.</summary>
	protected string Said()
	{
		var said = output.ToString();
		output.GetStringBuilder().Clear();
		return said;
	}

	protected static bool Drew(string start) { return Engine.drawn.Any(d => d.StartsWith(start)); }
	protected static GameRemoter Remote { get { return GameObject.FindGameObjectWithTag("Remote").GetComponent<GameRemoter>(); } }
	protected static Kontrol Player { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<Kontrol>(); } }
	protected static bool Present(string name) { return Engine.objects.Any(g => g.Live && g.name == name); }

	protected static YapayzBarbar[] Soldiers
	{
		get { return Engine.objects.Where(g => g.Live).Select(g => g.GetComponent<YapayzBarbar>()).Where(y => y != null).ToArray(); }
	}

	protected static float FromPlayer(Component c) { return Vector3.Distance(c.transform.position, new Vector3()); }

	/// <summary>Waits for a soldier to come within reach and taps the half of the screen on its side.</summary>
	protected YapayzBarbar KillNext()
	{
		for (int i = 0; i < 300; i++)
		{
			var soldier = Soldiers.FirstOrDefault(y => !y.isdeath && FromPlayer(y) < 2.3f);
			if (soldier != null)
			{
				Tap(soldier.transform.position.x < 0 ? 300 : 1000, 500);
				Wait(0.34f);
				return soldier;
			}
			Step(null);
		}
		throw new Exception("no soldier came within reach");
	}

	/// <summary>Lets the soldiers kill the player; the frames until then are the round's length.</summary>
	protected int Die()
	{
		for (int i = 0; i < 600 && !Player.isDeath; i++) Step(null);
		int played = frames;
		Wait(1);
		return played;
	}
}
