/*
 * Tests of the interim shop: what it offers at a given stage and amount of money, what each
 * purchase costs and changes, and how it moves to the next stage by Continue or by its own timer.
 * OpenShop sets the stage before Play is pressed, so the prices drawn in the shop follow that
 * stage. Shows searches the text of the drawn GUI elements, and the tests let 0.02 s pass after
 * changing money before they call it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : Game {
	static Interim Shop { get { return GameObject.Find("Interim").GetComponent<Interim>(); } }

	static void OpenShop(int stage) {
		Global.CurrentStage = stage;
		Run("wait 4");
		Click("Play");
		Run("wait 4");
		Assert.Equal("interim_menu", Application.loadedLevelName);
	}

	static bool Shows(string words) { return GUI.drawn.Any(d => d.text.Contains(words)); }

	[Fact]
	public void APurchaseAfterAWaveAndContinueLeadToTheNextStage() {
		FinishFirstWave();
		Global.Money = 400;
		Run("wait 0.02");
		Assert.True(Shows("Purchase Resource to upgrade: 125"));
		Click("Purchase Resource");
		// After the first wave the price is 125, so 400 - 125 = 275.
		Assert.Equal(275, Global.Money);
		GameObject bought = GameObject.FindGameObjectWithTag("Resource");
		Assert.Equal(50f, bought.GetComponent<Resource>().Health);
		Assert.Equal(RigidbodyConstraints.FreezeAll, bought.rigidbody.constraints);
		Assert.Contains("object Resource [Resource]", Host.Screen());
		Run("wait 0.02");
		Click("Purchase Missile Speed Increase: 125");
		Assert.Equal(150, Global.Money);
		Assert.Equal(1.6f, Global.PlayerMissileSpeedModifier, 4);
		Click("Continue");
		Run("wait 3.1");
		Assert.Equal("game_standalone", Application.loadedLevelName);
		Assert.Equal(2, Global.CurrentStage);
	}

	[Fact]
	public void ThePriceGrowsAQuarterAStageAndTheShopSellsOnlyAboveIt() {
		// At stage 3 the price is 100 × (1 + 0.25 × 3) = 175, against 100 at stage 0. Money equal
		// to the price shows no offers, and one more shows them.
		OpenShop(3);
		Global.Money = 175;
		Run("wait 0.02");
		Assert.False(Shows("Purchase"));
		Global.Money = 176;
		Run("wait 0.02");
		Assert.True(Shows("Purchase Worker to fix damaged Resources: 175"));
		Assert.True(Shows("Purchase Resource to upgrade: 175"));
		// Missile upgrades are drawn only after a resource purchase has granted upgrades to spend.
		Assert.False(Shows("Purchase Missile"));
	}

	[Fact]
	public void EachResourceBoughtGivesTwoUpgradesThatStepTowardTheirLimits() {
		OpenShop(0);
		Global.Money = 1000;
		Run("wait 0.02");
		Click("Purchase Resource");
		Assert.Equal(2, Global.ResourceModsAvailable);
		Run("wait 0.02");
		Click("Missile Speed");
		Click("Missile Speed");
		Assert.Equal(2.08f, Global.PlayerMissileSpeedModifier, 4);
		Assert.Equal(0, Global.ResourceModsAvailable);
		Run("wait 0.02");
		// With both granted upgrades spent, the option is no longer drawn.
		Assert.False(Shows("Missile Speed"));
		Click("Purchase Resource");
		Run("wait 0.02");
		Click("Detonation Size");
		Click("Fire Rate");
		Assert.Equal(1.15f, Global.PlayerDetSizeModifier, 4);
		Assert.Equal(0.8515f, Global.PlayerFireDelayModifier, 4);
		// Six charges at the stage-0 price of 100: two resources and four upgrades.
		Assert.Equal(1000 - 6 * 100, Global.Money);
	}

	[Fact]
	public void WithoutContinueTheKlaxonAndLightWarnThenTheShopMovesOnOneStage() {
		OpenShop(0);
		Interim shop = Shop;
		// The wait stops six seconds before the shop's trigger time, when the klaxon is already
		// playing. Another 0.26 s later, the warning light has changed state.
		Run(string.Format("wait {0}", shop._waveTimerTrigger - 6f));
		Assert.True(shop.audio.isPlaying);
		bool light = shop.warningLight.light.enabled;
		Run("wait 0.26");
		Assert.NotEqual(light, shop.warningLight.light.enabled);
		// Left alone, the shop loads the game and moves the stage from 0 to 1.
		Run("wait 10");
		Assert.Equal("game_standalone", Application.loadedLevelName);
		Assert.Equal(1, Global.CurrentStage);
	}
}
