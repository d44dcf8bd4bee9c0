/*
 * Item kinds numbered by declaration order; default(ItemType) is Missile (0), not None.
 */
using UnityEngine;

[System.Serializable]
public enum ItemType
{
    Missile,
    BigCandy,
    Bomb,
    Life,
    LuckyChance,
    TripleMissile,
    MachineGun,
    Laser,
    MultiBonus,
    Shield,
    BlackHole,
    AllCarrot,
    Vaccum,
    Missile_2X,
    TripleMissile_2X,
    MachineGun_2X,
    Laser_2X,
    Vaccum_2X,
    /// <summary>
    /// None is 18; a member inserted above it changes this number.
    /// </summary>
    None,
}
