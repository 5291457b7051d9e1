/*
 * Tests of the start menu. Play leads to the shop with three disabled resources, three workers
 * available and none active. With the domain check set, the menu opens the host site and quits
 * instead.
 */
using UnityEngine;
using Xunit;

public class StartMenuTests : Game {
	[Fact]
	public void PlayOpensTheShopWithOnlyThePrimaryResourceAndNoWorkers() {
		Run("wait 4");
		Assert.Contains("\"Meteoroids!\"", Host.Screen());
		Click("Play");
		Run("wait 4");
		Assert.Equal("interim_menu", Application.loadedLevelName);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("DisabledResource").Length);
		Assert.Equal(3, Global.AvailableWorkerList.Count);
		Assert.Empty(Global.ActiveWorkerList);
		string screen = Host.Screen();
		Assert.Contains("\"Continue\"", screen);
		Assert.DoesNotContain("object Resource", screen);
		Assert.DoesNotContain("object Worker", screen);
	}

	[Fact]
	public void WithTheDomainCheckSetAStandaloneBuildOpensTheHostSiteAndQuits() {
		Engine.Reset(7);
		Levels.Register();
		Global.checkDomain = true;
		Engine.LoadLevel("start_menu");
		// The output must hold exactly these two requests and nothing else.
		Assert.Equal("OpenURL http://www.studio-site.example/\nQuit\n", output.ToString().Replace("\r", ""));
		Assert.True(Engine.QuitRequested);
	}
}
