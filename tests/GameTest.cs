using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through host's scene loading with a fresh PlayerPrefs folder, and fails the test on any
/// exception the engine stand-in caught.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "runner-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest() : this(new Options()) { }

	protected GameTest(Options o)
	{
		o.PrefsFolder = prefs;
		Game.Start(o);
	}

	/// <summary>From the start into a run.</summary>
	protected void Play() => Run("wait 1", "tap", "wait 1", "call GuiManager.RestartGame");
	/// <summary>From the start to the first game over: after the tutorial, a swipe into level 1's barrier.</summary>
	protected static readonly string[] ToGameOver = { "wait 1", "tap", "wait 1", "call GuiManager.RestartGame", "wait 6", "swipe right", "wait 20" };

	/// <summary>Runs console commands one after another; returns all they printed.</summary>
	protected string Run(params string[] lines)
	{
		string s = "";
		foreach (var l in lines)
			s += Game.Run(l);
		return s;
	}

	/// <summary>A new start on the same PlayerPrefs folder, as after quitting the game.</summary>
	protected void Restart(Options o = null)
	{
		Game.Run("quit");
		o = o ?? new Options();
		o.PrefsFolder = prefs;
		Game.Start(o);
	}

	public virtual void Dispose()
	{
		var caught = StandIn.Exceptions.ToArray();
		Directory.Delete(prefs, true);
		Assert.Empty(caught);
	}
}
