/*
 * Background object sprite names, numbered 0 (SpaceStation) through 9 (Uranus) by declaration
 * order.
 */
using UnityEngine;

[System.Serializable]
public enum BGObjectSprite
{
SpaceStation,
SuperMan,
UFO,
Colombia,
Train,
Moon,
Mars,
Jupiter,
Saturn,
Uranus,
}
