/*
 * Animates a score-multiplier icon. SetPosition resets its timers and scale, plays the pickup
 * sound and aims it at a point one unit below the score text. It leaves itemEnable unchanged, so
 * the icon only animates once that flag is set. Update then waits half a second and flies the icon
 * toward the target while shrinking it. After 12 seconds it blinks, and after 15 it resets
 * GameGlobal.scoreMultiply to 1 and posts MessageMultiplySetLeave. Clearing itemEnable hides it.
 */
using UnityEngine;

[System.Serializable]
public class MultiplyItemScript : MonoBehaviour
{
	public string itemName;
	public bool itemEnable = false;
	public Transform scoreTextObject;
	public AudioClip itemSound;
	
	/****** private values *********/
	private float localTime = 0.0f;
	private float blinkTime = 0.0f;
	private float showTime = 0.0f;
	private Vector3 forceMovePos;
	private float forceMoveX;
	private float forceMoveY;
	private float addSpeed = 0.0f;
	public Vector3 originalScale;
	/*******************************/
	
	public virtual void Start()
	{
		originalScale = transform.localScale;
	}
	public virtual void SetPosition(Vector3 pos)
	{
		showTime = 0.0f;
		localTime = 0.0f;
		blinkTime = 0.0f;
		addSpeed = 0.0f;
		transform.localScale = originalScale;
		if (itemSound != null) audio.PlayOneShot(itemSound);
		pos.z = -5.541536f;
		transform.position = pos;
		forceMovePos = scoreTextObject.transform.position;
		forceMovePos.y -= 1.0f;
		
		// Start-to-target offset, used by Translate below as per-frame steps scaled by the growing
		// addSpeed; the y part is applied on the local z axis.
		forceMoveX = transform.position.x - forceMovePos.x;
		forceMoveY = transform.position.y - forceMovePos.y;
		
		renderer.enabled = true;
	}
	
	public virtual void SetDisable()
	{
		itemEnable = false;
	}
	
	public virtual void Update()
	{
		var tmpScale = Vector3.zero;
		
		if (itemEnable)
		{
			showTime += Time.deltaTime;
			if (showTime > 0.5f)
			{
				localTime += Time.deltaTime;
				// localTime only counts after the half-second delay, so expiry comes 15.5 seconds
				// after the flag is set.
				if (localTime > 15) //maximum life time
				{
					localTime = 0;
					itemEnable = false;
					GameGlobal.scoreMultiply = 1.0f;
					new MessageMultiplySetLeave();
				}
				else if (localTime > 12) //warning effect
				{
					blinkTime += Time.deltaTime;
					if (blinkTime > 0.2f)
					{
						blinkTime = 0;
						// Toggles every 0.2 seconds, giving a blink between seconds 12 and 15.
						renderer.enabled = !renderer.enabled;
					}
				}
				
				
				/*** movement ***///////////////////////////////////
				if (Vector3.Distance(transform.position, forceMovePos) > 0.9f)
				{
					// Moves only while below and left of the target; once past either coordinate
					// or within 0.9 units, it snaps onto the target.
					if (transform.position.y < forceMovePos.y && transform.position.x < forceMovePos.x)
					{
						addSpeed += 10 * Time.deltaTime;
						transform.Translate(new Vector3(forceMoveX * Time.deltaTime * addSpeed,
														0,
														forceMoveY * Time.deltaTime * addSpeed)
						                   );
						
						tmpScale = transform.localScale;
						// With 4 × 0.4, scale shrinks by 1.6 × addSpeed per second on x and z,
						// floored at 0.9.
						tmpScale.x = transform.localScale.x - (4.0f * Time.deltaTime * (addSpeed * 0.4f));
						transform.localScale = tmpScale;
						tmpScale.z = transform.localScale.z - (4.0f * Time.deltaTime * (addSpeed * 0.4f));
						transform.localScale = tmpScale;
						
						if (transform.localScale.x < 0.9f)
						{
							tmpScale = transform.localScale;
							tmpScale.x = 0.9f;
							transform.localScale = tmpScale;
						}
						
						if (transform.localScale.z < 0.9f)
						{
							tmpScale = transform.localScale;
							tmpScale.z = 0.9f;
							transform.localScale = tmpScale;
						}
						
						return;
					}
				}
				transform.position = forceMovePos;
				////////////////////////////////////////////////////
			}
		}
		else
		{
			renderer.enabled = false;
		}
	}
}
