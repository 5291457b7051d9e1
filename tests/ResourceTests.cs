/*
 * Tests of the Resource component in the running game. They cover the damage, fire and sound of a
 * meteor strike, the collapse of a resource and its effect on the cannon modifiers, and the
 * game-over path when the primary resource falls. A third test checks the order in which Maintain
 * spends its repair amount. Primary looks the resource up by tag on every access, so it returns
 * the object in whichever scene is loaded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResourceTests : Game {
	static Resource Primary { get { return GameObject.FindGameObjectWithTag("PrimaryResource").GetComponent<Resource>(); } }

	[Fact]
	public void AMeteorHitCostsHealthAndLightsAFireAndACollapseHidesTheResourceAndWeakensTheCannon() {
		EnterGame();
		Run("wait 2");
		Resource primary = Primary;
		Meteoroid rock = Tagged("Meteor")[0].GetComponent<Meteoroid>();
		rock._target = primary.transform.position;
		// The meteor sits 2.7 units straight above its target, so it reaches the resource within
		// the next 0.02 s step.
		rock.transform.position = primary.transform.position + Vector3.up * 2.7f;
		// The sound count is taken before the hit, so the later assert checks for exactly one new
		// detonation sound.
		int sounds = Named("DetonationSound(Clone)");
		Run("wait 0.02");
		// From a starting health of 100, the hit takes 0.7 times the meteor's speed.
		Assert.Equal(100f - rock.Speed * 0.7f, primary.Health, 3);
		Transform fire = primary._lstFire.Single();
		Assert.Equal(20f, fire.position.z);
		Assert.Equal(sounds + 1, Named("DetonationSound(Clone)"));

		Global.PlayerMissileSpeedModifier = 2f;
		Global.PlayerDetSizeModifier = 2f;
		Global.PlayerFireDelayModifier = 0.5f;
		// Health is left just above zero, yet the asserts after the 0.1 s wait still expect the
		// collapse.
		primary.Health = 0.001f;
		Run("wait 0.1");
		Assert.True(primary.CompareTag("DisabledResource"));
		Assert.False(primary.renderer.enabled);
		Assert.False(primary.collider.enabled);
		Assert.True(fire.GetComponent<FireController>().Decay);
		Assert.Equal(1.6f, Global.PlayerMissileSpeedModifier, 4);
		Assert.Equal(1.95f, Global.PlayerDetSizeModifier, 4);
		Assert.Equal(0.5735f, Global.PlayerFireDelayModifier, 4);
		Assert.DoesNotContain("object PrimaryResource", Host.Screen());
	}

	[Fact]
	public void ThePrimaryResourcesCollapseEndsTheGameAndSavesTheCount() {
		EnterGame();
		Global.Count = 3;
		Primary.Health = -1f;
		Run("wait 4.2");
		Assert.Equal("gameover_menu", Application.loadedLevelName);
		Run("wait 0.02");
		Assert.Equal(3, PlayerPrefs.GetInt("0Count"));
		Assert.Contains("\"Simulation Ended\"", Host.Screen());
		Assert.Empty(Tagged("Worker"));
		Assert.Empty(Tagged("DisabledResource"));
		Assert.Empty(Tagged("Fire"));
		Assert.Null(GameObject.Find("_SceneContainer"));
	}

	[Fact]
	public void MaintenancePutsOutTheFirstFireBeforeItRepairsHealth() {
		Run("wait 0.1");
		Resource primary = Primary;
		primary._lstFire.Add((Transform)Object.Instantiate(primary.firePrefab, primary.transform.position, Quaternion.identity));
		Run("wait 0.02");
		primary.Health = 50f;
		// The first 10 goes entirely to the fire and leaves health at 50. The 55 then removes the
		// fire, and only the last 10 lifts health from 50 to 60.
		primary.Maintain(10f);
		Assert.Equal(50f, primary._lstFire[0].GetComponent<FireController>().Health);
		Assert.Equal(50f, primary.Health);
		primary.Maintain(55f);
		Assert.Empty(primary._lstFire);
		primary.Maintain(10f);
		Assert.Equal(60f, primary.Health);
	}
}
