using UnityEngine;


/// <summary>
/// Draws a beam with a LineRenderer from the fire spot to x = 15, plus a pulsing glow. It destroys
/// itself after fading out or once the fire spot is gone.
/// </summary>
[System.Serializable]
public class LaserScript : MonoBehaviour
{
	public float						damageValue;
	
	public GameObject					fireSpot;
	public GameObject					laserGlow;
	
	public bool							status;	
	
	LineRenderer						lineRenderer;
	
	float laserWidth;
	Vector3 glowLocalScale;
	
	float originalSoundVolume;
	bool isSoundUpdate;

	public virtual void Start ()
	{
		Messenger.instance.Listen( "SoundUpdate" , this );
	
		lineRenderer = (LineRenderer)GetComponent("LineRenderer");
		
		// These lookups by name replace whatever was assigned in the inspector.
		fireSpot = GameObject.Find( "FireSpot" );	
		laserGlow = GameObject.Find( "LaserGlowObject" );	
		
		// Init for LineRenderer
		lineRenderer.SetPosition( 0 , new Vector3(15,20,0) );
		// Both ends share one point, so the beam has zero length until the first Update.
		lineRenderer.SetPosition( 1 , new Vector3(15,20,0) );
		
		enabled =true;
		renderer.enabled =true;
		
		laserGlow.renderer.enabled =true;
	}
	
	public virtual void _SoundUpdate()
	{
		originalSoundVolume = Config.sound.soundVolume;
		isSoundUpdate = Config.sound.isSE;
	}
	
	public virtual void Fire( bool bEnable )
	{
		// Settings are re-read on every call. Sound plays only when turning on with sound effects
		// enabled.
		_SoundUpdate();
		
		status =bEnable;
		
		if( bEnable && isSoundUpdate ) {
			audio.volume =originalSoundVolume;
			audio.Play();
		}
	}
	
	public virtual void Update () {
	
		if( enabled ) {
									
			// Para Parent가 없을시 파괴
			if( !fireSpot ) {
				Destroy( gameObject );
				return;
			}
						
			// Move To Para's Fire Spot
			transform.position =fireSpot.transform.position;

			// The beam starts 0.13 below the fire spot and runs horizontally to x = 15.
			lineRenderer.SetPosition( 0 , new Vector3(fireSpot.transform.position.x,fireSpot.transform.position.y-0.13f,0) );
			lineRenderer.SetPosition( 1 , new Vector3(15,fireSpot.transform.position.y-0.13f,0) );
			
			// Glow 크기 설정
			glowLocalScale =laserGlow.transform.localScale;
			
			// Param 값에 따라 레이저와 광선 존재 여부 결정
			if( status ) {
				// 생성
				
				// 없었던 혹은 줄었던 레이저를 생성 혹은 증가
				laserWidth +=Time.deltaTime*5;	
				
				// 레이저 광선 생성 혹은 증가	
				glowLocalScale.x+=Time.deltaTime*5;
				glowLocalScale.z+=Time.deltaTime*5;
				
				// Past 2.0 the width pulses between 2 and 2.5 as |sin(20t)| * 0.5 + 2. The glow's
				// x and z do the same between 1.5 and 2.
				if( laserWidth > 2.0f ) {
					 // 광선 움직임 처리
					 laserWidth =Mathf.Abs( Mathf.Sin(Time.time*20)*0.5f ) + 2;
				}		
				if( glowLocalScale.x >1.5f ) {
					
					// 광선 움직임 처리
					glowLocalScale.x =Mathf.Abs( Mathf.Sin(Time.time*20)*0.5f ) + 1.5f;
				}
				if( glowLocalScale.z >1.5f ) {
					
					// 광선 움직임 처리
					glowLocalScale.z =Mathf.Abs( Mathf.Sin(Time.time*20)*0.5f ) + 1.5f;
				}
			} else {
				// 삭제
				
				// Audio Offset
				audio.volume -= Time.deltaTime;
				if( audio.volume < 0 )
					audio.volume = 0;
				
				// 레이저 소멸				
				laserWidth -=Time.deltaTime*8;		
				
				// 레이저 광선 소멸
				glowLocalScale.x-=Time.deltaTime*3;
				glowLocalScale.z-=Time.deltaTime*3;
				
				// From full size, the width (8 per second, up to 2.5) bottoms out in about 0.31 s,
				// before the glow (3 per second, from up to 2 down to 0.25, about 0.58 s), which
				// is what triggers destruction.
				if( laserWidth < 0.001f )
					laserWidth =0.001f;
				if( glowLocalScale.x < 0.25f ) 
					glowLocalScale.x =0.25f;
				if( glowLocalScale.z < 0.25f ) 
					glowLocalScale.z =0.25f;
				
				// 소멸하면 자기 자신 파괴
				if( glowLocalScale.x ==0.25f ) {				
					laserGlow.renderer.enabled =false;
					Destroy( gameObject );		
					return;							
				}
			}
	
			// 변경된 내역을 실제 오브젝트에 적용시킴
			laserGlow.transform.localScale =glowLocalScale;

			lineRenderer.SetWidth( laserWidth , laserWidth );
		}
	}
	
	/// <summary>
	/// This runs every physics step while overlapping, so damage per second depends on the fixed
	/// timestep.
	/// </summary>
	public virtual void OnTriggerStay( Collider other ) {
		if( other.gameObject.tag=="Obstacle" ) {
			other.transform.SendMessage( "SetDamage" , damageValue );
		}
	}
}
