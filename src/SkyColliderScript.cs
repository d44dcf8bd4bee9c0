/*
 * Trigger that asks CreateObstacle to fire an obstacle at the Player once, then ignores further
 * entries for three seconds. Nothing fires while the rocket reports its booster active.
 */
using System;
using UnityEngine;

[Serializable]
public class SkyColliderScript : MonoBehaviour
{
	private CreateObstacle obstacleRespawn;
	private RocketControlScript charaObjectScript;
	private bool bTarget;
	private float fireCoolTime;

	public virtual void Start()
	{
		this.obstacleRespawn = (UnityEngine.Object.FindObjectOfType(typeof(CreateObstacle)) as CreateObstacle);
		this.charaObjectScript = (UnityEngine.Object.FindObjectOfType(typeof(RocketControlScript)) as RocketControlScript);
	}

	public virtual void Update()
	{
		// bTarget is the cooldown flag, cleared once fireCoolTime exceeds 3 seconds.
		if(this.bTarget)
		{
			this.fireCoolTime = this.fireCoolTime + Time.deltaTime;
			if(this.fireCoolTime > 3f)
			{
				this.fireCoolTime = 0;
				this.bTarget = false;
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// The booster check comes first, so entries during a booster neither fire nor start the
		// cooldown.
		if(this.charaObjectScript.GetBoosterState())
		{
			return;
		}
		if(!this.bTarget && other.gameObject.tag == "Player")
		{
			this.obstacleRespawn.FireObstacleToPlayer();
			this.bTarget = true;
		}
	}
}
