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
			var force_x=0;
			force =particleAnim.force;
			force.x =force_x;
			particleAnim.force =force;

			var force_y=-0.2595571f;
			force =particleAnim.force;
			force.y =force_y;
			particleAnim.force =force;
		} else {
			// 달리는 중

			var force2_x=-11;
			force =particleAnim.force;
			force.x =force2_x;
			particleAnim.force =force;

			var force2_y=-7;
			force =particleAnim.force;
			force.y =force2_y;
			particleAnim.force =force;
		}
	}
}
