/*
 * Animates a timed weapon-multiplier icon toward a fixed spot whose height depends on "banner"
 * messages. _BannerEnable raises the target and _BannerDisable, also run in Start, lowers it.
 * SetEnable turns the icon on for a given lifetime, 2.8 units right of the given point. After 0.7
 * seconds, Update flies it toward the target while shrinking it, and clears itemEnable once the
 * lifetime passes, which hides it on the next frame.
 */
using UnityEngine;

[System.Serializable]
public class MultiplyWeaponItemScript : MonoBehaviour
{
	public string itemName;
	public bool itemEnable = false;
	
	/****** private values *********/
	private float localTime = 0.0f;
	private float showTime = 0.0f;
	private Vector3 forceMovePos;
	private float forceMoveX;
	private float forceMoveY;
	private float addSpeed = 0.0f;
	public Vector3 originalScale;
	private float lifeTime = 0.0f;
	/*******************************/
	public virtual void Start()
	{
		Messenger.instance.Listen("banner", this);
		originalScale = transform.localScale;
		_BannerDisable();
	}
	public virtual void _BannerEnable()
	{
		forceMovePos = new Vector3(10.69367f, -2.973843f, -5.803986f);
	}
	public virtual void _BannerDisable()
	{
		forceMovePos = new Vector3(10.69367f, -5.146706f, -5.803986f);
	}
	public virtual void SetEnable(float life, Vector3 pos)
	{
		itemEnable = true;
		lifeTime = life;
		showTime = 0.0f;
		localTime = 0.0f;
		addSpeed = 0.0f;
		transform.localScale = originalScale;
		
		pos.z = -5.803983f;
		pos.x += 2.8f;
		transform.position = pos;
		// Offsets use the target current at SetEnable time; a later banner change moves the snap
		// point but not these step sizes.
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
		Vector3 tmpScale = Vector3.zero;
		
		if (itemEnable)
		{
			showTime += Time.deltaTime;
			// Unlike the score-multiplier icon, the lifetime counts from SetEnable, including the
			// 0.7-second delay.
			localTime += Time.deltaTime;
			
			
			
			if (showTime > 0.7f)
			{
				if (localTime > lifeTime)
				{
					localTime = 0;
					itemEnable = false;
				}
				
				/*** movement ***///////////////////////////////////
				if (Vector3.Distance(transform.position, forceMovePos) > 0.9f)
				{
					// Moves only while left of the target; otherwise, or within 0.9 units, it
					// snaps onto the target.
					if (transform.position.x < forceMovePos.x)
					{
						addSpeed += 10 * Time.deltaTime;
						transform.Translate(new Vector3(forceMoveX * Time.deltaTime * addSpeed,
														0,
														forceMoveY * Time.deltaTime * addSpeed)
						                   );
						
						tmpScale = transform.localScale;
						// With 5 × 0.4, scale shrinks by 2 × addSpeed per second on x and z,
						// floored at 0.7.
						tmpScale.x = transform.localScale.x - (5.0f * Time.deltaTime * (addSpeed * 0.4f));
						transform.localScale = tmpScale;
						tmpScale.z = transform.localScale.z - (5.0f * Time.deltaTime * (addSpeed * 0.4f));
						transform.localScale = tmpScale;
						
						if (transform.localScale.x < 0.7f)
						{
							tmpScale = transform.localScale;
							tmpScale.x = 0.7f;
							transform.localScale = tmpScale;
						}
						
						if (transform.localScale.z < 0.7f)
						{
							tmpScale = transform.localScale;
							tmpScale.z = 0.7f;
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
