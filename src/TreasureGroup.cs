/*
 * Pairs a name with an integer percentage; nothing checks its range.
 */
using System;
using UnityEngine;

[Serializable]
public class TreasureGroup
{
	public string name;
	public int percentage;
}
