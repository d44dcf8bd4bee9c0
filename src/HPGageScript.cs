/*
 * Draws a health bar from three atlas sprites and eases it toward the rocket's life. Start finds
 * the scene's RocketControlScript and registers background, bar and label sprites with the shared
 * LinkedSpriteManager. Update reads property.lifeCount each frame, moves a separate displayed
 * value toward it, and resizes the bar sprite and its UV width to match.
 */
using UnityEngine;

public class HPGageScript : MonoBehaviour {
	
	public LinkedSpriteManager spriteManager;
	
	public Transform hpGageBG;
	public Transform hpGageBar;
	public Transform hpGageText;
	
	private Sprite bgSprite;
	private Sprite barSprite;
	private Sprite textSprite;
	
	private Color gageBarColor;
	private float lifeDisplayValue;
	
	private float gageWidth;
	private float gageHeight;
	
	//面倒なので直接rocketオブジェクトの変数を参照してます
	private RocketControlScript	charaObjectScript;
	
	public HPGageScript(){
		this.gageWidth = 6.0f;
		this.gageHeight = 1.0f;
	}
	
	// Use this for initialization
	public void Start () {
		
		//面倒なので直接rocketオブジェクトの変数を参照してます
		this.charaObjectScript = (RocketControlScript)FindObjectOfType( typeof(RocketControlScript) );
		
		// The background and bar use same-sized 254x33 pixel rectangles from the atlas, at x 76
		// and x 330.
		this.bgSprite = this.spriteManager.AddSprite( this.hpGageBG.gameObject,
                                 this.gageWidth,
                                 this.gageHeight,
                                 76,				// pixel coord x
                                 541,			// pixel coord y
                                 254,				// width in pixels
                                 33,				// height in pixels
                                 true
                                 );
		this.spriteManager.MoveToFront(this.bgSprite);
		
		this.barSprite = this.spriteManager.AddSprite( this.hpGageBar.gameObject,
                                 this.gageWidth,
                                 this.gageHeight,
                                 330,				// pixel coord x
                                 541,			// pixel coord y
                                 254,				// width in pixels
                                 33,				// height in pixels
                                 true
                                 );
		this.spriteManager.MoveToFront(this.barSprite);
		
		this.textSprite = this.spriteManager.AddSprite( this.hpGageText.gameObject,
                                 1.7f,
                                 1.1f,
                                 0,				// pixel coord x
                                 554,			// pixel coord y
                                 76,				// width in pixels
                                 46,				// height in pixels
                                 true
                                 );
		this.spriteManager.MoveToFront(this.textSprite);		
	}
	
	// Update is called once per frame
	public void Update () {		
		//ライフが30未満だと警告色みたいに
		if( this.charaObjectScript.property.lifeCount<30 ){
			// The absolute sine of time times ten cycles about three times a second, so the bar
			// pulses from white to pure red while life is below 30.
			float sinVal = Mathf.Abs( Mathf.Sin(Time.timeSinceLevelLoad*10));
			
			this.barSprite.SetColor( new Color(1,sinVal,sinVal,1) );
		}
		//表示用値を現在のライフまで近づける（同じなら何もしない）
		if( this.charaObjectScript.property.lifeCount==this.lifeDisplayValue ) return;
		
		if( this.charaObjectScript.property.lifeCount> this.lifeDisplayValue ){
			// The displayed value moves 100 units per second. It starts at 0, so the bar fills up
			// from empty after the level loads.
			this.lifeDisplayValue += 100 * Time.deltaTime;
			
			this.barSprite.SetColor( new Color(1,1,1,1) );
			
			if( this.lifeDisplayValue> this.charaObjectScript.property.lifeCount ){
				this.lifeDisplayValue = this.charaObjectScript.property.lifeCount;
			}
		} else if( this.charaObjectScript.property.lifeCount< this.lifeDisplayValue ){
			// Example: with display 80, life 50 and 0.016 s frames, the value drops 1.6 per frame
			// and reaches 50 in about 0.3 s. The clamp below then snaps it to 50 and restores
			// white.
			this.lifeDisplayValue -= 100 * Time.deltaTime;
			
			this.barSprite.SetColor( new Color(1,0,0,1) );
			
			if( this.lifeDisplayValue< this.charaObjectScript.property.lifeCount ){
				this.lifeDisplayValue = this.charaObjectScript.property.lifeCount;
				this.barSprite.SetColor( new Color(1,1,1,1) );
			}
		}
		if( this.lifeDisplayValue<0 )
			this.lifeDisplayValue = 0;
		
		float calcedVal = this.lifeDisplayValue/GameGlobal.maxHPGage;
		// With width 6 and displayed life at half of GameGlobal.maxHPGage, the bar is 3 wide and
		// offset by -1.5. It shows 127 of the 254 texture pixels from the unchanged lower-left UV,
		// so the texture is cropped rather than squeezed.
		this.barSprite.offset = new Vector3( -(this.gageWidth*(1.0f-calcedVal))*0.5f,0,0 );
		this.barSprite.SetSizeXY( this.gageWidth*calcedVal,this.gageHeight );
		this.barSprite.uvDimensions = this.spriteManager.PixelSpaceToUVSpace( (int)(254*calcedVal),33 );
	}
	
}
