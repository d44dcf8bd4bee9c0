/*
 * Shows a full-screen login form that posts the player's best score to Twitter. Start registers
 * with the messenger under "twitter" and hides the component. _OpenTwitter shows it and reloads
 * the saved fields from PlayerPrefs. Send logs in, posts directly if the same user is already
 * logged in, or logs out and back in as a different user, then shows a sending popup. The
 * save-info toggle decides whether SendProcess and ExitProcess store the entered ID and password
 * or overwrite them with empty strings.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TwitterScript : MonoBehaviour
{
    private string userID = string.Empty;
    private string userPW = string.Empty;
    /// <summary>
    /// Holds the text that _PostTwitter posts. SendProcess fills it just before calling Send.
    /// </summary>
    private string userMSG = string.Empty;
    private bool saveInfo = false;

    public GUIStyle twitterBGStyle;
    public GUIStyle twitterWindowStyle;
    public GUIStyle twitterSendStyle;
    public GUIStyle twitterBackStyle;
    public GUIStyle twitterInputAreaStyle;

    public GUISkin customSkin = null;

    Behaviour popupBehaviour;

    public void Awake()
    {
        Config[] _objs = (Config[])FindObjectsOfType(typeof(Config));
        if (_objs.Length > 1)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    public void Start()
    {
        // Registers with the messenger under the "twitter" key, so messages can reach this
        // component.
        Messenger.instance.Listen("twitter", this);

        if(Application.platform == RuntimePlatform.IPhonePlayer )
            TwitterBinding.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");

        popupBehaviour = (Behaviour)FindObjectOfType(typeof(PopUpScript));

        SetEnable(false);
    }

    public void _OpenTwitter()
    {
        SetEnable(true);
    }

    public void _PostTwitter()
    {
        Debug.Log("TwitterPost Enter");
        TwitterBinding.postStatusUpdate(userMSG);
    }

    public void SetEnable( bool isEnable)
    {
        enabled = isEnable;

        // Opening always reloads the saved fields, overwriting anything typed earlier.
        if( isEnable )
            LoadLoginInfo();
    }

    public void OnGUI()
    {
        GUI.skin = customSkin;

        GUI.Box(new Rect(Screen.width / 2 - 240, Screen.height / 2 - 160, 480, 320), "", twitterBGStyle);

        // A visible popup disables the form controls until the end of this method.
        if( popupBehaviour.enabled )
            GUI.enabled = false;

        GUI.Label(new Rect(Screen.width *0.5f-163, Screen.height *0.5f-170, 327, 320), "", twitterWindowStyle);

        userID = GUI.TextField( new Rect(Screen.width *0.5f-80, Screen.height *0.5f-55, 199, 42), userID, twitterInputAreaStyle);
        // The password input is masked with '*' and capped at 20 characters.
        userPW = GUI.PasswordField( new Rect(Screen.width *0.5f-80, Screen.height *0.5f-10, 199, 42), userPW, '*', 20, twitterInputAreaStyle);

        bool newState = GUI.Toggle( new Rect(Screen.width *0.5f-107, Screen.height *0.5f+28, 40, 40), saveInfo, "");
        if( newState != saveInfo )
        {
            audio.Play();
            saveInfo = newState;
        }

        if( GUI.Button(new Rect(Screen.width *0.5f-137, Screen.height *0.5f+80, 140, 45), "", twitterSendStyle) )
        {
            audio.Play();
            SendProcess();
        }

        if( GUI.Button(new Rect(Screen.width *0.5f+5, Screen.height *0.5f+80, 140, 45), "", twitterBackStyle) )
        {
            audio.Play();
            ExitProcess();
        }

        GUI.skin = null;

        GUI.enabled = true;
    }

    public void LoadLoginInfo()
    {
        if( PlayerPrefs.HasKey("TwitterID") )
            userID = PlayerPrefs.GetString("TwitterID");

        if( PlayerPrefs.HasKey("TwitterPW") )
            userPW = PlayerPrefs.GetString("TwitterPW");

        string saveState = null;
        if( PlayerPrefs.HasKey("SaveTwitterLoginInfo") )
            saveState = PlayerPrefs.GetString("SaveTwitterLoginInfo");

        // Saving stays off if no key is stored or the stored value is anything other than "true".
        if( saveState == "true")
            saveInfo = true;
        else
            saveInfo = false;
        
    }

    public void SaveLoginInfo(string id, string pw, bool isSave)
    {
        PlayerPrefs.SetString("TwitterID", id);
        PlayerPrefs.SetString("TwitterPW", pw);

        if( isSave )
            PlayerPrefs.SetString("SaveTwitterLoginInfo", "true");
        else
            PlayerPrefs.SetString("SaveTwitterLoginInfo", "false");
    }

    public void SendProcess()
    {
        // Both fields must be non-empty before anything is sent.
        if( userID.Length <= 0 || userPW.Length <= 0 )
            new MessageSetPopup("TWITTER_WRITE_ID_PASSWORD", string.Empty);
        else
        {
            userMSG = "I have just scored " + Config.score.scoreArray[0] + " points in Touch Fly for the iphone/ipod Touch!! http://itunes.apple.com/us/app/touch-fly/id406594925?mt=8";
            Send( userID, userPW );

            // With saving off, the stored ID and password are replaced with empty strings.
            if( saveInfo)
                SaveLoginInfo( userID, userPW, saveInfo );
            else
                SaveLoginInfo( string.Empty, string.Empty, saveInfo );
        }
    }

    public void ExitProcess()
    {
        if( saveInfo)
            SaveLoginInfo( userID, userPW, saveInfo );
        else
            SaveLoginInfo( string.Empty, string.Empty, saveInfo );

        SetEnable(false);
    }

    public void Send(string username, string password)
    {
        // When a login call is made, no post happens here. Only the path for the same user already
        // being logged in calls _PostTwitter directly.
        if (!TwitterBinding.isLoggedIn())
        {
            Debug.Log("UserLogin Enter");
            TwitterBinding.login( username, password );
        }
        else
        {
            string loginID = TwitterBinding.loggedInUsername();
            if( loginID == username )
                _PostTwitter();
            else
            {
                Debug.Log("Another UserLogin Enter");
                TwitterBinding.logout();
                TwitterBinding.login( username, password );
            }
        }

        // The sending popup is shown on every path, including the ones that only log in.
        new MessageSetPopup("TWITTER_SENDING", string.Empty);
    }
}
