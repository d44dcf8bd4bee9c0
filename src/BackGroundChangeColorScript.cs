/*
 * Fades this object's material colour toward a palette entry chosen by score, or toward
 * bgColorCarrot while the GameGuiScript gauge is enabled. Each fade starts from the colour
 * captured when the target changes and runs over changeTime seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class BackGroundChangeColorScript : MonoBehaviour
{
	public float changeTime;
	public float changeScore;
	public Color[] bgColorArray;
	public Color bgColorCarrot;
	private int curIdx;
	private int oldIdx;
	private Color curColor;
	private float localTime;
	private GameGuiScript guiScript;
	private bool onceRunWhenGageEnable;

	public virtual void Start()
	{
		this.renderer.material.color = this.bgColorArray[0];
		this.curColor = this.bgColorArray[0];
		this.guiScript = UnityEngine.Object.FindObjectOfType(typeof(GameGuiScript)) as GameGuiScript;
	}

	public virtual void Update()
	{
		// The palette index cycles with score. With changeScore 1000 and four colours, score 5500
		// gives step 5.5, then 5.5 % 4 = 1.5, truncated to index 1.
		float step = GameGlobal.gameScore / this.changeScore;
		this.curIdx = (int)(step % this.bgColorArray.Length);
		if(this.oldIdx != this.curIdx)
		{
			// Restarting from the current colour lets a change that arrives mid-fade blend on
			// without a jump.
			this.localTime = 0;
			this.oldIdx = this.curIdx;
			this.curColor = this.renderer.material.color;
		}
		Color color = default(Color);
		if(this.guiScript)
		{
			if(this.guiScript.gageEnable)
			{
				// Latches once per gauge activation, so the fade to bgColorCarrot starts from the
				// colour showing at that moment.
				if(!this.onceRunWhenGageEnable)
				{
					this.onceRunWhenGageEnable = true;
					this.localTime = 0;
					this.curColor = this.renderer.material.color;
				}
				if(this.renderer.material.color != this.bgColorCarrot)
				{
					this.localTime = this.localTime + Time.deltaTime;
					// Color.Lerp clamps t to 1, so after changeTime seconds the colour equals the
					// target and the else branch resets the timer.
					color = Color.Lerp(this.curColor, this.bgColorCarrot, this.localTime / this.changeTime);
					this.renderer.material.SetColor("_Color", color);
				}
				else
				{
					this.curColor = this.renderer.material.color;
					this.localTime = 0;
				}
			}
			else
			{
				this.onceRunWhenGageEnable = false;
				if(this.renderer.material.color != this.bgColorArray[this.curIdx])
				{
					this.localTime = this.localTime + Time.deltaTime;
					color = Color.Lerp(this.curColor, this.bgColorArray[this.curIdx], this.localTime / this.changeTime);
					this.renderer.material.SetColor("_Color", color);
				}
				else
				{
					this.curColor = this.renderer.material.color;
					this.localTime = 0;
				}
			}
		}
		else
		{
			if(this.renderer.material.color != this.bgColorArray[this.curIdx])
			{
				this.localTime = this.localTime + Time.deltaTime;
				color = Color.Lerp(this.curColor, this.bgColorArray[this.curIdx], this.localTime / this.changeTime);
				this.renderer.material.SetColor("_Color", color);
			}
			else
			{
				this.curColor = this.renderer.material.color;
				this.localTime = 0;
			}
		}
	}
}
