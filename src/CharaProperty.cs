/*
 * Serializable numbers and flags for life, damage, speed and invincibility; nothing here keeps,
 * for example, targetSpeed within maxSpeed.
 */
using System;
using UnityEngine;

[Serializable]
public class CharaProperty
{
	public float lifeCount;
	public float lifeRecoveryValue;
	public float damageValue_Wall;
	public float damageValue_Obstacle;
	public float normalSpeed;
	public float targetSpeed;
	public float maxSpeed;
	public float addSpeedStep;
	public float up_power;
	public float down_power;
	public float maxUpSpeed;
	public float maxDownSpeed;
	public float invincibleTime;
	public float shieldInvincibleTime;
	public bool canControl;
	public bool damaged;
	public bool invincible;
}
