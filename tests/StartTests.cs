/*
 * Feeds Program.Run a script of commands from a string and splits what it writes into lines, one
 * per screen it reports. Run loads Empty first so earlier tests leave no state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	static string[] Run(string commands)
	{
		Game.Load("Empty");
		var output = new StringWriter();
		Program.Run(new StringReader(commands), output);
		return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void StartGameOpensBarrenLandWhereASpawnerGivesThePlayerABodyAndBringsEnemies()
	{
		// The second line describes BarrenLand with a player body at hp 100 and at least one
		// enemy.
		var screens = Run("frames 5\ncall MainMenuUI.StartGame\nframes 100\n");
		Assert.StartsWith("scene=MainMenu ", screens[0]);
		Assert.StartsWith("scene=BarrenLand ", screens[1]);
		Assert.DoesNotContain("player=none", screens[1]);
		Assert.Matches(" hp=100 .* enemies=[1-9]", screens[1]);
	}

	[Fact]
	public void ExitGameQuitsTheStart()
	{
		// Quit only sets Application.isQuitting, and nothing is written after it.
		var screens = Run("call MainMenuUI.ExitGame\nframes 5\n");
		Assert.True(Application.isQuitting);
		Assert.Empty(screens);
	}
}
