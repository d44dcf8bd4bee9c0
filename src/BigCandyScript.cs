/*
 * Moves a big candy object right across the screen each frame, or, once SetForceTarget gives it a
 * target, straight toward that target; it destroys itself on reaching the target or on leaving the
 * play area.
 */
using UnityEngine;

[System.Serializable]
public class BigCandyScript : MonoBehaviour
{
	public float addSpeedStep;
	private float addSpeed;
	
	private Vector3 forceTarget;
	private float forceMoveValueX;
	private float forceMoveValueY;
	
	public BigCandyScript()
	{
		forceTarget = Vector3.zero;
	}
	
	public virtual void  Start (){
	
	enabled = true;
	}
	
	
	public virtual void  Update (){
	
	if(enabled){
		if (forceTarget != Vector3.zero) {
			addSpeed += Time.deltaTime * addSpeedStep;
		
			Vector3 pos = transform.position;
			// Subtracting the start-to-target offset once per second reaches the target in about
			// one second: from x 4 toward a target at x 0, forceMoveValueX is 4 and x falls 4
			// units per second.
			pos.x -= forceMoveValueX * Time.deltaTime;
			transform.position = pos;
		
			pos = transform.position;
			pos.y -= forceMoveValueY * Time.deltaTime;
			transform.position = pos;
		
		
			if (Vector3.Distance(transform.position,forceTarget) < 0.5) {
				SetEnable(false);
			}
		} else {
			addSpeed = addSpeedStep;
			transform.Translate(new Vector3((GameGlobal.speed*0.5f + addSpeed) * Time.deltaTime,0,0));
		}
		
		if(transform.position.x <= -15 || transform.position.y < -7.6818964 || transform.position.y > 10){
			Destroy(gameObject);
		}
		
		Vector3 zPos = transform.position;
		zPos.z = -0.015f;
		transform.position = zPos;
	}
	}
	
	
	public virtual void SetForceTarget ( Vector3 pos  ){
	
	forceTarget = pos;
	forceMoveValueX = transform.position.x - forceTarget.x;
	forceMoveValueY = transform.position.y - forceTarget.y;
	}
	
	
	public virtual void SetEnable ( bool val  ){
	
	enabled = val;
	
	if (!val)
		Destroy(gameObject);
	}
	}
