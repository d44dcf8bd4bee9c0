/*
 * Message that passes "option" to the base and carries an integer idx.
 */
using System;
using UnityEngine;

[Serializable]
public class MessageOpenOption : Message
{
	public int idx;
	public MessageOpenOption(int idx) : base("option")
	{
		this.idx = idx;
	}
}
