/*
 * Switches the snow particles' animator force between a gentle fall and a strong diagonal sweep,
 * depending on GameGlobal.speed, which is checked every frame.
 */
using UnityEngine;


[System.Serializable]
public class SnowEffectScript : MonoBehaviour
{
	// Certain Particles
	ParticleEmitter						particle;
	ParticleAnimator					particleAnim;
	ParticleRenderer					particleRenderer;
	
	// Main Scripts
	RocketControlScript charaObjectScript;

	public virtual void Start ()
	{
		particle		= (ParticleEmitter)transform.GetComponent("ParticleEmitter");
		particleAnim	= (ParticleAnimator)transform.GetComponent("ParticleAnimator");
		particleRenderer= (ParticleRenderer)transform.GetComponent("ParticleRenderer");
		
		charaObjectScript = (RocketControlScript)FindObjectOfType(typeof(RocketControlScript));
	}

	public virtual void Update() {
		Vector3 force;
		// 효과 조절
		if( GameGlobal.speed <= 14 ) {
			// 처음부터 서있을 때
			force =particleAnim.force;
			force.x =0;
			particleAnim.force =force;

			force =particleAnim.force;
			force.y =-0.2595571f;
			particleAnim.force =force;
		} else {
			// 달리는 중

			force =particleAnim.force;
			force.x =-11;
			particleAnim.force =force;

			force =particleAnim.force;
			force.y =-7;
			particleAnim.force =force;
		}
	}
}
