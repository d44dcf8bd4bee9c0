/*
 * Drives the ranking page's sharing buttons by clicking controls from the last drawn GUI frame,
 * then checks the popup text, the lines printed to Play.Log and the login state. Every test begins
 * with OpenRanking, which logs out of both bindings, restarts the level, sets the network flag,
 * makes 321 the top score and opens option page 1. Click takes the first control whose style or
 * kind matches and clicks its centre, so a control can only be clicked after a frame has drawn it.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The ranking page's Face, Twit and Mail buttons. The plug-in stand-ins keep their login for the process: each test logs out first.
public class SharingTests
{
	/// <summary>
	/// Returns null whenever the popup script is disabled, even if popupString still holds older
	/// text.
	/// </summary>
	static string Popup() => Play.Find<PopUpScript>().enabled ? Play.Find<PopUpScript>().popupString : null;

	static void Click(string style)
	{
		// First throws when nothing in the last frame matches, so a missing button fails the test
		// here. A rect at x 100 with width 50 is clicked at x 125.
		Rect r = GUI.lastFrame.First(c => c.style == style || c.kind == style).rect;
		Play.Do($"click {r.x + r.width / 2} {r.y + r.height / 2}");
	}

	static void OpenRanking(bool network = true)
	{
		TwitterBinding.logout();
		// The Facebook login flag is a non-public static field, cleared through reflection so the
		// first Face click logs in again.
		typeof(FacebookBinding).GetField("loggedIn", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Play.Start();
		Config.enableNetwork = network;
		// The tweet and wall texts checked below expect this score of 321.
		Config.score.scoreArray[0] = 321;
		new MessageOpenOption(1);
		// Three frames at 60 per second let the ranking page draw its buttons before the first
		// Click.
		Play.Seconds(0.05f);
	}

	static void Type(string field, string text)
	{
		Click(field);
		Play.Do("type " + text);
	}

	[Fact]
	public void TwitterAsksForBothFieldsThenLogsInAndTweetsTheScore()
	{
		OpenRanking();
		Click("GuiStyleRank_Twit");
		Assert.True(Play.Find<TwitterScript>().enabled);
		Type("TextField", "bunny");
		// With only the ID filled, sending gives the ID/password popup. With both filled, it logs
		// in at once and the post line appears after about 66 more frames.
		Click("twitterSendStyle");
		Assert.Equal("Please enter your ID/password", Popup());
		Click("popupOKButtonStyle");
		Type("PasswordField", "carrot");
		Click("twitterSendStyle");
		Assert.Equal("Now twitting...", Popup());
		Assert.Contains("[twitter] logged in: bunny", Play.Log);
		Play.Seconds(1.1f);
		Assert.Contains(Play.Log, l => l.StartsWith("[twitter] posted: I have just scored 321 points"));
		Assert.Equal("Sucessfully twitted", Popup());
	}

	[Fact]
	public void TwitterBackKeepsTheLoginOnlyWithSaveOn()
	{
		OpenRanking();
		Click("GuiStyleRank_Twit");
		Type("TextField", "bunny");
		Type("PasswordField", "carrot");
		// Turns on the save toggle, so Back stores the ID in PlayerPrefs. Turning it off again and
		// pressing Back empties both keys.
		Click("Toggle");
		Click("twitterBackStyle");
		Assert.False(Play.Find<TwitterScript>().enabled);
		Assert.Equal("bunny", PlayerPrefs.GetString("TwitterID"));
		Click("GuiStyleRank_Twit");
		Assert.Equal("bunny", GUI.lastFrame.First(c => c.kind == "TextField").text);
		Click("Toggle");
		Click("twitterBackStyle");
		Assert.Equal("", PlayerPrefs.GetString("TwitterID"));
		Assert.Equal("", PlayerPrefs.GetString("TwitterPW"));
	}

	[Fact]
	public void FacebookLogsInThenAsksAndUpdatesTheWall()
	{
		OpenRanking();
		Click("GuiStyleRank_Face");
		Assert.Contains("[facebook] logged in", Play.Log);
		Assert.Null(Popup());
		Click("GuiStyleRank_Face");
		Assert.Equal("Do you want to update your Facebook wall?", Popup());
		Click("popupOKButtonStyle");
		Assert.Equal("Updating your Facebook wall", Popup());
		Assert.Contains(Play.Log, l => l.StartsWith("[facebook] posted:") && l.Contains("I have just scored 321 points"));
		Play.Seconds(0.6f);
		Assert.Equal("Facebook wall successfully updated", Popup());
	}

	[Fact]
	public void MailOpensTheMailtoUrl()
	{
		OpenRanking();
		Click("GuiStyleRank_Mail");
		Assert.Contains("[url] mailto:support@sf.example?subject=hi!&body=Text%20goes%20here!", Play.Log);
	}

	[Theory]
	[InlineData("GuiStyleRank_Face")]
	[InlineData("GuiStyleRank_Twit")]
	public void WithTheNetworkOffFaceAndTwitAskToEnableItFirst(string button)
	{
		OpenRanking(network: false);
		Click(button);
		Assert.Equal("Network mode disabled now\nWould you like to enable it?", Popup());
		// OK turns the network on and then carries on with the button's action: Face logs in, Twit
		// opens the Twitter window.
		Click("popupOKButtonStyle");
		Assert.True(Config.enableNetwork);
		if (button == "GuiStyleRank_Face") Assert.True(FacebookBinding.isLoggedIn());
		else Assert.True(Play.Find<TwitterScript>().enabled);
	}
}
