/*
 * Builds the player's rocket for either theme and wires it into RocketControlScript. Local helpers
 * make looping particle objects, one-shot effect prefabs, hidden planes that all share one
 * rotation, and item marks parked below the walls. The flames are built as free objects and only
 * then parented to the rocket. Weapons, drops and effects become prefabs through Prefab, and the
 * results fill the control's property, sound, treasure table and external sets. References to GUI
 * objects are looked up in a Link callback, which runs only after every part of the level is
 * built.
 */
using UnityEngine;

public partial class Level
{
	// The rocket (the rabbit, or Santa in GameScene_Xmas), its flames, weapons, item marks and effects.
	void BuildPlayer()
	{
		// Every Plane below takes this rotation, so all those quads share one orientation.
		Quaternion facing = Quaternion.Euler(90, 180, 0);

		// Uses AddParticles' default life of 0, so these emitters do not autodestruct and keep
		// running as scene objects.
		GameObject Particles(string name, float x = 0, float y = 0, float z = 0, Transform parent = null) => AddParticles(Obj(name, x, y, z, parent));
		// Life 1 makes the effect one-shot: its animator autodestructs once its particles have
		// lived out. The object is then registered through Prefab.
		Transform Effect(string name) => Prefab(AddParticles(Obj(name), 1)).transform;
		// The same one-shot prefab as Effect, with BonusItemEffectParticleScript added to it.
		Transform ItemEffect(string name) => Add<BonusItemEffectParticleScript>(Effect(name).gameObject).transform;
		// The renderer starts disabled, so the plane stays invisible until a script enables it.
		// Its scale is 1.5 in x and z.
		GameObject Plane(string name, float x, float y, float z, Transform parent = null)
		{
			GameObject go = Obj(name, x, y, z, parent);
			go.transform.localRotation = facing;
			go.transform.localScale = new Vector3(1.5f, 1, 1.5f);
			Add<Renderer>(go).enabled = false;
			return go;
		}
		T Mark<T>(string name) where T : MonoBehaviour, new()
		{
			// Marks start at y -30, well below the bottom wall, at z -5.541536. The Link callback
			// at the end reuses that depth for the lucky chance target.
			GameObject go = Plane(name, 0, -30, -5.541536f);
			Add<AudioSource>(go);
			return Add<T>(go);
		}
		// itemName is the object's own name, so the heart mark gets "HeartMark".
		ItemScript Item(string name) { ItemScript item = Mark<ItemScript>(name); item.itemName = name; return item; }

		// Flames: made before the rocket, so that they start before it. The normal flame grows while rising and carries the booster colliders.
		FlameEffectScript Flame(string name, bool normal)
		{
			GameObject flame = Particles(name);
			Add<AudioSource>(flame);
			FlameEffectScript script = Add<FlameEffectScript>(flame);
			FlameEffect_StarScript star = Add<FlameEffect_StarScript>(Particles(name + "Star", 0, 0, 0, flame.transform));
			FlameEffect_CircleScript circle = Add<FlameEffect_CircleScript>(Particles(name + "Circle", 0, 0, 0, flame.transform));
			script.starParticle = star.transform;
			script.circleParticle = circle.transform;
			// The normal flame and its children get gauge-driven acceleration. The max flame
			// instead accelerates as soon as it starts. All three scripts of one flame always get
			// the same settings.
			script.gageAccelEnable = star.gageAccelEnable = circle.gageAccelEnable = normal;
			script.AccelEnableWhenStart = star.AccelEnableWhenStart = circle.AccelEnableWhenStart = !normal;
			script.minEmissionCount = star.minEmissionCount = circle.minEmissionCount = 60;
			script.maxEmissionCount = star.maxEmissionCount = circle.maxEmissionCount = 80;
			script.minEmissionCountWhenIdle = star.minEmissionCountWhenIdle = circle.minEmissionCountWhenIdle = 15;
			script.maxEmissionCountWhenIdle = star.maxEmissionCountWhenIdle = circle.maxEmissionCountWhenIdle = 20;
			script.minEmissionWhenEnabled = star.minEmissionWhenEnabled = circle.minEmissionWhenEnabled = 80;
			script.maxEmissionWhenEnabled = star.maxEmissionWhenEnabled = circle.maxEmissionWhenEnabled = 100;
			// Flame, star and circle emitters all draw particles sized from 0.5 to 1.
			foreach (ParticleEmitter e in new[] { flame.GetComponent<ParticleEmitter>(), star.GetComponent<ParticleEmitter>(), circle.GetComponent<ParticleEmitter>() })
			{ e.minSize = 0.5f; e.maxSize = 1; }
			if (normal)
			{
				// Only the normal flame gets booster colliders, at 1 and 2.5 units behind its
				// origin. Box makes depth equal to width, so col1 is 1.5 x 1 x 1.5 and col2 is 1.5
				// x 1.5 x 1.5.
				GameObject col1 = Obj("BoosterCollider1", -1, 0, 0, flame.transform);
				GameObject col2 = Obj("BoosterCollider2", -2.5f, 0, 0, flame.transform);
				Box(col1, 1.5f, 1); Box(col2, 1.5f, 1.5f);
				script.boosterCol1 = Add<BoosterColliderScript>(col1).transform;
				script.boosterCol2 = Add<BoosterColliderScript>(col2).transform;
			}
			return script;
		}
		FlameEffectScript normalFlame = Flame("NormalFlames", true);
		FlameEffectScript maxFlame = Flame("MaxFlames", false);

		// The rocket and its model, whose dummies hold the weapons.
		GameObject rocket = Obj("Rocket", -20, 5.5f, 0, tag: "Player");
		// The rocket's body is a 1.4 x 0.9 box with a Rigidbody.
		Add<Rigidbody>(rocket);
		Add<AudioSource>(rocket);
		Box(rocket, 1.4f, 0.9f);
		RocketControlScript control = Add<RocketControlScript>(rocket);
		// The parent is set first, so the offset below is local to the rocket. Both flames sit at
		// the same point behind and slightly below it.
		normalFlame.transform.parent = maxFlame.transform.parent = rocket.transform;
		normalFlame.transform.localPosition = maxFlame.transform.localPosition = new Vector3(-1.1f, -0.2f, 0.2f);

		GameObject model = Obj(xmas ? "Santa" : "Rabbit", 0, 0, 0, rocket.transform);
		Add<Animation>(model);
		// One Material instance goes both to the body renderer and to the chara's rabbitMaterial,
		// whichever theme is built.
		var material = new Material { name = xmas ? "Santa" : "Rabbit" };
		Add<Renderer>(Obj(xmas ? "SantaBody" : "RabbitBody", 0, 0, 0, model.transform)).material = material;
		Transform dummy = Obj(xmas ? "RootDummy_Santa" : "RootDummy", 0, 0, 0, model.transform).transform;
		// All four weapon renderers share one local offset under the dummy. Only the laser's name
		// changes with the theme.
		foreach (string weapon in new[] { xmas ? "Laser_Santa" : "Laser", "RPG", "MachineGun", "Vaccum" })
			Add<Renderer>(Obj(weapon, 0.6f, -0.1f, 0, dummy));

		control.forceItem = ItemType.None;
		control.chara = new CharaModelBase { @object = model.transform, rabbitMaterial = material };
		// Up and down speeds are capped symmetrically at 8 and -8. Normal and shield invincibility
		// both last 1.5 seconds.
		control.property = new CharaProperty
		{
			lifeCount = 100, lifeRecoveryValue = 1, damageValue_Wall = 10, damageValue_Obstacle = 20,
			normalSpeed = 6, maxSpeed = 30, addSpeedStep = 0.05f,
			up_power = 1800, down_power = 1500, maxUpSpeed = 8, maxDownSpeed = -8,
			invincibleTime = 1.5f, shieldInvincibleTime = 1.5f
		};
		control.sound = new CharaSound
		{
			gameStartSound = Clip("gameStartSound"), itemGetSound = Clip("itemGetSound"), itemGetAll = Clip("itemGetAll"),
			BigCandyTouch = Clip("BigCandyTouch"), wowSound = Clip("wowSound"), damageSound_Weak = Clip("damageSound_Weak"),
			damageSound_Medium = Clip("damageSound_Medium"), damageSound_Strong = Clip("damageSound_Strong")
		};
		control.normal_flamesParticle = normalFlame.transform;
		control.max_flamesParticle = maxFlame.transform;
		GameObject starDust = Particles("StarDust", 0, 1, 5);
		// Emission starts off, so the star dust stays empty until something turns emit on.
		starDust.GetComponent<ParticleEmitter>().emit = false;
		control.starDust_ParticleSystem = starDust.transform;

		// The treasure table: indexed by ItemType, named as GetItemProcess's switch, with weights.
		string[] names = { "Missile", "BigCandy", "Bomb", "Life", "LuckyChance", "TripleMissile", "MachineGun", "Laser", "Multiply",
			"Shield", "BlackHole", "AllCarrot", "Vaccum", "Missile_2X", "TripleMissile_2X", "MachineGun_2X", "Laser_2X", "Vaccum_2X" };
		// names and weights are parallel arrays read by one index. A weights array shorter than
		// names would throw inside the loop. The weights sum to 90: Missile's 10 is the largest,
		// and the five _2X entries are 2 each.
		int[] weights = { 10, 5, 6, 6, 5, 8, 8, 6, 6, 6, 4, 4, 6, 2, 2, 2, 2, 2 };
		control.treasureArray = new TreasureGroup[names.Length];
		for (int i = 0; i < names.Length; i++) control.treasureArray[i] = new TreasureGroup { name = names[i], percentage = weights[i] };

		// Weapons: the spawn point fires missiles and bullets, the laser follows FireSpot, the vaccum pulls items to the rocket.
		GameObject spawn = Obj("MissileSpawn", 1.2f, 0, 0, rocket.transform);
		Add<AudioSource>(spawn);
		MissileSpawnScript spawner = Add<MissileSpawnScript>(spawn);
		// fireGapTime and fireSound are parallel, in the order missile, machine gun, triple
		// missile, laser, vaccum. For example, index 1 (machine gun) fires every 0.08 s, about 12
		// shots a second, against 0.3 s for the missile.
		spawner.fireGapTime = new[] { 0.3f, 0.08f, 0.5f, 0.5f, 0.5f };
		spawner.fireSound = new[] { Clip("missileFire"), Clip("machineGunFire"), Clip("tripleMissileFire"), Clip("laserFire"), Clip("vaccumFire") };
		spawner.tripleMissileAngle = 4;
		// A projectile is a rendered rigidbody box whose MissileScript is registered through
		// Prefab. The returned script belongs to the prefab, so changes made after the call go
		// into every copy.
		MissileScript Projectile(string name, float w, float h, float damage, float step)
		{
			GameObject go = Obj(name);
			Add<Renderer>(go);
			Add<Rigidbody>(go);
			Box(go, w, h);
			MissileScript m = Add<MissileScript>(go);
			m.damageValue = damage;
			m.addSpeedStep = step;
			return Prefab(m);
		}
		spawner.missilePrefab = Projectile("Missile", 0.8f, 0.4f, 100, 20).transform;
		// Bullets have half the missile's damage (50 against 100) and a larger speed step (30
		// against 20).
		MissileScript bullet = Projectile("Bullet", 0.4f, 0.2f, 50, 30);
		bullet.isBullet = true;
		bullet.machineGunHitEffect = Effect("MachineGunHitEffect");
		spawner.bulletPrefab = bullet.transform;
		spawner.machineGunFireSpotEffect = Effect("MachineGunFireSpotEffect");

		GameObject fireSpot = Obj("FireSpot", 1.4f, 0.1f, 0, rocket.transform);
		// The glow overrides the Plane's 1.5 scale with 0.25 in x and z.
		Plane("LaserGlowObject", 0, 0, 0, fireSpot.transform).transform.localScale = new Vector3(0.25f, 1, 0.25f);
		GameObject beam = Obj("LaserBeam");
		Add<LineRenderer>(beam);
		Add<AudioSource>(beam);
		// A 16-unit box centred at x 8 spans x 0 to 16 from the beam's origin, so it reaches
		// forward only.
		Box(beam, 16, 0.6f).center = new Vector3(8, 0, 0);
		Add<LaserScript>(beam).damageValue = 4;
		spawner.laserPrefab = Prefab(beam).transform;

		// Starts as a child 30 units above the rocket and 6 ahead. It has the tag "Vaccum" and a
		// 12 x 6 box.
		GameObject vaccum = Obj("VaccumCollider", 6, 30, 0, rocket.transform, "Vaccum");
		Box(vaccum, 12, 6);
		spawner.vaccumObject = vaccum.transform;
		GameObject vaccumEffect = Particles("VaccumFireEffect");
		Add<AudioSource>(vaccumEffect);
		VaccumEffectScript vaccumScript = Add<VaccumEffectScript>(vaccumEffect);
		vaccumScript.minEmissionCount = 30; vaccumScript.maxEmissionCount = 40;
		// The sub effect is a child of the main vaccum effect and emits about a third as much
		// (10–15 against 30–40).
		VaccumEffectScript vaccumSub = Add<VaccumEffectScript>(Particles("VaccumSubEffect", 0, 0, 0, vaccumEffect.transform));
		vaccumSub.minEmissionCount = 10; vaccumSub.maxEmissionCount = 15;
		vaccumScript.subEffect = vaccumSub.transform;
		spawner.vaccumFireEffect = Prefab(vaccumEffect).transform;

		// The black hole a treasure opens: pulls turtles, items and chests (tag BlackHole) for its life time.
		GameObject hole = Obj("BlackHole", tag: "BlackHole");
		Box(hole, 7, 7);
		Add<Rigidbody>(hole);
		Add<AudioSource>(hole);
		// The hole is a 7 x 7 box with a Rigidbody, and its script gets a lifeTime of 8.
		Add<BlackHoleScript>(hole).lifeTime = 8;
		GameObject holePlane = Obj("Plane1", 0, 0, 0, hole.transform);
		Add<Animation>(holePlane);
		Add<Renderer>(holePlane);

		// The emotion balloon, the shield around the rocket, the speed effect over the screen.
		EmotionScript emotion = Add<EmotionScript>(Plane("Emotion", 1, 1.4f, -1, rocket.transform));
		emotion.tex = new Texture2D[9];
		// Each texture name comes from casting the index to EMOTION. An index with no named enum
		// value would print as its number, for example "Emotion_8".
		for (int i = 0; i < 9; i++) emotion.tex[i] = Tex("Emotion_" + (EMOTION)i);
		// The shield starts with its renderer off. Its 2.6 x 2 box is larger than the rocket's 1.4
		// x 0.9. It is an ItemScript named "Shield", with its own explosion prefab.
		GameObject shield = Obj("Shield", 0, 0, -0.5f, rocket.transform);
		Add<Renderer>(shield).enabled = false;
		Add<AudioSource>(shield);
		Box(shield, 2.6f, 2);
		ItemScript shieldScript = Add<ItemScript>(shield);
		shieldScript.itemName = "Shield";
		shieldScript.itemExplosionPrefab = Effect("ShieldExplosion");
		GameObject speed = Plane("SpeedEffect", 0, 1, -10);
		// This overrides Plane's scale. At z -10 the effect lies between the camera at -20 and the
		// world.
		speed.transform.localScale = new Vector3(2.2f, 1, 1.6f);
		Add<AudioSource>(speed);
		SpeedEffectScript speedScript = Add<SpeedEffectScript>(speed);
		speedScript.effectTexArray = new[] { Tex("SpeedEffect0"), Tex("SpeedEffect1"), Tex("SpeedEffect2"), Tex("SpeedEffect3") };

		// Effects and drops that the rocket instantiates.
		Transform explosion = Effect("RocketExplosion");
		Add<AudioSource>(explosion.gameObject);
		Add<ExplosionScript>(explosion.gameObject);
		Transform Drop(string name)
		{
			GameObject go = Obj(name);
			Add<Renderer>(go);
			// The velocity is set on the prefab's Rigidbody, so a drop moves down and to the left
			// at (-3, -6).
			Add<Rigidbody>(go).velocity = new Vector3(-3, -6, 0);
			return Prefab(go).transform;
		}
		// These marks are kept in locals because the Link callback below still sets their targets.
		LuckyChanceItemScript lucky = Mark<LuckyChanceItemScript>("LuckyChanceMark");
		MultiplyItemScript multiply2 = Mark<MultiplyItemScript>("Multiply2Mark");
		MultiplyItemScript multiply3 = Mark<MultiplyItemScript>("Multiply3Mark");
		control.external = new CharaExternal
		{
			speedEffectObject = speed.transform, emotionObject = emotion.transform, shieldObject = shield.transform,
			heartObject = Item("HeartMark").transform, bombObject = Item("BombMark").transform,
			shieldMarkObject = Item("ShieldMark").transform, missileObject = Item("MissileMark").transform,
			tripleMissileMarkObject = Item("TripleMissileMark").transform, machineGunMarkObject = Item("MachineGunMark").transform,
			laserMarkObject = Item("LaserMark").transform, allCarrotMarkObject = Item("AllCarrotMark").transform,
			bigCandyMarkObject = Item("BigCandyMark").transform, blackHoleMarkObject = Item("BlackHoleMark").transform,
			vaccumMarkObject = Item("VaccumMark").transform, luckyChanceMarkObject = lucky.transform,
			multiply2MarkObject = multiply2.transform, multiply3MarkObject = multiply3.transform,
			multiplyWeaponMarkObject = Mark<MultiplyWeaponItemScript>("MultiplyWeaponMark").transform,
			explosionPrefab = explosion, damageSparkPrefab = Effect("DamageSpark"),
			treasureGetEffect = Effect("TreasureGetEffect"), itemGetEffect_Normal = ItemEffect("ItemGetEffect_Normal"),
			itemGetEffect_20Combo = ItemEffect("ItemGetEffect_20Combo"), bigCandyGetEffect = Effect("BigCandyGetEffect"),
			rpgDropPrefab = Drop("RPGDrop"), machineGunDropPrefab = Drop("MachineGunDrop"), laserDropPrefab = Drop("LaserDrop"),
			blackHolePrefab = Prefab(hole).transform
		};

		// This runs after every Build step, when the GUI objects named here exist.
		Link(() =>
		{
			control.external.goText = Get("GoText").transform;
			control.external.gameOverObject = Get("GameOverText").transform;
			multiply2.scoreTextObject = multiply3.scoreTextObject = Get("GameScore").transform;
			// the lucky chance mark flies to the booster gauge, at the marks' depth
			Transform gage = Get("BoosterGage").transform;
			// The target is parented to the booster gauge, then moved in world space. It keeps the
			// gauge's x and y but takes the marks' depth, -5.541536.
			lucky.targetObject = Obj("LuckyChanceTarget", 0, 0, 0, gage).transform;
			lucky.targetObject.position = new Vector3(gage.position.x, gage.position.y, -5.541536f);
		});
	}
}
