/*
 * Plain serializable holders that Config keeps as static state. SoundClass starts with both sound
 * flags on and volume 0.5.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundClass
{
	public bool isBGM;
	public bool isSE;
	public float soundVolume;
	public SoundClass()
	{
		this.isBGM = true;
		this.isSE = true;
		this.soundVolume = 0.5f;
	}
}
[Serializable]
public class ScoreClass
{
	public string[] nameArray;
	public int[] scoreArray;
	public int lastScore;
}
[Serializable]
public class WebServerScoreClass
{
	public int rank;
	public string nickName;
	public int score;
}
