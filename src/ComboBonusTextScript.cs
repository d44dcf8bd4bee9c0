/*
 * Shows a bonus number that drops into view. SetBonus resets the sprites, writes the digits and
 * starts Update, which slides the object down for one second, stops it at y 2.7, can spawn an
 * effect for bonuses of 200 or more, and calls EndBonusEffect after 1.5 seconds. Start must run
 * first, because it creates every sprite the other methods show and hide.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ComboBonusTextScript : MonoBehaviour {
	/// <summary>
	/// Seconds since the current bonus display began; InitBonus resets it, and Update compares it
	/// against 1 and 1.5.
	/// </summary>
	float localTime = 0;
	bool activeUpdate = false;
	
		public Transform[] bonusCount;
	public Transform BonusTextPlane;
	public Transform plusObject;
	
		public LinkedSpriteManager spriteManager;
	public Transform comboTextEffectPrefab;
	public AudioClip comboTextEffectSound;
	/// <summary>
	/// Makes the effect spawn once per display, because the clamp branch runs on every frame after
	/// landing.
	/// </summary>
	bool comboEffectEnable = false;
	int curBonus = 0;
	
		Sprite bonusTextSprite ;
	Sprite plusSprite;
	
		Sprite[] numberSprite;
	Vector2[] numberUV;
	
		
	
		public virtual void Start () {
	Vector3 xPos = transform.position;		xPos.x = 1.65f;		transform.position = xPos;
	Vector3 yPos = transform.position;		yPos.y = 11.94766f;		transform.position = yPos;
	Vector3 zPos = transform.position;		zPos.z = -6.178497f;		transform.position = zPos;
	
				numberUV = new Vector2[10];
	
				// Each digit glyph is 52 pixels wide on one row at y 60, so digit d starts at x
				// d*52; for example, 7 maps to x 364.
				for ( int i = 0; i < 10; i++ )
		numberUV[i] = spriteManager.PixelCoordToUVCoord( 0 + i * 52, 60);
	
		
				numberSprite = new Sprite[bonusCount.Length];
		
				// One sprite per slot, created hidden; SetBonus fills the slots from the left.
				for ( int i = 0; i < bonusCount.Length; i++ )		{
			numberSprite[i] = spriteManager.AddSprite( bonusCount[i].gameObject, 0.4f, 1f, 0, 60, 52, 60, false );
			spriteManager.MoveToFront( numberSprite[i] );
			numberSprite[i].hidden = true;
		}
				bonusTextSprite = spriteManager.AddSprite( BonusTextPlane.gameObject, 4, 1.3f, 730, 142, 273, 75, true );
		spriteManager.MoveToFront( bonusTextSprite );
		
				plusSprite = spriteManager.AddSprite( plusObject.gameObject, 0.8f, 0.9f, 961, 67, 40, 39, true );
		spriteManager.MoveToFront( plusSprite );
		
		
				
			}

		public virtual void Update () {
		if ( activeUpdate )		{
			localTime += Time.deltaTime;
			
						if ( localTime < 1 )			{
				var pos = transform.position;
				pos.y -= Time.deltaTime * 50;
				transform.position = pos;
				// Falling at 50 units per second from y 11.94766 reaches 2.7 after about 0.18 s,
				// well inside the one-second window, and the object then stays clamped there.
				if ( transform.position.y < 2.7f )				{
					var tPos = transform.position;
					tPos.y = 2.7f;
					transform.position = tPos;
					if ( curBonus >= 200 && comboTextEffectPrefab && comboEffectEnable == false )					{
						comboEffectEnable = true;
						Instantiate( comboTextEffectPrefab, transform.position, Quaternion.identity );
						audio.PlayOneShot(comboTextEffectSound);
					}
				}
			}
			
						if ( localTime > 1.5f )				EndBonusEffect();
		}
	}

		public virtual void SetBonus ( int val ) {
		InitBonus();
		curBonus = val;
		plusSprite.hidden = false;
		string val_str = val.ToString();
		for ( int i = 0; i < bonusCount.Length && i < val_str.Length; i++ )		{
			// Subtracting '0' turns a digit character into its table index; for 250, slots 0 to 2
			// get the UVs of 2, 5 and 0, and digits beyond the slot count are dropped.
			numberSprite[i].lowerLeftUV = numberUV[val_str[i] - '0'];
			numberSprite[i].hidden = false;
		}
		
				// Moving back to the start height restarts the fall for each new bonus.
				Vector3 yPos = transform.position;		yPos.y = 11.94766f;		transform.position = yPos;
		activeUpdate = true;
	}

		public virtual void InitBonus () {
		for ( var i = 0; i < bonusCount.Length; i++ )			numberSprite[i].hidden = true;
		bonusTextSprite.hidden = false;
		comboEffectEnable = false;
		localTime = 0;
	}

		public virtual void EndBonusEffect () {
		activeUpdate = false;
				bonusTextSprite.hidden = true;
		for ( var i = 0; i < bonusCount.Length; i++ )			numberSprite[i].hidden = true;
		
				Vector3 xPos = transform.position;		xPos.x = 1.342201f;		transform.position = xPos;
		Vector3 yPos = transform.position;		yPos.y = 11.94766f;		transform.position = yPos;
		Vector3 zPos = transform.position;		zPos.z = -6.178497f;		transform.position = zPos;
			}
}
