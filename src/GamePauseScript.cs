/*
 * Pause menu that registers for the "pause" message and stays disabled until _GamePause shows it.
 * While enabled, OnGUI draws five buttons unless the option screen is up. Resume and Escape hide
 * the menu, and Record and Option send MessageOpenOption with 1 and 0. Restart and Exit fade the
 * camera, wait half a second and load a scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GamePauseScript : MonoBehaviour
{
	public GUIStyle GuiStyleBg;
	public GUIStyle GuiStyleResume;
	public GUIStyle GuiStyleRecord;
	public GUIStyle GuiStyleOption;
	public GUIStyle GuiStyleRestart;
	public GUIStyle GuiStyleExit;

	private Behaviour optionBehaviour;

	void Start () 
	{
		Messenger.instance.Listen("pause",this);
		optionBehaviour = (Behaviour)FindObjectOfType(typeof(OptionScript));

		SetEnable(false);
	}

	void _GamePause()
	{
		SetEnable(true);
	}

	public void SetEnable(bool bVal)
	{
		this.enabled = bVal;
	}

	void OnGUI ()
	{

		// Gives way to the option screen; the menu stays enabled underneath and comes back when
		// that screen closes.
		if(true == optionBehaviour.enabled)
		{
			return ;
		}

		GUI.Box (new Rect (Screen.width * 0.5f - 123, Screen.height * 0.5f - 124, 246, 248), string.Empty, GuiStyleBg);

		if (GUI.Button(new Rect(Screen.width * 0.5f - 94, Screen.height * 0.5f - 85, 189, 41), string.Empty, GuiStyleResume)) 
		{
			audio.Play ();
			SetEnable (false);
		}

		if (GUI.Button(new Rect(Screen.width * 0.5f - 94, Screen.height * 0.5f - 45, 189, 41), string.Empty, GuiStyleRecord)) 
		{
			audio.Play ();
			new MessageOpenOption(1);
		}
				
		if (GUI.Button(new Rect(Screen.width * 0.5f - 94, Screen.height * 0.5f - 5, 189, 41), string.Empty, GuiStyleOption)) 
		{
			audio.Play ();
			new MessageOpenOption(0);
		}
				
		if (GUI.Button(new Rect(Screen.width * 0.5f - 94, Screen.height * 0.5f + 35, 189, 41), string.Empty, GuiStyleRestart)) 
		{
			audio.Play ();
			StartCoroutine(RestartProcess());
		}

		if (GUI.Button(new Rect(Screen.width * 0.5f - 94, Screen.height * 0.5f + 75, 189, 41), string.Empty, GuiStyleExit)) 
		{
			audio.Play ();
			StartCoroutine(ExitProcess());
		}

		// The enabled check skips Escape when a button already hid the menu in this same OnGUI
		// call. ResetInputAxes clears input for the rest of the frame, so the keypress isn't acted
		// on again.
		if (this.enabled && Input.GetKeyDown ("escape"))
		{
			Input.ResetInputAxes();
			audio.Play ();
			SetEnable(false);
		}
	}

	public IEnumerator RestartProcess()
	{
		SetEnable (false);
		Camera.main.SendMessage ("FadeOut");
		yield return new WaitForSeconds(0.5f);

		// Theme 0 and 1 pick the scene; any other value loads nothing and leaves the menu hidden.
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

	public IEnumerator ExitProcess()
	{
		SetEnable (false);
		Camera.main.SendMessage ("FadeOut");
		yield return new WaitForSeconds(0.5f);

		Application.LoadLevel ("MainMenuScene");
	}
}
