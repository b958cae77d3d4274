/*
 * Runs Game.Main twice on scripted standard input with one temporary prefs file. The first run
 * claims the daily bonus and reports the unknown command. The second, after Engine.Reset, shows
 * the saved 500 coins and no bonus.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TheStartReachesTheMenuAndASecondLaunchSeesTheFirstsPrefs()
	{
		string prefs = Path.GetTempFileName();
		Console.SetIn(new StringReader("wait 1\nshow MainMenu\nclick DailyBonus OnClaimClick\nfly away\n"));
		Game.Main(new[] { prefs });
		Assert.Equal("MenuScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Contains("\n  Coins: 0", log.ToString());
		Assert.Contains("error: unknown command: fly away", log.ToString());

		Engine.Reset();
		Console.SetIn(new StringReader("wait 1\nshow MainMenu\n"));
		Game.Main(new[] { prefs });
		Assert.Contains("\n  Coins: 500", log.ToString());
		Assert.Null(Find("DailyBonus"));
		File.Delete(prefs);
	}
}
