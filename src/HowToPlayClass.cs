/*
 * Serializable textures with an index and two times; no logic.
 */
using System;
using UnityEngine;

[Serializable]
public class HowToPlayClass
{
	public Texture2D[] howToPlayTextures;
	public int curTextureIdx;
	public float labelLifeTime;
	public float LabelShowTime = 2;
}
