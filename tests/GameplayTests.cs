/*
 * Drives whole runs of the game level frame by frame. Each test starts the level with a fixed
 * random seed, flies the rocket in and keeps it hovering by holding and releasing space. It then
 * places pooled turtles, candies or a treasure chest with a chosen item next to the rocket.
 * Finally it checks life, score, gauges, combo, speed, the face shown and the screen text. Dispose
 * runs after every test and fails it if any logged line starts with "[error]".
 */
using System.Linq;
using UnityEngine;
using Xunit;

// A run's play, through the level the host builds.
public class GameplayTests : System.IDisposable
{
	public void Dispose() => Assert.DoesNotContain(Play.Log, line => line.StartsWith("[error]"));

	/// <summary>
	/// The rocket is looked up again on each use. Once the game is over it tests as false, which
	/// Hover's loop relies on.
	/// </summary>
	static RocketControlScript Rocket => Play.Find<RocketControlScript>();
	static T[] All<T>() where T : Object => (T[])Object.FindObjectsOfType(typeof(T));
	/// <summary>
	/// Only obstacles with both the component enabled and bEnable set count, so spare pooled
	/// turtles and ones whose bEnable was cleared are left out.
	/// </summary>
	static ObstacleScript[] Turtles() => All<ObstacleScript>().Where(t => t.enabled && t.bEnable).ToArray();
	/// <summary>
	/// Takes the one screen line starting with "sprites: " and splits the rest on ", " into sprite
	/// names. Single throws if there is not exactly one such line.
	/// </summary>
	static string[] Sprites() => Program.Screen().Split('\n').Single(line => line.StartsWith("sprites: "))["sprites: ".Length..].Split(", ");
	/// <summary>
	/// The face is told apart by the name of its material's main texture, such as Emotion_Great or
	/// Emotion_Oops.
	/// </summary>
	static string Emotion() => Play.Find<EmotionScript>().renderer.material.mainTexture.name;
	/// <summary>
	/// Reads a non-public instance field by name; it throws if the field is absent or of another
	/// type.
	/// </summary>
	static T Private<T>(object o, string field) => (T)o.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);

	// A run with the rocket flown in (it stops at x -6.96 by ~3.5 s) and then kept near y 1.
	static RocketControlScript Run(string level = "GameScene")
	{
		// The seed is set before the level starts, so whatever it draws at random repeats on every
		// run and the exact values asserted below hold.
		Random.seed = 7;
		Play.Start(level);
		Play.Seconds(3.6f);
		Hover(1.5f);
		return Rocket;
	}

	// Holds and lets go of space to keep the rocket near y 1.
	static void Hover(float s)
	{
		// Every frame checks the rocket's height: below 1 it holds space, otherwise it lets go, so
		// the rocket bobs around y 1. A duration of s seconds is s × 60 frames, e.g. 1.5 s is 90
		// frames. The loop also stops early once the rocket is gone.
		for (int i = 0; i < s * 60 && Rocket; i++) { Play.Do(Rocket.transform.position.y < 1 ? "hold space" : "release space"); Play.Seconds(1 / 60f); }
		// Space is always let go at the end, so the next step never starts with it held.
		Play.Do("release space");
	}

	// Hovers until the condition holds, at most s seconds; whether it came.
	static bool Within(float s, System.Func<bool> condition)
	{
		// The condition is checked before each hovered frame, up to s × 60 frames. It is checked
		// once more at the end, so a condition met on the last frame still counts.
		for (int i = 0; i < s * 60 && !condition(); i++) Hover(1 / 60f);
		return condition();
	}

	// A turtle from the pool, sent in at x, y.
	static ObstacleScript Turtle(float x, float y)
	{
		// The first disabled obstacle is the pool's spare; First throws if every one is in use.
		ObstacleScript t = All<ObstacleScript>().First(o => !o.enabled);
		t.transform.position = new Vector3(x, y, -1);
		t.SetType(0);
		// SetEnable here is a coroutine, so it is started on the turtle itself rather than just
		// called.
		t.StartCoroutine(t.SetEnable(true));
		return t;
	}

	static void Touch(Component thing)
	{
		// The thing is moved onto the rocket and one 1/60 s frame runs, in which the touch is
		// expected to take effect.
		thing.transform.position = Rocket.transform.position;
		Play.Seconds(1 / 60f);
	}

	// The treasure chest, holding the kind, put just ahead of the rocket.
	static void OpenChest(ItemType kind)
	{
		// forceItem is set before the chest is touched, so the chest yields the requested kind
		// instead of a random one.
		Rocket.forceItem = kind;
		var chest = Play.Find<TreasureScript>();
		Assert.Equal("Item", chest.tag);
		chest.SetEnable(true);
		Touch(chest);
		// One more frame passes before checking that the chest has gone.
		Play.Seconds(1 / 60f);
		Assert.False(chest.bEnable);
	}

	[Fact]
	public void HoldingSpaceRaisesTheRocketLettingGoLowersItInsideThePlayArea()
	{
		Play.Start();
		Play.Seconds(3.6f);
		RocketControlScript rocket = Rocket;
		// A precision of 2 compares to two decimal places.
		Assert.Equal(-6.96f, rocket.transform.position.x, 2);
		float y = rocket.transform.position.y;
		// Without input the rocket sinks over half a second.
		Play.Seconds(0.5f);
		Assert.True(rocket.transform.position.y < y);
		Play.Do("hold space");
		float top = y = rocket.transform.position.y, bottom = y;
		// 180 frames (3 s) of holding must reach the top bound 7.17, and then 240 frames (4 s)
		// released must reach the bottom bound -5.18. The rocket is expected to stop at both
		// bounds.
		for (int i = 0; i < 180; i++) { Play.Seconds(1 / 60f); top = System.Math.Max(top, rocket.transform.position.y); }
		Play.Do("release space");
		for (int i = 0; i < 240; i++) { Play.Seconds(1 / 60f); bottom = System.Math.Min(bottom, rocket.transform.position.y); }
		Assert.Equal(7.17f, top, 2);
		Assert.Equal(-5.18f, bottom, 2);
		Assert.True(rocket.property.lifeCount < 100);
	}

	[Fact]
	public void TheScoreGrowsWithSpeedShowsInTheDigitsAndLevelsUpTheTurtles()
	{
		Run();
		int start = GameGlobal.gameScore;
		Hover(2);
		int slow = GameGlobal.gameScore - start;
		Rocket.property.normalSpeed = 14;
		Hover(0.1f);
		start = GameGlobal.gameScore;
		Hover(2);
		// The new normalSpeed of 14 gets 0.1 s to take hold before measuring. The next 2 s must
		// earn more than twice the slow 2 s, and the message shows both amounts if not.
		Assert.True(GameGlobal.gameScore - start > 2 * slow, $"{slow} then {GameGlobal.gameScore - start}");
		Assert.Equal(GameGlobal.gameScore.ToString(), Play.Digits(Play.Find<GameScoreScript>()));
		LEVELUP levelUp = Play.Find<CreateObstacle>().levelUpState;
		int level = levelUp.curLevel;
		// Adding 600 points at once must raise the turtles' level by exactly one within 0.1 s.
		Play.Find<GameGuiScript>().AddScore(600);
		Play.Seconds(0.1f);
		Assert.Equal(level + 1, levelUp.curLevel);
	}

	[Fact]
	public void BonusItemsGiveScoreTextGaugeAndComboAndTheComboEndsWithItsBonus()
	{
		RocketControlScript rocket = Run();
		// With the multiplier at 2, each candy shows +20. Life starts at 50 so the combo's gain
		// can be seen: 10 candies give combo 10 and gauge 10. After about a second the ended
		// combo's bonus shows 100, life is 60 and the face is Emotion_Great.
		GameGlobal.scoreMultiply = 2;
		rocket.property.lifeCount = 50;
		// Ten spare candies tagged BonusItem are each enabled and touched in a frame of their own.
		foreach (BonusScript candy in All<BonusScript>().Where(b => b.tag == "BonusItem" && !b.enabled).Take(10))
		{
			candy.SetEnable(true);
			Touch(candy);
		}
		var gui = Play.Find<GameGuiScript>();
		Assert.Equal(10, gui.comboCount);
		Assert.Equal(10, GameGlobal.boosterGage);
		Assert.Contains("text BonusScoreText: +20", Program.Screen());
		Hover(1.1f);
		Assert.Equal("100", Play.Digits(Play.Find<ComboBonusTextScript>()));
		Assert.Equal(60, rocket.property.lifeCount);
		Assert.Equal("Emotion_Great", Emotion());
	}

	[Fact]
	public void TheWarningZoneSaysWowAndATurtleHitCostsLifeWithTheGaugeFollowing()
	{
		RocketControlScript rocket = Run();
		// At y 6.3, near the top of the play area, the face is expected to turn to Wow.
		rocket.transform.position = new Vector3(-6.96f, 6.3f, 0);
		Play.Seconds(1 / 60f);
		Assert.Equal("Emotion_Wow", Emotion());
		// A turtle hit takes 20 of the 100 life, leaving 80 and the Oops face. After 0.3 s the
		// rabbit is no longer white and the private barSprite of the HP bar is 6 × 0.8 = 4.8 wide.
		Touch(Turtle(0, 0));
		Assert.Equal(80, rocket.property.lifeCount);
		Assert.Equal("Emotion_Oops", Emotion());
		Play.Seconds(0.3f);
		Assert.NotEqual(Color.white, rocket.chara.rabbitMaterial.color);
		Assert.Equal(6 * 0.8f, Private<Sprite>(Play.Find<HPGageScript>(), "barSprite").width, 3);
	}

	[Fact]
	public void AtLifeZeroGameOverFallsThenTheWindowShowsTheScoreAndTheTopTenIsSaved()
	{
		RocketControlScript rocket = Run();
		// At 20 life a single turtle hit ends the game and the rocket is destroyed, so it tests as
		// false.
		rocket.property.lifeCount = 20;
		Touch(Turtle(0, 0));
		Assert.False(rocket);
		Play.Seconds(0.3f);
		GameObject text = GameObject.Find("GameOverText");
		Assert.True(text.renderer.enabled);
		// 0.3 s later the game-over text is visible somewhere between y 1.2 and 11.8.
		Assert.InRange(text.transform.position.y, 1.2f, 11.8f);
		Play.Seconds(2.5f);
		int score = GameGlobal.gameScore;
		// After 2.5 s more, the window's SCORE text matches the final score. That score is also
		// first in the top ten, both in Config and in the saved RankScore_RF0 and
		// RankScore_LastScore_RF prefs.
		Assert.Contains(GUI.lastFrame, c => c.text == "SCORE: " + score);
		Assert.Equal(score, Config.score.scoreArray[0]);
		Assert.Equal(score, PlayerPrefs.GetInt("RankScore_RF0"));
		Assert.Equal(score, PlayerPrefs.GetInt("RankScore_LastScore_RF"));
	}

	[Fact]
	public void AFullBoosterClearsTurtlesAndSpeedsUpUntilTheGaugeDrains()
	{
		Run();
		Turtle(5, 4);
		Turtle(8, -3);
		// A full gauge plus x starts the booster. After 1 s the turtles are gone, speed is over 12
		// and the gauge bar is drawn. Once the gauge drains to 0 (within 15 s) and 1.5 s pass,
		// speed is under 8 and turtles return within 3 s.
		GameGlobal.boosterGage = GameGlobal.maxBoosterGage;
		Play.Do("press x");
		Hover(1);
		Assert.Empty(Turtles());
		Assert.True(GameGlobal.speed > 12);
		Assert.Contains("BoosterGageBar", Sprites());
		Assert.True(Within(15, () => GameGlobal.boosterGage == 0));
		Hover(1.5f);
		Assert.True(GameGlobal.speed < 8);
		Assert.True(Within(3, () => Turtles().Any()));
	}

	[Theory]
	[InlineData(ItemType.Missile)]
	[InlineData(ItemType.TripleMissile)]
	[InlineData(ItemType.MachineGun)]
	[InlineData(ItemType.Laser)]
	[InlineData(ItemType.Missile_2X)]
	[InlineData(ItemType.TripleMissile_2X)]
	[InlineData(ItemType.MachineGun_2X)]
	[InlineData(ItemType.Laser_2X)]
	public void ChestWeaponsFireAndExplodeTheTurtleAhead(ItemType kind)
	{
		RocketControlScript rocket = Run();
		// The turtle sits at x 3 on the rocket's height, straight ahead. Life staying at 100 shows
		// the shots destroy it before it reaches the rocket.
		ObstacleScript turtle = Turtle(3, rocket.transform.position.y);
		OpenChest(kind);
		Assert.True(Play.Find<ItemGageScript>().itemMark.enabled);
		Assert.True(Within(1.5f, () => !turtle.bEnable));
		Assert.Equal(100, rocket.property.lifeCount);
	}

	[Theory]
	[InlineData(ItemType.Vaccum)]
	[InlineData(ItemType.Vaccum_2X)]
	public void TheChestVaccumPullsTheItemsAheadIn(ItemType kind)
	{
		RocketControlScript rocket = Run();
		OpenChest(kind);
		// A spare candy placed 8 units ahead must be pulled in and picked up within 1 s, leaving a
		// combo of 1.
		BonusScript candy = All<BonusScript>().First(b => !b.enabled);
		candy.SetEnable(true);
		candy.transform.position = rocket.transform.position + new Vector3(8, 0, 0);
		Assert.True(Within(1, () => !candy.enabled));
		Assert.Equal(1, Play.Find<GameGuiScript>().comboCount);
	}

	[Theory]
	[InlineData(ItemType.Bomb, false)]
	[InlineData(ItemType.AllCarrot, true)]
	public void TheChestBombExplodesTheTurtlesAndAllCarrotTurnsThemIntoCarrots(ItemType kind, bool carrots)
	{
		Run();
		Turtle(5, 4);
		Turtle(8, -3);
		int turtles = Turtles().Length;
		OpenChest(kind);
		Assert.Empty(Turtles());
		// Bomb leaves no carrots, while AllCarrot leaves one enabled BonusItem_Carrot for each
		// turtle there was.
		Assert.Equal(carrots ? turtles : 0, All<BonusScript>().Count(b => b.enabled && b.tag == "BonusItem_Carrot"));
	}

	[Fact]
	public void AChestWeaponTakingOverTheSameKindOfFireGivesTheFirstItsChanceBack()
	{
		RocketControlScript rocket = Run();
		OpenChest(ItemType.Missile);
		// Opening Missile sets its treasureArray percentage to 1. Opening Missile_2X then sets its
		// own to 1 and puts Missile's back to 10.
		Assert.Equal(1, rocket.treasureArray[(int)ItemType.Missile].percentage);
		OpenChest(ItemType.Missile_2X);
		Assert.Equal(10, rocket.treasureArray[(int)ItemType.Missile].percentage);
		Assert.Equal(1, rocket.treasureArray[(int)ItemType.Missile_2X].percentage);
	}

	[Fact]
	public void TheChestLifeAddsThirtyAndLuckyChanceFillsTheBooster()
	{
		RocketControlScript rocket = Run();
		rocket.property.lifeCount = 50;
		OpenChest(ItemType.Life);
		// Life 50 plus the chest's 30 gives 80.
		Assert.Equal(80, rocket.property.lifeCount);
		OpenChest(ItemType.LuckyChance);
		Assert.True(Within(3, () => GameGlobal.boosterGage == GameGlobal.maxBoosterGage));
	}

	[Fact]
	public void TheChestBigCandyComesInWorthTwentyItems()
	{
		Run();
		OpenChest(ItemType.BigCandy);
		BigCandyScript candy = null;
		// The assignment inside the lambda keeps the big candy once it appears, for the Touch
		// below. The candy counts as 20: combo 20, gauge 20 and a +200 score text.
		Assert.True(Within(0.5f, () => (candy = Play.Find<BigCandyScript>()) != null));
		Touch(candy);
		Assert.Equal(20, Play.Find<GameGuiScript>().comboCount);
		Assert.Equal(20, GameGlobal.boosterGage);
		Assert.Contains("text BonusScoreText: +200", Program.Screen());
	}

	[Fact]
	public void TheChestMultiplyDoublesOrTriplesTheScoreFor15Seconds()
	{
		RocketControlScript rocket = Run();
		// Obstacle spawning is switched off, so no new turtles come in during the long wait.
		Play.Find<CreateObstacle>().enabled = false;
		OpenChest(ItemType.MultiBonus);
		Assert.Contains(GameGlobal.scoreMultiply, new[] { 2f, 3f });
		Assert.Equal(1, rocket.treasureArray[(int)ItemType.MultiBonus].percentage);
		// The multiplier must still hold after 14.5 s and end within the next 1.5 s, about 15 s in
		// all. Just after, the MultiBonus percentage has gone from 1 to 6.
		Assert.False(Within(14.5f, () => GameGlobal.scoreMultiply == 1));
		Assert.True(Within(1.5f, () => GameGlobal.scoreMultiply == 1));
		Hover(0.1f);
		Assert.Equal(6, rocket.treasureArray[(int)ItemType.MultiBonus].percentage);
	}

	[Fact]
	public void TheChestShieldTakesOneHit()
	{
		RocketControlScript rocket = Run();
		OpenChest(ItemType.Shield);
		Renderer shield = GameObject.Find("Shield").renderer;
		Assert.True(shield.enabled);
		// The turtle is placed at x -3 on the rocket's height. The shield must take its hit: the
		// turtle goes, life stays 100, the shield's renderer turns off and the Shield percentage
		// ends at 6.
		ObstacleScript turtle = Turtle(-3, rocket.transform.position.y);
		Assert.True(Within(2, () => !turtle.bEnable));
		Hover(0.1f);
		Assert.Equal(100, rocket.property.lifeCount);
		Assert.False(shield.enabled);
		Assert.Equal(6, rocket.treasureArray[(int)ItemType.Shield].percentage);
	}

	[Fact]
	public void TheChestBlackHolePullsTurtlesInThenReleasesItsSlot()
	{
		RocketControlScript rocket = Run();
		Play.Find<CreateObstacle>().enabled = false;
		OpenChest(ItemType.BlackHole);
		BlackHoleScript hole = Play.Find<BlackHoleScript>();
		Assert.True(hole);
		Assert.Equal(1, rocket.treasureArray[(int)ItemType.BlackHole].percentage);
		// Two units right of the hole, the turtle must be pulled in within 2 s. The hole must be
		// gone within 8 s, after which the BlackHole percentage is back at 4.
		ObstacleScript turtle = Turtle(hole.transform.position.x + 2, hole.transform.position.y);
		Assert.True(Within(2, () => !turtle.bEnable));
		Assert.True(Within(8, () => !hole));
		Hover(0.1f);
		Assert.Equal(4, rocket.treasureArray[(int)ItemType.BlackHole].percentage);
	}

	[Fact]
	public void TheBombButtonExplodesAllTurtlesAndCountsDown()
	{
		Run();
		Turtle(5, 4);
		Turtle(8, -3);
		// The run starts with three bombs. One press of c clears the turtles and leaves x2, two
		// more presses in one step use the rest, and 0.1 s later the count text is gone.
		Assert.Contains("text BombCountText: x3", Program.Screen());
		Play.Do("press c");
		Assert.Empty(Turtles());
		Assert.Contains("text BombCountText: x2", Program.Screen());
		Play.Do("press c", "press c");
		Play.Seconds(0.1f);
		Assert.DoesNotContain("BombCountText", Program.Screen());
	}

	[Fact]
	public void PassingTheRecordedHighScoreShowsTheEffectAndClearsTurtles()
	{
		Play.Start("Empty");
		PlayerPrefs.SetInt("RankScore_RF0", 25);
		Random.seed = 7;
		// The empty scene is started only to store a low record of 25, which keepPrefs carries
		// into the game level, so the run passes it within 3 s.
		Play.Start(keepPrefs: true);
		Play.Seconds(3.6f);
		Turtle(8, 3);
		Assert.True(Within(3, () => Play.Find<GameGuiScript>().bHighScore));
		Assert.True(Play.Find<HighScoreTextScript>().renderer.enabled);
		Assert.Empty(Turtles());
	}

	[Fact]
	public void TheChristmasLevelFliesSantaAndItsSnowBlowsBackAtHighSpeed()
	{
		RocketControlScript rocket = Run("GameScene_Xmas");
		// The Christmas level uses Laser_Santa. Its snow has no sideways force until the booster
		// pushes speed above 14, after which the force is (-11, -7, 0).
		Assert.Equal("Laser_Santa", rocket.chara.laser.name);
		ParticleAnimator snow = GameObject.Find("Snow").GetComponent<ParticleAnimator>();
		Assert.Equal(0, snow.force.x);
		GameGlobal.boosterGage = GameGlobal.maxBoosterGage;
		Play.Do("press x");
		Hover(1.5f);
		Assert.True(GameGlobal.speed > 14);
		Assert.Equal(new Vector3(-11, -7, 0), snow.force);
	}

	[Fact]
	public void TheBackgroundScrollsAndTakesItsColourFromTheScoreOrTheBooster()
	{
		Run();
		GameObject background = GameObject.Find("Background");
		Material bg = background.renderer.material;
		var colours = background.GetComponent<BackGroundChangeColorScript>();
		float offset = bg.mainTextureOffset.x;
		// A score of 1000 is expected to pick bgColorArray[1] while the texture offset keeps
		// moving. The booster then switches the colour to bgColorCarrot.
		Play.Find<GameGuiScript>().score = 1000;
		Hover(2.5f);
		Assert.NotEqual(offset, bg.mainTextureOffset.x);
		Assert.Equal(colours.bgColorArray[1], bg.color);
		GameGlobal.boosterGage = GameGlobal.maxBoosterGage;
		Play.Do("press x");
		Hover(2.5f);
		Assert.Equal(colours.bgColorCarrot, bg.color);
	}
}
