/*
 * Creates one sprite on this GameObject through LinkedSpriteManager and scrolls it each frame. It
 * advances the sprite's lower-left UV x and wraps it once it goes above 1.
 */
using System;
using UnityEngine;

[Serializable]
public class WallScrollScript : MonoBehaviour
{
	public float speedOffset;
	public LinkedSpriteManager spriteManager;
	public bool isUpside;
	private float speed;
	private float offset;
	/// <summary>
	/// Public so WallChangeColorScript can recolour it.
	/// </summary>
	public Sprite sprite;

	public virtual void Start()
	{
		// isUpside selects a different size and pixel arguments, and starts the horizontal UV at
		// 0.4.
		if(this.isUpside)
		{
			this.sprite = this.spriteManager.AddSprite(this.gameObject, 25f, 2f, 0, 393, 512, 52, false);
			Vector2 lowerLeftUV = this.sprite.lowerLeftUV;
			lowerLeftUV.x = 0.4f;
			this.sprite.lowerLeftUV = lowerLeftUV;
		}
		else
		{
			this.sprite = this.spriteManager.AddSprite(this.gameObject, 25f, 5.4f, 0, 507, 1024, 110, false);
		}
	}

	public virtual void Update()
	{
		this.speed = (GameGlobal.speed + this.speedOffset) * 0.05f;
		this.offset = this.sprite.lowerLeftUV.x;
		// Unlike ScrollScript, this scrolls in one direction only.
		this.offset = this.offset + this.speed * 0.5f * Time.deltaTime;
		if(this.offset > 1f)
		{
			this.offset = this.offset - 1f;
		}
		Vector2 lowerLeftUV = this.sprite.lowerLeftUV;
		lowerLeftUV.x = this.offset;
		this.sprite.lowerLeftUV = lowerLeftUV;
	}
}
