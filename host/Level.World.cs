/*
 * Builds the game world. It sets up the recoloured scrolling background, the background objects
 * unlocked by score, and the top and bottom walls. Nested warning bands and the sky trigger sit
 * near the walls. Bonus candies, carrots, turtles and the big candy become prefabs handed to their
 * spawners, while the single treasure chest is passed to CreateObstacle as a scene object. Sprite
 * managers are assigned in a Link callback, after every part of the level is built.
 */
using UnityEngine;

public partial class Level
{
	// The world: scenery, walls and warning zones, the sky collider, bonus waves, turtles, treasure chest and big candy.
	void BuildWorld()
	{
		// Scenery: the scrolling background recoloured by score, background objects passing at their score steps.
		GameObject background = Obj("Background", 0, 1, 10);
		// With the camera's orthographic size of 7.5, the view is 15 units tall. The 16-unit-high
		// background, at the camera's y of 1, covers that height with a margin.
		background.transform.localScale = new Vector3(21, 16, 1);
		Add<Renderer>(background).material.mainTexture = Tex(xmas ? "bg_xmas" : "bg");
		Add<ScrollScript>(background);
		BackGroundChangeColorScript bgColor = Add<BackGroundChangeColorScript>(background);
		bgColor.changeTime = 2;
		// The ground below uses the same changeTime and changeScore, and its bgColorArray also has
		// four entries.
		bgColor.changeScore = 1000;
		bgColor.bgColorArray = new[] { new Color(0.55f, 0.8f, 1), new Color(0.6f, 0.5f, 0.9f), new Color(0.2f, 0.2f, 0.5f), new Color(0.05f, 0.05f, 0.2f) };
		bgColor.bgColorCarrot = new Color(1, 0.6f, 0.2f);

		GameObject bgObject = Obj("BackgroundObject", 20, 0, 5);
		BackGroudObjectScript bgObjects = Add<BackGroudObjectScript>(bgObject);
		// Entries are in rising score-step order. For example, the UFO entry has a step of 1000,
		// speed 3, animation speed 0.15, and its y position updated.
		bgObjects.objectInfo = new[]
		{
			WorldInfo(BGObjectSprite.SpaceStation, 300, 2, 0, 0.2f, false),
			WorldInfo(BGObjectSprite.UFO, 1000, 3, 0, 0.15f, true),
			WorldInfo(BGObjectSprite.SuperMan, 2000, 2, 0.01f, 0.2f, true),
			WorldInfo(BGObjectSprite.Moon, 3000, 1.5f, 0, 0, false),
			WorldInfo(BGObjectSprite.Colombia, 4500, 2.5f, 0, 0.2f, false),
			WorldInfo(BGObjectSprite.Mars, 6000, 1.5f, 0, 0, false),
			WorldInfo(BGObjectSprite.Train, 8000, 3, 0, 0.1f, false),
			WorldInfo(BGObjectSprite.Jupiter, 10000, 1.5f, 0, 0, false),
			WorldInfo(BGObjectSprite.Saturn, 13000, 1.5f, 0, 0, false),
			WorldInfo(BGObjectSprite.Uranus, 16000, 1.5f, 0, 0, false),
		};

		// Walls at the top and bottom (touching costs life), the ground recoloured by score.
		GameObject ground = Obj("WallBottom", 0, -7.7f, 1, tag: "Wall");
		// The box is centred on the object, so the ground spans y -10.4 to -5.0. The ceiling
		// below, at 8 with height 2, spans 7 to 9.
		Box(ground, 25, 5.4f);
		WallScrollScript groundScroll = Add<WallScrollScript>(ground);
		groundScroll.speedOffset = 2;
		WallChangeColorScript wallColor = Add<WallChangeColorScript>(ground);
		wallColor.changeTime = 2;
		wallColor.changeScore = 1000;
		wallColor.bgColorArray = new[] { Color.white, new Color(0.8f, 0.8f, 1), new Color(0.6f, 0.6f, 0.9f), new Color(0.5f, 0.5f, 0.7f) };
		wallColor.bgColorCarrot = new Color(1, 0.7f, 0.3f);
		GameObject ceiling = Obj("WallTop", 0, 8, 1, tag: "Wall");
		Box(ceiling, 25, 2);
		WallScrollScript ceilingScroll = Add<WallScrollScript>(ceiling);
		ceilingScroll.isUpside = true;
		ceilingScroll.speedOffset = 2;

		// Warning zones near each wall, an outer and a nearer band: being in both makes the rocket say "wow".
		Transform warning = Obj("Warning").transform;
		// The Warning parent is at the origin, so these positions are world positions. WarningTop
		// spans y 5 to 7 and its near band 6 to 7, both ending at the ceiling's lower edge.
		// WarningBottom spans -5 to -3 and its near band -5 to -4, both starting at the ground's
		// top.
		Box(Obj("WarningTop", 0, 6, 0, warning, "Warning"), 25, 2);
		Box(Obj("WarningTopNear", 0, 6.5f, 0, warning, "Warning"), 25, 1);
		Box(Obj("WarningBottom", 0, -4, 0, warning, "Warning"), 25, 2);
		Box(Obj("WarningBottomNear", 0, -4.5f, 0, warning, "Warning"), 25, 1);

		// The sky: flying up into it fires a targeting turtle at the rocket.
		GameObject sky = Obj("SkyCollider", 0, 7.75f);
		// The sky box spans y 6.5 to 9. It overlaps the ceiling and the upper near band.
		Box(sky, 25, 2.5f);
		Add<SkyColliderScript>(sky);

		// Bonus waves: candies and carrots coming from the right.
		GameObject candy = Obj("BonusItem", tag: "BonusItem");
		Box(candy, 1.2f, 1.2f);
		// The carrot's box is larger than the candy's (1.6 against 1.2), but both have the same
		// speed step of 0.5.
		Add<BonusScript>(candy).addSpeedStep = 0.5f;
		GameObject carrot = Obj("BonusItem_Carrot", tag: "BonusItem_Carrot");
		Box(carrot, 1.6f, 1.6f);
		Add<BonusScript>(carrot).addSpeedStep = 0.5f;
		GameObject bonusRespawn = Obj("BonusRespawn", 15, 1, -1);
		BonusRespawnScript bonus = Add<BonusRespawnScript>(bonusRespawn);
		bonus.itemPrefab = Prefab(candy).transform;
		bonus.itemPrefab_Carrot = Prefab(carrot).transform;
		bonus.bonusRespawnTime = 0.2f;
		bonus.yPosOffsetChangeTime = 7;

		// Turtle explosions, silent and with sound.
		GameObject explosion = Obj("TurtleExplosion");
		// Both explosions are one-shot, with life 1. Only the second has a sound and an
		// ExplosionScript.
		AddParticles(explosion, 1);
		GameObject explosionSound = Obj("TurtleExplosionWithSound");
		AddParticles(explosionSound, 1);
		Add<AudioSource>(explosionSound);
		Add<ExplosionScript>(explosionSound);

		// The turtle: its model child "turtle" (self rotation, textures by type) with the shell, line and wind renderers.
		GameObject turtle = Obj("Obstacle", tag: "Obstacle");
		Box(turtle, 1.2f, 1);
		ObstacleScript obstacle = Add<ObstacleScript>(turtle);
		obstacle.score = 50;
		obstacle.explosionPrefab = Prefab(explosion).transform;
		obstacle.explosionWithSoundPrefab = Prefab(explosionSound).transform;
		// The model child is named "turtle", and its renderer child "Turtle". Get looks objects up
		// by exact name, so these are two different keys.
		GameObject model = Obj("turtle", parent: turtle.transform);
		Add<Animation>(model);
		ObstacleSelfRotateScript rotate = Add<ObstacleSelfRotateScript>(model);
		rotate.turtle = WorldRenderer(Obj("Turtle", parent: model.transform));
		rotate.turtleLine = WorldRenderer(Obj("TurtleLine", -0.8f, 0, 0, model.transform));
		rotate.windObject = WorldRenderer(Obj("Wind", 0.9f, 0, 0, model.transform));
		// Three textures in the order wave, target, normal.
		rotate.turtleTextures = new[] { Tex("turtle_wave"), Tex("turtle_target"), Tex("turtle_normal") };
		obstacle.obstacleModel = model.transform;

		// The treasure chest (one, reused) and the big candy.
		GameObject treasure = Obj("Treasure", 15, 0, -1, tag: "Item");
		Box(treasure, 1.5f, 1.5f);
		Add<Renderer>(treasure);
		Add<TreasureScript>(treasure);
		GameObject bigCandy = Obj("BigCandy", tag: "BigCandy");
		Box(bigCandy, 2.5f, 2.5f);
		Add<Renderer>(bigCandy);
		Add<BigCandyScript>(bigCandy).addSpeedStep = 1;

		// Turtles and treasure respawn, levelling up with the score.
		GameObject create = Obj("CreateObstacle", 20, 0, -1);
		CreateObstacle creator = Add<CreateObstacle>(create);
		creator.obstaclePrefab = Prefab(turtle).transform;
		creator.bigCandyPrefab = Prefab(bigCandy).transform;
		creator.itemObject = treasure.transform;
		creator.respawnTime = 2;
		creator.minRespawnTime = 0.5f;
		creator.defalutAddRespawnStep = 0.01f;
		creator.addSpeedStepObstcleArray = new[] { 1.5f, 2, 2.5f, 3 };
		creator.treasurePercentage = 10;
		// The level-up arrays have 4, 3 and 2 entries. stepByScore is 500.
		creator.levelUpState = new LEVELUP
		{
			stepByScore = 500,
			RespawnTimevalueArray = new[] { 0, -0.1f, -0.2f, -0.3f },
			addRespawnStepvalueArray = new[] { 0.01f, 0.015f, 0.02f },
			addSpeedStepValueArray = new[] { 0.1f, 0.2f },
		};
		// Five levels. The percentages in each row add up to 100, for example 40 + 20 + 20 + 20 in
		// the fourth.
		creator.obstacleTypePerLevel = new[]
		{
			WorldTypes((ObstaclePattern.Normal, 100)),
			WorldTypes((ObstaclePattern.Normal, 70), (ObstaclePattern.Sin, 30)),
			WorldTypes((ObstaclePattern.Normal, 50), (ObstaclePattern.Sin, 25), (ObstaclePattern.Cos, 25)),
			WorldTypes((ObstaclePattern.Normal, 40), (ObstaclePattern.Sin, 20), (ObstaclePattern.Cos, 20), (ObstaclePattern.Target, 20)),
			WorldTypes((ObstaclePattern.Normal, 25), (ObstaclePattern.Sin, 25), (ObstaclePattern.Cos, 25), (ObstaclePattern.Target, 25)),
		};

		// Christmas: snow, blown back at high speed.
		if (xmas)
		{
			// Snow starts at y 9, above the ceiling's centre line.
			GameObject snow = Obj("Snow", 0, 9, 0);
			AddParticles(snow);
			Add<SnowEffectScript>(snow);
		}

		// Runs after every part is built, so the sprite manager made in BuildCommon can be fetched
		// by name.
		Link(() =>
		{
			var sprites = Get("SpriteManager").GetComponent<LinkedSpriteManager>();
			bgObjects.spriteManager = sprites;
			groundScroll.spriteManager = sprites;
			ceilingScroll.spriteManager = sprites;
			bonus.spriteManager = sprites;
		});
	}

	static ObjectInfo WorldInfo(BGObjectSprite type, int step, float speed, float addSpeed, float animSpeed, bool updateY) =>
		new ObjectInfo { type = type, objectStepScore = step, speed = speed, addSpeed = addSpeed, animSpeed = animSpeed, bUpdateYPos = updateY };

	/// <summary>
	/// Each (pattern, percentage) pair becomes one ObstacleType, in the order given.
	/// </summary>
	static ObstacleTypePerLevel WorldTypes(params (ObstaclePattern pattern, int percentage)[] types) =>
		new ObstacleTypePerLevel { obstacleType = System.Array.ConvertAll(types, t => new ObstacleType { pattern = t.pattern, percentage = t.percentage }) };

	/// <summary>
	/// Adds a Renderer and returns the transform, for the slots on ObstacleSelfRotateScript.
	/// </summary>
	static Transform WorldRenderer(GameObject go)
	{
		Add<Renderer>(go);
		return go.transform;
	}
}
