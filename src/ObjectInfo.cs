/*
 * Serializable settings record for one background object: sprite type, step score, speeds and two
 * flags.
 */
using UnityEngine;

[System.Serializable]
public class ObjectInfo{
	public BGObjectSprite type;
	public int objectStepScore;//何このオブジェクトを動かすか
	public float speed;
	public float addSpeed;
	public float animSpeed;
	public bool bEnable;
	public bool bUpdateYPos;
}
