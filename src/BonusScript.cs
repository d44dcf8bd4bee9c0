/*
 * Drives one pooled pickup, whose enabled flag tells the spawner it is in use. While enabled it
 * scrolls left and speeds up, or is pulled toward a black hole it touched, or is drawn into a
 * vacuum's parent transform, with the black hole taking priority. SetEnable(false) returns it to
 * the pool by restoring its scale, parking it at x 15 and clearing both pull modes.
 */
using UnityEngine;

[System.Serializable]
public class BonusScript : MonoBehaviour
{
	public float addSpeedStep;
	
	private float addSpeed;
	private Transform parentObject;
	private Vector3 forceTarget;
	private Vector3 targetPos;
	private Vector3 originalScale;
	private float scaleCoolTime;
	
	private bool bForceTargetRapidlyEnable;
	private Transform forceTargetRapidly;
	private float accumTime;
	private float accumValue;
	private Vector3 moveSpeed;
	
	private float disableCheckCoolTime;

	public BonusScript()
	{
		forceTarget = Vector3.zero;
	}
	
	public virtual void  Start (){
	originalScale = transform.localScale;
	parentObject = transform.parent;
	enabled = false;
	}
	
	
	public virtual void  Update (){
	
	if(enabled){
		
		// A forceTarget of Vector3.zero means no black-hole pull is active.
		if (forceTarget != Vector3.zero) {
			addSpeed += 3 * Time.deltaTime;
			// targetPos is the offset fixed in SetForceTarget, so the step grows with that
			// distance as well as with addSpeed, which starts at 0.3 and gains 3 per second.
			transform.Translate(targetPos*Time.deltaTime*addSpeed);
			
			scaleCoolTime += Time.deltaTime;
			if(scaleCoolTime > 0.02f){
				scaleCoolTime = 0.0f;
				Vector3 scale = transform.localScale;
				scale.x -= Time.deltaTime*1;
				transform.localScale = scale;
				
				scale = transform.localScale;
				scale.y -= Time.deltaTime*1;
				transform.localScale = scale;
				
				if(transform.localScale.x < 0.1f){
					scale = transform.localScale;
					scale.x = 0.1f;
					transform.localScale = scale;
				}
				if(transform.localScale.y < 0.1f){
					scale = transform.localScale;
					scale.y = 0.1f;
					transform.localScale = scale;
				}
			}
			
			if(Vector3.Distance(transform.position,forceTarget) < 0.5){
				SetEnable(false);
			}
		} else if (bForceTargetRapidlyEnable) {
			accumValue += Time.deltaTime*0.35f;
			// Each frame multiplies addSpeed by 1 + accumValue, and accumValue keeps rising, so
			// the speed grows faster than exponentially; accumTime is the Lerp fraction, and once
			// it reaches 1 the item sits on the target.
			addSpeed += addSpeed*accumValue;
			accumTime += Time.deltaTime*addSpeed;
			
			if(forceTargetRapidly != null)
				transform.position = Vector3.Lerp(transform.position, forceTargetRapidly.position,accumTime);
			else{
				Vector3 scale = transform.localScale;
				scale.x -= Time.deltaTime*4;
				transform.localScale = scale;
				
				scale = transform.localScale;
				scale.y -= Time.deltaTime*4;
				transform.localScale = scale;
				
				if(transform.localScale.x < 0.001f){
					scale = transform.localScale;
					scale.x = 0.001f;
					transform.localScale = scale;
				}
				if(transform.localScale.y < 0.001f){
					scale = transform.localScale;
					scale.y = 0.001f;
					transform.localScale = scale;
				}
			}
				
		} else {
			addSpeed += Time.deltaTime * addSpeedStep;
			transform.Translate(new Vector3(-(GameGlobal.speed*0.5f + addSpeed) * Time.deltaTime,0,0));
		}
		
		
		// The left edge is only checked every half second, so an item can travel past x -15 for up
		// to half a second before it is recycled.
		disableCheckCoolTime += Time.deltaTime;
		if (disableCheckCoolTime > 0.5f) {
			disableCheckCoolTime = 0.0f;
			if(transform.position.x <= -15)	SetEnable(false);
		}
	}
	}
	
	
	public virtual void SetForceTarget ( Vector3 pos  ){
	
	forceTarget = pos;
	targetPos = forceTarget - transform.position;
	addSpeed = 0.3f;
	}
	
	
	public virtual void SetForceTargetRapidly ( Transform pos  ){
	
	bForceTargetRapidlyEnable = true;
	forceTargetRapidly = pos.parent;
	addSpeed = 0.09f;
	accumTime = 0.0f;
	accumValue = 0.0f;
	}
	
	
	public virtual void SetEnable ( bool val  ){
	
	enabled = val;
	
	if (!val) {
		transform.localScale = originalScale;
		Vector3 pos = transform.position;
		pos.x = 15;
		transform.position = pos;
		addSpeed = 0;
		forceTarget = Vector3.zero;
		bForceTargetRapidlyEnable = false;
	}
	}
	
	
	public virtual void OnTriggerEnter ( Collider other  ){
	
	if(other.gameObject.tag == "BlackHole"){
		SetForceTarget(other.transform.position);
	}
	
	if (other.gameObject.tag == "Vaccum") {
		SetForceTargetRapidly(other.transform);
	}
	}
	}
