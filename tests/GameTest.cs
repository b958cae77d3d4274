using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a fresh game through the example host, as a player would, and fails on any
// error or exception that the game logged.
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Engine.Reset();
		Console.SetOut(log);
	}

	public void Dispose()
	{
		Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.True(Engine.Errors == 0, log.ToString());
	}

	protected static void Launch()
	{
		Game.Start();
		Game.Run("wait 1");
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Game.Run(line);
	}

	// From the menu to the level's scene through the loading page.
	protected static void StartLevel(int level)
	{
		StaticVariables.iUnlockLevels = level;
		Launch();
		Run("click PlayButton OnButtonClick Play", "click Level" + level + " OnButton");
		WaitForScene(StaticVariables.GetSceneName(level));
	}

	// Runs frames until the scene has loaded, for ten seconds at the most.
	protected static void WaitForScene(string scene)
	{
		for (int i = 0; i < 500 && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != scene; i++) Engine.Frame();
		Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<Text>(name).text; }
}
