/*
 * Runs a secondary flame particle emitter that FlameEffectScript drives through SetEnable,
 * SetAccel and SetDestroy. Start must run before those calls, because it fetches the
 * ParticleEmitter they use. Update then eases emission toward the range chosen by the flags:
 * accelerating or idle when gageAccelEnable is set, enabled or fading when AccelEnableWhenStart is
 * set, and shrinking to nothing after SetDestroy, which ends by destroying the game object. It has
 * no audio or booster handling of its own.
 */
using UnityEngine;


[System.Serializable]
public class FlameEffect_CircleScript : MonoBehaviour
{
	/// <summary>
	/// Set only by SetDestroy and never cleared, so the shrink in Update continues until the object
	/// is destroyed.
	/// </summary>
	bool								selfDestroy;
	bool								isAccel;
	
	ParticleEmitter						particle;
	ParticleAnimator					particleAnim;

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
	
	bool								bEnable;


	public virtual void Start ()
	{
		particle		= (ParticleEmitter)transform.GetComponent("ParticleEmitter");
		particleAnim	= (ParticleAnimator)transform.GetComponent("ParticleAnimator");
	}
	
	public virtual void SetDestroy()
	{
		selfDestroy=true;
	}

	public virtual void SetEnable( bool val )
	{
		if( AccelEnableWhenStart ) {
			
			// With AccelEnableWhenStart set, false only clears bEnable. Update then ramps emission
			// down at 50 per second and hides the effect once both rates hit 0.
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
		// Update reads this each frame when gageAccelEnable is set.
		isAccel =val;
		
	}


	public virtual void Update() {
		if( selfDestroy ) {
			if( particle ) {
				particle.minSize =particle.minSize-50*Time.deltaTime;
				particle.maxSize =particle.maxSize-50*Time.deltaTime;
				particle.minEmission =particle.minEmission-50*Time.deltaTime;
				particle.maxEmission =particle.maxEmission-50*Time.deltaTime;
				
				if( particle.minSize < 0.01f )
					particle.minSize =0.001f;
				if( particle.maxSize < 0.01f )
					particle.maxSize =0.001f;
				
				if( particle.minEmission < 0 )
					particle.minEmission =0;
				if( particle.maxEmission < 0 )
					particle.maxEmission =0;
			}
					
			// The object is destroyed only when every value sits at its floor. A size still above
			// 0.01 keeps shrinking at 50 per second; for example, 2.0 needs about 0.04 s.
			if( particle.minSize ==0.001f && particle.maxSize ==0.001f && particle.minEmission ==0 && particle.maxEmission ==0 )
				Destroy( gameObject );
		}

		if( gageAccelEnable ) {
			if( !isAccel ) {
				particle.minEmission =particle.minEmission - 150*Time.deltaTime;
				particle.maxEmission =particle.maxEmission - 150*Time.deltaTime;
				
				// Idle floor: a rate below the idle count jumps straight to it instead of easing.
				if( particle.minEmission < minEmissionCountWhenIdle )
					particle.minEmission =minEmissionCountWhenIdle;
				if( particle.maxEmission < maxEmissionCountWhenIdle )
					particle.maxEmission =maxEmissionCountWhenIdle;
			} else {
				particle.minEmission =particle.minEmission + 800*Time.deltaTime;
				particle.maxEmission =particle.maxEmission + 800*Time.deltaTime;		
				
				if( particle.minEmission > minEmissionCount )
					particle.minEmission=minEmissionCount;
				if( particle.maxEmission > maxEmissionCount )
					particle.maxEmission=maxEmissionCount;
			}
		}
		
		if( AccelEnableWhenStart ) {
			
			if( bEnable ) {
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
