/*
 * Checks each digit display (score, combo, combo bonus, rank) by setting a number on it and
 * reading back the digits it shows through Play.Digits.
 */
using Xunit;

public class DigitTests
{
	[Fact]
	public void TheScoreShowsTheGameScoresDigits()
	{
		Play.Start();
		GameGlobal.gameScore = 3050;
		Play.Find<GameScoreScript>().SetScore();
		Assert.Equal("3050", Play.Digits(Play.Find<GameScoreScript>()));
	}

	[Fact]
	public void TheComboShowsItsCount()
	{
		Play.Start();
		Play.Find<GameComboScript>().SetCombo(17);
		Assert.Equal("17", Play.Digits(Play.Find<GameComboScript>()));
	}

	[Fact]
	public void TheComboBonusShowsItsValue()
	{
		Play.Start();
		Play.Find<ComboBonusTextScript>().SetBonus(250);
		Assert.Equal("250", Play.Digits(Play.Find<ComboBonusTextScript>()));
	}

	[Fact]
	public void TheRankShowsOnlyWhileActivated()
	{
		Play.Start();
		var rank = Play.Find<RankTextScript>();
		// While the rank is switched off, SetRank shows nothing and the digits read as empty.
		// After switching it on, the next SetRank shows.
		rank.SetActivateRank(false);
		rank.SetRank(7);
		Assert.Equal("", Play.Digits(rank));
		rank.SetActivateRank(true);
		rank.SetRank(42);
		Assert.Equal("42", Play.Digits(rank));
	}
}
