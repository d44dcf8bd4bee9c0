/*
 * Drives a flame particle effect and the star and circle child effects linked to it, applying
 * SetEnable, SetAccel and SetDestroy to its own emitter and forwarding them to both children.
 * Start must run first, since it fetches the emitter, the child scripts, the rocket and pause
 * objects and, when gageAccelEnable is set, the booster collider scripts. Each frame, Update eases
 * emission toward a range picked by the flags: accelerating or idle, enabled or fading, or
 * shrinking away before the object destroys itself. SetAccel also fades the attached audio in or
 * out, using the settings that _SoundUpdate copies from Config.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class FlameEffectScript : MonoBehaviour
{
	/// <summary>
	/// Set by SetDestroy and never cleared, so once true Update keeps shrinking sizes and emission
	/// until the object destroys itself.
	/// </summary>
	bool								selfDestroy;
	bool								isAccel;
	
	ParticleEmitter						particle;
	ParticleAnimator					particleAnim;
	ParticleRenderer					particleRenderer;
	
	public Transform					starParticle;
	public Transform					circleParticle;
	
	public Transform					boosterCol1;
	public Transform					boosterCol2;
	BoosterColliderScript				boosterCol1Script;
	BoosterColliderScript				boosterCol2Script;

	public bool							gageAccelEnable;	
	public int							minEmissionCount;
	public int							maxEmissionCount;	
	public int							minEmissionCountWhenIdle;
	public int							maxEmissionCountWhenIdle;	
	
	public bool							AccelEnableWhenStart;
	public int							minEmissionWhenEnabled;
	public int							maxEmissionWhenEnabled;	
	
	int curMinEmission;
	int curMaxEmission;
	
	/// <summary>
	/// Used only when AccelEnableWhenStart is set. While it is true, Update ramps emission up;
	/// while it is false, Update ramps emission down to zero.
	/// </summary>
	bool								bEnable;
	
	FlameEffect_StarScript				starParticleScript;
	FlameEffect_CircleScript			circleParticleScript;
	
	float originalSoundVolume;
	bool isSoundUpdate;
	
	/// <summary>
	/// Fade factor, kept between 0 and 1, that scales the audio volume in SetAccel.
	/// </summary>
	float audioVolumeOffset;
	/// <summary>
	/// Accumulates deltaTime across SetAccel calls, and the volume changes only once it passes 0.1
	/// s.
	/// </summary>
	float audioControlCoolTime;
	
	RocketControlScript charaObjectScript;
	Behaviour gamePauseBehaviour;

	public virtual IEnumerator Start ()
	{
		Messenger.instance.Listen( "SoundUpdate" , this );
		
		particle		= (ParticleEmitter)transform.GetComponent("ParticleEmitter");
		particleAnim	= (ParticleAnimator)transform.GetComponent("ParticleAnimator");
		particleRenderer= (ParticleRenderer)transform.GetComponent("ParticleRenderer");

		starParticleScript		=(FlameEffect_StarScript)starParticle.GetComponent("FlameEffect_StarScript");
		circleParticleScript	=(FlameEffect_CircleScript)circleParticle.GetComponent("FlameEffect_CircleScript");
		
		charaObjectScript = (RocketControlScript)FindObjectOfType(typeof(RocketControlScript));
		gamePauseBehaviour = (Behaviour)FindObjectOfType(typeof(GamePauseScript));
		
		// The booster scripts are looked up only in this mode, and Update checks them for null
		// before toggling them.
		if( gageAccelEnable ) {
			boosterCol1Script = (BoosterColliderScript)boosterCol1.GetComponent("BoosterColliderScript");
			boosterCol2Script = (BoosterColliderScript)boosterCol2.GetComponent("BoosterColliderScript");
		}
		
		_SoundUpdate();
		
		// Volume AutoFader. Because audio source play Immediately when instantiate.
		if( audio ) {
			yield return new WaitForSeconds(0.07f);
			audio.volume =0;
		}
	}
	
	public virtual void _SoundUpdate()
	{
		originalSoundVolume = Config.sound.soundVolume;
		isSoundUpdate = Config.sound.isSE;
	}
	
	public virtual void SetDestroy()
	{
		selfDestroy=true;
		starParticleScript.SetDestroy();
		circleParticleScript.SetDestroy();
	}

	public virtual void SetEnable( bool val )
	{
		starParticleScript.SetEnable(val);
		circleParticleScript.SetEnable(val);
		
		if( AccelEnableWhenStart ) {
			
			// Disabling only clears bEnable. Emission stays on, and Update ramps it down at 50 per
			// second, turning off emit and the renderer once both rates reach 0.
			bEnable	=val;
			
			if( val ) {
				particle.emit			=val;
				renderer.enabled		=val;
				
				// Init
				curMinEmission=0;
				curMaxEmission=0;
			}
				
		} else {
			particle.emit			=val;
			renderer.enabled		=val;
		}
	}

	public virtual void SetAccel( bool val )
	{
		isAccel =val;

		starParticleScript.SetAccel(val);
		circleParticleScript.SetAccel(val);
		
		// Sound Control
		audioControlCoolTime +=Time.deltaTime;
		// The cooldown advances only while SetAccel is being called, and each step uses one
		// frame's deltaTime, not the 0.1 s elapsed. At deltaTime 0.02 the offset rises by 0.46 per
		// step and hits its clamp of 1 on the third step, giving a volume of
		// originalSoundVolume*0.6.
		if( audioControlCoolTime > 0.1f ) {
			
			audioControlCoolTime =0;
			
			if( isSoundUpdate ) {
				
				if( isAccel ) {
					audioVolumeOffset +=Time.deltaTime*23;
					if( audioVolumeOffset > 1 )
						audioVolumeOffset =1;
			
					audio.volume =originalSoundVolume*audioVolumeOffset*0.6f;
					if( !audio.isPlaying )
						audio.Play();
					
				} else {
					
					// Fading out is slower: at deltaTime 0.02 each step lowers the offset by 0.3,
					// so a full offset reaches 0 on the fourth step.
					audioVolumeOffset -=Time.deltaTime*15;
					if( audioVolumeOffset < 0 )
						audioVolumeOffset =0;
			
					audio.volume =originalSoundVolume*audioVolumeOffset*0.6f;
				}
				
			}
		}
	}

	public virtual void Update() {
		if( selfDestroy ) {
			if( particle ) {
				particle.minSize =particle.minSize-50*Time.deltaTime;
				particle.maxSize =particle.maxSize-50*Time.deltaTime;
				particle.minEmission =particle.minEmission-50*Time.deltaTime;
				particle.maxEmission =particle.maxEmission-50*Time.deltaTime;
				
				// Sizes are floored at 0.001 rather than 0, and that exact value is what the
				// destroy check below waits for.
				if( particle.minSize < 0.01f )
					particle.minSize =0.001f;
				if( particle.maxSize < 0.01f )
					particle.maxSize =0.001f;
				
				if( particle.minEmission < 0 )
					particle.minEmission =0;
				if( particle.maxEmission < 0 )
					particle.maxEmission =0;
			}
					
			if( particle.minSize ==0.001f && particle.maxSize ==0.001f && particle.minEmission ==0 && particle.maxEmission ==0 )
				Destroy( gameObject );
		}

		if( gageAccelEnable ) {
			
			// Booster Collider 제어
			if( boosterCol1Script )	boosterCol1Script.enabled =isAccel;
			if( boosterCol2Script )	boosterCol2Script.enabled =isAccel;
			
			if( !isAccel ) {
				// When idle, rates fall at 150 per second but never below the idle counts. A rate
				// already under its idle count is raised to it at once.
				particle.minEmission =particle.minEmission - 150*Time.deltaTime;
				particle.maxEmission =particle.maxEmission - 150*Time.deltaTime;
				
				if( particle.minEmission < minEmissionCountWhenIdle )
					particle.minEmission =minEmissionCountWhenIdle;
				if( particle.maxEmission < maxEmissionCountWhenIdle )
					particle.maxEmission =maxEmissionCountWhenIdle;
			} else {
				// When accelerating, rates climb at 800 per second up to minEmissionCount and
				// maxEmissionCount. Going from an idle 10 to a cap of 100 takes about 0.11 s.
				particle.minEmission =particle.minEmission + 800*Time.deltaTime;
				particle.maxEmission =particle.maxEmission + 800*Time.deltaTime;		
				
				if( particle.minEmission > minEmissionCount )
					particle.minEmission=minEmissionCount;
				if( particle.maxEmission > maxEmissionCount )
					particle.maxEmission=maxEmissionCount;
			}
					
			// 게임 오버 조건
			if( charaObjectScript.property.lifeCount <=0 || gamePauseBehaviour.enabled ) {
				if( audio )
					audio.volume =0;
			}
		}
		
		if( AccelEnableWhenStart ) {
			
			if( bEnable ) {
				// Enabled rates rise at 50 per second up to the enabled caps, so going from 0 to
				// 20 takes 0.4 s.
				particle.minEmission =particle.minEmission + 50*Time.deltaTime;
				particle.maxEmission =particle.maxEmission + 50*Time.deltaTime;		
			
				if( particle.minEmission > minEmissionWhenEnabled )
					particle.minEmission=minEmissionWhenEnabled;
				if( particle.maxEmission > maxEmissionWhenEnabled )
					particle.maxEmission=maxEmissionWhenEnabled;

			} else {
				particle.minEmission =particle.minEmission - 50*Time.deltaTime;
				particle.maxEmission =particle.maxEmission - 50*Time.deltaTime;
				
				if( particle.minEmission < 0 )
					particle.minEmission =0;
				if( particle.maxEmission < 0 )
					particle.maxEmission =0;				

				// 이펙트 처리 완료!
				if( particle.minEmission ==0 && particle.maxEmission ==0 ) {
					particle.emit =false;
					renderer.enabled =false;
				}
			}
		}
	}
}
