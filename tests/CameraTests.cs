/*
 * Checks the orbiting camera and the skybox rig by running player commands and then reading
 * transforms, screen positions and CharacterCamera fields.
 */
using UnityEngine;
using Xunit;

public class CameraTests : Game {
	static Vector3 OnScreen(string name) { return Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position); }

	[Fact]
	public void TheCameraOrbitsTheCannonZoomsWithinItsLimitsAndResetsOnTheMiddleButton() {
		Run("wait 1");
		CharacterCamera orbit = Camera.main.GetComponent<CharacterCamera>();
		Vector3 wall = OnScreen("Wall");
		Run("orbit 10 0", "wait 0.02");
		Assert.Equal(50f, Camera.main.transform.eulerAngles.y, 2);
		Assert.NotEqual(wall.x, OnScreen("Wall").x, 0);
		// The wall moves on screen while the cannon keeps screen x 400, so the orbit turns around
		// the cannon at a fixed 75 units.
		Assert.Equal(400f, OnScreen("Cannon").x, 1);
		Assert.Equal(75f, Vector3.Distance(Camera.main.transform.position, GameObject.Find("Cannon").transform.position), 2);

		Run("scroll -100");
		Assert.Equal(orbit.zOffsetMax, orbit.zOffset);
		Run("scroll 100");
		Assert.Equal(1f, orbit.zOffset);
		// Zooms first, then clicks with button 2 (the middle button), which puts the camera back
		// at the cannon's x, raised by yOffset and 21 units behind on z.
		Run("scroll -10", "click 400 300 2");
		Vector3 cannon = GameObject.Find("Cannon").transform.position;
		Vector3 at = Camera.main.transform.position;
		Assert.Equal(cannon.x, at.x, 3);
		Assert.Equal(cannon.y + orbit.yOffset, at.y, 3);
		Assert.Equal(cannon.z - 21f, at.z, 3);
		Assert.Equal(400f, OnScreen("Cannon").x, 1);
		Assert.Equal(300f, OnScreen("Cannon").y, 1);
	}

	[Fact]
	public void TheSkyboxTurnsFollowsTheCameraAndIsPickedOnEnteringTheGame() {
		Run("wait 1", "orbit 0 -5");
		Transform container = GameObject.Find("SkyboxContainer").transform;
		float yaw = container.eulerAngles.y;
		Run("wait 1");
		// The container's yaw drops by 0.2 over that second, wrapped into 0..360.
		Assert.Equal((yaw - 0.2f + 360f) % 360f, container.eulerAngles.y, 2);
		Transform skyCam = container.FindChild("SkyboxCam");
		Assert.Equal(Camera.main.transform.eulerAngles.x, skyCam.eulerAngles.x, 2);
		Assert.Equal(container.eulerAngles.y, skyCam.eulerAngles.y, 2);
		Assert.Null(RenderSettings.skybox);

		EnterGame();
		Assert.Contains(RenderSettings.skybox, container.GetComponent<SkyboxCamContainer>().skyMats);
		Assert.Contains("skybox " + RenderSettings.skybox.name, Host.Screen());
	}
}
