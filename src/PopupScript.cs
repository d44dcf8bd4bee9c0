/*
 * Single persistent modal popup driven by the "popup" message. Awake keeps one instance alive
 * across scene loads, Start hides it, and _SetPopup turns the message type into a text and a
 * POPUP_MODE and shows the popup. OnGUI draws the box and text, then the buttons for the current
 * mode. Each button plays the sound and hides the popup, and may also update Config, send further
 * messages, open the account page or quit. The two sending modes have no buttons and time out
 * after 7.5 real seconds.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PopUpScript : MonoBehaviour
{
	/// <summary>
	/// Public for the inspector, but _SetPopup overwrites it each time the popup is shown.
	/// </summary>
	public string popupString;
	public GUIStyle popupBGStyle;
	public GUIStyle popupTextStyle;
	public GUIStyle popupOKButtonStyle;
	public GUIStyle popupCancelButtonStyle;
	public GUIStyle popupOptionButtonStyle;

	private POPUP_MODE popupMode;
	/// <summary>
	/// Base page for creating an account; ANSWER_CREATE_ACCOUNT appends the query string to it.
	/// </summary>
	private string webServerNewAccountURL = "http://sf.dornelor.com/html/member/join.php";
	/// <summary>
	/// Time.realtimeSinceStartup at the moment the popup opened. Because this is real time, the
	/// sending timeouts ignore Time.timeScale.
	/// </summary>
	private float waitingTime;
	/// <summary>
	/// Platform code sent as d_idx; it is set just before the account page is opened.
	/// </summary>
	private int deviceGen;

	void Awake () 
	{
		PopUpScript [] objPopUp = 
				(PopUpScript [])FindObjectsOfType (typeof(PopUpScript));

		// FindObjectsOfType counts this instance too, so more than one means a persisted popup
		// already exists, for example after a scene reload. In that case this copy removes itself.
		if(objPopUp.Length > 1) 
		{
			Destroy(gameObject);
		}

		DontDestroyOnLoad (this);
	}

	void Start () 
	{
		Messenger.instance.Listen("popup",this);
		// Hidden until a "popup" message reaches _SetPopup.
		SetEnable (false);
	}

	void SetEnable(Boolean isEnable)
	{
		this.enabled = isEnable;
	}

	void _SetPopup(MessageSetPopup msg)
	{
		SetEnable (true);
		// Starting point for the 7.5 second timeouts of the sending modes.
		waitingTime = Time.realtimeSinceStartup;

 		// An unrecognised type still shows the popup, keeping the previous text and mode. Several
 		// types reuse TEST, which shows a single OK button; ERROR shows msg.error as its text.
 		if(msg.type == "FIRST_RUN") 
		{
 			popupString = "Connecting to  Ranking Server";
 			popupMode = POPUP_MODE.FIRST_RUN;
 		}
 		else if(msg.type == "ANSWER_NETWORK_ENABLE") 
		{
 			popupString = "Network is currently disabled" + "\n" + "Enable it?";
 			popupMode = POPUP_MODE.ANSWER_NETWORK_ENABLE;
  		}
 		else if(msg.type == "ANSWER_CREATE_ACCOUNT") 
		{
 			popupString = "You do not have an account" + "\n" + "Would you like to create one?";
 			popupMode = POPUP_MODE.ANSWER_CREATE_ACCOUNT;
 		}
 		else if(msg.type == "ANSWER_REGISTER_WEB_HIGHSCORE") 
		{
 			popupString = "You have a new high score" + "\n" + "Would you like to register your score online?";
 			popupMode = POPUP_MODE.ANSWER_REGISTER_WEB_HIGHSCORE;
 		}
 		else if(msg.type == "SUCCESS_REGISTER_SCORE_WEB") 
		{
 			popupString = "Your score successfully registered";
 			popupMode = POPUP_MODE.TEST;
 		}
 		else if(msg.type == "FAIL_REGISTER_SCORE_WEB") 
		{
 			popupString = "Failed to register your score" + "\n" + "Please try again later";
 			popupMode = POPUP_MODE.FAIL_REGISTER_SCORE_WEB;
 		}
  		else if(msg.type == "ANSWER_NETWORK_ENABLE_FACEBOOK") 
		{
 			popupString = "Network mode disabled now" + "\n" + "Would you like to enable it?";
 			popupMode = POPUP_MODE.ANSWER_NETWORK_ENABLE_FACEBOOK;
  		}
  		else if(msg.type == "ANSWER_NETWORK_ENABLE_TWITTER") 
		{
 			popupString = "Network mode disabled now" + "\n" + "Would you like to enable it?";
 			popupMode = POPUP_MODE.ANSWER_NETWORK_ENABLE_TWITTER;
  		}
  		else if(msg.type == "ANSWER_NETWORK_ENABLE_WEBSERVER") 
		{
 			popupString = "Network mode disabled now" + "\n" + "Would you like to enable it?";
 			popupMode = POPUP_MODE.ANSWER_NETWORK_ENABLE_WEBSERVER;
  		}
  		else if(msg.type == "TWITTER_WRITE_ID_PASSWORD") 
		{
 			popupString = "Please enter your ID/password";
 			popupMode = POPUP_MODE.TEST;
 		}
 		else if(msg.type == "TWITTER_SEND_SUCCESS") 
		{
 			popupString = "Sucessfully twitted";
 			popupMode = POPUP_MODE.TEST;
 		}
 		else if(msg.type == "TWITTER_SEND_FAIL") 
		{
 			popupString = "Error while twitting";
 			popupMode = POPUP_MODE.TEST;
 		}
 		else if(msg.type == "TWITTER_ERROR_NO_ACCOUNT") 
		{
 			popupString = "Invalid ID";
 			popupMode = POPUP_MODE.TEST;
 		}
 		else if(msg.type == "TWITTER_ERROR_MANY_TRY") 
		{
 			popupString = "The account has been blocked due to" + "\n" + "too many unsuccessful login attempts" + "\n" + "Please try again later";
 			popupMode = POPUP_MODE.TEST;
 		}
 		else if(msg.type == "TWITTER_SENDING") 
		{
 			popupString = "Now twitting...";
 			popupMode = POPUP_MODE.TWITTER_SENDING;
 		}
 		else if(msg.type == "FACEBOOK_ANSWER_SEND") 
		{
 			popupString = "Do you want to update your Facebook wall?";
 			popupMode = POPUP_MODE.FACEBOOK_ANSWER_SEND;
 		}
		else if(msg.type == "FACEBOOK_SEND_SUCCESS") 
		{
 			popupString = "Facebook wall successfully updated";
 			popupMode = POPUP_MODE.TEST;
 		}
		else if(msg.type == "FACEBOOK_SENDING") 
		{
 			popupString = "Updating your Facebook wall";
 			popupMode = POPUP_MODE.FACEBOOK_SENDING;
 		}
 		else if(msg.type == "ERROR") 
		{
 			popupString = msg.error;
 			popupMode = POPUP_MODE.TEST;
 		}
		else if(msg.type == "TEST") 
		{
 			popupString = "TEST";
 			popupMode = POPUP_MODE.TEST;
 		}

		// This separate if sits after the chain and only matches GAME_EXIT, which no earlier
		// branch handles.
		if(msg.type == "GAME_EXIT") 
		{
			popupString = "Do you want to quit game?";
			popupMode = POPUP_MODE.GAME_EXIT;
		}		
	}

	void OnGUI () 
	{
		GUI.depth = 2;

		GUI.Box (new Rect (Screen.width*0.5f-195, Screen.height*0.5f-91, 390, 183), string.Empty, popupBGStyle);
		GUI.Label(new Rect (Screen.width*0.5f-190, Screen.height*0.5f-45, 380, 80), popupString, popupTextStyle);

		// Button rects are relative to this 480 by 320 group centred on screen. For example, x 80
		// with width 140 spans centre-160 to centre-20, and x 260 spans centre+20 to centre+160. A
		// lone button at x 170 sits centred, from centre-70 to centre+70, and y 195 puts the row
		// 35 pixels below centre. The group uses integer division while the box uses *0.5f, so on
		// odd screen sizes the two differ by half a pixel.
		GUI.BeginGroup(new Rect(Screen.width/2 - 240, Screen.height/2 - 160, 480, 320));
			switch (popupMode)
			{
				case POPUP_MODE.FIRST_RUN:
					// Both buttons clear Config.firstRun and save it; the second button also asks
					// for the option screen.
					if (GUI.Button (new Rect (80, 195, 140, 45), string.Empty, popupOKButtonStyle)) 
					{
						Config.firstRun = false;
						Config.SaveConfig();
						audio.Play ();
						SetEnable (false);
					}
					if (GUI.Button (new Rect (260, 195, 140, 45), string.Empty, popupOptionButtonStyle))
					{
						Config.firstRun = false;
						Config.SaveConfig();
						audio.Play();
						SetEnable(false);
						new MessageOpenOption(0);
					}

					break;
				case POPUP_MODE.ANSWER_NETWORK_ENABLE:
 					// The order matters here: the network is enabled and saved, and
 					// MessageNetworkStateChange is created, before MessageRegisterScore.
 					if (GUI.Button (new Rect (80, 195, 140, 45), string.Empty, popupOKButtonStyle)) 
					{
						Config.enableNetwork = true;
						Config.SaveConfig();

						new MessageNetworkStateChange();
						audio.Play ();
						SetEnable (false); 
						new MessageRegisterScore();
					}
 					if (GUI.Button (new Rect (260, 195, 140, 45), string.Empty, popupCancelButtonStyle)) 
					{
						audio.Play ();
						SetEnable (false); 
					}
					break;
 				case POPUP_MODE.ANSWER_CREATE_ACCOUNT:
 					if (GUI.Button (new Rect (80, 195, 140, 45), string.Empty, popupOKButtonStyle)) 
					{
						audio.Play ();
						SetEnable (false);

						// Picks a per-platform code for the account page; any platform not listed
						// gets 60. On Android, for example, the query ends in d_idx=51.
						if(Application.platform == RuntimePlatform.IPhonePlayer)
						{
							deviceGen = 50;
						}
						else if (Application.platform == RuntimePlatform.Android)
						{
							deviceGen = 51;
						}
						else if (Application.platform == RuntimePlatform.WindowsWebPlayer)
						{
							deviceGen = 52;
						}
						else if (Application.platform == RuntimePlatform.OSXPlayer)
						{
							deviceGen = 53;
						}
						else if (Application.platform == RuntimePlatform.OSXDashboardPlayer)
						{
							deviceGen = 54;
						}
						else if (Application.platform == RuntimePlatform.WindowsPlayer)
						{
							deviceGen = 55;
						}
						else
						{
							deviceGen = 60;
						}

						// The query carries the game name, Config.MACAddress and deviceGen, and
						// Application.OpenURL opens it outside the game.
						string newAccountURL = webServerNewAccountURL + "?Gamename=" + "RocketFly" + "&d_num=" + Config.MACAddress + "&d_idx=" + deviceGen;
						Application.OpenURL(newAccountURL);
					}
 					if (GUI.Button (new Rect (260, 195, 140, 45), string.Empty, popupCancelButtonStyle)) 
					{
						audio.Play ();
						SetEnable (false); 
					}
					break;
				case POPUP_MODE.ANSWER_REGISTER_WEB_HIGHSCORE:
					// Either answer ends in MessageGameOver; accepting also creates
					// MessageRegisterScore after it.
					if (GUI.Button (new Rect (80, 195, 140, 45), string.Empty, popupOKButtonStyle)) 
					{
						audio.Play ();
						SetEnable (false);
						new MessageGameOver();
						new MessageRegisterScore();
					}
					if (GUI.Button (new Rect (260, 195, 140, 45), string.Empty, popupCancelButtonStyle)) 
					{
						audio.Play ();
						SetEnable (false); 
						new MessageGameOver();
					}
					break;
				case POPUP_MODE.FAIL_REGISTER_SCORE_WEB:
 					if (GUI.Button (new Rect (170, 195, 140, 45), string.Empty, popupOKButtonStyle)) 
					{
						audio.Play ();
						SetEnable (false); 
					}
					break;
				case POPUP_MODE.ANSWER_NETWORK_ENABLE_FACEBOOK:
 					// Works like ANSWER_NETWORK_ENABLE but ends with MessageOpenFaceBook. The
 					// Twitter and web server cases below differ only in that final message.
 					if (GUI.Button (new Rect (80, 195, 140, 45), string.Empty, popupOKButtonStyle)) 
					{
						Config.enableNetwork = true;
						Config.SaveConfig();

						new MessageNetworkStateChange();
						audio.Play ();
						SetEnable (false);
						new MessageOpenFaceBook();
					}
 					if (GUI.Button (new Rect (260, 195, 140, 45), string.Empty, popupCancelButtonStyle)) 
					{
						audio.Play ();
						SetEnable (false); 
					}
					break;
				case POPUP_MODE.ANSWER_NETWORK_ENABLE_TWITTER:
 					if (GUI.Button (new Rect (80, 195, 140, 45), string.Empty, popupOKButtonStyle)) 
					{
						Config.enableNetwork = true;
						Config.SaveConfig();

						new MessageNetworkStateChange();
						audio.Play ();
						SetEnable (false);
						new MessageOpenTwitter();
					}
 					if (GUI.Button (new Rect (260, 195, 140, 45), string.Empty, popupCancelButtonStyle)) 
					{
						audio.Play ();
						SetEnable (false); 
					}
					break;
 				case POPUP_MODE.ANSWER_NETWORK_ENABLE_WEBSERVER:
 					if (GUI.Button (new Rect (80, 195, 140, 45), string.Empty, popupOKButtonStyle)) 
					{
						Config.enableNetwork = true;
						Config.SaveConfig();

						new MessageNetworkStateChange();
						audio.Play ();
						SetEnable (false);
						new MessageOpenWebServer();
					}
 					if (GUI.Button (new Rect (260, 195, 140, 45), string.Empty, popupCancelButtonStyle)) 
					{
						audio.Play ();
						SetEnable (false); 
					}
					break;
				case POPUP_MODE.FACEBOOK_ANSWER_SEND:
 					if (GUI.Button (new Rect (80, 195, 140, 45), string.Empty, popupOKButtonStyle)) 
					{
						audio.Play ();
						SetEnable (false);
						new MessageSendFaceBook();
					}
 					if (GUI.Button (new Rect (260, 195, 140, 45), string.Empty, popupCancelButtonStyle)) 
					{
						audio.Play ();
						SetEnable (false); 
					}
					break;
 				case POPUP_MODE.FACEBOOK_SENDING:
					// This mode has no buttons. The popup closes itself on the first GUI event
					// more than 7.5 s after opening; for example, opened at 100.0 s, it closes
					// after 107.5 s.
					if(Time.realtimeSinceStartup - waitingTime > 7.5f) 
					{
						waitingTime = 0.0f;
						SetEnable (false);
					}
					break;
				case POPUP_MODE.TWITTER_SENDING:
					// Unlike the Facebook case, a timeout here switches to a failure text in TEST
					// mode, so the user must dismiss it with OK.
					if(Time.realtimeSinceStartup - waitingTime > 7.5f) 
					{
						// The mode change is what stops this timeout from firing again.
						waitingTime = 0.0f;

 						popupString = "Can't post your message";
 						popupMode = POPUP_MODE.TEST;
 					}
					break;
				case POPUP_MODE.TEST:
 					if (GUI.Button (new Rect (170, 195, 140, 45), string.Empty, popupOKButtonStyle)) 
					{
						audio.Play ();
						SetEnable (false); 
					}
					break;
				case POPUP_MODE.GAME_EXIT:
 					if (GUI.Button (new Rect (80, 195, 140, 45), string.Empty, popupOKButtonStyle)) 
					{
 						audio.Play ();
						SetEnable (false);
 						// Application.Quit has no effect when running in the editor.
 						Application.Quit();
					}
 					if (GUI.Button (new Rect (260, 195, 140, 45), string.Empty, popupCancelButtonStyle)) 
					{
						audio.Play ();
						SetEnable (false); 
					}
					break;
			}
		GUI.EndGroup();

		GUI.depth = 0;
	}
}
