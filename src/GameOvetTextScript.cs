/*
 * Animates the end-of-game text, hidden until StartEffect. It drops from a fixed point at 15 units
 * per second, stops at y 1.217287 and plays its sound. After 1.5 s it hides itself and posts
 * either the web high-score registration popup or the game-over message, depending on the flag
 * passed in.
 */
using System;
using UnityEngine;

[Serializable]
public class GameOvetTextScript : MonoBehaviour
{
	private bool bEnable;

	private bool bEvent;

	private float coolTime;

	private bool bNewScore;

	public virtual void Start()
	{
		renderer.enabled = false;
	}
	
	
	public virtual void StartEffect(bool bNewHighScore)
	{
		renderer.enabled = true;
		transform.position = new Vector3(0.4252889f, 11.83374f, -5.451596f);
		bEnable = true;
		bNewScore = bNewHighScore;
	}
	
	
	public virtual void Update()
	{
		if (bEnable)
		{
			Vector3 position = transform.position;
			position.y -= Time.deltaTime * 15;
			transform.position = position;
			if (transform.position.y < 1.217287f)
			{
				bEnable = false;
				bEvent = true;
				position = transform.position;
				position.y = 1.217287f;
				transform.position = position;
				audio.Play();
			}
		}
		if (bEvent)
		{
			coolTime += Time.deltaTime;
			if (coolTime > 1.5f)
			{
				coolTime = 0;
				bEvent = false;
				renderer.enabled = false;
				if (bNewScore)
				{
					new MessageSetPopup("ANSWER_REGISTER_WEB_HIGHSCORE", string.Empty);
				}
				else
				{
					new MessageGameOver();
				}
			}
		}
	}
}
