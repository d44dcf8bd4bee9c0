/*
 * Drives the player rocket. It flies the character in from the left until it reaches its start x,
 * then lets held Fire1, space or z push it up against a downward force, while Update clamps its
 * height and eases the shared GameGlobal.speed toward a target speed. Trigger callbacks handle
 * pickups, obstacles, walls and warning zones. Pickups tagged Item go through GetItemProcess,
 * which draws a reward from a weighted name list built from treasureArray and then lowers the
 * weights of rewards still in effect. The public _…SetLeave methods are not called in this class;
 * when invoked, they restore those weights. Start must run first, since it finds every helper
 * component and sizes the weighted list.
 */
using UnityEngine;

[System.Serializable]
public class RocketControlScript : MonoBehaviour
{

	/// <summary>
	/// When not ItemType.None, GetItemProcess overwrites the randomly drawn slot with this item's
	/// name, so for each type its switch lists, every treasure pickup yields that item.
	/// </summary>
	public ItemType forceItem;//指定したアイテムを集せる
	public CharaModelBase chara;
	public CharaSound sound;
	public CharaProperty property;
	public CharaExternal external;
	/// <summary>
	/// Indexed by the integer value of ItemType throughout, for example
	/// treasureArray[(int)ItemType.Shield], so entries must follow that enum's order. Each
	/// percentage acts as a draw weight.
	/// </summary>
	public TreasureGroup[] treasureArray;
	/// <summary>
	/// Scratch list that GetItemProcess refills with one name per weight unit; its length is fixed
	/// once in Start from the starting weights.
	/// </summary>
	public string[] treasureListArray;
	private ItemGageScript itemGage;
	/// <summary>
	/// Seconds since the current damage flicker began; reset to 0 when the flicker ends.
	/// </summary>
	private float localTime;
	/// <summary>
	/// Seconds since the shield invincibility period began; reset by SetInvincible and when the
	/// period ends.
	/// </summary>
	private float shieldInvincibleTime;
	private GameGuiScript gameGUI;
	public Transform starDust_ParticleSystem;
	private ParticleEmitter starDust_ParticleEmitter;
	public Transform normal_flamesParticle;
	private FlameEffectScript normal_flamesScript;
	public Transform max_flamesParticle;
	private FlameEffectScript max_flamesScript;
	private Animation charaAnim;
	private BonusScript bonusScript;
	private SpeedEffectScript speedEffectScript;
	private EmotionScript emotionScript;
	private TreasureScript treasureScript;
	/// <summary>
	/// True between AddSpeed and ReduceSpeed. While set, speed ramps up instead of down, and the
	/// Up/Idle input animations and flame acceleration are skipped.
	/// </summary>
	private bool bBooster;
	/// <summary>
	/// Number of Warning triggers the rocket is currently inside: OnTriggerEnter adds one and
	/// OnTriggerExit removes one.
	/// </summary>
	public int waningCount;
	private int bombRate;
	private int shieldRate;
	private int missileRate;
	private int heartRate;
	private int tempRateValue;
	private int isCount;
	private ItemScript bombScript;
	private ItemScript shieldScript;
	private ItemScript shieldMarkScript;
	private ItemScript missileScript;
	private ItemScript heartScript;
	private ItemScript tripleMissileScript;
	private ItemScript machineGunScript;
	private ItemScript laserScript;
	private ItemScript allCarrotScript;
	private ItemScript bigCandyScript;
	private ItemScript blackHoleScript;
	private LuckyChanceItemScript luckyChanceScript;
	private MultiplyItemScript multiply2Script;
	private MultiplyItemScript multiply3Script;
	private ItemScript vaccumScript;
	private MultiplyWeaponItemScript multiplyWeaponScript;
	private BlackHoleScript blackHole;
	/// <summary>
	/// The spawned black hole instance, kept so that a second BlackHole pickup renews it instead of
	/// spawning another.
	/// </summary>
	private Transform dummyBlackHole;
	private CameraShake shakeScript;
	private MissileSpawnScript missileFireScript;
	/// <summary>
	/// Snapshot of each treasure weight taken in Start, used to undo the temporary weight of 1
	/// applied while an effect is active.
	/// </summary>
	private int[] originalTreasurePercentage;
	/// <summary>
	/// The weapon currently held, or None; GetItemProcess and _ProjectileSetLeave use it as an
	/// index into treasureArray.
	/// </summary>
	private ItemType projectileEquip = ItemType.None;
	private bool shieldEquip;
	private bool multiplyEquip;
	private bool blackHoleEquip;

	public virtual void Start ()
	{
		// Registers this component with Messenger under the key "player".
		Messenger.instance.Listen("player", this);
		
		
		// Copied before any pickup changes a weight, so the restore code always returns to these
		// starting values.
		originalTreasurePercentage = new int[treasureArray.Length];
		for(var i=0;i<treasureArray.Length;i++)
		  originalTreasurePercentage[i] = treasureArray[i].percentage;
		
		charaAnim = chara.@object.animation;

		//init items 
		Transform rootDummy = null;
		// The Christmas scene uses a different rig: the root dummy and laser carry a _Santa
		// suffix, while RPG, MachineGun and Vaccum keep their names beneath it.
		if(Application.loadedLevelName=="GameScene_Xmas")
		{
			rootDummy = chara.@object.Find("RootDummy_Santa");
			chara.laser = rootDummy.Find("Laser_Santa");
			chara.rpg = rootDummy.Find("RPG");
			chara.machineGun = rootDummy.Find("MachineGun");
			chara.vaccum = rootDummy.Find("Vaccum");

		}else
		{
			rootDummy = chara.@object.Find("RootDummy");
			chara.laser = rootDummy.Find("Laser");
			chara.rpg = rootDummy.Find("RPG");
			chara.machineGun = rootDummy.Find("MachineGun");
			chara.vaccum = rootDummy.Find("Vaccum");

		}

		// Starts fully white and opaque, the same color the damage and invincibility timers
		// restore when they end.
		chara.rabbitMaterial.color = new Color(1,1,1,1);

		// Places the rocket at y 5.5 and x -20, off to the left; Update then moves it right while
		// canControl is false.
		Vector3 startPos = transform.position;
		startPos.y = 5.5f;
		transform.position = startPos;
		startPos = transform.position;
		startPos.x = -20;
		transform.position = startPos;

		gameGUI = (GameGuiScript)FindObjectOfType(typeof(GameGuiScript));
		normal_flamesScript = (FlameEffectScript)normal_flamesParticle.GetComponent("FlameEffectScript");
		max_flamesScript = (FlameEffectScript)max_flamesParticle.GetComponent("FlameEffectScript");
		// Only the normal flame shows at the start; UpdateSpeed and ReduceSpeed swap these two
		// later.
		normal_flamesScript.SetEnable(true);
		max_flamesScript.SetEnable(false);
		
		missileFireScript = (MissileSpawnScript)FindObjectOfType(typeof(MissileSpawnScript));
		starDust_ParticleEmitter = (ParticleEmitter)starDust_ParticleSystem.GetComponent("ParticleEmitter");
		// Starts with no boost; UpdateSpeed moves GameGlobal.speed toward targetSpeed.
		property.targetSpeed = property.normalSpeed;
		
		InitCharaAnimation();
		
		speedEffectScript = (SpeedEffectScript)external.speedEffectObject.GetComponent("SpeedEffectScript");
		emotionScript = (EmotionScript)external.emotionObject.GetComponent("EmotionScript");
		bombScript = (ItemScript)external.bombObject.GetComponent("ItemScript");
		shieldScript = (ItemScript)external.shieldObject.GetComponent("ItemScript");	
		shieldMarkScript = (ItemScript)external.shieldMarkObject.GetComponent("ItemScript");	
		missileScript = (ItemScript)external.missileObject.GetComponent("ItemScript");
		tripleMissileScript = (ItemScript)external.tripleMissileMarkObject.GetComponent("ItemScript");
		machineGunScript = (ItemScript)external.machineGunMarkObject.GetComponent("ItemScript");
		laserScript = (ItemScript)external.laserMarkObject.GetComponent("ItemScript");
		allCarrotScript = (ItemScript)external.allCarrotMarkObject.GetComponent("ItemScript");
		bigCandyScript = (ItemScript)external.bigCandyMarkObject.GetComponent("ItemScript");
		blackHoleScript = (ItemScript)external.blackHoleMarkObject.GetComponent("ItemScript");	
		luckyChanceScript = (LuckyChanceItemScript)external.luckyChanceMarkObject.GetComponent("LuckyChanceItemScript");
		multiply2Script = (MultiplyItemScript)external.multiply2MarkObject.GetComponent("MultiplyItemScript");
		multiply3Script = (MultiplyItemScript)external.multiply3MarkObject.GetComponent("MultiplyItemScript");
		vaccumScript = (ItemScript)external.vaccumMarkObject.GetComponent("ItemScript");	
		multiplyWeaponScript = (MultiplyWeaponItemScript)external.multiplyWeaponMarkObject.GetComponent("MultiplyWeaponItemScript");
		
		heartScript = (ItemScript)external.heartObject.GetComponent("ItemScript");	
		blackHole = (BlackHoleScript)FindObjectOfType(typeof(BlackHoleScript));
		
		itemGage = (ItemGageScript)FindObjectOfType(typeof(ItemGageScript));
		
		shakeScript = (CameraShake)Camera.main.GetComponent("CameraShake");
		
		// The starting life becomes the cap that AddLife clamps to.
		GameGlobal.maxHPGage = property.lifeCount;
		GameGlobal.boosterGage = 0;
		
		//init treasure list
		var count = 0;
		// Sums all weights to size treasureListArray; for example, weights 3, 0 and 2 give a
		// 5-slot array.
		for(var i=0;i<treasureArray.Length;i++)
		{
			for(var j=0;j<treasureArray[i].percentage;j++)
			{
				count++;
			}
		}
		treasureListArray = new string[count];
	}
	
	public virtual Vector3 GetPos()
	{
		return transform.position;
	}
	
	public virtual void _ProjectileSetLeave()
	{
		// The held weapon's weight was lowered to 1 by GetItemProcess while the weapon was in use;
		// this puts the original back.
		treasureArray[(int)projectileEquip].percentage = originalTreasurePercentage[(int)projectileEquip];
		projectileEquip = ItemType.None;
	}
	
	public virtual void _BlackHoleSetLeave()
	{
		// The flag is cleared first so that later pickups stop holding this weight at 1.
		blackHoleEquip = false;
		treasureArray[(int)ItemType.BlackHole].percentage = originalTreasurePercentage[(int)ItemType.BlackHole];
	}
	public virtual void _MultiplySetLeave()
	{
		multiplyEquip = false;
		treasureArray[(int)ItemType.MultiBonus].percentage = originalTreasurePercentage[(int)ItemType.MultiBonus];
	}
	public virtual void _ShieldSetLeave()
	{
		// Besides restoring the shield weight, this starts a period in which HitCharacter does
		// nothing, via SetInvincible.
		shieldEquip = false;
		treasureArray[(int)ItemType.Shield].percentage = originalTreasurePercentage[(int)ItemType.Shield];
		SetInvincible();
	}
	
	
	public virtual void InitCharaAnimation()
	{
		chara.@object.animation.wrapMode = WrapMode.Loop;
		
		//layer 1
		chara.@object.animation["Machine Gun"].layer = 1;
		// Unity gives higher layers weight first, so the speed clips (layers 3 and 4) override
		// damage (layer 2), which overrides the weapon poses (layer 1). Clips not set here, such
		// as idle and Up, stay on layer 0.
		chara.@object.animation["Missile"].layer = 1;
		chara.@object.animation["Laser"].layer = 1;
		
		
		//layer 2		
		chara.@object.animation["Damage"].layer = 2;
		
		
		//layer 3
		chara.@object.animation["Speed Idle"].layer = 3;
		
		//layer 4		
		chara.@object.animation["Speed"].layer = 4;
		
		chara.@object.animation.Stop();
		
		// All weapon models start hidden; UpdateAnim shows one when a weapon is picked up.
		chara.laser.renderer.enabled = false;
		chara.rpg.renderer.enabled = false;
		chara.machineGun.renderer.enabled = false;
		chara.vaccum.renderer.enabled = false;
		
		UpdateAnim(CharaAnim.Idle1);
	}
	
	public virtual void UpdateAnim(CharaAnim anim)
	{
		switch(anim)
		{
			case  CharaAnim.Idle1:
				// ClampForever holds the last frame, so the pose stays after the fade completes.
				charaAnim["idle"].wrapMode = WrapMode.ClampForever;
				charaAnim.CrossFade("idle", 0.8f);
				break;
				
			case CharaAnim.Up:
				charaAnim["Up"].wrapMode = WrapMode.ClampForever;
				charaAnim.CrossFade("Up", 0.8f);
				break;
			
			case CharaAnim.Damage:
				charaAnim["Damage"].wrapMode = WrapMode.Once;
				charaAnim.CrossFade("Damage",0.1f);
				break;
				
			// The one-shot Speed clip and the looping Speed Idle sit on different layers (4 and
			// 3), so the second CrossFade does not fade out the first.
			case CharaAnim.SpeedUp:
				charaAnim["Speed"].wrapMode = WrapMode.Once;
				charaAnim.CrossFade("Speed", 0.65f);
				charaAnim["Speed Idle"].wrapMode = WrapMode.Loop;
				charaAnim.CrossFade("Speed Idle",1);
				break;
			
			case CharaAnim.SpeedDown:
				// Only switches Speed Idle from Loop to Once so it stops repeating; no clip is
				// faded here.
				charaAnim["Speed Idle"].wrapMode = WrapMode.Once;
				break;
			
			case CharaAnim.MachineGun:
				// Each weapon case shows exactly one of the four held models and hides the other
				// three.
				chara.vaccum.renderer.enabled = false;
				chara.rpg.renderer.enabled = false;
				chara.laser.renderer.enabled = false;
				chara.machineGun.renderer.enabled = true;
				
				charaAnim["Machine Gun"].wrapMode = WrapMode.Loop;
				charaAnim.Play("Machine Gun");
				break;
				
			case CharaAnim.Missile:
				chara.vaccum.renderer.enabled = false;
				chara.rpg.renderer.enabled = true;
				chara.laser.renderer.enabled = false;
				chara.machineGun.renderer.enabled = false;
				
				charaAnim["Missile"].wrapMode = WrapMode.Once;
				// Stopping before Play restarts the one-shot clip from its first frame when a
				// missile is picked up while the clip is still playing.
				charaAnim.Stop("Missile");
				charaAnim.Play("Missile");
				break;
				
			case CharaAnim.Laser:
				chara.vaccum.renderer.enabled = false;
				chara.rpg.renderer.enabled = false;
				chara.laser.renderer.enabled = true;
				chara.machineGun.renderer.enabled = false;
				
				charaAnim["Laser"].wrapMode = WrapMode.Loop;
				charaAnim.CrossFade("Laser",1);
				break;
			
			
			case CharaAnim.Vaccum:
				// The vacuum shows its own model but reuses the Laser clip.
				chara.vaccum.renderer.enabled = true;
				chara.rpg.renderer.enabled = false;
				chara.laser.renderer.enabled = false;
				chara.machineGun.renderer.enabled = false;
				
				charaAnim["Laser"].wrapMode = WrapMode.Loop;
				charaAnim.CrossFade("Laser",1);
				break;
		}	
	}
	
	/// <summary>
	/// weaponIdx uses the same numbering as the second argument of SetGage and SetFire in
	/// GetItemProcess: 0 missile, 1 machine gun, 2 triple missile, 3 laser, 4 vacuum. Each case
	/// hides the held model and lets its clip finish once. Every case except 4 also drops a prefab
	/// at the rocket.
	/// </summary>
	public virtual void StopFire(int weaponIdx)
	{
		switch (weaponIdx)
		{
			case 0:
				chara.rpg.renderer.enabled = false;
				charaAnim["Missile"].wrapMode = WrapMode.Once;
				
				Instantiate(external.rpgDropPrefab, transform.position, Quaternion.identity);
				break;
			case 1:
				chara.machineGun.renderer.enabled = false;
				charaAnim["Machine Gun"].wrapMode = WrapMode.Once;
			
				Instantiate(external.machineGunDropPrefab, transform.position, Quaternion.identity);
				break;
			case 2:
				chara.rpg.renderer.enabled = false;
				charaAnim["Missile"].wrapMode = WrapMode.Once;
			
				Instantiate(external.rpgDropPrefab, transform.position, Quaternion.identity);
				break;
			case 3:
				chara.laser.renderer.enabled = false;
				charaAnim["Laser"].wrapMode = WrapMode.Once;
			
				Instantiate(external.laserDropPrefab, transform.position, Quaternion.identity);
				break;
			
			case 4:
				chara.vaccum.renderer.enabled = false;
				charaAnim["Laser"].wrapMode = WrapMode.Once;
				break;
				
		}
	}
	
	public virtual void UpdateSpeed()
	{
		// Runs every frame from Update, but only once the intro has finished, since canControl
		// gates it.
		if(!property.canControl) return;
		
		// normalSpeed grows by addSpeedStep per second and is capped at 14.
		property.normalSpeed += Time.deltaTime * property.addSpeedStep;
		
		if(property.normalSpeed >= 14)
			property.normalSpeed = 14;
		
		// Keeps targetSpeed at least normalSpeed, so a boost target set in AddSpeed is overridden
		// only if normalSpeed outgrows it.
		if(property.normalSpeed > property.targetSpeed)
			property.targetSpeed = property.normalSpeed;
			
		// During boost, GameGlobal.speed rises at 10 per second; otherwise it falls at 20 per
		// second. Both are clamped at targetSpeed. Example: speed 20, target 12, no boost, and a
		// 0.1 s frame gives 18; a few frames later it settles at 12. Out of boost, a speed below
		// target jumps straight up to it.
		if(bBooster)
		{
			GameGlobal.speed+=Time.deltaTime*10f;
			if(GameGlobal.speed > property.targetSpeed) GameGlobal.speed = property.targetSpeed;
		}else
		{
			GameGlobal.speed-=Time.deltaTime*20f;
			if(GameGlobal.speed < property.targetSpeed) GameGlobal.speed = property.targetSpeed;
		}
		
		// The max flame switches on only above 30% of maxSpeed while targetSpeed differs from
		// normalSpeed, which is the state AddSpeed creates; ReduceSpeed switches back.
		if(GameGlobal.speed > property.maxSpeed * 0.3f)
		{
			if(property.targetSpeed != property.normalSpeed)
			{
				normal_flamesScript.SetEnable(false);
				max_flamesScript.SetEnable(true);
			}
			
		}
		
		// Above half of maxSpeed the star dust and the speed effect show; at or below, both are
		// hidden.
		if(GameGlobal.speed > property.maxSpeed * 0.5f)
		{
			if(starDust_ParticleEmitter) starDust_ParticleEmitter.emit = true;
			speedEffectScript.SetEnable(true);
		}else
		{
			if(starDust_ParticleEmitter) starDust_ParticleEmitter.emit = false;
			speedEffectScript.SetEnable(false);
		}
	}
	
	public virtual void AddLife(float val)
	{
		// Clamps at the maximum recorded in Start: life 90 with a maximum of 100 and val 30 gives
		// 100.
		property.lifeCount += val;
		if(property.lifeCount > GameGlobal.maxHPGage)
			property.lifeCount = GameGlobal.maxHPGage;
	}
	
	public virtual void AddSpeed()
	{
		// Sets the boost target, stops the missile spawner and hides the item gage before the
		// speed-up animation starts.
		property.targetSpeed = property.maxSpeed;
		missileFireScript.StopFireWhenBooster();
		itemGage.SetEnable(false);
		UpdateAnim(CharaAnim.SpeedUp);
		bBooster=true;
	}
	
	public virtual bool GetBoosterState()
	{
		return bBooster;
	}
	
	public virtual void ReduceSpeed()
	{
		// Drops the target back to normalSpeed; UpdateSpeed then lowers GameGlobal.speed at 20 per
		// second rather than instantly.
		property.targetSpeed = property.normalSpeed;
		normal_flamesScript.SetEnable(true);
		max_flamesScript.SetEnable(false);
		UpdateAnim(CharaAnim.SpeedDown);
		bBooster=false;
	}
	
	public virtual void Update()
	{
		// Order per frame: speed, damage timer, invincibility timer, height clamp, intro movement,
		// then input-driven animation.
		UpdateSpeed();		
		
		if(property.damaged)
		{
			DamageUpdate();
		}
		
		if(property.invincible)
		{		
			UpdateInvincible();
		}
		
		Vector3 tempVel;
		Vector3 tempPos;
		// Keeps y within -5.18 to 7.17, zeroing vertical velocity at either edge so the applied
		// force does not keep pushing past it.
		if(transform.position.y < -5.18f)
		{
			tempVel = rigidbody.velocity;
			tempVel.y = 0;
			rigidbody.velocity = tempVel;
			tempPos = transform.position;
			tempPos.y =-5.18f;
			transform.position = tempPos;
		}else if(transform.position.y > 7.17f)
		{
			tempVel = rigidbody.velocity;
			tempVel.y = 0;
			rigidbody.velocity = tempVel;
			tempPos = transform.position;
			tempPos.y =7.17f;
			transform.position = tempPos;
			
		}
		
		// Intro fly-in: moves right 4 units per second at a fixed y of 5.5. From x -20 it reaches
		// -6.96 after about 3.26 s, where it is snapped and SetGameStart enables control, so this
		// branch does not run again.
		if(!property.canControl)
		{
			tempPos = transform.position;
			tempPos.x = transform.position.x + Time.deltaTime*4;
			transform.position = tempPos;
			
			tempPos = transform.position;
			tempPos.y = 5.5f;
			transform.position = tempPos;
			
			float tempX = transform.position.x;
			if(tempX > -6.96f)
			{
				tempPos.x = -6.96f;
				transform.position = tempPos;
				
				SetGameStart();
			}
		}
		
		// Only the animation and flame respond here; the upward force itself is applied in
		// FixedUpdate with the same three inputs.
		if(property.canControl)
		if (Input.GetButton ("Fire1") || Input.GetKey("space") || Input.GetKey("z")) {
			
			if(!bBooster)
			{
				UpdateAnim(CharaAnim.Up);
				normal_flamesScript.SetAccel(true);
			}
			
		}else
		{
			if(!bBooster)
			{
				UpdateAnim(CharaAnim.Idle1);
				normal_flamesScript.SetAccel(false);
			}
		}
	}
	
	public virtual void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the push per step is
		// up_power or down_power times that step. Vertical velocity is then held at or below
		// maxUpSpeed while rising and at or above maxDownSpeed otherwise.
		if(property.canControl)
		{
			if (Input.GetButton ("Fire1") || Input.GetKey("space") || Input.GetKey("z")) {
				rigidbody.AddForce(Vector3.up * Time.deltaTime * property.up_power);
				if(rigidbody.velocity.y > property.maxUpSpeed)
				{
					Vector3 tempVel = rigidbody.velocity;
					tempVel.y = property.maxUpSpeed;
					rigidbody.velocity = tempVel;
				}
			}else
			{
				rigidbody.AddForce(-Vector3.up * Time.deltaTime * property.down_power);
				if(rigidbody.velocity.y < property.maxDownSpeed)
				{
					Vector3 tempVel = rigidbody.velocity;
					tempVel.y = property.maxDownSpeed;
					rigidbody.velocity = tempVel;
				}
			}
		}

	}
	
	public virtual void DamageUpdate()
	{
		// Called each frame while property.damaged is set; after invincibleTime seconds it clears
		// the flag and restores white.
		localTime += Time.deltaTime;
		if(localTime > property.invincibleTime)
		{
			localTime=0;
			property.damaged=false;			
			chara.rabbitMaterial.color = new Color(1,1,1,1);
		}else
		{
			
			
			// Green and blue both follow the fractional part of four times the level time, so the
			// tint sweeps from red to white four times a second; red and alpha stay at 1.
			chara.rabbitMaterial.color = new Color(1,Mathf.Abs(Time.timeSinceLevelLoad*4) %1,Mathf.Abs(Time.timeSinceLevelLoad*4) %1,1);
		}

	}
	
	public virtual void UpdateInvincible()
	{
		// Same timer pattern as DamageUpdate, but alpha fades four times a second until
		// property.shieldInvincibleTime runs out.
		shieldInvincibleTime += Time.deltaTime;
		if(shieldInvincibleTime > property.shieldInvincibleTime)
		{
			shieldInvincibleTime=0;
			property.invincible=false;			
			chara.rabbitMaterial.color = new Color(1,1,1,1);
		}else
		{
			chara.rabbitMaterial.color = new Color(1,1,1,Mathf.Abs(Time.timeSinceLevelLoad*4)%1);
		}
	}
	
	public virtual void SetInvincible()
	{
		// Restarts the period from zero even when the rocket is already invincible.
		property.invincible = true;			
		shieldInvincibleTime=0;
	}
	
	public virtual void SetGameStart()
	{
		// Called once, from the intro branch of Update; that branch stops running once canControl
		// is true.
		property.canControl = true;
		external.goText.SendMessage("Set");
		audio.PlayOneShot(sound.gameStartSound);
	}
	
	public virtual void DestroyRocket ()
	{
		// Unparenting keeps the flame objects from being destroyed along with the rocket's
		// hierarchy.
		normal_flamesParticle.transform.parent = null;
		normal_flamesScript.SetDestroy();
		
		max_flamesParticle.transform.parent = null;
		max_flamesScript.SetDestroy();
		
		Instantiate(external.explosionPrefab, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		// Each tag is tested separately, so a given collider leads into at most one branch.
		if(other.gameObject.tag == "BonusItem" || other.gameObject.tag == "BonusItem_Carrot"){
			
			// When no combo is running, pitch resets to 1, so the first pickup plays at 1.05. Each
			// further pickup in a combo adds 0.05, up to 2. From a combo count of 19, read before
			// gameGUI.GetItem runs below, the all-items sound plays at pitch 1.
			if(!gameGUI.comboEnable) audio.pitch = 1.0f;
			
			if(gameGUI.comboCount < 19)
			{
				audio.pitch+=0.05f;
				if(audio.pitch > 2) audio.pitch = 2;
				audio.PlayOneShot(sound.itemGetSound);	
			}
			else
			{
				audio.pitch = 1.0f;
				audio.PlayOneShot(sound.itemGetAll);
			}
			// Both effects spawn only when the normal effect prefab is set; from combo 19 the
			// 20-combo effect replaces the normal one.
			if(external.itemGetEffect_Normal)
			if(gameGUI.comboCount < 19)
				Instantiate(external.itemGetEffect_Normal, other.transform.position, Quaternion.identity);
			else
				Instantiate(external.itemGetEffect_20Combo, other.transform.position, Quaternion.identity);
				
			gameGUI.GetItem();
			other.transform.SendMessage("SetEnable", false);
			
			// Score is scorePerItem times scoreMultiply, truncated to int; with values of 10 and 2
			// that gives 20.
			gameGUI.BonusScoreEnable(transform.position,(int)(GameGlobal.scorePerItem*GameGlobal.scoreMultiply));
			
			UpdateAnim(CharaAnim.Eat);
		}
		
		if(other.gameObject.tag == "Item"){
			
			Instantiate(external.treasureGetEffect, other.transform.position, Quaternion.identity);
			// The reward is chosen and applied in GetItemProcess at the pickup's position.
			GetItemProcess(other.transform.position);
			
			other.transform.SendMessage("SetEnable", false);
			SetEmotion(7);
		}
		
		if(other.gameObject.tag == "BigCandy"){
			
			Instantiate(external.bigCandyGetEffect, other.transform.position, Quaternion.identity);
			gameGUI.GetBigCandy();
			// Big candy adds scoreMultiplyWithBigCandy as a third factor before the result is
			// truncated.
			gameGUI.BonusScoreEnable(transform.position,
									(int)(GameGlobal.scorePerItem
									* GameGlobal.scoreMultiply
									* GameGlobal.scoreMultiplyWithBigCandy));
			SetEmotion(7);
			
			audio.pitch = 1.0f;
			audio.PlayOneShot(sound.BigCandyTouch);	
			
			other.transform.SendMessage("SetEnable", false);
			
		}
		
		
		if(other.gameObject.tag == "Obstacle"){
			HitCharacter(other, false);
		}
		
		
		// The surprised emotion and sound play only when entering a second or further overlapping
		// Warning zone, and not during the damage flicker.
		if(other.gameObject.tag == "Warning")
		{
			waningCount++;
			
			if(waningCount > 1)
			{
				if(!property.damaged)
				{
					SetEmotion(6);
					audio.pitch = 1.0f;
					audio.PlayOneShot(sound.wowSound);	
				}
				
			}
			
		}
	}
	public virtual void OnTriggerStay (Collider other)
	{
		// Runs every physics step while overlapping a wall; the damaged flag checked in
		// HitCharacter limits this to one hit per invincibleTime.
		if(other.gameObject.tag == "Wall"){
			HitCharacter(other,true);
		}
	}
	
	public virtual void OnTriggerExit (Collider other)
	{
		if(other.gameObject.tag == "Warning")
		{
			waningCount--;
		}
		
	}
	
	public virtual void HitCharacter(Collider other,bool bWall)
	{
		// Hits are ignored during both the damage flicker and the shield invincibility period.
		if(!property.damaged)
		{
			if(!property.invincible)
			{
				UpdateAnim(CharaAnim.Damage);
				
				// Pushes the rocket 0.2 units away from the hit along y only: an obstacle straight
				// above gives hitForce (0, 0.2, 0) and moves the rocket down 0.2.
				Vector3 hitForce = other.transform.position - transform.position;
				hitForce = Vector3.Normalize(hitForce);
				hitForce*=0.2f;
				
				shakeScript.SetShake();
				Instantiate(external.damageSparkPrefab, transform.position, Quaternion.identity);
				
				Vector3 hitPos = transform.position;
				hitPos.y = transform.position.y-hitForce.y;
				transform.position = hitPos;
				
				gameGUI.GetDamage();
				
				// Damage depends on the collider's tag: walls and obstacles use separate values.
				if(other.gameObject.tag == "Wall")
					property.lifeCount -= property.damageValue_Wall;
				else
					property.lifeCount -= property.damageValue_Obstacle;
					
				// At zero or below, the rocket is destroyed and the game-over effect starts with
				// the high-score flag. Unity applies Destroy at the end of the frame, so the sound
				// code below still runs.
				if(property.lifeCount <= 0)	
				{
					DestroyRocket();
					
					if(gameGUI.bHighScore)
						external.gameOverObject.SendMessage("StartEffect", true);
					else
						external.gameOverObject.SendMessage("StartEffect", false);
						
					gameGUI.SetGameOver();
				}
				else
				{
					property.damaged=true;
				}
			
				audio.Stop();
				audio.pitch = 1.0f;
				
				// Remaining life picks the emotion and sound: 50 or more is weak, above 0 is
				// medium. At zero or below, PlayClipAtPoint plays from its own temporary source,
				// so the sound does not rely on the AudioSource of the rocket being destroyed.
				if(property.lifeCount >= 50)
				{
					SetEmotion(2);
					audio.PlayOneShot(sound.damageSound_Weak,3.0f);
				}
				else if(property.lifeCount > 0)
				{
					SetEmotion(4);
					audio.PlayOneShot(sound.damageSound_Medium,3.0f);
				}
				else
					AudioSource.PlayClipAtPoint(sound.damageSound_Strong, new Vector3(0,0,0), 3.0f);
				
			}
		}
	}

	public virtual void SetEmotion(int idx)
	{
		// Values 0 to 8 are forwarded unchanged; any other value falls back to 0.
		switch(idx)
		{
			case 0:
				emotionScript.SetEmotion(0);
				break;
			case 1:
				emotionScript.SetEmotion(1);
				break;
			case 2:
				emotionScript.SetEmotion(2);
				break;
			case 3:
				emotionScript.SetEmotion(3);
				break;
			case 4:
				emotionScript.SetEmotion(4);
				break;
			case 5:
				emotionScript.SetEmotion(5);
				break;
			case 6:
				emotionScript.SetEmotion(6);
				break;
			case 7:
				emotionScript.SetEmotion(7);
				break;
			case 8:
				emotionScript.SetEmotion(8);
				break;
			
			default:
				emotionScript.SetEmotion(0);
				break;
		}
	}

	
	public virtual void GetItemProcess(Vector3 pos)
	{
		var i=0;
		var j = 0;
		var count = 0;
		// Remembers the weapon held before this pickup, so its weight can be restored if a
		// different weapon replaces it.
		var lastEquip = projectileEquip;
		
		// Builds the weighted list: each name appears as many times as its current weight. With
		// Missile 3 and Laser 1 the list is [Missile, Missile, Missile, Laser], and Missile is
		// drawn three times in four. The integer Random.Range excludes count.
		for(i=0;i<treasureArray.Length;i++)
		{
			for(j=0;j<treasureArray[i].percentage;j++)
			{
				treasureListArray[count]  = treasureArray[i].name;
				count++;
			}
		}
		var randVal = Random.Range(0,count);
		
		// Forcing replaces only the drawn slot, which is the one the switch below reads.
		// MultiBonus maps to the name "Multiply".
		if(forceItem != ItemType.None){
			switch(forceItem){
				case ItemType.Missile:
					treasureListArray[randVal]="Missile";
					break;
				case ItemType.BigCandy:
					treasureListArray[randVal]="BigCandy";
					break;
				case ItemType.Bomb:
					treasureListArray[randVal]="Bomb";
					break;
				case ItemType.Life:
					treasureListArray[randVal]="Life";
					break;
				case ItemType.LuckyChance:
					treasureListArray[randVal]="LuckyChance";
					break;
				case ItemType.TripleMissile:
					treasureListArray[randVal]="TripleMissile";
					break;
				case ItemType.MachineGun:
					treasureListArray[randVal]="MachineGun";
					break;
				case ItemType.Laser:
					treasureListArray[randVal]="Laser";
					break;
				case ItemType.MultiBonus:
					treasureListArray[randVal]="Multiply";
					break;
				case ItemType.Shield:
					treasureListArray[randVal]="Shield";
					break;
				case ItemType.BlackHole:
					treasureListArray[randVal]="BlackHole";
					break;
				case ItemType.AllCarrot:
					treasureListArray[randVal]="AllCarrot";
					break;
				case ItemType.Vaccum:
					treasureListArray[randVal]="Vaccum";
					break;
				case ItemType.Missile_2X:
					treasureListArray[randVal]="Missile_2X";
					break;
				case ItemType.TripleMissile_2X:
					treasureListArray[randVal]="TripleMissile_2X";
					break;
				case ItemType.MachineGun_2X:
					treasureListArray[randVal]="MachineGun_2X";
					break;
				case ItemType.Laser_2X:
					treasureListArray[randVal]="Laser_2X";
					break;
				case ItemType.Vaccum_2X:
					treasureListArray[randVal]="Vaccum_2X";
					break;
			
			}
		}
		
		// The second number passed to SetGage and SetFire is the weapon index that StopFire also
		// uses. Plain weapons disable the multiply-weapon mark; each _2X version enables it with
		// the same first number as its gage.
		switch(treasureListArray[randVal])
		{
			case "Missile":
				itemGage.SetGage(12,0);
				missileScript.itemEnable=true;
				missileFireScript.SetFire(12,0);
				missileScript.SetPosition(pos);
				projectileEquip = ItemType.Missile;
				multiplyWeaponScript.SetDisable();
				break;
			
			case "BigCandy":
				gameGUI.RespawnBigCandy();
				bigCandyScript.itemEnable=true;
				bigCandyScript.SetPosition(pos);
				break;
				
			case "Bomb":
				shakeScript.SetShake();
				bombScript.itemEnable=true;
				bombScript.SetPosition(pos);
				
				
				ObstacleScript[] obstacleArray = (ObstacleScript[])FindObjectsOfType(typeof(ObstacleScript));	
				for(i=0;i<obstacleArray.Length;i++)
				{
					if(obstacleArray[i].bEnable) obstacleArray[i].ExplosionObstacle();
				}
				
				
				break;
				
			case "Life":
				AddLife(30);	
				heartScript.itemEnable=true;
				heartScript.SetPosition(pos);
				break;
				
		
			case "LuckyChance":
				luckyChanceScript.itemEnable=true;
				luckyChanceScript.SetPosition(pos);
				break;
			
			case "TripleMissile":
				itemGage.SetGage(12,2);
				tripleMissileScript.itemEnable=true;
				missileFireScript.SetFire(12,2);
				tripleMissileScript.SetPosition(pos);
				projectileEquip = ItemType.TripleMissile;
				multiplyWeaponScript.SetDisable();
				break;
			
			case "MachineGun":
				itemGage.SetGage(12,1);
				machineGunScript.itemEnable=true;
				missileFireScript.SetFire(12,1);
				machineGunScript.SetPosition(pos);
				projectileEquip = ItemType.MachineGun;
				UpdateAnim(CharaAnim.MachineGun);
				multiplyWeaponScript.SetDisable();
				break;
				
			
			case "Laser":
				itemGage.SetGage(7,3);
				laserScript.itemEnable=true;
				missileFireScript.SetFire(7,3);
				laserScript.SetPosition(pos);
				projectileEquip = ItemType.Laser;
				UpdateAnim(CharaAnim.Laser);
				multiplyWeaponScript.SetDisable();
				break;
			
			case "Multiply":
				multiplyEquip = true;
				
				// Random.Range(1,10) returns 1 to 9, so 8 and 9 (2 chances in 9) give a x3
				// multiplier and the rest give x2. The other multiplier's mark is disabled.
				if(Random.Range(1,10) > 7)
				{
					GameGlobal.scoreMultiply = 3;
					multiply2Script.SetDisable();
					multiply3Script.itemEnable=true;
					multiply3Script.SetPosition(pos);
				}else
				{
					GameGlobal.scoreMultiply = 2;
					multiply3Script.SetDisable();
					multiply2Script.itemEnable=true;
					multiply2Script.SetPosition(pos);
				}

				break;
				
			case "Shield":
				shieldScript.itemEnable=true;
				shieldMarkScript.itemEnable=true;
				shieldMarkScript.SetPosition(pos);
				shieldEquip = true;
				break;
			
			case "BlackHole":
				
				// An existing black hole is renewed; only a fresh spawn shows the mark and sets
				// blackHoleEquip. Unity's null test also treats a destroyed instance as missing,
				// so a new one spawns in that case.
				if(dummyBlackHole)
				{
					dummyBlackHole.SendMessage("ReNew");
				}else
				{
					dummyBlackHole = (Transform)Instantiate(external.blackHolePrefab, new Vector3(5.793475f, Random.Range(5.8f,-4.3f), -1), Quaternion.Euler(90,180,0));
				
					blackHoleScript.itemEnable=true;
					blackHoleScript.SetPosition(pos);
					blackHoleEquip = true;
				}
				break;
				
			
			case "AllCarrot":
				shakeScript.SetShake();
				gameGUI.ChangeObstacleToCarrot();
				allCarrotScript.itemEnable=true;
				allCarrotScript.SetPosition(pos);
				break;
				
			
			case "Vaccum":
				itemGage.SetGage(15,4);
				vaccumScript.itemEnable=true;
				missileFireScript.SetFire(15,4);
				vaccumScript.SetPosition(pos);
				projectileEquip = ItemType.Vaccum;
				UpdateAnim(CharaAnim.Vaccum);
				multiplyWeaponScript.SetDisable();
				break;
			
			case "Missile_2X":
				itemGage.SetGage(24,0);
				missileScript.itemEnable=true;
				missileFireScript.SetFire(24,0);
				missileScript.SetPosition(pos);
				projectileEquip = ItemType.Missile_2X;
				multiplyWeaponScript.SetEnable(24,pos);
				break;
							
			
			case "TripleMissile_2X":
				itemGage.SetGage(24,2);
				tripleMissileScript.itemEnable=true;
				missileFireScript.SetFire(24,2);
				tripleMissileScript.SetPosition(pos);
				projectileEquip = ItemType.TripleMissile_2X;
				multiplyWeaponScript.SetEnable(24,pos);
				break;
			
			case "MachineGun_2X":
				itemGage.SetGage(24,1);
				machineGunScript.itemEnable=true;
				missileFireScript.SetFire(24,1);
				machineGunScript.SetPosition(pos);
				projectileEquip = ItemType.MachineGun_2X;
				UpdateAnim(CharaAnim.MachineGun);
				multiplyWeaponScript.SetEnable(24,pos);
				break;
				
			
			case "Laser_2X":
				itemGage.SetGage(15,3);
				laserScript.itemEnable=true;
				missileFireScript.SetFire(15,3);
				laserScript.SetPosition(pos);
				projectileEquip = ItemType.Laser_2X;
				UpdateAnim(CharaAnim.Laser);
				multiplyWeaponScript.SetEnable(15,pos);
				break;
			
			case "Vaccum_2X":
				itemGage.SetGage(30,4);
				vaccumScript.itemEnable=true;
				missileFireScript.SetFire(30,4);
				vaccumScript.SetPosition(pos);
				projectileEquip = ItemType.Vaccum_2X;
				UpdateAnim(CharaAnim.Vaccum);
				multiplyWeaponScript.SetEnable(30,pos);
			break;
					
				
			// Any name without a case here gives a plain missile.
			default:
				itemGage.SetGage(12,0);
				missileScript.itemEnable=true;
				missileFireScript.SetFire(12,0);
				missileScript.SetPosition(pos);
				projectileEquip = ItemType.Missile;
				multiplyWeaponScript.SetDisable();
				break;
		}
		
		// A replaced weapon gets its original weight back. The held weapon and any active shield,
		// multiply or black hole effect drop to weight 1 until their _…SetLeave method restores
		// them.
		if(lastEquip != ItemType.None && lastEquip != projectileEquip)
		treasureArray[(int)lastEquip].percentage = originalTreasurePercentage[(int)lastEquip];
		
		if(projectileEquip != ItemType.None)
		treasureArray[(int)projectileEquip].percentage = 1;
		
		if(shieldEquip)
		treasureArray[(int)ItemType.Shield].percentage = 1;
		
		if(multiplyEquip)
		treasureArray[(int)ItemType.MultiBonus].percentage = 1;
		
		if(blackHoleEquip)
		treasureArray[(int)ItemType.BlackHole].percentage = 1;
		
	}
}
