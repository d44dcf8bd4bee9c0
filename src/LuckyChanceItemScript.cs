/*
 * Flies a lucky-chance item toward targetObject and, on arrival within one unit, adds 100 to the
 * gauge through the GameGuiScript found in Start. SetPosition resets the flight and shows the
 * item, but the caller must also set itemEnable; after a 0.5-second pause it speeds up and shrinks
 * toward the target, giving up 15 seconds later.
 */
using UnityEngine;

[System.Serializable]
public class LuckyChanceItemScript : MonoBehaviour
{
	public string itemName;
	public bool itemEnable;
	public Transform targetObject;
	
	public AudioClip itemSound;
	
	private float localTime;
	private float showTime;
	
	public Vector3 forceMovePos;
	public float forceMoveX;
	public float forceMoveY;
	public float addSpeed;
	public Vector3 originalScale;
	
	private GameGuiScript gameGUI;
	
	public virtual void  Start (){
	originalScale = transform.localScale;
	gameGUI = (GameGuiScript)FindObjectOfType(typeof(GameGuiScript));
	}
	
	
	public virtual void SetPosition ( Vector3 pos  ){
	
	showTime = 0;
	localTime =0;
	addSpeed = 0;
	
	transform.localScale = originalScale;
	
	pos.z = -5.541536f;
	transform.position = pos;
	
	if(itemSound != null) audio.PlayOneShot(itemSound);
		
		forceMovePos = targetObject.transform.position;
		forceMoveX = transform.position.x - forceMovePos.x;
		forceMoveY = transform.position.y - forceMovePos.y;
		renderer.enabled = true;
		
	}
	
	
	public virtual void SetDisable (){
	
	itemEnable = false;
	}
	
	
	public virtual void Update (){
	
	if (itemEnable) {
		showTime += Time.deltaTime;
		if (showTime > 0.5f) {
			localTime += Time.deltaTime;
			if (localTime > 15) {
				localTime = 0;
				itemEnable = false;
			}
			if(Vector3.Distance(transform.position,forceMovePos)<1){
				gameGUI.AddGage(100);
				itemEnable = false;
			} else {
				// addSpeed gains 10 per second and scales both the step and the shrink; the
				// start-to-target offset sets the direction and the distance moved per unit of
				// speed.
				addSpeed += 10*Time.deltaTime;
				transform.Translate(new Vector3(forceMoveX*Time.deltaTime*addSpeed,0,forceMoveY*Time.deltaTime*addSpeed));
			
				Vector3 scale = transform.localScale;
				scale.x = transform.localScale.x - 4 * Time.deltaTime*(addSpeed*0.5f);
				transform.localScale = scale;
				scale = transform.localScale;
				scale.z = transform.localScale.z - 4 * Time.deltaTime*(addSpeed*0.5f);
				transform.localScale = scale;
			
				// Scale stops at 0.9, so the item never shrinks below that size.
				if(transform.localScale.x < 0.9f){
					scale = transform.localScale;
					scale.x = 0.9f;
					transform.localScale = scale;
				}
				if(transform.localScale.z < 0.9f){
					scale = transform.localScale;
					scale.z = 0.9f;
					transform.localScale = scale;
				}
			
			}
		
			
			
		}
	} else {
		renderer.enabled = false;
	}
	}
	}
