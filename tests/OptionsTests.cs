/*
 * Exercises the pause overlay, the music and the screenshot key through the player helpers.
 * Volumes are read from the BGMusic audio source and AudioListener. Screenshot files are found
 * from the engine's output lines, each of which starts with "Screenshot " and the file path.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionsTests : Game {
	static AudioSource Music { get { return GameObject.Find("BGMusic").audio; } }

	[Fact]
	public void EscapePausesTheOverlaySetsVolumesAndExitToMainMenuStartsAfresh() {
		Run("wait 4", "key Escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		string screen = Host.Screen();
		Assert.Contains("paused yes", screen);
		Assert.DoesNotContain("\"Play\"", screen);
		GUI.Drawn[] sliders = GUI.drawn.Where(d => d.kind == "HorizontalSlider").ToArray();
		// A click halfway along the first slider sets the music to 0.5. A click a quarter along
		// the second sets the overall volume to 0.25.
		Run(string.Format("click {0} {1}", sliders[0].rect.x + sliders[0].rect.width / 2f, sliders[0].rect.y + 5f));
		Assert.Equal(0.5f, Music.volume, 2);
		Assert.Contains("sound BGMusic: interim at volume 0.5", Host.Screen());
		Run(string.Format("click {0} {1}", sliders[1].rect.x + sliders[1].rect.width / 4f, sliders[1].rect.y + 5f));
		Assert.Equal(0.25f, AudioListener.volume, 2);
		Click("Music Mute");
		Click("Game Mute");
		Assert.Equal(0f, Music.volume);
		Assert.Equal(0f, AudioListener.volume);
		// Unmuting brings back the slider volumes of 0.5 and 0.25.
		Click("Music Mute");
		Click("Game Mute");
		Assert.Equal(0.5f, Music.volume, 2);
		Assert.Equal(0.25f, AudioListener.volume, 2);
		// Clicking the button labelled Disabled turns screenshots on.
		Click("Screenshots Disabled");
		Assert.True(Global.EnableScreenshot);
		Click("Return");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);

		Run("wait 0.02");
		Click("Play");
		Run("wait 4");
		Click("Continue");
		Run("wait 6", "key Escape");
		// A non-zero count before exiting shows that the exit resets it. The checks below show the
		// start menu is rebuilt once, with no leftover container, resources or workers.
		Global.Count = 5;
		Click("Exit to Main Menu");
		Assert.Equal(1f, Time.timeScale);
		Run("wait 4");
		Assert.Equal("start_menu", Application.loadedLevelName);
		Assert.Equal(0, Global.Count);
		Assert.Equal(1, Named("_SceneContainer"));
		Assert.Single(Tagged("PrimaryResource"));
		Assert.Equal(3, Tagged("Resource").Length);
		Assert.Equal(3, Tagged("Worker").Length);
		Assert.Contains("\"Meteoroids!\"", Host.Screen());
	}

	[Fact]
	public void TheMusicFollowsTheFadeAndChangesClipWithTheLevel() {
		Run("wait 4");
		Assert.Equal("interim", Music.clip.name);
		Assert.True(Music.isPlaying);
		Click("Play");
		// Halfway through the 3 s fade, at half the music volume.
		Run("wait 1.5");
		Assert.True(Global.Fading);
		Assert.InRange(Music.volume, 0.45f, 0.55f);
		Run("wait 2.5");
		Click("Continue");
		Run("wait 6");
		Assert.False(Global.Fading);
		Assert.Equal("primary", Music.clip.name);
		Assert.True(Music.isPlaying);
		Assert.InRange(Music.volume, Global.CurrentMusicVolume - 0.05f, Global.CurrentMusicVolume);
	}

	[Fact]
	public void SKeepsAScreenshotAndBonusesKeepOneOnlyWhenEnabled() {
		Run("wait 1", "key S");
		// The first output line is the S key's shot, whose file begins with the level name.
		string file = output.ToString().Split('\n')[0].Substring("Screenshot ".Length);
		Assert.StartsWith("level start_menu", File.ReadAllText(file));
		File.Delete(file);

		EnterGame();
		ScoreController scores = GameObject.FindGameObjectWithTag("ScoreController").GetComponent<ScoreController>();
		Transform first = ScoreRuleTests.Blast("MeteoroidExplosion", 1, 8f, 1f);
		scores.DoScore(ScoreRuleTests.Blast("PlayerExplosion", 0, 10f, 0f), first);
		scores.DoScore(first, ScoreRuleTests.Blast("MeteoroidExplosion", 2, 8f, 1f));
		Run("wait 0.02");
		Assert.DoesNotContain("Chain-", output.ToString());

		Global.EnableScreenshot = true;
		scores.DoScore(first, ScoreRuleTests.Blast("MeteoroidExplosion", 2, 8f, 1f));
		Run("wait 0.02");
		// Skip(1) drops the S-key shot. With screenshots enabled, the last DoScore call leaves a
		// WellTimed shot and then a Chain shot.
		string[] shots = output.ToString().Split('\n').Where(l => l.StartsWith("Screenshot ")).Skip(1).ToArray();
		Assert.Equal(2, shots.Length);
		Assert.StartsWith("Screenshot WellTimed-", shots[0]);
		Assert.StartsWith("Screenshot Chain-", shots[1]);
		foreach (string shot in shots) File.Delete(shot.Substring("Screenshot ".Length));
	}
}
