/*
 * Spawns pickups from a pool of 20 bonus items and 20 carrots created once in Start, each paired
 * with a sprite from the sprite manager and with a BonusScript whose enabled flag marks the entry
 * as in use. Update moves the spawner vertically and, on a timer, calls RespawnBonus, which takes
 * the first idle entry, enables it, copies the spawner's height onto it and shows its sprite.
 * Below GameGlobal.speed 15 it emits item bursts along a sine path; otherwise it emits carrots at
 * random heights. CheckSpriteVisible hides the sprites of idle entries, since BonusScript never
 * touches the sprites.
 */
using UnityEngine;

[System.Serializable]
public class BonusRespawnScript : MonoBehaviour
{
	public Transform itemPrefab;
	public Transform itemPrefab_Carrot;
	public LinkedSpriteManager spriteManager;
	public float bonusRespawnTime;
	public float yPosOffsetChangeTime;
	
	private bool spawnEnabled;
	private float accumulateTime;
	private float count;
	private float posYOffsetAccumulateTime;
	private float rndVal;
	
	private Transform[] itemArray = new Transform[20];
	private Transform[] carrotArray = new Transform[20];
	private BonusScript[] itemScriptArray = new BonusScript[20];
	private BonusScript[] carrotScriptArray = new BonusScript[20];
	private Sprite[] itemSprite = new Sprite[20];
	private Sprite[] carrotSprite = new Sprite[20];
	
	//Sprite UVs
	private Vector2 cakeUV;
	private Vector2 candyUV;
	private Vector2 lollipopUV;
	private Vector2 starCookieUV;
	private Vector2 carrotUV;
	
	private float spriteCheckTime;
	
	public virtual void  Start (){
	rndVal = Random.Range(1.0f,5.0f);
	//Create bonus array
	for(int i = 0 ; i < 20;i++){
		itemArray[i] = (Transform)Transform.Instantiate(itemPrefab, transform.position, transform.rotation);
		itemSprite[i] = spriteManager.AddSprite(itemArray[i].gameObject, 1.5f,1.5f,0,64,64,64,false);
		spriteManager.HideSprite(itemSprite[i]);
		
		carrotArray[i] = (Transform)Transform.Instantiate(itemPrefab_Carrot,transform.position, transform.rotation);
		carrotSprite[i] = spriteManager.AddSprite(carrotArray[i].gameObject,2.5f,2.5f,0,64,64,64,false);
		spriteManager.HideSprite(carrotSprite[i]);
		
		itemScriptArray[i] = itemArray[i].GetComponent(typeof(BonusScript)) as BonusScript;
		carrotScriptArray[i] = carrotArray[i].GetComponent(typeof(BonusScript)) as BonusScript;
		
		itemArray[i].transform.parent = transform.parent;
		carrotArray[i].transform.parent = transform.parent;
	}
	// UV origins of the four item images and the carrot in the sprite sheet; RespawnBonus sets an
	// item's lowerLeftUV to one of the first four.
	cakeUV = spriteManager.PixelCoordToUVCoord(0,128);
	candyUV = spriteManager.PixelCoordToUVCoord(64,64);
	lollipopUV = spriteManager.PixelCoordToUVCoord(128,64);
	starCookieUV = spriteManager.PixelCoordToUVCoord(192,64);
	carrotUV = spriteManager.PixelCoordToUVCoord(0,64);
	}
	
	
	public virtual void  Update (){
	accumulateTime += Time.deltaTime;
	
	if (GameGlobal.speed < 15) {
		posYOffsetAccumulateTime += Time.deltaTime;
		if(posYOffsetAccumulateTime > yPosOffsetChangeTime){
			posYOffsetAccumulateTime = 0.0f;
			rndVal = Random.Range(1.0f,5.0f);
			spawnEnabled = true;
		}
		
		if(spawnEnabled){
			Vector3 pos = transform.position;
			// The spawner's height swings between 1 - rndVal and 1 + rndVal; with rndVal 3 it
			// moves from -2 to 4 over a sine period of about 4.2 seconds.
			pos.y = 1 + Mathf.Sin(Time.timeSinceLevelLoad*1.5f)*rndVal;
			transform.position = pos;
			bonusRespawnTime = 0.2f;
			// A burst ends after 20 spawns, about 4 seconds at one spawn per 0.2 seconds; the next
			// burst starts when the yPosOffsetChangeTime timer next runs out.
			if(count >= 20){
			count = 0;
			spawnEnabled = false;
			}
		}
		
		
		
	} else {
		
		Vector3 pos = transform.position;
		pos.y = Random.Range(-5.0f,6.5f);
		transform.position = pos;
		spawnEnabled = true;
		bonusRespawnTime = 0.1f;
	}
	
	
		

	
	if ((accumulateTime > bonusRespawnTime)) {
		if(spawnEnabled){
			accumulateTime = 0;
			if (GameGlobal.speed < 15) {
				// Random.Range with ints excludes the upper bound, so val is 0 to 3 and picks one
				// of the four item images; 4 is kept for carrots.
				int val = Random.Range(0,4);
				RespawnBonus(val);
			} else {
				RespawnBonus(4);
			}
		
			count += 1;
		}
	}
	
	spriteCheckTime += Time.deltaTime;
	if (spriteCheckTime > 0.2) {
		spriteCheckTime = 0;
		CheckSpriteVisible();
	}
	}
	
	
	public virtual void CheckSpriteVisible (){
	
	int i = 0;
	for(i = 0 ; i < carrotArray.Length;i++){
		if (!carrotScriptArray[i].enabled) {
			spriteManager.HideSprite(carrotSprite[i]);
		}
	}
	for(i = 0 ; i < itemArray.Length;i++){
		if (!itemScriptArray[i].enabled) {
			spriteManager.HideSprite(itemSprite[i]);
		}
	}
	}
	
	
	public virtual void RespawnCarrotWithPosition ( Vector3 pos  ){
	
	for(int i = 0 ; i < carrotArray.Length;i++){
		if (!carrotScriptArray[i].enabled) {
			carrotScriptArray[i].SetEnable(true);
			carrotArray[i].position = pos;
			spriteManager.ShowSprite(carrotSprite[i]);
			break;
		}
	}
	}
	
	
	/// <summary>
	/// If every entry of the chosen pool is enabled, no entry is found and nothing spawns. Only y
	/// is set; x stays where BonusScript parks idle entries.
	/// </summary>
	public virtual void RespawnBonus ( int val  ){
	
	int i = 0;
	
	if (val == 4) {
		for(i = 0 ; i < carrotArray.Length;i++){
			if (!carrotScriptArray[i].enabled) {
				carrotScriptArray[i].SetEnable(true);
				Vector3 carrotPos = carrotArray[i].position;
				carrotPos.y = transform.position.y;
				carrotArray[i].position = carrotPos;
				spriteManager.ShowSprite(carrotSprite[i]);
				break;
			}
		}
		
	} else {
		for(i = 0 ; i < itemArray.Length;i++){
			if (!itemScriptArray[i].enabled) {
				itemScriptArray[i].SetEnable(true);
				Vector3 itemPos = itemArray[i].position;
				itemPos.y = transform.position.y;
				itemArray[i].position = itemPos;
				spriteManager.ShowSprite(itemSprite[i]);
				
				switch(val){
					case 0:
						itemSprite[i].lowerLeftUV = cakeUV;
						break;
					case 1:
						itemSprite[i].lowerLeftUV = candyUV;
						break;
					case 2:
						itemSprite[i].lowerLeftUV = lollipopUV;
						break;
					case 3:
						itemSprite[i].lowerLeftUV = starCookieUV;
						break;
				}
				
			
				break;
			}
		}
	}
	}
	}
