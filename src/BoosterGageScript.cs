/*
 * Draws the booster gauge as LinkedSpriteManager sprites: a background, a bar whose width follows
 * GameGlobal.boosterGage over maxBoosterGage, a blinking full-bar overlay and a carrot icon. The
 * bar is recalculated at most every 0.4 seconds, while the full-gauge effects run every frame.
 * When the gauge is exactly full, a press on the gauge, the x key or the right mouse button
 * creates a MessageBoosterStart, provided the rocket has lives left and the pause script is not
 * enabled. The banner handlers move the gauge and its touch area between two fixed heights.
 */
using UnityEngine;

[System.Serializable]
public class BoosterGageScript : MonoBehaviour {
	public LinkedSpriteManager spriteManager;
	
	public Transform hpGageBG;
	public Transform hpGageBar;
	public Transform hpGageBarFULL;
	public Transform hpCarrot;
	public GUITexture gageTouchObject;
	
	private float gageWidth = 8.0f;
	private float gageHeight = 1.8f;
	
	private Sprite bgSprite;
	private Sprite barSprite;
	private Sprite barSpriteFULL;
	private Sprite carrotSprite;
	
	private Color gageBarColor;
	
	private float lifeDisplayValue;
	
	private float localTime;
	private float boosterCalcCoolTime;

	private RocketControlScript charaObjectScript;
	
	private Behaviour gamePauseBehaviour;

	// Use this for initialization
	public virtual void  Start (){
		Messenger.instance.Listen("banner", this);
		
		charaObjectScript = (RocketControlScript)FindObjectOfType(typeof(RocketControlScript));
		
		gamePauseBehaviour = FindObjectOfType(typeof(GamePauseScript)) as Behaviour;
		
		bgSprite = spriteManager.AddSprite(hpGageBG.gameObject, gageWidth, gageHeight, 0, 624, 327, 70, true);
		spriteManager.MoveToFront(bgSprite);
		barSprite = spriteManager.AddSprite(hpGageBar.gameObject, gageWidth, gageHeight, 327, 624, 327, 70, true);
		spriteManager.MoveToFront(barSprite);
		spriteManager.HideSprite(barSprite);
		
		barSpriteFULL = spriteManager.AddSprite(hpGageBarFULL.gameObject, gageWidth, gageHeight, 654, 624, 327, 70, true);
		spriteManager.MoveToFront(barSpriteFULL);
		spriteManager.HideSprite(barSpriteFULL);
		
		carrotSprite = spriteManager.AddSprite(hpCarrot.gameObject, 2.1f, 2.4f, 780, 366, 95, 124, true);
		spriteManager.MoveToFront(carrotSprite);

		Vector3 pos = transform.position;
		pos.y = -6.421239f;
		transform.position = pos;
		Vector3 touchPos = gageTouchObject.transform.position;
		touchPos.y = 0.08264875f;
		gageTouchObject.transform.position = touchPos;
	}
	
	/// <summary>
	/// Raises the gauge and its touch area; _BannerDisable puts them back at the same heights Start
	/// uses.
	/// </summary>
	public virtual void  _BannerEnable (){
		Vector3 pos = transform.position;
		pos.y = -4.12265f;
		transform.position = pos;
		Vector3 touchPos = gageTouchObject.transform.position;
		touchPos.y = 0.1899791f;
		gageTouchObject.transform.position = touchPos;
	}
	
	public virtual void  _BannerDisable (){
		Vector3 pos = transform.position;
		pos.y = -6.421239f;
		transform.position = pos;
		Vector3 touchPos = gageTouchObject.transform.position;
		touchPos.y = 0.08264875f;
		gageTouchObject.transform.position = touchPos;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		
		boosterCalcCoolTime += Time.deltaTime;
		if(boosterCalcCoolTime > 0.4f){
			boosterCalcCoolTime = 0;
			
			// calc is the filled fraction of the gauge, 1 when full.
			var calc = GameGlobal.boosterGage/GameGlobal.maxBoosterGage;
			
			// Shrinking the width alone would keep the bar centred, so it is also shifted left by
			// half the lost width to keep its left edge fixed; for calc 0.5 the width is 4 and the
			// offset is -2.
			barSprite.offset = new Vector3( -(gageWidth * (1.0f-calc)) * 0.5f , 0, 0);
			barSprite.SetSizeXY(gageWidth * calc, gageHeight);
			// The texture width shrinks by the same fraction as the sprite, from 327 pixels at
			// full.
			barSprite.uvDimensions = spriteManager.PixelSpaceToUVSpace((int)(327 * calc), 70);
		}
		
		if(GameGlobal.boosterGage == GameGlobal.maxBoosterGage){
			// |sin(5t)| + 0.2 runs from 0.2 to 1.2 and is clamped to 0.8..1.2, so the carrot
			// pulses and rests at 0.8 scale while |sin| is below 0.6.
			var carrotSizeChange = Mathf.Clamp(Mathf.Abs(Mathf.Sin(Time.timeSinceLevelLoad*5))+0.2f, 0.8f, 1.2f);
			carrotSprite.SetSizeXY(2.2f*carrotSizeChange, 2.8f*carrotSizeChange);
			
			localTime += Time.deltaTime;
			// Flips the full-bar overlay every quarter second so it blinks while the gauge stays
			// full.
			if(localTime > 0.25f){
				if(barSpriteFULL.hidden)
					barSpriteFULL.hidden = false;
				else
					barSpriteFULL.hidden = true;

				localTime = 0;
			}
			
			if((Input.GetButtonDown("Fire1") || Input.GetKeyDown("x") || Input.GetMouseButtonDown(1)) && (gageTouchObject.HitTest(Input.mousePosition) || Input.GetKeyDown("x") || Input.GetMouseButtonDown(1))){
				if(charaObjectScript.property.lifeCount > 0 && !gamePauseBehaviour.enabled)
					new MessageBoosterStart();
			}
		}
		else{
			// Below full, the carrot returns to its base size and the overlay stays hidden.
			carrotSprite.SetSizeXY(2.1f, 2.4f);
			spriteManager.HideSprite(barSpriteFULL);
		}
	}
}
