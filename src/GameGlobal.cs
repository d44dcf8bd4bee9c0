/*
 * Holds game state as static fields shared by every script, such as the scroll speed that the
 * bonus scripts read to set their movement and spawning mode.
 */
using UnityEngine;

[System.Serializable]
public class GameGlobal : MonoBehaviour
{
	public static float maxBoosterGage = 100;
	public static float boosterGage;
	public static float addBoosterGageStep = 1;
	
	public static float hpGage;
	public static float maxHPGage;
	
	public static int scorePerItem = 10;
	public static int gameScore;
	public static float levelUpGameScorePerStep;

	public static float speed = 6;
	
	//set while running
	public static float scoreMultiply = 1.0f;
	public static float scoreMultiplyWithBigCandy = 20.0f;

	public static int curThemaIdx = 0;
	}
