/*
 * Holds game settings and rankings in static fields and stores them through PlayerPrefs. Awake
 * keeps this component alive across scene loads. Start allocates the ten ranking slots, sets the
 * default user name, and then loads stored values over those defaults. SaveConfig writes every
 * field back and applies the fullscreen choice, and ResetAllData restores defaults and saves them.
 */
using System;
using UnityEngine;

[Serializable]
public class Config : MonoBehaviour
{
	public static SoundClass sound = new SoundClass();
	public static ScoreClass score = new ScoreClass();
	public static bool enableNetwork = true;
	public static WebServerScoreClass webScoreInfo = new WebServerScoreClass();
	public static string userName;
	public static bool firstRun = true;
	public static string MACAddress;
	public static bool isFullScreen;
	/// <summary>
	/// Any instance that wakes while another Config exists destroys its own GameObject. Destroy
	/// takes effect at the end of the frame.
	/// </summary>
	public virtual void Awake()
	{
		Config[] objectsOfTypeAll = (Config[])UnityEngine.Object.FindObjectsOfType(typeof(Config));
		if(objectsOfTypeAll.Length > 1)
		{
			Destroy(this.gameObject);
		}
		DontDestroyOnLoad(this);
	}

	public virtual void Start()
	{
		// Registers this object with Messenger under "config". _SaveConfig and _ResetConfig are
		// parameterless wrappers over the save and reset logic.
		Messenger.instance.Listen("config", this);
		// The arrays must exist before LoadConfig and SaveConfig index them, because ScoreClass
		// leaves them null.
		Config.score.nameArray = new string[10];
		Config.score.scoreArray = new int[10];
		// Set before loading so that a stored UserName_RF overrides it.
		Config.userName = "Default User";
		this.LoadConfig();
	}

	public virtual void _SaveConfig()
	{
		Config.SaveConfig();
	}

	public virtual void _ResetConfig()
	{
		this.ResetAllData();
	}

	public virtual void SetMACAddress(string address)
	{
		Config.MACAddress = address;
		PlayerPrefs.SetString("MAC_Address_RF", address);
	}

	/// <summary>
	/// Each setting keeps its default when its key is absent. Booleans are stored as ints, with 1
	/// meaning true.
	/// </summary>
	public virtual void LoadConfig()
	{
		if(PlayerPrefs.HasKey("BGM_Enable_RF"))
		{
			Config.sound.isBGM = PlayerPrefs.GetInt("BGM_Enable_RF") == 1;
		}
		else
		{
			Config.sound.isBGM = true;
		}
		if(PlayerPrefs.HasKey("SE_Enable_RF"))
		{
			Config.sound.isSE = PlayerPrefs.GetInt("SE_Enable_RF") == 1;
		}
		else
		{
			Config.sound.isSE = true;
		}
		if(PlayerPrefs.HasKey("Sound_Volume_RF"))
		{
			Config.sound.soundVolume = PlayerPrefs.GetFloat("Sound_Volume_RF");
		}
		else
		{
			Config.sound.soundVolume = 0.5f;
		}
		if(PlayerPrefs.HasKey("Network_Enable_RF"))
		{
			Config.enableNetwork = PlayerPrefs.GetInt("Network_Enable_RF") == 1;
		}
		else
		{
			Config.enableNetwork = true;
		}
		// Rank slots use the index as a key suffix, for example RankName_RF3 and RankScore_RF3 for
		// slot 3.
		for(int i = 0; i < 10; i++)
		{
			if(PlayerPrefs.HasKey("RankName_RF" + i))
			{
				Config.score.nameArray[i] = PlayerPrefs.GetString("RankName_RF" + i);
			}
			if(PlayerPrefs.HasKey("RankScore_RF" + i))
			{
				Config.score.scoreArray[i] = PlayerPrefs.GetInt("RankScore_RF" + i);
			}
		}
		if(PlayerPrefs.HasKey("RankScore_LastScore_RF"))
		{
			Config.score.lastScore = PlayerPrefs.GetInt("RankScore_LastScore_RF");
		}
		if(PlayerPrefs.HasKey("UserName_RF"))
		{
			Config.userName = PlayerPrefs.GetString("UserName_RF");
		}
		if(PlayerPrefs.HasKey("FirstRUN_RF"))
		{
			Config.firstRun = PlayerPrefs.GetInt("FirstRUN_RF") == 1;
		}
		if(PlayerPrefs.HasKey("WebServer_Rank_RF"))
		{
			Config.webScoreInfo.rank = PlayerPrefs.GetInt("WebServer_Rank_RF");
		}
		else
		{
			// -1 when no web rank has been stored.
			Config.webScoreInfo.rank = -1;
		}
		if(PlayerPrefs.HasKey("WebServer_NickName_RF"))
		{
			Config.webScoreInfo.nickName = PlayerPrefs.GetString("WebServer_NickName_RF");
		}
		if(PlayerPrefs.HasKey("WebServer_Score_RF"))
		{
			Config.webScoreInfo.score = PlayerPrefs.GetInt("WebServer_Score_RF");
		}
		if(PlayerPrefs.HasKey("MAC_Address_RF"))
		{
			Config.MACAddress = PlayerPrefs.GetString("MAC_Address_RF");
		}
		// The resolution changes only when the stored fullscreen flag differs from the current
		// screen mode, and it is always set to 1024 by 768.
		if(PlayerPrefs.HasKey("FullScreen_RF"))
		{
			Config.isFullScreen = PlayerPrefs.GetInt("FullScreen_RF") == 1;
			if(Config.isFullScreen)
			{
				if(!Screen.fullScreen)
				{
					Screen.SetResolution(1024, 768, true);
				}
			}
			else
			{
				if(Screen.fullScreen)
				{
					Screen.SetResolution(1024, 768, false);
				}
			}
		}
	}

	/// <summary>
	/// Static, but it depends on Start having allocated the score arrays. It writes all ten slots
	/// whatever they hold.
	/// </summary>
	public static void SaveConfig()
	{
		PlayerPrefs.SetInt("BGM_Enable_RF", Config.sound.isBGM ? 1 : 0);
		PlayerPrefs.SetInt("SE_Enable_RF", Config.sound.isSE ? 1 : 0);
		PlayerPrefs.SetFloat("Sound_Volume_RF", Config.sound.soundVolume);
		PlayerPrefs.SetInt("Network_Enable_RF", Config.enableNetwork ? 1 : 0);
		for(int i = 0; i < 10; i++)
		{
			PlayerPrefs.SetString("RankName_RF" + i, Config.score.nameArray[i]);
			PlayerPrefs.SetInt("RankScore_RF" + i, Config.score.scoreArray[i]);
		}
		PlayerPrefs.SetInt("RankScore_LastScore_RF", Config.score.lastScore);
		PlayerPrefs.SetString("UserName_RF", Config.userName);
		PlayerPrefs.SetInt("FirstRUN_RF", Config.firstRun ? 1 : 0);
		PlayerPrefs.SetInt("WebServer_Rank_RF", Config.webScoreInfo.rank);
		PlayerPrefs.SetString("WebServer_NickName_RF", Config.webScoreInfo.nickName);
		PlayerPrefs.SetInt("WebServer_Score_RF", Config.webScoreInfo.score);
		PlayerPrefs.SetInt("FullScreen_RF", Config.isFullScreen ? 1 : 0);
		if(Config.isFullScreen)
		{
			if(!Screen.fullScreen)
			{
				Screen.SetResolution(1024, 768, true);
			}
		}
		else
		{
			if(Screen.fullScreen)
			{
				Screen.SetResolution(1024, 768, false);
			}
		}
	}

	/// <summary>
	/// Restores defaults for everything except enableNetwork and MACAddress, then saves at once.
	/// </summary>
	public virtual void ResetAllData()
	{
		UnityEngine.Debug.Log("Reset Data");
		Config.sound.isBGM = true;
		Config.sound.isSE = true;
		Config.sound.soundVolume = 0.5f;
		for(int i = 0; i < 10; i++)
		{
			Config.score.nameArray[i] = string.Empty;
			Config.score.scoreArray[i] = 0;
		}
		Config.userName = "Default User";
		Config.score.lastScore = 0;
		Config.firstRun = true;
		Config.webScoreInfo.rank = -1;
		Config.webScoreInfo.nickName = string.Empty;
		Config.webScoreInfo.score = 0;
		Config.isFullScreen = false;
		Config.SaveConfig();
	}
}
