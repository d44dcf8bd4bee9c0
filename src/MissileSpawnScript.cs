/*
 * Fires the rocket's weapons for a timed burst chosen by SetFire(duration, type), with curType -1
 * meaning idle. Start builds pools of 6 missiles and 10 bullets parked at y 20; types 0 and 2 draw
 * from the missile pool, type 1 from the bullet pool, type 3 uses a laser created on first use,
 * and type 4 moves the vaccum object and attaches an effect. Update counts fireTime down and fires
 * when the cool timer is at zero. On expiry it runs the same shutdown as StopFireWhenBooster: turn
 * off the laser or vaccum, tell rocketControl to StopFire, reset state and disable itself.
 */
using UnityEngine;

[System.Serializable]
public class MissileSpawnScript : MonoBehaviour {
	public Transform machineGunFireSpotEffect;
	public Transform vaccumFireEffect;
	
	public float fireTime;
	public float[] fireGapTime;
	
	public AudioClip[] fireSound;
	
	public float tripleMissileAngle;
	
	private int curType;
	
	private float curFireCoolTime;
	
	public Transform missilePrefab;
	private int missileCount = 6;
	private Transform[] missileArray;
	private MissileScript[] missileScriptArray;

	public Transform bulletPrefab;
	private int bulletCount = 10;
	private Transform[] bulletArray;
	private MissileScript[] bulletScriptArray;
	
	public Transform laserPrefab;
	private Transform laser;
	private LaserScript laserScript;
	
	public Transform vaccumObject;

	private MissileScript[] dummyProjectile;

	private RocketControlScript rocketControl;
	private Transform vaccumEffectObject;
	
	// Use this for initialization
	public virtual void  Start (){
		// Stays disabled until SetFire, so Update does nothing while idle.
		enabled = false;
		curType = -1;
		missileArray = new Transform[missileCount];
		missileScriptArray = new MissileScript[missileCount];
		
		bulletArray = new Transform[bulletCount];
		bulletScriptArray = new MissileScript[bulletCount];
		
		for(var i=0; i<missileCount; i++){
			missileArray[i] = (Transform)Instantiate(missilePrefab, new Vector3(0, 20, 0), transform.rotation);
			missileScriptArray[i] = missileArray[i].GetComponent<MissileScript>();
		}
		for(var i=0; i<bulletCount; i++){
			bulletArray[i] = (Transform)Instantiate(bulletPrefab, new Vector3(0, 20, 0), transform.rotation);
			bulletScriptArray[i] = bulletArray[i].GetComponent<MissileScript>();
		}
		
		rocketControl = (RocketControlScript)FindObjectOfType(typeof(RocketControlScript));
	}
	
	public virtual void  SetFire ( float val  ,   int type  ){

		// Switching from one active type to another ends the old type on the rocket first.
		if(type != curType && curType != -1){
			rocketControl.StopFire(curType);
			rocketControl._ProjectileSetLeave();
		}
		
		if(enabled && curType == 3){
			laserScript.Fire(false);
		}
		if(type == 4 && curType != 4){
			Vector3 vaccumPos = vaccumObject.position;
			vaccumPos.y = transform.position.y;
			vaccumObject.position = vaccumPos;
			// The effect is created only if none exists, so entering type 4 again while it still
			// exists does not add a second one.
			if(!vaccumEffectObject){
				vaccumEffectObject = (Transform)Instantiate(vaccumFireEffect, new Vector3(transform.position.x-0.1f, transform.position.y-0.15f, transform.position.z), Quaternion.identity);
				vaccumEffectObject.parent = transform;
				vaccumEffectObject.SendMessage("SetStart");
			}
		}
		if(curType == 4 && type != 4){
			Vector3 vaccumPos = vaccumObject.position;
			vaccumPos.y = 30;
			vaccumObject.position = vaccumPos;
			vaccumEffectObject.SendMessage("SetDestroy");
		}
		
		enabled = true;
		// A new call replaces the remaining time rather than adding to it.
		fireTime = val;
		curType = type;
	}
	
	public virtual void  StopFireWhenBooster (){
		// Does nothing when already idle.
		if(curType != -1){
			if(curType == 3){
				laserScript.Fire(false);
			}
			if(curType == 4){
				Vector3 vaccumPos = vaccumObject.position;
				vaccumPos.y = 30;
				vaccumObject.position = vaccumPos;
				vaccumEffectObject.SendMessage("SetDestroy");
			}
			rocketControl.StopFire(curType);
			curType = -1;
			fireTime = 0;
			curFireCoolTime = 0;
			new MessageProjectileSetLeave();
			enabled = false;
		}
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if(enabled){
			fireTime -= Time.deltaTime;
			
			if(fireTime > 0){
				// Shots happen only on frames where the cool timer was reset to exactly 0.
				if(curFireCoolTime == 0){
					var count =  0;
					
					//set dummy projectile array
					switch(curType){
					case 0:
						dummyProjectile = missileScriptArray;
						count = missileCount;
						break;
					case 1:
						dummyProjectile = bulletScriptArray;
						count = bulletCount;
						break;
					case 2:
						dummyProjectile = missileScriptArray;
						count = missileCount;
						break;
					}
					
					//check and find non-active index of projectile list
					if(curType != 2 && curType != 3 && curType != 4){
						// Takes the first inactive projectile; if all are in flight, there is no
						// shot and no sound this cycle.
						for(var i=0; i<count; i++)
							if(!dummyProjectile[i].enabled){
								audio.PlayOneShot(fireSound[curType]);
								if(curType == 0) rocketControl.UpdateAnim(CharaAnim.Missile);
								dummyProjectile[i].Fire(transform.position, 0);
								if(curType == 1) Instantiate(machineGunFireSpotEffect, new Vector3(transform.position.x-1, transform.position.y, transform.position.z), Quaternion.identity);
								break;
							}
					}
					else{
						if(curType == 2){
							// The sound and animation play once per volley, even when fewer than
							// three missiles are free.
							var tripleCount = 0;
							audio.PlayOneShot(fireSound[curType]);
							rocketControl.UpdateAnim(CharaAnim.Missile);
							for(int i=0; i<count; i++){
								if(!dummyProjectile[i].enabled){
									// Free missiles get 0.01, -angle and +angle in that order; by
									// MissileScript's sign rule the second climbs and the third
									// drops, and 0.01 puts the centre one on the moved-in-Update
									// path instead of the force path.
									switch(tripleCount){
									case 0:
										dummyProjectile[i].Fire(transform.position, 0.01f);
										break;
									case 2:
										dummyProjectile[i].Fire(transform.position, tripleMissileAngle);
										break;
									case 1:
										dummyProjectile[i].Fire(transform.position, -tripleMissileAngle);
										break;
									}
									tripleCount++;
									if(tripleCount >= 3) break;
								}
							}
						}
						else if(curType == 3){
							// The laser is instantiated once and kept; Fire(true) is called only
							// when it is created.
							if(!laser){
								laser = (Transform)Instantiate(laserPrefab, new Vector3(0, 20, 0), transform.rotation);
								laserScript = laser.GetComponent<LaserScript>();
								laserScript.Fire(true);
							}
						}
					}
				}
				
				curFireCoolTime += Time.deltaTime;
				
				// fireGapTime needs an entry for every type used, including 3 and 4, since they
				// also reach this line. With a gap of 0.2 and 0.016 s frames, the timer passes 0.2
				// after 13 frames and resets, so the next frame fires.
				if(curFireCoolTime > fireGapTime[curType]){
					curFireCoolTime = 0;
				}
			}
			else{
				if(curType == 3){
					laserScript.Fire(false);
				}
				if(curType == 4){
					Vector3 vaccumPos = vaccumObject.position;
					vaccumPos.y = 30;
					vaccumObject.position = vaccumPos;
					vaccumEffectObject.SendMessage("SetDestroy");
				}
				rocketControl.StopFire(curType);
				curType = -1;
				fireTime = 0;
				curFireCoolTime = 0;
				new MessageProjectileSetLeave();
				enabled = false;
			}
		}
	}
}
