/*
 * Plays the field after entering the game, reading the cursor from the text drawn last and
 * counting missiles and explosions by name or tag.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FieldTests : Game {
	[Fact]
	public void AfterItsCyclesAndAnEmptySkyTheWaveEndsInTheShop() {
		FinishFirstWave();
		Assert.Equal(1, Global.CurrentStage);
	}

	[Fact]
	public void AClickOnTheWallFiresAMissileThatBurstsAtTheHitPointAfterTheReload() {
		EnterGame();
		Run("move 400 150");
		Assert.Equal("cursorReady", GUI.drawn.Last().text);
		Run("click 400 150");
		Assert.Equal("cursorCharging", GUI.drawn.Last().text);
		Assert.Equal(1, Named("Missile(Clone)"));
		// A second click within the reload fires nothing, so the missile count stays at one.
		Run("wait 0.5", "click 400 150");
		Assert.Equal(1, Named("Missile(Clone)"));
		Run("wait 0.5");
		GameObject blast = GameObject.FindGameObjectWithTag("PlayerExplosion");
		Vector3 at = Camera.main.WorldToScreenPoint(blast.transform.position);
		Assert.Equal(400f, at.x, 0.5f);
		Assert.Equal(450f, at.y, 0.5f);
		// The player explosion lasts only briefly, and 0.2 s later nothing with its tag is left.
		Run("wait 0.2");
		Assert.Null(GameObject.FindGameObjectWithTag("PlayerExplosion"));
		Run("wait 0.5", "click 400 150");
		Assert.Equal(1, Named("Missile(Clone)"));
		Run("move 317 290");
		Assert.Equal("cursorResource", GUI.drawn.Last().text);
	}

	[Fact]
	public void AMeteoroidCaughtByAPlayerExplosionDetonatesAndScores() {
		EnterGame();
		Run("wait 3");
		Meteoroid rock = GameObject.FindGameObjectWithTag("Meteor").GetComponent<Meteoroid>();
		// Spawns a player explosion straight on the rock, so the overlap comes on the next frame
		// without aiming a missile.
		Transform blast = (Transform)Object.Instantiate(rock.prefabDetonation, rock.transform.position, Quaternion.identity);
		blast.tag = "PlayerExplosion";
		blast.GetComponent<Detonate>().ExplosionSize = 10f;
		blast.GetComponent<Detonate>().PlayerOrigin = true;
		Run("wait 0.02");
		Assert.True(rock.Destroyed);
		Assert.Equal(1, Global.Count);
		Detonate burst = GameObject.FindGameObjectWithTag("MeteoroidExplosion").GetComponent<Detonate>();
		Assert.Equal(8f, burst.ExplosionSize);
		// Worked example: a burst of size 8 with DistanceModifier 1.5 scores floor(12) = 12, and
		// the money then equals the score.
		Assert.Equal((int)System.Math.Floor(8f * burst.DistanceModifier), Global.Score);
		Assert.Equal(Global.Score, Global.Money);
		Assert.Contains("text (", Host.Screen());
		Assert.Contains("\"+" + Global.Score + "\"", Host.Screen());
	}
}
