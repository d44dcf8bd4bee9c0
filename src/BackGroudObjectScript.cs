/*
 * Shows one scrolling background object at a time, chosen by score thresholds. Start builds ten
 * hidden sprites on this GameObject through the shared LinkedSpriteManager. Each frame, Update
 * checks whether the score has passed the next objectInfo entry's objectStepScore. If it has,
 * Update hides any current object and calls ObjectShow with that entry's type, which selects the
 * sprite and copies the movement settings. While an object is active, Update moves this transform
 * left with growing speed, sets its height, switches UVs for the animated types, and hides the
 * object once it passes x = -16.
 */
using System;
using UnityEngine;

[Serializable]
public class BackGroudObjectScript : MonoBehaviour
{
	/// <summary>
	/// Entries are used in array order, and each fires at most once because bEnable is set when it
	/// fires. ObjectShow also indexes this array by the type value, so it needs an entry at every
	/// type index that is used.
	/// </summary>
	public ObjectInfo[] objectInfo;
	public LinkedSpriteManager spriteManager;
	/// <summary>
	/// Only slots 0 to 9 are filled in Start, indexed by object type.
	/// </summary>
	private Sprite[] sprite;
	/// <summary>
	/// Next objectInfo entry waiting for its score threshold.
	/// </summary>
	private int curInfoIdx;
	/// <summary>
	/// Index of the visible sprite, or -1 when none is shown.
	/// </summary>
	private int activeObjectIdx;
	private float activeObjectSpeed;
	private float activeObjectAddSpeed;
	private float activeObjectAnimSpeed;
	private float activeObjectYPos;
	private bool bUpdateYPos;
	/// <summary>
	/// animTime and animIdx drive frame switching. ObjectShow does not reset them, so a new object
	/// continues the counters the previous one left.
	/// </summary>
	private float animTime;
	private int animIdx;

	public virtual void Start()
	{
		this.activeObjectIdx = -1;
		this.curInfoIdx = 0;
		this.sprite = new Sprite[20];
		// Each sprite is created and then hidden straight away, so nothing appears until
		// ObjectShow picks one.
		for(int i = 0; i < 10; i++)
		{
			switch (i)
			{
			case 0:
			{
				this.sprite[i] = this.spriteManager.AddSprite(this.gameObject, 6f, 6f, 0, 205, 102, 109, false);
				break;
			}
			case 1:
			{
				this.sprite[i] = this.spriteManager.AddSprite(this.gameObject, 3f, 2.5f, 252, 451, 75, 51, false);
				break;
			}
			case 2:
			{
				this.sprite[i] = this.spriteManager.AddSprite(this.gameObject, 5f, 4.5f, 306, 178, 96, 82, false);
				break;
			}
			case 3:
			{
				this.sprite[i] = this.spriteManager.AddSprite(this.gameObject, 5.8f, 4f, 0, 476, 126, 76, false);
				break;
			}
			case 4:
			{
				this.sprite[i] = this.spriteManager.AddSprite(this.gameObject, 10f, 3f, 0, 270, 254, 65, false);
				break;
			}
			// Types 5 to 9 share one size and row and step the x pixel argument by 100. Update has
			// no animation case for them.
			case 5:
			{
				this.sprite[i] = this.spriteManager.AddSprite(this.gameObject, 6f, 6f, 0, 96, 100, 96, false);
				break;
			}
			case 6:
			{
				this.sprite[i] = this.spriteManager.AddSprite(this.gameObject, 6f, 6f, 100, 96, 100, 96, false);
				break;
			}
			case 7:
			{
				this.sprite[i] = this.spriteManager.AddSprite(this.gameObject, 6f, 6f, 200, 96, 100, 96, false);
				break;
			}
			case 8:
			{
				this.sprite[i] = this.spriteManager.AddSprite(this.gameObject, 6f, 6f, 300, 96, 100, 96, false);
				break;
			}
			case 9:
			{
				this.sprite[i] = this.spriteManager.AddSprite(this.gameObject, 6f, 6f, 400, 96, 100, 96, false);
				break;
			}
			default:
			{
				break;
			}
			}
			this.spriteManager.HideSprite(this.sprite[i]);
		}
	}

	/// <summary>
	/// Makes sprite idx visible and copies speed, acceleration, animation interval and the bobbing
	/// flag from objectInfo[idx]. That is the entry at the type's position, not the entry that
	/// triggered the call. The object restarts at x = 20 with a random base height between -2.5 and
	/// 4.2.
	/// </summary>
	public virtual void ObjectShow(int idx)
	{
		this.spriteManager.ShowSprite(this.sprite[idx]);
		this.activeObjectIdx = idx;
		this.activeObjectSpeed = this.objectInfo[idx].speed;
		this.activeObjectAddSpeed = this.objectInfo[idx].addSpeed;
		this.activeObjectAnimSpeed = this.objectInfo[idx].animSpeed;
		this.bUpdateYPos = this.objectInfo[idx].bUpdateYPos;
		Vector3 position = this.transform.position;
		position.x = 20f;
		this.transform.position = position;
		this.activeObjectYPos = UnityEngine.Random.Range(4.2f, -2.5f);
	}

	public virtual void Update()
	{
		// At most one entry fires per frame. The score must be strictly greater: objectStepScore
		// 500 fires on the first frame the score exceeds 500, not at exactly 500.
		if(this.curInfoIdx < this.objectInfo.Length && GameGlobal.gameScore > this.objectInfo[this.curInfoIdx].objectStepScore && !this.objectInfo[this.curInfoIdx].bEnable)
		{
			// Hides the previous object so only one is visible.
			if(this.activeObjectIdx != -1)
			{
				this.spriteManager.HideSprite(this.sprite[this.activeObjectIdx]);
			}
			this.objectInfo[this.curInfoIdx].bEnable = true;
			this.ObjectShow((int)this.objectInfo[this.curInfoIdx].type);
			this.curInfoIdx++;
		}
		if(this.activeObjectIdx != -1)
		{
			// Speed grows by addSpeed every frame, not every second. With speed 5 and addSpeed 0.1
			// it reaches 6 after ten frames.
			this.activeObjectSpeed = this.activeObjectSpeed + this.activeObjectAddSpeed;
			Vector3 position = this.transform.position;
			position.x -= this.activeObjectSpeed * Time.deltaTime;
			this.transform.position = position;
			this.animTime = this.animTime + Time.deltaTime;
			float y = this.activeObjectYPos;
			// Bobbing adds Mathf.Sin(Time.time), so the height swings up to 1 unit above and below
			// the base.
			if(this.bUpdateYPos)
			{
				y = this.activeObjectYPos + Mathf.Sin(Time.time);
			}
			position = this.transform.position;
			position.y = y;
			this.transform.position = position;
			// Each animated type advances one step each time animTime exceeds its animSpeed.
			switch (this.activeObjectIdx)
			{
			case 0:
			{
				if(this.animTime > this.activeObjectAnimSpeed)
				{
					this.animTime = 0;
					if(this.animIdx == 0)
					{
						this.sprite[this.activeObjectIdx].lowerLeftUV = this.spriteManager.PixelCoordToUVCoord(0, 205);
					}
					if(this.animIdx == 1)
					{
						this.sprite[this.activeObjectIdx].lowerLeftUV = this.spriteManager.PixelCoordToUVCoord(102, 205);
					}
					if(this.animIdx == 2)
					{
						this.sprite[this.activeObjectIdx].lowerLeftUV = this.spriteManager.PixelCoordToUVCoord(204, 205);
					}
					this.animIdx++;
					// animIdx runs 0 to 3 and sets no UV on 3. The third frame therefore stays for
					// two intervals before the sequence wraps to the first.
					if(this.animIdx > 3)
					{
						this.animIdx = 0;
					}
				}
				break;
			}
			case 1:
			{
				if(this.animTime > this.activeObjectAnimSpeed)
				{
					this.animTime = 0;
					if(this.animIdx == 0)
					{
						this.sprite[this.activeObjectIdx].lowerLeftUV = this.spriteManager.PixelCoordToUVCoord(252, 451);
					}
					if(this.animIdx == 1)
					{
						this.sprite[this.activeObjectIdx].lowerLeftUV = this.spriteManager.PixelCoordToUVCoord(327, 451);
					}
					this.animIdx++;
					// Two frames, but the index reaches 2 before it wraps, so the second frame
					// holds for two intervals.
					if(this.animIdx > 2)
					{
						this.animIdx = 0;
					}
				}
				break;
			}
			case 2:
			{
				if(this.animTime > this.activeObjectAnimSpeed)
				{
					this.animTime = 0;
					if(this.animIdx == 0)
					{
						this.sprite[this.activeObjectIdx].lowerLeftUV = this.spriteManager.PixelCoordToUVCoord(306, 178);
					}
					if(this.animIdx == 1)
					{
						this.sprite[this.activeObjectIdx].lowerLeftUV = this.spriteManager.PixelCoordToUVCoord(402, 178);
					}
					this.animIdx++;
					if(this.animIdx > 2)
					{
						this.animIdx = 0;
					}
				}
				break;
			}
			case 3:
			{
				if(this.animTime > this.activeObjectAnimSpeed)
				{
					this.animTime = 0;
					if(this.animIdx == 0)
					{
						this.sprite[this.activeObjectIdx].lowerLeftUV = this.spriteManager.PixelCoordToUVCoord(0, 476);
					}
					if(this.animIdx == 1)
					{
						this.sprite[this.activeObjectIdx].lowerLeftUV = this.spriteManager.PixelCoordToUVCoord(126, 476);
					}
					this.animIdx++;
					if(this.animIdx > 2)
					{
						this.animIdx = 0;
					}
				}
				break;
			}
			// Type 4 steps its frames along y instead of x, and holds its last frame the same way
			// as type 0.
			case 4:
			{
				if(this.animTime > this.activeObjectAnimSpeed)
				{
					this.animTime = 0;
					if(this.animIdx == 0)
					{
						this.sprite[this.activeObjectIdx].lowerLeftUV = this.spriteManager.PixelCoordToUVCoord(0, 270);
					}
					if(this.animIdx == 1)
					{
						this.sprite[this.activeObjectIdx].lowerLeftUV = this.spriteManager.PixelCoordToUVCoord(0, 335);
					}
					if(this.animIdx == 2)
					{
						this.sprite[this.activeObjectIdx].lowerLeftUV = this.spriteManager.PixelCoordToUVCoord(0, 400);
					}
					this.animIdx++;
					if(this.animIdx > 3)
					{
						this.animIdx = 0;
					}
				}
				break;
			}
			default:
			{
				break;
			}
			}
			// Past x = -16 the object is hidden and the slot is freed, so the next threshold can
			// show a new object without hiding one.
			if(this.transform.position.x < -16f)
			{
				this.spriteManager.HideSprite(this.sprite[this.activeObjectIdx]);
				this.activeObjectIdx = -1;
			}
		}
	}
}
