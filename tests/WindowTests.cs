/*
 * Exercises the in-game windows (first-run popup, game over, pause, option pages and
 * message-driven popups) through simulated clicks, key presses and focus or app events. Each test
 * then checks Time.timeScale, which scripts are enabled, PlayerPrefs keys and printed log lines.
 * Messages such as MessageOpenOption, MessageSetPopup and MessageGameOver are followed by a short
 * Play.Seconds, so the receiving scripts act and redraw before Click reads GUI.lastFrame.
 * Play.Seconds advances 60 frames per second, rounded, so 0.05 is three frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WindowTests
{
	static string Popup() => Play.Find<PopUpScript>().enabled ? Play.Find<PopUpScript>().popupString : null;

	// Clicks inside the n-th control of the last frame with this style (or kind, for the unstyled toggles and slider).
	static void Click(string style, int n = 0, float at = 0.5f)
	{
		// ElementAt counts matches in drawing order, and "at" is the fraction across the width. A
		// slider at x 0 with width 200, clicked at 0.75, is hit at x 150.
		Rect r = GUI.lastFrame.Where(c => c.style == style || c.kind == style).ElementAt(n).rect;
		Play.Do($"click {r.x + r.width * at} {r.y + r.height / 2}");
	}

	/// <summary>
	/// The three frames after the key let its effect reach the next drawn frame.
	/// </summary>
	static void Press(string key) { Play.Do("press " + key); Play.Seconds(0.05f); }

	/// <summary>
	/// Matches on style only, never on kind.
	/// </summary>
	static bool Shows(string style) => GUI.lastFrame.Any(c => c.style == style);

	[Fact]
	public void AFirstRunAsksAboutTheRankingServerThenReadyGoAndControl()
	{
		Play.Start(firstRun: true);
		Play.Seconds(0.6f);
		Assert.Equal("Connecting to  Ranking Server", Popup());
		Assert.True(Shows("popupOptionButtonStyle"));
		Click("popupOKButtonStyle");
		Assert.Null(Popup());
		// OK on the first-run popup stores 0 under FirstRUN_RF.
		Assert.Equal(0, PlayerPrefs.GetInt("FirstRUN_RF"));
		Assert.Contains("ReadyText", Program.Screen());
		var rocket = Play.Find<RocketControlScript>();
		Assert.False(rocket.property.canControl);
		// 3.5 s is 210 frames, enough for the ready and go texts to finish and control to be
		// handed over.
		Play.Seconds(3.5f);
		Assert.True(rocket.property.canControl);
		Assert.Contains("GoText", Program.Screen());
	}

	[Fact]
	public void TheFirstRunPopupsOptionOpensTheSoundPage()
	{
		Play.Start(firstRun: true);
		Play.Seconds(0.6f);
		Click("popupOptionButtonStyle");
		Assert.Null(Popup());
		Assert.True(Play.Find<OptionScript>().enabled);
		Assert.Equal(0, Play.Find<OptionScript>().optionIdx);
		Assert.False(Config.firstRun);
	}

	/// <summary>
	/// Clearing the log afterwards means later asserts only see lines printed after the game over.
	/// </summary>
	static void GameOver()
	{
		Play.Seconds(0.1f);
		new MessageGameOver();
		Play.Seconds(0.05f);
		Play.Log.Clear();
	}

	[Fact]
	public void GameOverWindowRetriesTheThemesLevelShowsTheRankingAndExits()
	{
		Play.Start("GameScene_Xmas");
		GameOver();
		// The game-over window stops time.
		Assert.Equal(0, Time.timeScale);
		Click("GuiStyleGameOver_Rank");
		Assert.Equal(1, Play.Find<OptionScript>().optionIdx);
		Assert.True(Play.Find<OptionScript>().enabled);
		Press("escape");
		Assert.True(Shows("GuiStyleGameOver_Retry"));
		Click("GuiStyleGameOver_Retry");
		// 0.6 s (36 frames) gives the level load time to print its line. Retry reloads the themed
		// scene itself, not the plain GameScene.
		Play.Seconds(0.6f);
		Assert.Contains("[level] loading GameScene_Xmas", Play.Log);
		GameOver();
		Click("GuiStyleGameOver_Exit");
		Play.Seconds(0.6f);
		Assert.Contains("[level] loading MainMenuScene", Play.Log);
	}

	[Fact]
	public void EscapeLosingFocusOrTheAppPausingPausesAndEscapeOrResumeGoesOn()
	{
		Play.Start();
		var pause = Play.Find<GamePauseScript>();
		Press("escape");
		Assert.True(pause.enabled);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shows("GuiStyleResume"));
		Press("escape");
		Assert.False(pause.enabled);
		Assert.Equal(1, Time.timeScale);
		Play.Do("focus off");
		Play.Seconds(0.05f);
		Assert.True(pause.enabled);
		Assert.Equal(0, Time.timeScale);
		Click("GuiStyleResume");
		Assert.False(pause.enabled);
		// Time stays stopped during the app pause. The pause window is checked only after resuming
		// and a few frames.
		Play.Do("app pause", "wait 1");
		Assert.Equal(0, Time.timeScale);
		Play.Do("app resume");
		Play.Seconds(0.05f);
		Assert.True(pause.enabled);
	}

	[Fact]
	public void PauseWindowOpensTheRankingAndSoundPagesRestartsAndExits()
	{
		Play.Start();
		var option = Play.Find<OptionScript>();
		Press("escape");
		Click("GuiStyleRecord");
		Assert.True(option.enabled);
		Assert.Equal(1, option.optionIdx);
		Press("escape");
		Assert.False(option.enabled);
		Click("GuiStyleOption");
		Assert.True(option.enabled);
		Assert.Equal(0, option.optionIdx);
		Press("escape");
		Play.Log.Clear();
		Click("GuiStyleRestart");
		Play.Seconds(0.6f);
		Assert.Contains("[level] loading GameScene", Play.Log);
		Play.Seconds(0.1f);
		Press("escape");
		Play.Log.Clear();
		Click("GuiStyleExit");
		Play.Seconds(0.6f);
		Assert.Contains("[level] loading MainMenuScene", Play.Log);
	}

	[Fact]
	public void SoundPageSavesAndAppliesItsSettings()
	{
		Play.Start();
		var option = Play.Find<OptionScript>();
		AudioSource bgm = Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().First(a => a.clip && a.clip.name == "BGM_Main");
		Assert.True(bgm.isPlaying);
		new MessageOpenOption(0);
		Play.Seconds(0.05f);
		// A click three quarters of the way along the slider sets a volume of 0.75, compared to
		// two decimals.
		Click("Slider", at: 0.75f);
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("Sound_Volume_RF"), 2);
		Assert.Equal(0.75f, option.audio.volume, 2);
		Click("Toggle", 0);
		Assert.Equal(0, PlayerPrefs.GetInt("BGM_Enable_RF"));
		Assert.False(bgm.isPlaying);
		Click("Toggle", 1);
		Assert.Equal(0, PlayerPrefs.GetInt("SE_Enable_RF"));
		// Turning sound effects off sets the option source's volume to 0, not just the saved flag.
		Assert.Equal(0, option.audio.volume);
		Click("Toggle", 2);
		Assert.Equal(1, PlayerPrefs.GetInt("FullScreen_RF"));
		Assert.Contains("[screen] 1024x768 full screen", Play.Log);
		Click("Toggle", 2);
		Assert.Contains("[screen] 1024x768 windowed", Play.Log);
		Click("Toggle", 3);
		Assert.False(Config.enableNetwork);
		Assert.Equal(0, PlayerPrefs.GetInt("Network_Enable_RF"));
		Click("GuiStyleMoreGames_N");
		Assert.Contains("[url] http://sf.example/", Play.Log);
		Click("GuiStyleClose");
		Assert.False(option.enabled);
		new MessageOpenOption(0);
		Play.Seconds(0.05f);
		Press("escape");
		Assert.False(option.enabled);
	}

	/// <summary>
	/// The page counter is the last label the how-to page draws.
	/// </summary>
	static string PageLabel() => GUI.lastFrame.Last(c => c.kind == "Label").text;

	[Fact]
	public void HowToPlayPagesGoDownAndUpWithTheirLabel()
	{
		Play.Start();
		new MessageOpenOption(0);
		Play.Seconds(0.05f);
		Click("GuiStyleHowTo_N");
		Assert.Equal(2, Play.Find<OptionScript>().optionIdx);
		Click("GuiStyleHowTo_Down");
		Assert.Equal("2 / 5", PageLabel());
		Click("GuiStyleHowTo_Up");
		// From page 2, Up goes to 1 and then wraps round to 5, giving "5 / 5".
		Click("GuiStyleHowTo_Up");
		Assert.Equal("5 / 5", PageLabel());
		Click("GuiStyleClose");
		Assert.Equal(0, Play.Find<OptionScript>().optionIdx);
	}

	/// <summary>
	/// Only the web server answer opens a URL, and only the Twitter answer leaves TwitterScript
	/// enabled. Cancel never turns the network on.
	/// </summary>
	[Theory]
	[InlineData("ANSWER_NETWORK_ENABLE", null)]
	[InlineData("ANSWER_NETWORK_ENABLE_WEBSERVER", "[url] http://sf.example/html/rank/rank.php?game=RocketFly")]
	[InlineData("ANSWER_NETWORK_ENABLE_FACEBOOK", null)]
	[InlineData("ANSWER_NETWORK_ENABLE_TWITTER", null)]
	public void NetworkEnablePopupsOkTurnTheNetworkOnAndCancelCloses(string type, string then)
	{
		Play.Start();
		Config.enableNetwork = false;
		new MessageSetPopup(type, string.Empty);
		Play.Seconds(0.05f);
		Click("popupCancelButtonStyle");
		Assert.Null(Popup());
		Assert.False(Config.enableNetwork);
		new MessageSetPopup(type, string.Empty);
		Play.Seconds(0.05f);
		Click("popupOKButtonStyle");
		Assert.True(Config.enableNetwork);
		Assert.Equal(1, PlayerPrefs.GetInt("Network_Enable_RF"));
		if (then != null) Assert.Contains(Play.Log, l => l.StartsWith(then));
		Assert.Equal(type.EndsWith("TWITTER"), Play.Find<TwitterScript>().enabled);
	}

	[Fact]
	public void CreateAccountHighScoreAndFailurePopupsDoWhatTheirButtonsSay()
	{
		Play.Start();
		Config.MACAddress = "AA:BB";
		new MessageSetPopup("ANSWER_CREATE_ACCOUNT", string.Empty);
		Play.Seconds(0.05f);
		Click("popupOKButtonStyle");
		// The join URL carries the MAC address set just above.
		Assert.Contains(Play.Log, l => l.StartsWith("[url] ") && l.EndsWith("/html/member/join.php?Gamename=RocketFly&d_num=AA:BB&d_idx=55"));
		new MessageSetPopup("FAIL_REGISTER_SCORE_WEB", string.Empty);
		Play.Seconds(0.05f);
		Click("popupOKButtonStyle");
		Assert.Null(Popup());
		new MessageSetPopup("ANSWER_REGISTER_WEB_HIGHSCORE", string.Empty);
		Play.Seconds(0.05f);
		Click("popupCancelButtonStyle");
		Assert.Null(Popup());
		// Cancelling the high-score question leaves the game-over window enabled.
		Assert.True(Play.Find<GameOverScript>().enabled);
	}

	[Fact]
	public void ASendingPopupGivesUpAfterItsOwnSevenAndAHalfSeconds()
	{
		Play.Start();
		new MessageSetPopup("TWITTER_SENDING", string.Empty);
		// The success popup after 5 s replaces the first sending popup, so the second sending
		// popup times from zero. It still shows at 444 frames and has failed by 456.
		Play.Seconds(5);
		new MessageSetPopup("TWITTER_SEND_SUCCESS", string.Empty);
		Play.Seconds(0.05f);
		Click("popupOKButtonStyle");
		new MessageSetPopup("TWITTER_SENDING", string.Empty);
		Play.Seconds(7.4f);
		Assert.Equal("Now twitting...", Popup());
		Play.Seconds(0.2f);
		Assert.Equal("Can't post your message", Popup());
	}

	[Fact]
	public void SettingsAndTheTopTenAreBackAtTheNextStart()
	{
		Play.Start();
		new MessageOpenOption(0);
		Play.Seconds(0.05f);
		Click("Slider", at: 0.2f);
		Click("Toggle", 0);
		Click("Toggle", 3);
		Press("escape");
		// The score is set before game over so that the run records a result. GameGlobal.gameScore
		// is read afterwards as the value expected in the top slot and as the last score.
		Play.Find<GameGuiScript>().score = 500;
		GameOver();
		int score = GameGlobal.gameScore;
		PlayerPrefs.Reload();
		// Even with firstRun set, no popup shows after 0.6 s and the background music stays off,
		// since the saved settings are loaded.
		Play.Start(keepPrefs: true, firstRun: true);
		Play.Seconds(0.6f);
		Assert.False(Config.sound.isBGM);
		Assert.False(Config.enableNetwork);
		Assert.Equal(0.2f, Config.sound.soundVolume, 2);
		Assert.Equal(score, Config.score.scoreArray[0]);
		Assert.Equal(score, Config.score.lastScore);
		Assert.Null(Popup());
		Assert.DoesNotContain(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>(), a => a.clip && a.clip.name == "BGM_Main" && a.isPlaying);
	}

	[Fact]
	public void TheBannerMovesTheGaugesAndThe2XMarkUpAndBack()
	{
		Play.Start();
		// Four seconds lets the 3.5 s ready and go sequence finish first. SetEnable then brings up
		// the 2X mark, and two seconds later its rest height is recorded.
		Play.Seconds(4);
		Transform booster = Play.Find<BoosterGageScript>().transform, item = Play.Find<ItemGageScript>().transform;
		var mark = Play.Find<MultiplyWeaponItemScript>();
		mark.SetEnable(100, new Vector3(0, 0, 0));
		Play.Seconds(2);
		float[] down = { booster.position.y, item.position.y, mark.transform.position.y };
		Play.Do("banner on");
		Play.Seconds(1);
		// A raise of more than one unit in a second counts as moved. Banner off must return all
		// three to exactly their recorded heights.
		Assert.True(booster.position.y > down[0] + 1);
		Assert.True(item.position.y > down[1] + 1);
		Assert.True(mark.transform.position.y > down[2] + 1);
		Play.Do("banner off");
		Play.Seconds(1);
		Assert.Equal(down, new[] { booster.position.y, item.position.y, mark.transform.position.y });
	}
}
