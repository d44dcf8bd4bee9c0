/*
 * Scrolls this renderer's material texture sideways at a rate tied to GameGlobal.speed. The offset
 * wraps to stay between 0 and 1, in either direction.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrollScript : MonoBehaviour
{
	public Material material;
	public float speedOffset;
	public bool reverse;
	private float speed;
	private float offset;

	public virtual void Start()
	{
		this.material = this.renderer.material;
	}

	public virtual void Update()
	{
		// Example: GameGlobal.speed 10 with speedOffset 0 gives speed 0.5, which moves the offset
		// 0.25 per second.
		this.speed = (GameGlobal.speed + this.speedOffset) * 0.05f;
		this.offset = this.material.mainTextureOffset.x;
		if(this.reverse)
		{
			this.offset = this.offset - this.speed * 0.5f * Time.deltaTime;
			if(this.offset < 0f)
			{
				this.offset = this.offset + 1f;
			}
		}
		else
		{
			this.offset = this.offset + this.speed * 0.5f * Time.deltaTime;
			if(this.offset > 1f)
			{
				this.offset = this.offset - 1f;
			}
		}
		this.material.mainTextureOffset = new Vector2(this.offset, 0f);
	}
}
