/*
 * Runs one power-up effect chosen by itemName: a shield that animates while active and breaks on
 * an obstacle or wall, a score multiplier that flies toward the score text and ends after 15
 * seconds, or a default item that appears and then shrinks away. SetPosition places the object and
 * resets its timer but leaves itemEnable to the caller, and Update hides the renderer whenever
 * itemEnable is off.
 */
using UnityEngine;

[System.Serializable]
public class ItemScript : MonoBehaviour
{
	public string itemName;
	public bool itemEnable;
	
	public Transform itemExplosionPrefab;
	public AudioClip itemSound;
	public Transform scoreTextObject;
	
	private float localTime;
	private float originalXScale;
	private float originalZScale;
	
	private Vector3 forceMovePos;
	private float forceMoveX;
	private float forceMoveY;
	
	//shield
	private int shieldAnimIdx;
	private float shieldAnimTime;
	
	public virtual void  Start (){
	originalXScale = transform.localScale.x;
	originalZScale = transform.localScale.z;
	}
	
	
	public virtual void SetPosition ( Vector3 pos  ){
	
	localTime = 0.0f;
	
	pos.z = -5.541536f;
	transform.position = pos;
	
	if (itemSound != null)
		audio.PlayOneShot(itemSound);
	
	if (itemName == "Multiply") {
		forceMovePos = scoreTextObject.transform.position;
		forceMoveX = transform.position.x - forceMovePos.x;
		forceMoveY = transform.position.y - forceMovePos.y;
	}
	}
	
	
	public virtual void Update (){
	
	switch(itemName){
		case "Shield":
			if(itemEnable){
				renderer.enabled = true;
				shieldAnimTime += Time.deltaTime;
				if(shieldAnimTime > 0.05f){
					shieldAnimTime = 0.0f;
					shieldAnimIdx += 1;
					if(shieldAnimIdx > 3) shieldAnimIdx = 0;
					// Steps through the four quarters of a 2x2 texture sheet every 0.05 seconds,
					// so one full cycle takes 0.2 seconds.
					switch(shieldAnimIdx){
						case 0:
							renderer.material.mainTextureOffset = new Vector2(0,0.5f);
							break;
						case 1:
							renderer.material.mainTextureOffset = new Vector2(0.5f,0.5f);
							break;
						case 2:
							renderer.material.mainTextureOffset = new Vector2(0,0);
							break;
						case 3:
							renderer.material.mainTextureOffset = new Vector2(0.5f,0);
							break;
					}
				}
				
				
				
			} else {
				renderer.enabled = false;
			}
			break;
		case "Multiply":
			if(itemEnable){
				renderer.enabled = true;
				
				localTime += Time.deltaTime;
				if(localTime > 15){
					localTime = 0;
					itemEnable = false;
					// Ending the effect puts the shared score multiplier back to 1.
					GameGlobal.scoreMultiply = 1.0f;
				}
				if(Vector3.Distance(transform.position,forceMovePos)>0.5f)
					transform.Translate(new Vector3(forceMoveX*Time.deltaTime,0,forceMoveY*Time.deltaTime));
				
				
			} else {
				renderer.enabled = false;
			}
			break;
		default:
			if (itemEnable) {
				renderer.enabled = true;
				// localTime is exactly 0 only right after SetPosition or after the shrink ends, so
				// this restores the full scale once per showing.
				if (localTime == 0) {
					Vector3 scale = transform.localScale;
					scale.x = originalXScale;
					transform.localScale = scale;
					scale = transform.localScale;
					scale.z = originalZScale;
					transform.localScale = scale;
				}
				localTime += Time.deltaTime;
				if (localTime > 1.5) {
					Vector3 scale = transform.localScale;
					// Each frame removes 8 * deltaTime of the current size: at 60 fps that is
					// about 13 percent per frame, so little more than 1 percent is left after half
					// a second.
					scale.x = transform.localScale.x - transform.localScale.x* 8*Time.deltaTime;
					transform.localScale = scale;
					scale = transform.localScale;
					scale.z = transform.localScale.z - transform.localScale.z* 8*Time.deltaTime;
					transform.localScale = scale;
					
					if(transform.localScale.x < 0.01f){
						scale = transform.localScale;
						scale.x = 0.01f;
						transform.localScale = scale;
					}
					if(transform.localScale.z < 0.01f){
						scale = transform.localScale;
						scale.z = 0.01f;
						transform.localScale = scale;
						// Only the z clamp ends the effect.
						localTime = 0;
						itemEnable = false;
					}
				
				}
			} else {
				renderer.enabled = false;
			}
			break;
	}
	
	
	}
	
	
	public virtual void OnTriggerEnter ( Collider other  ){
	
	// Only an active shield reacts to hits; any hit ends it and creates a MessageShieldSetLeave.
	if (itemEnable && itemName == "Shield") {
		if (other.gameObject.tag == "Obstacle") {
			itemEnable = false;
			ObstacleScript otherScript = other.GetComponent("ObstacleScript") as ObstacleScript;
			otherScript.ExplosionObstacleWithSound();
			new MessageShieldSetLeave();
		}
		
		if (other.gameObject.tag == "Wall") {
			itemEnable = false;
			Transform.Instantiate(itemExplosionPrefab,transform.position, Quaternion.identity);
			new MessageShieldSetLeave();
		}
	}
	}
	}
