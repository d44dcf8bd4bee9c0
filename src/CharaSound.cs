/*
 * Serializable set of audio clip references with no behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class CharaSound
{
	public AudioClip gameStartSound;
	public AudioClip itemGetSound;
	public AudioClip itemGetAll;
	public AudioClip BigCandyTouch;
	public AudioClip wowSound;
	public AudioClip damageSound_Weak;
	public AudioClip damageSound_Medium;
	public AudioClip damageSound_Strong;
}
