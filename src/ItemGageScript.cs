/*
 * Shows a countdown gauge for a timed item, with an icon chosen by item type. SetGage makes the
 * gauge visible and starts the timer at the given number of seconds. Update subtracts frame time
 * and redraws the bar about ten times a second until the timer runs out, then hides the gauge.
 * Start must run before SetGage, because it creates the sprites that SetEnable shows and hides.
 * _BannerEnable and _BannerDisable move the gauge and icon between two fixed heights.
 */
using UnityEngine;

public class ItemGageScript : MonoBehaviour {
	
	public LinkedSpriteManager spriteManager;
	
	public Transform itemGageBG;
	public Transform itemGageBar;
	
	public GUITexture itemMark;
	public Texture2D[] itemMarkTextures;
	
	private float gageWidth;
	private float gageHeight;
	
	private Sprite bgSprite;
	private Sprite barSprite;
	private Sprite barSpriteFULL;
	private Sprite carrotSprite;
	
	private Color gageBarColor;
	private float lifeDisplayValue;
	
	private float localTime;
	private float boosterCalcCoolTime;
	private float iAdCheckTime;
	
	private RocketControlScript	charaObjectScript;
	private Behaviour gamePauseBehaviour;
	
	private float maxVal;
	private float curVal;
	
	
	public ItemGageScript(){
		this.gageWidth = 8;
		this.gageHeight = 1.8f;
	}
	
	// Use this for initializationA
	public void Start () {
		Messenger.instance.Listen("banner",this);
		
		this.charaObjectScript = (RocketControlScript)FindObjectOfType( typeof(RocketControlScript) );
		this.gamePauseBehaviour = (Behaviour)FindObjectOfType( typeof(GamePauseScript) );
		// Add sprites
		this.bgSprite = this.spriteManager.AddSprite( this.itemGageBG.gameObject,
                                 this.gageWidth,
                                 this.gageHeight,
                                 0,				// pixel coord x
                                 694,			// pixel coord y
                                 327,				// width in pixels
                                 70,				// height in pixels
                                 true
                                 );
		this.spriteManager.MoveToFront(this.bgSprite);
		
		// Add sprites
		this.barSprite = this.spriteManager.AddSprite( this.itemGageBar.gameObject,
                                 this.gageWidth,
                                 this.gageHeight,
                                 327,				// pixel coord x
                                 694,			// pixel coord y
                                 327,				// width in pixels
                                 70,				// height in pixels
                                 true
                                 );
		this.spriteManager.MoveToFront(this.barSprite);
		
		// This is the same height that _BannerDisable restores, so the gauge starts in its lower
		// position.
		float posY = -6.421239f;
		Vector3 localPos = this.transform.position;
		localPos.y = posY;
		this.transform.position = localPos;
		
		// Disabling the component also stops Update, so the timer does not run before SetGage sets
		// maxVal.
		this.SetEnable(false);
	}

	public void _BannerEnable(){
		float posY = -4.12265f;
		Vector3 localPos = this.transform.position;
		localPos.y = posY;
		this.transform.position = localPos;
		posY = 0.17f;
		localPos= this.itemMark.transform.position;
		localPos.y = posY;
		this.itemMark.transform.position = localPos;
	}
	
	public void _BannerDisable(){
		float posY = -6.421239f;
		Vector3 localPos = this.transform.position;
		localPos.y = posY;
		this.transform.position = localPos;
		posY = 0.078f;
		localPos= this.itemMark.transform.position;
		localPos.y = posY;
		this.itemMark.transform.position = localPos;
	}
	
	/// <summary>
	/// val is a duration in seconds, because Update subtracts Time.deltaTime from curVal. type
	/// indexes itemMarkTextures.
	/// </summary>
	public void SetGage(float val,int type){
		this.SetEnable(true);

		this.maxVal = val;
		this.curVal = val;
		
		this.itemMark.texture = this.itemMarkTextures[ type ];
	}
	
	public void SetEnable(bool val){
		// This is the MonoBehaviour flag, so Update turns on and off together with the sprites and
		// the icon.
		this.enabled = val;
		this.itemMark.enabled = val;
		if( val ){
			this.spriteManager.ShowSprite(this.bgSprite);
			this.spriteManager.ShowSprite(this.barSprite);
		} else {
			this.spriteManager.HideSprite(this.bgSprite);
			this.spriteManager.HideSprite(this.barSprite);
		}
	}
	
	// Update is called once per frame
	public void Update () {
		this.boosterCalcCoolTime+=Time.deltaTime;
		this.curVal-=Time.deltaTime;
		// When the timer runs out, the gauge hides itself and stops updating until the next
		// SetGage.
		if( this.curVal<0 ){
			this.SetEnable(false);
			this.curVal=0.0f;
		}
		
		// The redraw runs at most once per 0.1 s, so the bar shrinks in steps.
		if( this.boosterCalcCoolTime>0.1f ){
			this.boosterCalcCoolTime = 0;
			
			float calcedVal = this.curVal/this.maxVal;
			// The bar shrinks toward its right end. Example: maxVal 10 and curVal 5 give fraction
			// 0.5, size 4 and offset +2. The lower-left UV sits at pixel x 490 with UV width 163,
			// so only the right half of the bar texture shows.
			this.barSprite.offset = new Vector3( this.gageWidth*(1.0f-calcedVal)*0.5f,0,0 );
			this.barSprite.lowerLeftUV = this.spriteManager.PixelCoordToUVCoord( (int)(327+327*(1.0f-calcedVal)),694 );
			this.barSprite.SetSizeXY( this.gageWidth*calcedVal,this.gageHeight );
			this.barSprite.uvDimensions = this.spriteManager.PixelSpaceToUVSpace( (int)(327*calcedVal),70 );
		}
	}
}
