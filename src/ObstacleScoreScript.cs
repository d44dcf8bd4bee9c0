/*
 * Shows a floating "+score" GUIText. SetScore converts a world point offset by (+1, −1) into
 * screen-fraction coordinates and shows the text. Update drifts it upward for 0.9 seconds before
 * clearing it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ObstacleScoreScript : MonoBehaviour
{
	public bool bEnable = false;
	private float localTime = 0.0f;
	
	public virtual void Start()
	{
		guiText.material.color = new Color(0,1,0,1);
	}
	
	public virtual void SetScore(int val, Vector3 pos)
	{
		pos.x += 1;
		pos.y -= 1;
		
		Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);
		// Dividing pixel coordinates by the screen size gives the 0–1 coordinates that GUIText
		// positions use.
		transform.position = new Vector3(screenPos.x/Screen.width - 0.05f, screenPos.y/Screen.height + 0.05f, 0);
		guiText.text = "+" + val;
		bEnable = true;
	}
	
	public virtual void Update()
	{
		if (bEnable == true)
		{
			localTime += Time.deltaTime;
			float newY = transform.position.y + (Time.deltaTime * 0.05f);
			Vector3 newPos = transform.position;
			newPos.y = newY;
			transform.position = newPos;
	
			if (localTime > 0.9f)
			{
				bEnable = false;
				localTime = 0;
				guiText.text = string.Empty;
			}
		}
	}
}
