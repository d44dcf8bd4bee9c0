/*
 * Plays a high-score banner animation and a timed burst of particle prefabs with sound.
 * StartEffect shows the renderer, resets the counters and starts "HighScoreAnim". Update then
 * counts endTime down from 2.3 s and spawns the first particle about 0.55 s in. It spawns one more
 * every particleIntervalTime until each entry in particles has been used once, and hides the
 * renderer when endTime passes zero.
 */
using UnityEngine;

public class HighScoreTextScript : MonoBehaviour {
	
	public float particleIntervalTime;
	public Transform[] particles;
	public Vector2 location_TopLeft;
	public Vector2 location_BottomLight;
	
	public AudioClip audioClip;
	
	private float endTime;
	private bool bEnable;
	
	private bool particleEvent;
	private int particleIdx;
	private float localTime;
		
	public HighScoreTextScript(){
		this.endTime = 2.33f;
	}
	
	// Use this for initializationA
	public void Start () {
		this.renderer.enabled=false;
		
	}
		
	public void StartEffect(){
		this.renderer.enabled=true;
		
		this.bEnable = true;
		this.particleEvent = false;
		this.particleIdx = 0;
		this.localTime = 0;
		this.endTime = 2.3f;
		
		this.animation.Play("HighScoreAnim");
	}
	
	// Update is called once per frame
	public void Update () {
		this.endTime-=Time.deltaTime;
		if( this.bEnable && this.endTime<0.75f+1.0f ){
			this.bEnable=false;
			
			//イベント通知
			this.particleEvent = true;
			this.StartParticleEffect();
			this.particleIdx++;
		}
		
		if( this.particleEvent && this.particleIdx<this.particles.Length ){
			this.localTime+=Time.deltaTime;
			if( this.localTime>this.particleIntervalTime ){
				this.localTime=0;
				this.StartParticleEffect();
				this.particleIdx++;
			}
		}
		
		if( this.endTime<0 ){
			this.renderer.enabled = false;
		}
	}
	
	public void StartParticleEffect(){
		// The spawn point is random within the rectangle between the two corner vectors, and z is
		// kept from this object.
		float posX = Random.Range( this.location_TopLeft.x,this.location_BottomLight.x );
		float posY = Random.Range( this.location_TopLeft.y,this.location_BottomLight.y );
		float posZ = this.transform.position.z;
		
		Object.Instantiate( this.particles[this.particleIdx],
							new Vector3(posX,posY,posZ),
							Quaternion.identity
							);
		this.audio.PlayOneShot( this.audioClip,Config.sound.soundVolume*5 );
	}
}
