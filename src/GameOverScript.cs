/*
 * Game-over panel that stays disabled until the "gameOver" message reaches _GameOver. _GameOver
 * shows the panel, merges this run's score into the saved high-score table and then creates a
 * MessageSaveConfig. While enabled, OnGUI draws the score and three buttons, and draws nothing
 * whenever the option screen is enabled. Retry and Exit hide the panel, fade the main camera, wait
 * half a second and load a scene. Rank asks for the option screen with argument 1.
 */
using UnityEngine;
using System;
using System.Collections;

// Game Over Messsage
[System.Serializable]
public class GameOverScript : MonoBehaviour
{
	private Behaviour optionBehaviour;
	/// <summary>
	/// 1-based position of the player's new entry in the table. CheckRank sets it only when that
	/// entry stays in the table; otherwise the old value is kept.
	/// </summary>
	private int userRank;

	public GUIStyle GuiStyleGameOver_body;
	public GUIStyle GuiStyleGameOver_ScoreNumber;
	public GUIStyle GuiStyleGameOver_Retry;
	public GUIStyle GuiStyleGameOver_Rank;
	public GUIStyle GuiStyleGameOver_Exit;
	public GUIStyle GuiStyleGameOver_Score;
	public GUIStyle GuiStyleGameOver_Name;
	public GUIStyle GuiStyleGameOver_RankButton;
	public GUIStyle GuiStyleGameOver_OutOfRank;

	public GUISkin customskin;

	void Start () {
		Messenger.instance.Listen("gameOver",this);
		optionBehaviour = (Behaviour)FindObjectOfType(typeof(OptionScript));
		// Disabled at start so OnGUI draws nothing until _GameOver turns it back on.
		this.enabled = false;
	}

	void _GameOver()
	{
		this.enabled = true;
		CheckRank();

		// Runs after CheckRank has written the merged table and lastScore into Config.score.
		new MessageSaveConfig ();
	}

	void OnGUI()
	{
		GUI.skin = customskin;

		// Draws nothing while the option screen is up, so the two panels never overlap. The panel
		// stays enabled and reappears once that screen closes.
		if(true == optionBehaviour.enabled)
		{
			return ;
		}

		GUI.Box(new Rect(Screen.width * 0.5f - 123, Screen.height * 0.5f - 122, 246, 245), string.Empty, GuiStyleGameOver_body);
		GUI.Label(new Rect(Screen.width * 0.5f - 110, Screen.height * 0.5f - 55, 220, 25), "SCORE: " + GameGlobal.gameScore, GuiStyleGameOver_ScoreNumber);

		if (GUI.Button(new Rect(Screen.width * 0.5f - 94, Screen.height * 0.5f - 5, 189, 41), string.Empty, GuiStyleGameOver_Retry)) 
		{
			audio.Play();
			StartCoroutine(RetryProcess());
		}

		if (GUI.Button(new Rect(Screen.width * 0.5f - 94, Screen.height * 0.5f + 35, 189, 41), string.Empty, GuiStyleGameOver_Rank)) 
		{
			audio.Play();
			RankingProcess(); 
		}


		if (GUI.Button(new Rect(Screen.width * 0.5f - 94, Screen.height * 0.5f + 75, 189, 41), string.Empty, GuiStyleGameOver_Exit)) 
		{
			audio.Play();
			StartCoroutine(ExitProcess());
		}

	}
	
	public IEnumerator RetryProcess()
	{
		// Disabling first stops OnGUI, so no button can start a second coroutine during the fade.
		// The coroutine itself keeps running.
		this.enabled = false;
		Camera.main.SendMessage ("FadeOut");
		yield return new WaitForSeconds(0.5f);

		// Only theme indices 0 and 1 load a scene; any other value leaves the panel hidden with no
		// scene change.
		switch (GameGlobal.curThemaIdx)
		{
		case 0:
			Application.LoadLevel("GameScene");
			break;
		case 1:
			Application.LoadLevel("GameScene_Xmas");
			break;
		}
	}

	public void RankingProcess()
	{
		new MessageOpenOption (1);
	}

	public IEnumerator ExitProcess()
	{
		this.enabled = false;
		Camera.main.SendMessage ("FadeOut");
		yield return new WaitForSeconds(0.5f);

		Application.LoadLevel ("MainMenuScene");
	}
	
	// throw score exchange for rank
	public void CheckRank()
	{
		int[] 		_tempScoreArray = null;
 		string[] 	_tempNameArray = null;

		// Eleven slots hold the saved entries plus the current score in slot 10. The copy loop
		// therefore relies on the saved table holding at most ten entries.
		_tempScoreArray = new int[11];
		_tempNameArray = new string[11];

		for(int i=0; i<Config.score.scoreArray.Length; i++)
		{
			_tempScoreArray[i] = Config.score.scoreArray[i];
			_tempNameArray[i] = Config.score.nameArray[i];
		}

		_tempScoreArray[10] = GameGlobal.gameScore;
		_tempNameArray[10] = Config.userName;
	
		// sorting
	  	for (int j = 0; j < _tempScoreArray.Length-1; j++) 
		{
	    	for (int k = j+1; k < _tempScoreArray.Length; k++) 
			{
	      		if (_tempScoreArray[j] <= _tempScoreArray[k]) 
				{
					int tempScore = _tempScoreArray[j];
					_tempScoreArray[j] = _tempScoreArray[k];
					_tempScoreArray[k] = tempScore;
		    		
					string tempName = _tempNameArray[j];
					_tempNameArray[j] = _tempNameArray[k];
					_tempNameArray[k] = tempName;
	        	}
	    	}
		}

		bool isRank = false;

		// Copies back only as many entries as the saved table holds, so the lowest merged score
		// drops out. The first row matching both this score and Config.userName gives the rank;
		// for example, a new entry landing at index 2 sets userRank to 3.
		for(int l=0; l<Config.score.scoreArray.Length; l++)
		{
			Config.score.scoreArray[l] = _tempScoreArray[l];
			Config.score.nameArray[l] = _tempNameArray[l];

			if(Config.score.scoreArray[l] == GameGlobal.gameScore && Config.score.nameArray[l] == Config.userName && !isRank)
			{
				isRank = true;

				Config.score.nameArray[l] = Config.userName;
				userRank = l+1;
			}
		}

		Config.score.lastScore = GameGlobal.gameScore;
	}

}
