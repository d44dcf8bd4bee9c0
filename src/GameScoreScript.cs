/*
 * Draws the score as a row of digit sprites from a sprite sheet, with each digit's UV 47 pixels
 * further along the row at y 204. SetScore must come after Start has built the sprites. It hides
 * leading zeros, points each visible slot at its digit, and pops changed digits to 1.5× size;
 * Update shrinks them back at 15 units per second.
 */
using System;
using UnityEngine;

[Serializable]
public class GameScoreScript : MonoBehaviour
{	
	private float scaleValue;

	private string val_str;

	private string val_strBackup;

	public Transform scoreText;

	public Transform[] score;

	public LinkedSpriteManager spriteManager;

	private float scaleTemp;

	private Sprite[] numberSprite;

	private Vector2[] numberUV;

	public virtual void Start()
	{
		scaleValue = score[0].localScale.y;
		val_strBackup = "0000000";
		numberUV = new Vector2[10];
		for (int a = 0; a < 10; a++)
		{
			numberUV[a] = spriteManager.PixelCoordToUVCoord(0 + a * 47, 204);
		}
		numberSprite = new Sprite[score.Length];
		for (int a = 0; a < score.Length; a++)
		{
			numberSprite[a] = spriteManager.AddSprite(score[a].gameObject, 0.85f, 1.3f, 0, 204, 47, 54, false);
			spriteManager.MoveToFront(numberSprite[a]);
		}
		spriteManager.MoveToFront(spriteManager.AddSprite(scoreText.gameObject, 3.2f, 1f, 75, 305, 173, 44, true));
		InitScore();
	}
	
	
	public virtual void Update()
	{
		for (int a = 0; a < score.Length; a++)
		{
			if (score[a].localScale.y > scaleValue)
			{
				Vector3 localScale = score[a].localScale;
				localScale.x -= 15 * Time.deltaTime;
				score[a].localScale = localScale;
				localScale = score[a].localScale;
				localScale.y -= 15 * Time.deltaTime;
				score[a].localScale = localScale;
				if (score[a].localScale.x <= scaleValue)
				{
					localScale = score[a].localScale;
					localScale.x = scaleValue;
					score[a].localScale = localScale;
				}
				if (score[a].localScale.y <= scaleValue)
				{
					localScale = score[a].localScale;
					localScale.y = scaleValue;
					score[a].localScale = localScale;
				}
			}
		}
	}
	
	
	public virtual void SetScore()
	{
		// Pads to the slot count and keeps only the last score.Length digits. Example: 305 with 7
		// slots gives "0000305" and first = 4, so slots 0–3 are hidden and slots 4–6 show 3, 0, 5.
		// A score with more digits than slots makes first negative, so every slot is shown.
		val_str = GameGlobal.gameScore.ToString().PadLeft(score.Length, '0');
		val_str = val_str.Substring(val_str.Length - score.Length);
		int first = score.Length - GameGlobal.gameScore.ToString().Length;
		scaleTemp = scaleValue * 1.5f;
		for (int a = 0; a < score.Length; a++)
		{
			if (a < first)
			{
				numberSprite[a].hidden = true;
				continue;
			}
			numberSprite[a].lowerLeftUV = numberUV[val_str[a] - '0'];
			numberSprite[a].hidden = false;
			// Only digits that differ from the previous call get the pop, so unchanged digits stay
			// still.
			if (a >= val_strBackup.Length || val_str[a] != val_strBackup[a])
			{
				score[a].localScale = new Vector3(scaleTemp, scaleTemp, score[a].localScale.z);
			}
		}
		val_strBackup = val_str;
	}
	
	
	public virtual void InitScore()
	{
		for (int a = 0; a < score.Length; a++)
		{
			numberSprite[a].hidden = true;
		}
	}
}
