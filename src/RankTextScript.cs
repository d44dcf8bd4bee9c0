/*
 * Shows the player's rank as per-digit sprites, plus the score needed for the next rank. While
 * ranking is inactive, it plays a linking animation instead. Start builds UVs for digits 0–9,
 * creates one hidden digit sprite per RankCount slot and reads the network flag. SetRank and
 * SetNextRankScore change the display only while both activateRank and networkState are true.
 * Update shrinks changed digits back to rest size and shakes the camera as each lands. _SetDisable
 * hides everything when the network drops or ranking is deactivated.
 */
using UnityEngine;

public partial class RankTextScript : MonoBehaviour {
	
	public Texture2D[] linkingTextures;
	public GUITexture linkingObject;
	
	public Transform[] RankCount;
	public Transform RankTextPlane;
	public Transform infinityPlane;
	
	public GUITexture nextRankObject;
	public GUIText nextRankTextObject;
	public GUIText nextRankTextShadowObject;
	public LinkedSpriteManager spriteManager;
	
	private float scaleValue;
	private string val_str;
	private float scaleTemp;
	private CameraShake shakeScript;
	
	private Sprite rankTextSprite;
	private Sprite infinitySprite;
	private Sprite[] numberSprite;
	/// <summary>
	/// These are the lower-left UVs of digit glyphs 0–9, laid out 50 pixels apart along the atlas
	/// row at y 261 and indexed by digit value.
	/// </summary>
	private Vector2[] numberUV;
	
	private int curRank;
	private int curNextScore;
	
	//ネットワーク認証してない場合、管理画面に接続不可の場合は非表示にする
	private bool activateRank;
	private bool networkState;
	
	//回線に接続しなおすまでの間、無駄に処理をかけないように溜め情報を作っとく
	private int linkingObjectIdx;
	private float linkingObjectTime;
	
	// Use this for initialization
	public void Start () {
		Messenger.instance.Listen("network",this);
		
		//まずはUV情報を全部作る
		this.numberUV = new Vector2[10];
		int i;
		for( i=0; i<10; i++ ){
			this.numberUV[i] = this.spriteManager.PixelCoordToUVCoord( 0+(i)*50,261 );
		}
		
		this.numberSprite = new Sprite[this.RankCount.Length];
		for( i=0; i<RankCount.Length; i++ ){
			this.numberSprite[i] = this.spriteManager.AddSprite( this.RankCount[i].gameObject,
	                                 0.3f,
	                                 0.85f,
	                                 0,261,
	                                 50,
	                                 57,
	                                 false
	                                 );
			this.spriteManager.MoveToFront(this.numberSprite[i]);
			this.numberSprite[i].hidden = true;
		}
		this.rankTextSprite = this.spriteManager.AddSprite( this.RankTextPlane.gameObject,
                                 2.8f,
                                 1,
                                 248,305,
                                 150,
                                 44,
                                 true
                                 );
		this.spriteManager.MoveToFront(this.rankTextSprite);
		
		this.infinitySprite = this.spriteManager.AddSprite( this.infinityPlane.gameObject,
                                 2.3f,
                                 1,
                                 0,306,
                                 75,
                                 45,
                                 true
                                 );
		this.spriteManager.MoveToFront(this.infinitySprite);
		
		// This is the rest scale for every digit, taken from the first slot. Changed digits are
		// popped to twice this size.
		this.scaleValue = this.RankCount[0].localScale.y;
		// CameraShake must be on this same GameObject.
		this.shakeScript = (CameraShake)this.GetComponent("CameraShake");
		
		//最初は非表示
		this.rankTextSprite.hidden = true;
		this.infinitySprite.hidden = true;
		this.nextRankTextShadowObject.material.color = new Color(0,0,0,1);
		
		this.nextRankObject.enabled = false;
		this.nextRankTextObject.enabled = false;
		this.nextRankTextShadowObject.enabled = false;
		
		//ネットワーク認証終わるまでは非表示状態を維持
		this.activateRank = false;
		
		//初回起動時にネットと繋がってなかったら最初に次点を取ってこない
		this._NetworkStateChange();
	}
	
	public void _NetworkStateChange(){
		this.networkState = Config.enableNetwork;
		// This only hides the display when offline and never reshows it. Update redraws the
		// display once networkState is true and ranking is active.
		if( !this.networkState )this._SetDisable();
	}
	
	//ネットワークが死んでたりと、ランクのテキストの更新を行わない場合に使う
	//アクティブになったら次点の情報の更新を行う
	public void SetActivateRank(bool flag){
		this.activateRank = flag;
		if(!this.activateRank)this._SetDisable();
	}
	
	public void SetRank(int rank){
		if( this.curRank==rank ||
			!this.activateRank ||
			!this.networkState ) return;
		
		// The previous string decides which digit slots changed and should pop.
		string bakStr = this.val_str;
		this.curRank = rank;
		this.val_str = rank.ToString();
		
		this.rankTextSprite.hidden = false;
		this.nextRankObject.enabled = true;
		this.nextRankTextObject.enabled = true;
		this.nextRankTextShadowObject.enabled = true;
		
		//桁が足りなければ無限大を表示
		bool over = this.val_str.Length > RankCount.Length;
		this.infinitySprite.hidden = !over;
		this.scaleTemp = this.scaleValue*2;
		int i;
		for( i=0; i<RankCount.Length; i++ ){
			if( over || i>=this.val_str.Length ){
				this.numberSprite[i].hidden = true;
				continue;
			}
			// Subtracting '0' turns the character into its digit value, which indexes numberUV.
			this.numberSprite[i].lowerLeftUV = this.numberUV[this.val_str[i]-'0'];
			this.numberSprite[i].hidden = false;
			// Only changed digits pop. Going from 45 to 42 enlarges slot 1 alone, while a change
			// in digit count pops every shown digit.
			if( bakStr==null || bakStr.Length!=this.val_str.Length || bakStr[i]!=this.val_str[i] ){
				this.RankCount[i].localScale = new Vector3(this.scaleTemp,this.scaleTemp,this.RankCount[i].localScale.z);
			}
		}
	}
	
	public void SetNextRankScore(int score){
		//次点との差の更新と
		if( this.curNextScore==score ||
			!this.activateRank ||
			!this.networkState ) return;
		
		this.curNextScore = score;
		this.nextRankTextObject.text = this.curNextScore.ToString();
		this.nextRankTextShadowObject.text = this.curNextScore.ToString();
	}
	
	// Update is called once per frame
	public void Update () {
		if( this.networkState ){
			//ネットワークが死んでない場合
			if( this.activateRank ){
				//アクティブがオン
				if( this.rankTextSprite.hidden==true ){
					// curRank is zeroed so that SetRank's equal-rank early return does not block
					// redrawing the stored rank after the sprites were hidden.
					int bakRank = this.curRank;
					this.curRank=0;
					this.SetRank( bakRank );
				}
				
				int i;
				for( i=0; i<RankCount.Length; i++ ){
					// Digits above rest scale shrink at 30 units per second. Both axes start at
					// the same popped size and shrink together, so they clamp in the same frame
					// and SetShake runs once for each popped digit.
					if( this.RankCount[i].localScale.y > this.scaleValue ){
						Vector3 scale = this.RankCount[i].localScale;
						scale.x -= 30*Time.deltaTime;
						scale.y -= 30*Time.deltaTime;
						this.RankCount[i].localScale = scale;
						
						if( scale.x <= this.scaleValue ){
							scale.x = this.scaleValue;
							this.RankCount[i].localScale = scale;
						
							this.shakeScript.SetShake();
						}
						
						if( scale.y <= this.scaleValue ){
							scale.y = this.scaleValue;
							this.RankCount[i].localScale = scale;
						}
					}
				}
				
				this.linkingObject.enabled=false;
			} else {
				// While inactive, this cycles through the first three linkingTextures, switching
				// every 0.5 s.
				this.linkingObjectTime+=Time.deltaTime;
				if( this.linkingObjectTime>0.5f ){
					this.linkingObjectTime = 0;
					this.linkingObjectIdx++;
					if( this.linkingObjectIdx==3 )this.linkingObjectIdx = 0;
				}
				this.linkingObject.enabled = true;
				this.linkingObject.texture = this.linkingTextures[this.linkingObjectIdx];
			}
		}
	}
	
	public void _SetDisable(){
		this.rankTextSprite.hidden = true;
		this.infinitySprite.hidden = true;
		this.nextRankObject.enabled = false;
		this.nextRankTextObject.enabled = false;
		this.nextRankTextShadowObject.enabled = false;
		int i=0;
		// curRank is left unchanged. The redraw path in Update shows the digits again once ranking
		// is active.
		for( i=0; i<RankCount.Length; i++ )this.numberSprite[i].hidden = true;
		this.linkingObject.enabled = false;
	}
}
