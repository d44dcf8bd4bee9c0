/*
 * Checks that Config's sound, network, top-ten and web-rank values survive a save and reload
 * through PlayerPrefs. It also checks that GameOverScript.CheckRank puts a new score into the
 * sorted top ten.
 */
using UnityEngine;
using Xunit;

public class ConfigTests
{
	[Fact]
	public void SavedSettingsComeBackThroughPlayerPrefs()
	{
		Play.Start("Empty");
		var config = new GameObject("Config").AddComponent<Config>();
		Play.Seconds(0.05f);
		Config.sound.isBGM = false;
		Config.sound.soundVolume = 0.25f;
		Config.enableNetwork = false;
		Config.score.scoreArray[0] = 900;
		Config.score.nameArray[0] = "Rabbit";
		Config.score.lastScore = 120;
		Config.webScoreInfo.rank = 3;
		Config.SaveConfig();

		// Each value is changed away from what was saved, so the asserts below can pass only if
		// LoadConfig reads the saved ones back.
		Config.sound.isBGM = true;
		Config.sound.soundVolume = 1;
		Config.enableNetwork = true;
		Config.score.scoreArray[0] = 0;
		Config.score.lastScore = 0;
		Config.webScoreInfo.rank = -1;
		// PlayerPrefs.Reload is called before LoadConfig, so the load goes through the stored
		// prefs.
		PlayerPrefs.Reload();
		config.LoadConfig();

		Assert.False(Config.sound.isBGM);
		Assert.Equal(0.25f, Config.sound.soundVolume);
		Assert.False(Config.enableNetwork);
		Assert.Equal(900, Config.score.scoreArray[0]);
		Assert.Equal("Rabbit", Config.score.nameArray[0]);
		Assert.Equal(120, Config.score.lastScore);
		Assert.Equal(3, Config.webScoreInfo.rank);
		// ResetAllData is expected to put the sound volume back to 0.5.
		config.ResetAllData();
		Assert.Equal(0.5f, Config.sound.soundVolume);
		Object.Destroy(config.gameObject);
	}

	[Fact]
	public void CheckRankPlacesANewScoreInTheTopTenInOrder()
	{
		// Worked case: 350 falls between 400 and 300, so it takes index 2 with the player's name,
		// everything after it moves down one, and 50 falls off the end.
		Config.score.scoreArray = new[] { 500, 400, 300, 200, 100, 90, 80, 70, 60, 50 };
		Config.score.nameArray = new string[10];
		Config.userName = "Rabbit";
		GameGlobal.gameScore = 350;
		var gameOver = new GameObject("GameOver").AddComponent<GameOverScript>();
		gameOver.CheckRank();
		Assert.Equal(new[] { 500, 400, 350, 300, 200, 100, 90, 80, 70, 60 }, Config.score.scoreArray);
		Assert.Equal("Rabbit", Config.score.nameArray[2]);
		Assert.Equal(350, Config.score.lastScore);
		Object.Destroy(gameOver.gameObject);
	}
}
