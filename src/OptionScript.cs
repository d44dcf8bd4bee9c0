/*
 * Draws the options panel in one of three views chosen by optionIdx: sound and settings (0), rank
 * and sharing (1), or paged how-to-play images (2). Start registers with Messenger under "option"
 * and hides the component. _OpenOption shows it in a given view, and SetEnable(false) hides it and
 * sends MessageCloseOption. Settings edits are written straight into Config, and a change causes a
 * save and a sound update. The WebServerUpdate coroutine either posts the best score and parses a
 * comma-separated reply, or opens a rank page in the browser.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OptionScript : MonoBehaviour
{
    /// <summary>
    /// Selects which view OnGUI draws: 0 sound, 1 rank, 2 how-to-play. Any other value draws only
    /// the background box.
    /// </summary>
    public int optionIdx;

    string webServerRegisterRankURL = "http://sf.example/html/member/info.php";
    string webServerDisplayRank = "http://sf.example/html/rank/rank.php";
    public string moreGameURL = "http://sf.example/";

    public GUIStyle GuiStyleScoreNumberFont;
    public GUIStyle GuiStyleTextFont;
    public GUIStyle GuiStyleBg;
    public GUIStyle GuiStyleSoundBg;
	public GUIStyle GuiStyleRankBg;
	public GUIStyle GuiStyleHowtoBg;
    public GUIStyle GuiStyleRankBack;

    public GUIStyle GuiStyleClose;
    public GUIStyle GuiStyleSound_N;
	public GUIStyle GuiStyleRank_N;
	public GUIStyle GuiStyleMoreGames_N;
	public GUIStyle GuiStyleHowTo_N;
	public GUIStyle GuiStyleRank_Face;
	public GUIStyle GuiStyleRank_Twit;
	public GUIStyle GuiStyleRank_Mail;
	public GUIStyle GuiStyleRank_Web;
	public GUIStyle GuiStyleRank_Sync;
    public GUIStyle GuiStyleHowTo_Up;
    public GUIStyle GuiStyleHowTo_Down;
    public GUISkin customSkin = null;

    public Texture2D[] syncTextures;
    /// <summary>
    /// Set when the panel is opened directly into the rank view. Closing the rank view then hides
    /// the whole panel instead of returning to the sound view.
    /// </summary>
    bool bOnlyShowRecord = false;
    /// <summary>
    /// Blink counter for the sync button. It counts RankProcess calls, not seconds, so the blink
    /// rate follows how often OnGUI runs.
    /// </summary>
    float syncButtonTime = 0;
    /// <summary>
    /// Index into syncTextures for the next blink frame. It cycles between 0 and 1.
    /// </summary>
    int syncButtonIdx = 0;

    public RankClass rank = new RankClass();
    public HowToPlayClass howToPlay = new HowToPlayClass();

    Behaviour twitterBehaviour;
    Behaviour popupBehaviour;

    public void Awake()
    {
    }

	// Use this for initialization
	public void Start()
    {
        // Registers with the messenger under the "option" key, so messages can reach this
        // component.
        Messenger.instance.Listen("option", this);

        // Starts the page label fully visible, so it shows as soon as the how-to-play view opens.
        howToPlay.labelLifeTime = howToPlay.LabelShowTime;
        // These are cached once here, and OnGUI reads their enabled flags on every call.
        twitterBehaviour = (Behaviour)FindObjectOfType(typeof(TwitterScript));
        popupBehaviour = (Behaviour)FindObjectOfType(typeof(PopUpScript));

        // The panel starts hidden. Because of this call, MessageCloseOption is also sent once at
        // startup.
        SetEnable(false);

        if(Application.platform == RuntimePlatform.IPhonePlayer )
            FacebookBinding.init("YOUR_FACEBOOK_APP_ID");
	}

    public void _OpenOption(MessageOpenOption msg)
    {
        optionIdx = msg.idx;

        // Only view 1 sets bOnlyShowRecord. Other views leave any earlier value in place.
        if( optionIdx == 1)
            bOnlyShowRecord = true;

        SetEnable( true );
    }

    public void _RegisterScore()
    {
        StartCoroutine( WebServerUpdate(0) );
    }

    public void _OpenWebServer()
    {
        StartCoroutine( WebServerUpdate(1) );
    }

    /// <summary>
    /// Logs in to Facebook when needed. If already logged in, it only raises a confirmation popup;
    /// the post itself is made by _SendFaceBook.
    /// </summary>
    public void _OpenFaceBook()
    {
        if(!FacebookBinding.isLoggedIn())
            FacebookBinding.login();
        else
            new MessageSetPopup("FACEBOOK_ANSWER_SEND", string.Empty);
    }

    public void _SendFaceBook()
    {
        // Uses the best saved score, which is the first entry of scoreArray.
        string bodyString = "I have just scored " + Config.score.scoreArray[0] + " points in Touch Fly for the iphone/ipod Touch!!";
        FacebookBinding.postMessageWithLinkAndLinkToImage("link post from Touch Fly", "http://itunes.apple.com/us/app/touch-fly/id406594925?mt=8", bodyString, "http://sf.example/files/touchfly.png", "I just can't stop playing Touch Fly!!\tCatch me if you can!");

        new MessageSetPopup("FACEBOOK_SENDING", string.Empty);
    }

    public void FaceBookSendSuccessPopupCall()
    {
        new MessageSetPopup("FACEBOOK_SEND_SUCCESS", string.Empty);
    }

    public void TwitterPost()
    {
        new MessagePostTwitter();
    }

    public void TwitterSendSuccessPopupCall()
    {
        new MessageSetPopup("TWITTER_SEND_SUCCESS", string.Empty);
    }

    public void ErrorPopupCall(string error)
    {
        new MessageSetPopup("ERROR", error);
    }

    public void SetEnable(bool isEnable)
    {
        // Setting enabled starts or stops OnGUI calls for this component. Closing also sends
        // MessageCloseOption, while opening sends nothing.
        enabled = isEnable;

        if( isEnable == false)
            new MessageCloseOption();
    }

    public void SaveConfig()
    {
        new MessageSaveConfig();
    }

    public void OnGUI()
    {
        // While the Twitter window is shown, this panel draws nothing at all, not even its
        // background.
        if( twitterBehaviour.enabled )
            return;

        // The 480x320 panel is centred on screen. On a 960x640 screen, for example, it spans x 240
        // to 720 and y 160 to 480.
        GUI.Box(new Rect(Screen.width / 2 - 240, Screen.height / 2 - 160, 480, 320), "", GuiStyleBg);

        // While a popup is up, every control below is drawn greyed out and ignores input.
        // GUI.enabled is restored at the end of the method.
        if( popupBehaviour.enabled )
            GUI.enabled = false;

        // Inside the group, each view's rects are relative to the panel's top-left corner, so they
        // fit within 480x320.
        GUI.BeginGroup(new Rect(Screen.width / 2 - 240, Screen.height / 2 - 160, 480, 320));

        switch( optionIdx )
        {
            case 0:
            SoundProcess();
            break;

            case 1:
            RankProcess();
            break;

            case 2:
            HowToPlayProcess();
            break;
        }

        GUI.EndGroup();

        GUI.enabled = true;
    }

    public void SoundProcess()
    {
        // The custom skin affects only the slider and toggles drawn here. It is reset to null at
        // the end of this method.
        GUI.skin = customSkin;

        GUI.Box(new Rect(5, 0, 323, 320), "", GuiStyleSoundBg );

        if( GUI.Button(new Rect(330, 110, 147, 75), "", GuiStyleMoreGames_N) )
            Application.OpenURL( moreGameURL );

        if( GUI.Button(new Rect(330, 200, 147, 75), "", GuiStyleHowTo_N) )
        {
            audio.Play();
            optionIdx = 2;
        }

        // Takes a snapshot of the settings before the controls run. The snapshot is compared at
        // the end to detect any change made in this call.
        bool isBGM = Config.sound.isBGM;
        bool isSE = Config.sound.isSE;
        float soundVolume = Config.sound.soundVolume;
        bool enableNetwork = Config.enableNetwork;
        bool isFullScreen = Config.isFullScreen;

        // Test Slider
        Config.sound.soundVolume = GUI.HorizontalSlider(new Rect(23, 117, 251, 30), Config.sound.soundVolume, 0, 1);

        bool newState;

        // Each toggle writes into Config only when its state differs, and plays the click sound
        // when it does. The network toggle skips the click and sends MessageNetworkStateChange
        // instead.
        newState = GUI.Toggle( new Rect(235, 153, 40, 40), Config.sound.isBGM, "" );
        if( newState != Config.sound.isBGM )
        {
            audio.Play();
            Config.sound.isBGM = newState;
        }

        newState = GUI.Toggle( new Rect(100, 153, 40, 40), Config.sound.isSE, "" );
        if( newState != Config.sound.isSE )
        {
            audio.Play();
            Config.sound.isSE = newState;
        }

        newState = GUI.Toggle( new Rect(235, 202, 40, 40), Config.isFullScreen, "" );
        if( newState != Config.isFullScreen )
        {
            audio.Play();
            Config.isFullScreen = newState;
        }

        newState = GUI.Toggle( new Rect(235, 249, 40, 40), Config.enableNetwork, "" );
        if( newState != Config.enableNetwork )
        {
            Config.enableNetwork = newState;
            new MessageNetworkStateChange();
        }

        // Handles the close button or Escape. ResetInputAxes clears the key state, so the same
        // Escape press is not seen again by later checks in this frame.
        if( GUI.Button(new Rect(394, 5, 81, 81), "", GuiStyleClose) || Input.GetKeyDown("escape") )
        {
            Input.ResetInputAxes();
            audio.Play();
            SetEnable(false);
        }

        // Saves and sends MessageSoundUpdate at most once per call, even if several settings
        // changed. Dragging the slider triggers this on every call where the value moves.
        if( isBGM != Config.sound.isBGM ||
            isSE != Config.sound.isSE ||
            soundVolume != Config.sound.soundVolume ||
            enableNetwork != Config.enableNetwork ||
            isFullScreen != Config.isFullScreen )
        {
            SaveConfig();
            new MessageSoundUpdate();
        }

        GUI.skin = null;
    }

    public void HowToPlayProcess()
    {
        // Closing this view returns to the sound view rather than hiding the panel.
        if( GUI.Button(new Rect(394, 5, 81, 81), "", GuiStyleClose) || Input.GetKeyDown("escape") )
        {
            Input.ResetInputAxes();
            audio.Play();
            optionIdx = 0;
        }

        GUI.Box(new Rect(5, 0, 387, 320), "", GuiStyleHowtoBg );
        // curTextureIdx must stay within howToPlayTextures. The arrows below wrap it at both ends.
        GUI.Label(new Rect(21, 78, 363, 221), howToPlay.howToPlayTextures[howToPlay.curTextureIdx]);

        // The arrows and the page label appear only when there is more than one page.
        if( howToPlay.howToPlayTextures.Length > 1 )
        {
            // Half alpha applies to both arrow buttons. It is then replaced by the fading alpha
            // for the label.
            Color color = GUI.color;
            color.a = 0.5f;
            GUI.color = color;

            // Up steps back and wraps: with 3 pages, index 0 becomes -1 and then 2. Either arrow
            // restarts the label timer.
            if( GUI.Button(new Rect(395, 105, 79, 65), "", GuiStyleHowTo_Up) )
            {
                audio.Play();
                howToPlay.curTextureIdx--;
                howToPlay.labelLifeTime = howToPlay.LabelShowTime;
                if( howToPlay.curTextureIdx < 0 )
                    howToPlay.curTextureIdx = howToPlay.howToPlayTextures.Length-1;
            }
            else if( GUI.Button(new Rect(395, 225, 79, 65), "", GuiStyleHowTo_Down) )
            {
                audio.Play();
                howToPlay.curTextureIdx++;
                howToPlay.labelLifeTime = howToPlay.LabelShowTime;
                // Down wraps forward: with 3 pages, index 2 becomes 3 and then 0.
                if( howToPlay.curTextureIdx == howToPlay.howToPlayTextures.Length )
                    howToPlay.curTextureIdx = 0;
            }

            // Counts down by the frame time on each call and uses the remainder directly as alpha.
            // The label only fades once less than a second remains; for example, 0.4 left draws it
            // at 40% opacity.
            howToPlay.labelLifeTime -= Time.deltaTime;
            if( howToPlay.labelLifeTime > 0 )
            {
                color = GUI.color;
                color.a = howToPlay.labelLifeTime;
                GUI.color = color;
                // Shows a one-based page number, so curTextureIdx 1 of 5 pages reads "2 / 5".
                GUI.Label(new Rect(410, 188, 50, 22), (howToPlay.curTextureIdx+1) + " / " + howToPlay.howToPlayTextures.Length, "Box");
            }
        }
    }

    public void RankProcess()
    {
        // Close or Escape hides the whole panel if it was opened straight into this view.
        // Otherwise it goes back to the sound view.
        if( GUI.Button(new Rect(394, 5, 81, 81), "", GuiStyleClose) || Input.GetKeyDown("escape") )
        {
            Input.ResetInputAxes();
            audio.Play();

            // call from save score popup
            if( bOnlyShowRecord )
            {
                SetEnable(false);
                bOnlyShowRecord = false;
            }
            else
                optionIdx = 0;
        }

        GUI.skin = customSkin;

        Color blackColor;

        // Web Score UI
        GUI.Box(new Rect(5, 0, 327, 320), "", GuiStyleRankBack );

        // A rank of -1 means no web rank has been stored.
        if( Config.webScoreInfo.rank != -1 )
        {
            string webScoreString = null;
            // Nicknames of four or more characters are cut to the first four plus "...", so
            // "Skyrider" shows as "Skyr...". Shorter names show in full.
            if( Config.webScoreInfo.nickName.Length >= 4)
                webScoreString = Config.webScoreInfo.nickName.Substring(0,4) + "...";
            else
                webScoreString = Config.webScoreInfo.nickName;

            // With no positive web score, the rank number is left out and the score shows as 0.
            if(Config.webScoreInfo.score > 0)
            {
                GUI.Label(new Rect(18, 125, 99, 25), "No." + Config.webScoreInfo.rank, GuiStyleScoreNumberFont);
                GUI.Label(new Rect(128, 125, 90, 25), webScoreString, GuiStyleScoreNumberFont);
                GUI.Label(new Rect(220, 125, 110, 25), Config.webScoreInfo.score.ToString(), GuiStyleScoreNumberFont);
            }
            else
            {
                GUI.Label(new Rect(128, 125, 90, 25), webScoreString, GuiStyleScoreNumberFont);
                GUI.Label(new Rect(220, 125, 110, 25), "0", GuiStyleScoreNumberFont);
            }
        }
        else
        {
            GUI.Label(new Rect(72, 125, 200, 25), "NO RANK DATA", GuiStyleScoreNumberFont);
        }

        // The best-score row is gated on rank.score having entries, but the value it shows comes
        // from Config.score.scoreArray[0].
        if( rank.score.Length > 0 )
            GUI.Label(new Rect(20, 197, 300, 23), Config.score.scoreArray[0].ToString(), GuiStyleScoreNumberFont);
        else
            GUI.Label(new Rect(35, 197, 260, 25), "No rank data to display.", GuiStyleTextFont);

        // The last score is shown only when it is positive.
        if( Config.score.lastScore > 0)
            GUI.Label(new Rect(20, 270, 300, 23), Config.score.lastScore.ToString(), GuiStyleScoreNumberFont);
        else
            GUI.Label(new Rect(35, 270, 260, 25), "No rank data to display.", GuiStyleTextFont);

        // The sync and sharing buttons are drawn only when rank.score has entries.
        if( rank.score.Length > 0 )
        {
            // The sync button blinks when the local best beats the stored web score or no web rank
            // exists. Otherwise it rests on the first texture.
            if( Config.score.scoreArray[0] > Config.webScoreInfo.score || Config.webScoreInfo.rank == -1 )
            {
                // Every 101 calls, the button background switches to the next of the first two
                // syncTextures, alternating 0, 1, 0, 1.
                syncButtonTime += 1;

                if( syncButtonTime > 100 )
                {
                    syncButtonTime = 0;
		            GuiStyleRank_Sync.normal.background = syncTextures[syncButtonIdx];
                    syncButtonIdx++;
                    if( syncButtonIdx >= 2 )
                        syncButtonIdx = 0;
                }
            }
            else
                GuiStyleRank_Sync.normal.background = syncTextures[0];


            if(GUI.Button( new Rect(238, 83, 79, 30), "", GuiStyleRank_Sync ))
            {
                audio.Play();
                // Each network action checks Config.enableNetwork first. When it is off, a popup
                // asks the player to turn it on.
                if( Config.enableNetwork == false )
                     new MessageSetPopup("ANSWER_NETWORK_ENABLE", string.Empty);
                else
                    StartCoroutine( WebServerUpdate(0) );
            }

            if( GUI.Button(new Rect(330, 256, 140, 45), "", GuiStyleRank_Web) )
            {
                audio.Play();
                if( Config.enableNetwork == false )
                    new MessageSetPopup("ANSWER_NETWORK_ENABLE_WEBSERVER", string.Empty);
                else
                    StartCoroutine( WebServerUpdate(1) );
            }

            if( GUI.Button(new Rect(330, 106, 140, 45), "", GuiStyleRank_Face) )
            {
                audio.Play();
                if( Config.enableNetwork == false )
                    new MessageSetPopup("ANSWER_NETWORK_ENABLE_FACEBOOK", string.Empty);
                else
                    new MessageOpenFaceBook();
            }

            if( GUI.Button(new Rect(330, 156, 140, 45), "", GuiStyleRank_Twit) )
            {
                audio.Play();
                if( Config.enableNetwork == false )
                    new MessageSetPopup("ANSWER_NETWORK_ENABLE_TWITTER", string.Empty);
                else
                    new MessageOpenTwitter();
            }

            if( GUI.Button(new Rect(330, 206, 140, 45), "", GuiStyleRank_Mail) )
            {
                audio.Play();
                // Opens a mail draft through the system handler. Unlike the buttons above, it
                // skips the network check.
                EMailUpdate();
            }
        }
    }

    public void EMailUpdate()
    {
        Application.OpenURL("mailto:support@sf.example?subject=hi!&body=Text%20goes%20here!");
    }

    /// <summary>
    /// Mode 0 posts the best score and stores the returned rank; any other mode opens the rank web
    /// page. Nothing happens when rank.score is empty.
    /// </summary>
    public IEnumerator WebServerUpdate(int mode)
    {
        if( rank.score.Length > 0 )
        {
            string www_str = null;
            int d_num = 0;
            // Maps the running platform to a numeric code sent as d_idx. Platforms not listed get
            // 60.
            if( Application.platform == RuntimePlatform.IPhonePlayer )
                d_num = 50;
            else if( Application.platform == RuntimePlatform.IPodTouch )
                d_num = 51;
            else if( Application.platform == RuntimePlatform.OSXEditor )
                d_num = 52;
            else if( Application.platform == RuntimePlatform.OSXPlayer )
                d_num = 53;
            else if( Application.platform == RuntimePlatform.WindowsEditor )
                d_num = 54;
            else if( Application.platform == RuntimePlatform.WindowsPlayer )
                d_num = 55;
            else
                d_num = 60;
                
            if( mode == 0)
            {
                WWWForm form = new WWWForm();
                form.AddField( "Gamename", "RocketFly");
                // Config.MACAddress goes in the d_num field, and the platform code goes in d_idx.
                form.AddField( "d_num", Config.MACAddress );
                form.AddField( "d_idx", d_num );
                form.AddField( "Score", Config.score.scoreArray[0] );

                WWW www = new WWW(webServerRegisterRankURL, form);
                // Suspends the coroutine until the request finishes.
                yield return www;
                // A transport error, or any reply containing "error", counts as failure.
                if (www.error == null && www.text.IndexOf("error") == -1 )
                {
                    www_str = www.text;
                    string[] array = www_str.Split(',');

                    if( array.Length > 0 )
                    {
                        // The first field is a status: 0 means failure, -1 asks to create an
                        // account, and 1 means success. Any other value shows no popup. int.Parse
                        // throws on a non-numeric field, which ends the coroutine.
                        int registerValue = int.Parse(array[0]);

                        if( registerValue == 0 )
                            new MessageSetPopup("FAIL_REGISTER_SCORE_WEB", string.Empty);
                        else if( registerValue == -1 )
                            new MessageSetPopup("ANSWER_CREATE_ACCOUNT", string.Empty);
                        else if( registerValue == 1 )
                        {
                            // On success the reply reads status,rank,nickname,score. For example,
                            // "1,12,Pilot,3400" stores rank 12, nickname Pilot and score 3400, and
                            // the config is saved at once.
                            Config.webScoreInfo.rank = int.Parse(array[1]);
                            Config.webScoreInfo.nickName = array[2];
                            Config.webScoreInfo.score = int.Parse(array[3]);

                            Config.SaveConfig();
                            new MessageSetPopup("SUCCESS_REGISTER_SCORE_WEB", string.Empty);
                        }
                    }
                }
                else
                    new MessageSetPopup("FAIL_REGISTER_SCORE_WEB", string.Empty);
            }
            else
            {
                // Links to the player's own entry only when a positive web score and a rank are
                // both stored. Otherwise it opens the general rank page.
                if( (Config.webScoreInfo.score > 0) && (Config.webScoreInfo.rank != -1) )
                    www_str = webServerDisplayRank + "?Gamename=" + "RocketFly" + "&d_num=" + Config.MACAddress;
                else
                    www_str = webServerDisplayRank + "?game=" + "RocketFly";

                // In a full-screen session, full screen is recorded as off and the config is saved
                // before the browser opens.
                if(Screen.fullScreen)
                {
                    Config.isFullScreen = false;
                    SaveConfig();
                }

                Application.OpenURL(www_str);
            }
        }
    }
}
