/*
 * Runs the game against Play.Server, a rank server given named scores. It checks the live rank
 * display, the registration of a new best score, and the pop-ups for an unknown device, a failed
 * request and a disabled network. Popup gives the pop-up's text only while it is shown, otherwise
 * null.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OnlineTests
{
	static string Popup() => Play.Find<PopUpScript>().enabled ? Play.Find<PopUpScript>().popupString : null;

	static void Register()
	{
		var option = Play.Find<OptionScript>();
		// WebServerUpdate is a coroutine, so it is started on OptionScript and given 0.1 s to
		// finish.
		option.StartCoroutine(option.WebServerUpdate(0));
		Play.Seconds(0.1f);
	}

	[Fact]
	public void LiveRankShowsTheRankAndNextScoreMovesAsEntriesArePassedAndHidesOffline()
	{
		// Worked case: with scores 5000, 60 and 30 and the player at 0, the rank is 4 and the next
		// score to pass is 30. At 100 the rank is 2 and the next score is 5000.
		Play.Server("top 5000", "mid 60", "low 30");
		Play.Start();
		Play.Seconds(1);
		var gui = Play.Find<GameGuiScript>();
		Assert.Equal("4", Play.Digits(Play.Find<RankTextScript>()));
		Assert.Equal(30, gui.nextRankScore);
		gui.score = 100;
		Play.Seconds(1);
		Assert.Equal(2, gui.myRank);
		Assert.Equal("2", Play.Digits(Play.Find<RankTextScript>()));
		Assert.Equal(5000, gui.nextRankScore);
		Config.enableNetwork = false;
		new MessageNetworkStateChange();
		Play.Seconds(0.1f);
		Assert.Equal("", Play.Digits(Play.Find<RankTextScript>()));
	}

	[Fact]
	public void ThePopupsOkAfterANewBestRegistersThatBestAndKeepsRankNickAndScore()
	{
		RankServer server = Play.Server("top 5000");
		// The join answer ties device AA:BB to nick bunny. Score 700 beats the stored best of 116,
		// so the OK click at 422, 441 registers rank 2 behind 5000.
		server.Answer("/html/member/join.php", new System.Collections.Generic.Dictionary<string, string> { ["Gamename"] = "RocketFly", ["d_num"] = "AA:BB", ["d_idx"] = "55", ["nick"] = "bunny" });
		Play.Start();
		Config.MACAddress = "AA:BB";
		Config.score.scoreArray[0] = 116;
		Play.Find<GameGuiScript>().score = 700;
		new MessageSetPopup("ANSWER_REGISTER_WEB_HIGHSCORE", string.Empty);
		Play.Seconds(0.1f);
		Play.Do("click 422 441");
		Play.Seconds(0.1f);
		Assert.Equal(2, Config.webScoreInfo.rank);
		Assert.Equal("bunny", Config.webScoreInfo.nickName);
		Assert.Equal(700, Config.webScoreInfo.score);
		Assert.Equal(2, PlayerPrefs.GetInt("WebServer_Rank_RF"));
		Assert.Contains("Success", Popup(), System.StringComparison.OrdinalIgnoreCase);
	}

	[Fact]
	public void AnUnknownDeviceIsAskedToCreateAnAccount()
	{
		Play.Server();
		Play.Start();
		Config.MACAddress = "CC:DD";
		Config.score.scoreArray[0] = 100;
		Register();
		Assert.Equal("You do not have an account\nWould you like to create one?", Popup());
	}

	[Fact]
	public void AnErrorAnswerOrNoServerFailsTheRegistration()
	{
		Play.Server();
		Play.Start();
		// An empty device address must fail. With no server at all, the same failure text must
		// appear again.
		Config.MACAddress = "";
		Register();
		string failure = Popup();
		Assert.NotNull(failure);
		Play.Find<PopUpScript>().enabled = false;
		Play.Server(null);
		Config.MACAddress = "AA:BB";
		Register();
		Assert.Equal(failure, Popup());
		Play.Server();
	}

	[Fact]
	public void WithTheNetworkOffSyncAsksToEnableIt()
	{
		Play.Start();
		Config.enableNetwork = false;
		new MessageOpenOption(1);
		Play.Seconds(0.1f);
		// The click lands 5 pixels inside the sync control's rect, taken from the last drawn
		// frame.
		GUI.Control sync = GUI.lastFrame.First(c => c.style == "GuiStyleRank_Sync");
		Play.Do($"click {sync.rect.x + 5} {sync.rect.y + 5}");
		Play.Seconds(0.1f);
		Assert.Equal("Network is currently disabled\nEnable it?", Popup());
	}
}
