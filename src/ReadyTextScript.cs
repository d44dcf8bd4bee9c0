/*
 * Shows a ready text sprite once. Start creates it hidden, Set shows it, and Update hides it and
 * destroys this GameObject two seconds after it appears.
 */
using UnityEngine;

public class ReadyTextScript : MonoBehaviour {
	
	public LinkedSpriteManager spriteManager;
	
	public Transform textObject;
	
	private Sprite textSprite;
	
	private float localTime;
	private float alpha;
	
	public ReadyTextScript(){
		this.alpha = 1;
	}
	
	// Use this for initialization
	public void Start () {
		
		this.textSprite = this.spriteManager.AddSprite( this.textObject.gameObject,
                                 5.4f,
                                 1.9f,
                                 480,361,
                                 300,
                                 85,
                                 true
                                 );
		this.spriteManager.MoveToFront(this.textSprite);
		
		this.spriteManager.HideSprite(this.textSprite);
	}
	
	public void Set(){
		this.spriteManager.ShowSprite( this.textSprite );
	}
	
	// Update is called once per frame
	public void Update () {
		// The timer only runs while the sprite is visible, so nothing happens before Set is
		// called.
		if( !this.textSprite.hidden ){
			this.localTime+=Time.deltaTime;
			
			if( this.localTime>2.0f ){
				this.spriteManager.HideSprite( this.textSprite );
				
				this.localTime = 0;
				// Destroying the GameObject removes this component too, so the sequence cannot
				// repeat.
				UnityEngine.Object.Destroy( this.gameObject );
			}
		}
	}
}
