/*
 * Shows a textured emotion icon that pops open, holds, then collapses and hides itself. Start
 * records the object's full X and Z scale and hides the renderer. SetEmotion picks a texture,
 * squashes X and Z to 0.01, sets a hold time and turns the effect on. Update then grows the scale
 * back to full size until the hold time runs out, and shrinks it afterwards. Once Z reaches its
 * floor, Update turns the effect off and hides the renderer again.
 */
using System;
using UnityEngine;

[Serializable]
public class EmotionScript : MonoBehaviour
{
	/// <summary>
	/// SetEmotion indexes these textures directly, so entries 0 through 8 must exist.
	/// </summary>
	public Texture2D[] tex;
	private int curIdx;
	private float showTime;
	private EMOTION emotionIdx;
	private bool enableEffect;
	private float originalXScale;
	private float originalZScale;
	public virtual void Start()
	{
		// These are captured before anything changes the scale, so Update can grow back to them; Y
		// is never touched.
		this.originalXScale = this.transform.localScale.x;
		this.originalZScale = this.transform.localScale.z;
		this.SetVisible(false);
	}
	public virtual void Update()
	{
		if (this.enableEffect)
		{
			this.showTime -= Time.deltaTime;
			Vector3 scale;
			if (this.showTime < 0)
			{
				scale = this.transform.localScale;
				// Each frame multiplies X by (1 - 16·dt), which is about 0.73 at 60 fps, so the
				// icon collapses in a few frames.
				scale.x = this.transform.localScale.x - ((this.transform.localScale.x * 8) * Time.deltaTime) * 2;
				this.transform.localScale = scale;
				scale = this.transform.localScale;
				scale.z = this.transform.localScale.z - ((this.transform.localScale.z * 8) * Time.deltaTime) * 2;
				this.transform.localScale = scale;
				if (this.transform.localScale.x < 0.01f)
				{
					scale = this.transform.localScale;
					scale.x = 0.01f;
					this.transform.localScale = scale;
				}
				// Only the Z floor ends the effect and hides the icon; X reaching its floor alone
				// does not.
				if (this.transform.localScale.z < 0.01f)
				{
					scale = this.transform.localScale;
					scale.z = 0.01f;
					this.transform.localScale = scale;
					this.enableEffect = false;
					this.SetVisible(false);
				}
			}
			else
			{
				scale = this.transform.localScale;
				// Growth is by a factor of (1 + 16·dt), about 1.27 at 60 fps, so going from 0.01
				// to 1.0 takes about 20 frames (0.33 s) before the clamp.
				scale.x = this.transform.localScale.x + ((this.transform.localScale.x * 8) * Time.deltaTime) * 2;
				this.transform.localScale = scale;
				scale = this.transform.localScale;
				scale.z = this.transform.localScale.z + ((this.transform.localScale.z * 8) * Time.deltaTime) * 2;
				this.transform.localScale = scale;
				if (this.transform.localScale.x > this.originalXScale)
				{
					scale = this.transform.localScale;
					scale.x = this.originalXScale;
					this.transform.localScale = scale;
				}
				if (this.transform.localScale.z > this.originalZScale)
				{
					scale = this.transform.localScale;
					scale.z = this.originalZScale;
					this.transform.localScale = scale;
				}
			}
		}
	}
	public virtual void SetVisible(bool val)
	{
		this.renderer.enabled = val;
	}
	public virtual void SetEmotion(int idx)
	{
		// While an effect runs, only indices 2, 4 and 5 can interrupt and restart it; other calls
		// are ignored.
		if (this.enableEffect && idx != 4 && idx != 5 && idx != 2)
		{
			return;
		}
		this.curIdx = idx;
		Vector3 scale = this.transform.localScale;
		scale.x = 0.01f;
		this.transform.localScale = scale;
		scale = this.transform.localScale;
		scale.z = 0.01f;
		this.transform.localScale = scale;
		this.enableEffect = true;
		// Index 8 holds for 4 seconds and every other index holds for 2.
		if (idx == 8)
		{
			this.showTime = 4;
		}
		else
		{
			this.showTime = 2;
		}
		this.SetVisible(true);
		// An index outside 0 to 8 keeps the previous texture but still shows and animates.
		switch (idx)
		{
			case 0:
			{
				this.renderer.material.mainTexture = this.tex[0];
				break;
			}
			case 1:
			{
				this.renderer.material.mainTexture = this.tex[1];
				break;
			}
			case 2:
			{
				this.renderer.material.mainTexture = this.tex[2];
				break;
			}
			case 3:
			{
				this.renderer.material.mainTexture = this.tex[3];
				break;
			}
			case 4:
			{
				this.renderer.material.mainTexture = this.tex[4];
				break;
			}
			case 5:
			{
				this.renderer.material.mainTexture = this.tex[5];
				break;
			}
			case 6:
			{
				this.renderer.material.mainTexture = this.tex[6];
				break;
			}
			case 7:
			{
				this.renderer.material.mainTexture = this.tex[7];
				break;
			}
			case 8:
			{
				this.renderer.material.mainTexture = this.tex[8];
				break;
			}
		}
	}
}
