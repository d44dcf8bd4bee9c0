/*
 * Serializable holder of references to transforms and prefabs, so Unity can save it as a field of
 * a component; it has no behaviour and reads or changes none of them.
 */
using System;
using UnityEngine;

[Serializable]
public class CharaExternal
{
	public Transform goText;
	public Transform gameOverObject;
	public Transform speedEffectObject;
	public Transform emotionObject;
	public Transform heartObject;
	public Transform bombObject;
	public Transform shieldObject;
	public Transform shieldMarkObject;
	public Transform missileObject;
	public Transform tripleMissileMarkObject;
	public Transform machineGunMarkObject;
	public Transform laserMarkObject;
	public Transform allCarrotMarkObject;
	public Transform bigCandyMarkObject;
	public Transform blackHoleMarkObject;
	public Transform luckyChanceMarkObject;
	public Transform multiply2MarkObject;
	public Transform multiply3MarkObject;
	public Transform vaccumMarkObject;
	public Transform multiplyWeaponMarkObject;

	//prefabs
	public Transform explosionPrefab;
	public Transform damageSparkPrefab;
	public Transform treasureGetEffect;
	public Transform itemGetEffect_Normal;
	public Transform itemGetEffect_20Combo;
	public Transform bigCandyGetEffect;
	public Transform rpgDropPrefab;
	public Transform machineGunDropPrefab;
	public Transform laserDropPrefab;
	public Transform blackHolePrefab;
}
