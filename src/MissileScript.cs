/*
 * Pooled projectile, fired by MissileSpawnScript through Fire; between shots it sits disabled,
 * hidden and parked at y 20. A zero rotation value makes it fly straight, pushed by a physics
 * force in FixedUpdate; any other value moves it directly in Update along x and a vertical slope.
 * It returns to the pool when it leaves the play bounds or enters an object tagged Obstacle, which
 * receives SetDamage.
 */
using UnityEngine;

[System.Serializable]
public class MissileScript : MonoBehaviour {
	public float damageValue;

	public float addSpeedStep;
	
	public bool isBullet;
	public Transform machineGunHitEffect;
	
	private float addSpeed;
	private float rotVal;
	
	private Vector3 moveForce;
	private Quaternion originalRotation;
	
	// Use this for initialization
	public virtual void  Start (){
		// The prefab rotation is kept so that every Fire starts from it before any angle is
		// applied.
		originalRotation = transform.rotation;
		renderer.enabled = false;
		enabled = false;
	}
	
	public virtual void  Fire ( Vector3 pos  ,   float rotationValue  ){
		addSpeed = 0;
		transform.position = pos;
		rotVal = rotationValue;
		transform.rotation = originalRotation;
		
		renderer.enabled = true;
		enabled = true;
		
		if(rotVal != 0){
			Vector3 angles = transform.eulerAngles;
			angles.x = 90;
			transform.eulerAngles = angles;
			angles = transform.eulerAngles;
			angles.y = 180;
			transform.eulerAngles = angles;
			transform.Rotate(Vector3.up*rotVal);
		}
	}
	
	public virtual void  FixedUpdate (){
		if(rotVal == 0){
			rigidbody.AddForce(moveForce);
		}
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if(enabled){
			addSpeed += Time.deltaTime*addSpeedStep;
			if(rotVal != 0){
				Vector3 pos = transform.position;
				if(rotVal > 0){
					// Positive rotVal moves down and negative moves up, at |rotVal|*0.5 plus the
					// growing addSpeed; for rotVal 20 and addSpeed 0 that is 10 units/s down while
					// x gains 30 units/s.
					pos.y -= (Mathf.Abs(rotVal)*0.5f + addSpeed)*Time.deltaTime;
				}
				else{
					pos.y += (Mathf.Abs(rotVal)*0.5f + addSpeed)*Time.deltaTime;
				}
				transform.position = pos;
				pos = transform.position;
				pos.x += (30f+addSpeed)*Time.deltaTime;
				transform.position = pos;
			}
			
			// Recomputed each frame so that the straight-flight force grows with addSpeed.
			moveForce = new Vector3(30f+addSpeed, 0, 0);
			// Bounds are x above 12.5, or y below -8.75 or above 10.
			if(transform.position.x > 12.5f || transform.position.y < -20*0.43750f || transform.position.y > 10f){
				Vector3 hidePos = transform.position;
				hidePos.y = 20;
				transform.position = hidePos;
				renderer.enabled = false;
				enabled = false;
				rigidbody.velocity = Vector3.zero;
			}
		}
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		if(other.gameObject.tag == "Obstacle"){
			other.transform.SendMessage("SetDamage", damageValue);
			if(isBullet){
				Instantiate(machineGunHitEffect, transform.position, Quaternion.identity);
			}

			Vector3 hidePos = transform.position;
			hidePos.y = 20;
			transform.position = hidePos;
			renderer.enabled = false;
			enabled = false;
			rigidbody.velocity = Vector3.zero;
		}
	}
}
