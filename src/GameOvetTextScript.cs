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
			float x = transform.position.y - Time.deltaTime * 15;
			Vector3 position = transform.position;
			position.y = x;
			transform.position = position;
			if (transform.position.y < 1.217287f)
			{
				bEnable = false;
				bEvent = true;
				float y = 1.217287f;
				Vector3 position2 = transform.position;
				position2.y = y;
				transform.position = position2;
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

	public virtual void Main()
	{
	}
}
