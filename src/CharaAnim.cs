/*
 * Character animation names; Idle1 is 0 and is the default value.
 */
using UnityEngine;

[System.Serializable]
public enum CharaAnim
{
Idle1,
Up,
Damage,
Eat,
SpeedUp,
SpeedDown,
MachineGun,
Missile,
Laser,
Vaccum,
}
