/*
 * Tests of WorkerController: repair of a damaged resource, the player's click choosing or clearing
 * the worker's resource, and the direction a worker flees from explosions and meteors. ClickOn
 * turns a world position into a host click. Its y is flipped because WorldToScreenPoint measures
 * from the bottom of the screen, while the click is given from the top. The tests read the
 * worker's state from its colour: yellow while working, magenta when heading to a chosen resource,
 * red when fleeing.
 */
using UnityEngine;
using Xunit;

public class WorkerTests : Game {
	static void ClickOn(GameObject go) {
		Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
		Host.Run(string.Format("click {0} {1}", p.x, Screen.height - p.y));
	}

	[Fact]
	public void ABoughtWorkerRepairsTheMostDamagedResourceAndGoesWhereTheClickSendsIt() {
		FinishFirstWave();
		Global.Money = 1000;
		Run("wait 0.02");
		Click("Purchase Worker");
		Click("Purchase Resource");
		WorkerController worker = Global.ActiveWorkerList[0].GetComponent<WorkerController>();
		Resource primary = GameObject.FindGameObjectWithTag("PrimaryResource").GetComponent<Resource>();
		// Fires are removed first, since Maintain spends repair on the first fire before it raises
		// health.
		foreach (Transform fire in primary._lstFire) Object.Destroy(fire.gameObject);
		primary.Health = 60f;
		Run("wait 12");
		Assert.True(worker._working);
		Assert.Equal(Color.yellow, worker.renderer.material.color);
		Assert.True(primary.Health > 60f);

		GameObject bought = GameObject.FindGameObjectWithTag("Resource");
		// Clicking the bought resource makes it the worker's target, and after 10 s the worker
		// stands within 5 units of it in x. A second click clears the choice.
		ClickOn(bought);
		Assert.Same(bought, worker._lstResource[worker.ResourceIndex]);
		Run("wait 0.02");
		Assert.Equal(Color.magenta, worker.renderer.material.color);
		Run("wait 10");
		Assert.True(Mathf.Abs(worker.transform.position.x - bought.transform.position.x) <= 5f);
		ClickOn(bought);
		Assert.Equal(-1, worker.ResourceIndex);
		Assert.False(worker._playerSelectedResource);
	}

	[Fact]
	public void AClickTogglesTheWorkersResourceAndIgnoresAnythingElse() {
		Run("wait 0.1");
		WorkerController worker = Global.ActiveWorkerList[0].GetComponent<WorkerController>();
		GameObject resource = Global.ResourceList[2];
		// Setting the index alone does not count as a choice. The first call with the same
		// resource still selects it, the second toggles it off, and a non-resource object changes
		// nothing.
		worker.ResourceIndex = 2;
		worker.SetResourceIndexObject(resource);
		Assert.Equal(2, worker.ResourceIndex);
		Assert.True(worker._playerSelectedResource);
		worker.SetResourceIndexObject(resource);
		Assert.Equal(-1, worker.ResourceIndex);
		Assert.False(worker._playerSelectedResource);
		worker.SetResourceIndexObject(GameObject.Find("Wall"));
		Assert.Equal(-1, worker.ResourceIndex);
		worker.SetResourceIndexObject(resource);
		Assert.Equal(2, worker.ResourceIndex);
		Assert.True(worker._playerSelectedResource);
	}

	[Fact]
	public void AWorkerFleesFromAnExplosionsPlaceButFromAMeteorsTarget() {
		Run("wait 0.1");
		WorkerController worker = Global.ActiveWorkerList[0].GetComponent<WorkerController>();
		float x = worker.transform.position.x;
		GameObject blast = new GameObject("Blast");
		blast.tag = "MeteoroidExplosion";
		blast.transform.position = worker.transform.position + Vector3.right * 3f;
		worker.AddThreat(blast.transform);
		Run("wait 0.2");
		Assert.True(worker.transform.position.x < x);
		Assert.Equal(Color.red, worker.renderer.material.color);

		// The explosion is removed so it cannot push the worker during the meteor check.
		worker.RemoveThreat(blast.transform);
		GameObject rock = new GameObject("Rock");
		rock.tag = "Meteor";
		Meteoroid meteor = rock.AddComponent<Meteoroid>();
		// The meteor is disabled so it stays where it is placed. The worker then moves right, away
		// from the target on its left, and not away from the meteor on its right.
		meteor.enabled = false;
		// Above and to the right of the worker, but falling to its left.
		rock.transform.position = worker.transform.position + Vector3.right * 3f;
		meteor._target = worker.transform.position + Vector3.right * -3f;
		x = worker.transform.position.x;
		worker.AddThreat(rock.transform);
		Run("wait 0.2");
		Assert.True(worker.transform.position.x > x);
	}
}
