/*
 * Serializable set of model transforms and one material, with no logic.
 */
using System;
using UnityEngine;

[Serializable]
public class CharaModelBase
{
	public Transform @object;
	public Transform laser;
	public Transform rpg;
	public Transform machineGun;
	public Transform vaccum;
	public Material rabbitMaterial;
}
