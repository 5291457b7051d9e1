/*
 * Checks the top-five tables kept in PlayerPrefs under keys "0Count" to "4Count" and "0Score" to
 * "4Score", each with a matching Timestamp key. OpenScores walks from the start menu to the
 * game-over menu, after which the stored keys and the drawn screens are read back.
 */
using UnityEngine;
using Xunit;

public class HighScoreTests : Game {
	void OpenScores() {
		Run("wait 4");
		Click("Hi Scores");
		Run("wait 4");
		Assert.Equal("gameover_menu", Application.loadedLevelName);
	}

	[Fact]
	public void AGameOverWithACountSavesEachStatsTopFiveAndShowsThem() {
		Global.Count = 12;
		Global.Score = 340;
		OpenScores();
		Assert.Equal(12, PlayerPrefs.GetInt("0Count"));
		Assert.Equal(340, PlayerPrefs.GetInt("0Score"));
		Assert.Equal(0, PlayerPrefs.GetInt("4Score"));
		string stamp = PlayerPrefs.GetString("0ScoreTimestamp");
		Assert.Matches(@"^\d\d/\d\d/\d\d \d+:\d\d$", stamp);
		string summary = Host.Screen();
		Assert.Contains("\"Simulation Ended\"", summary);
		Assert.Contains("\"           Score : 000340\"", summary);

		Click("Score : ");
		Run("wait 0.02");
		string table = Host.Screen();
		Assert.Contains("\"Score\"", table);
		Assert.Contains(string.Format("\"{0,18} : 340   \"", stamp), table);
		// The four slots that were never filled show as rows with a blank stamp and a value of 0.
		Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(table, "\"                   : 0     \"").Count);

		Click("Return");
		Run("wait 0.02");
		Assert.Contains("Simulation Ended", Host.Screen());
		Click("Main Menu");
		Run("wait 4");
		Assert.Equal("start_menu", Application.loadedLevelName);
		Assert.Equal(0, Global.Count);
	}

	[Fact]
	public void ANewValuePushesLowerEntriesDownWithoutDisplacingAnEqualOne() {
		int[] old = { 50, 40, 30, 20, 10 };
		for (int i = 0; i < 5; i++) {
			PlayerPrefs.SetInt(i + "Count", old[i]);
			PlayerPrefs.SetString(i + "CountTimestamp", "old" + i);
			PlayerPrefs.SetInt(i + "Score", old[i]);
			PlayerPrefs.SetString(i + "ScoreTimestamp", "old" + i);
		}
		Global.Count = 30;
		Global.Score = 35;
		OpenScores();
		int[] count = new int[5], score = new int[5];
		for (int i = 0; i < 5; i++) {
			count[i] = PlayerPrefs.GetInt(i + "Count");
			score[i] = PlayerPrefs.GetInt(i + "Score");
		}
		// Worked example: count 30 ties the old 30 in slot 2, so it goes in below it at slot 3.
		// The old 20 moves to slot 4, 10 drops off, and each stamp moves with its entry.
		Assert.Equal(new[] { 50, 40, 30, 30, 20 }, count);
		Assert.Equal("old2", PlayerPrefs.GetString("2CountTimestamp"));
		Assert.Equal("old3", PlayerPrefs.GetString("4CountTimestamp"));
		// Score 35 beats the old 30, so it takes slot 2 and pushes that entry down to slot 3.
		Assert.Equal(new[] { 50, 40, 35, 30, 20 }, score);
		Assert.Equal("old2", PlayerPrefs.GetString("3ScoreTimestamp"));
	}
}
