using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the host as a player would, with a PlayerPrefs file of the tests' own.
public abstract class Game : IDisposable {
	protected readonly StringWriter output = new StringWriter();

	protected Game() {
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "meteoroids-test-prefs-" + Guid.NewGuid() + ".txt");
		Engine.Out = output;
		Host.Start(7);
	}

	public void Dispose() { File.Delete(PlayerPrefs.path); }

	protected static void Run(params string[] commands) { foreach (string c in commands) Host.Run(c); }

	// Clicks the centre of the control drawn last frame whose text holds these words.
	protected static void Click(string words) {
		GUI.Drawn d = GUI.drawn.Last(g => g.text.Contains(words));
		Host.Run(string.Format("click {0} {1}", d.rect.x + d.rect.width / 2f, d.rect.y + d.rect.height / 2f));
	}

	// From the start menu through the first shop to the first wave (stage 1).
	protected static void EnterGame() {
		Run("wait 4");
		Click("Play");
		Run("wait 4");
		Click("Continue");
		Run("wait 4");
		Assert.Equal("game_standalone", Application.loadedLevelName);
	}

	// Plays the first wave out with one-second cycles, shooting nothing, into the stage-1 shop.
	protected static void FinishFirstWave() {
		EnterGame();
		Global._cycleTime = 1;
		Run("wait 2.2");
		Assert.NotEmpty(Tagged("Meteor"));
		Run("wait 30");
		Assert.Equal("interim_menu", Application.loadedLevelName);
	}

	protected static int Named(string name) { return Engine.LiveObjects().Count(go => go.name == name); }

	protected static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

	protected static GlobalAccessor Global { get { return GlobalAccessor.Instance; } }
}
