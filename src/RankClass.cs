/*
 * Holds ten integer scores, all zero until set.
 */
using System;
using UnityEngine;

[Serializable]
public class RankClass
{
	public int[] score = new int[10];
}
