/*
 * Runs the in-game HUD and scoring loop. Each unpaused frame, Update raises a target score from
 * GameGlobal.speed and from item bonuses, moves the shown score toward it, checks for a new high
 * score, updates the online rank readout, drains the booster gauge and settles combos. Game
 * objects feed it through GetItem, GetBigCandy, GetDamage, AddScore and SetObstacleScore.
 * GameGlobal carries the shared score, speed, multiplier and booster gauge. Time.timeScale is
 * rewritten every frame from whether the game-over, pause, popup or option behaviour is enabled.
 * The GetRank coroutine fills curRank and curScore, which Update then walks.
 */
using System;
using System.Collections;

using UnityEngine;

[Serializable]
public class GameGuiScript : MonoBehaviour
{
	public AudioClip pauseSound;

	public AudioClip buttonSound;

	public AudioClip boosterFull;

	public AudioClip boosterStartSound;

	public Transform rocket;

	public string url1_GetRankInfo = "http://sf.rankserver.example/html/rankinfo.php";

	public string url_GetMyInfo = "http://sf.rankserver.example/html/myinfo.php";

	public string webServerURL = "http://sf.rankserver.example/html/member/info.php";

	public string url_GetRank = "http://sf.rankserver.example/html/mainrank.php";

	/// <summary>
	/// Raw lines of the last accepted rank response, with the count line still at index 0.
	/// </summary>
	public string[] records;

	/// <summary>
	/// Number of entries in curRank and curScore; 0 until a response is accepted.
	/// </summary>
	public int recordsCount;

	public float targetScore;

	/// <summary>
	/// True only after GetRank has parsed a response. GetRank clears it as soon as a request
	/// starts, so Update runs its retry countdown while the request is in flight.
	/// </summary>
	public bool bContactSucess;

	public bool isMyinfo;

	/// <summary>
	/// Timer for refreshing the rank readout every 0.5 s. GetRank sets it to 100 so the next frame
	/// refreshes at once.
	/// </summary>
	public float netWorkRankShowCoolTime;

	/// <summary>
	/// Rank the player has reached in the current list; 0 means no entry has been reached yet.
	/// </summary>
	public int myRank;

	public int nextRankScore;

	/// <summary>
	/// Countdown to the next rank request while no list is held. It restarts at 10 s each time a
	/// request is sent.
	/// </summary>
	public float rankContactRequestTime;

	private Behaviour gameOverBehaviour;

	private Behaviour gamePauseBehaviour;

	private Behaviour popupBehaviour;

	private Behaviour optionBehaviour;

	private GamePauseScript pauseScript;

	private bool bGameOver;

	public GUISkin guiSkin;

	public bool gageEnable;

	public Transform rankTextObject;

	private RankTextScript rankTextScript;

	/// <summary>
	/// Parallel to curScore, in the reverse order of the response lines.
	/// </summary>
	private int[] curRank;

	private int[] curScore;

	private bool networkState;

	private bool rankSignActive;

	private float rankSignCoolTime;

	public bool bHighScore;

	public Transform highScoreTextObject;

	/// <summary>
	/// Best stored score, read at the end of Start. It stays 0 during the first-run wait.
	/// </summary>
	private float recordedHighScore;

	private float highScoreCheckTime;

	public GUIStyle pauseButtonStyle;

	/// <summary>
	/// Score shown on screen; it moves toward nextScore by a few points per frame.
	/// </summary>
	public int score;

	public int tempScore;

	public Transform gameScore;

	/// <summary>
	/// Target score: distance travelled plus every bonus passed to AddScore.
	/// </summary>
	private float nextScore;

	private GameScoreScript gameScoreScript;

	public AudioClip comboNormal;

	public AudioClip comboPerfect;

	public bool comboEnable;

	public int comboCount;

	private bool bDoubleComboCount;

	/// <summary>
	/// Seconds left before the running combo is settled; each item resets it to 1 s.
	/// </summary>
	private float comboTime;

	/// <summary>
	/// Time left before the combo counter display is cleared.
	/// </summary>
	private float comboCountTextLocalTime;

	/// <summary>
	/// A combo is shown and rewarded only when comboCount is above this count.
	/// </summary>
	public int comboStartCount;

	public Transform comboBonusText;

	private ComboBonusTextScript comboBonusTextScript;

	private float lifeRecoveryVal;

	private float lifeDisplayValue;

	public Transform comboObject;

	private GameComboScript comboScript;

	public Transform readyText;

	public GUIText bonusScoreText;

	private ScoreTextScript bonusScoreScript;

	private RocketControlScript charaObjectScript;

	private CreateObstacle obstacleCreateScript;

	public Transform obstacleScorePrefab;

	/// <summary>
	/// Pool of 10 score popups built in Start and reused by SetObstacleScore.
	/// </summary>
	private Transform[] obstacleScoreObject;

	private ObstacleScoreScript[] obstacleScoreScript;

	public GUITexture pauseButtonObject;

	public Texture2D pauseButtonTexture_n;

	public Texture2D pauseButtonTexture_d;

	private float activateRankCoolTime;

	private bool activateRank;

	public Transform rankSignPrefab;

	public float scoreUpdateTime;

	
	
	
	public virtual void Awake() { useGUILayout = false; }
	
	/// <summary>
	/// Start is a coroutine so the first-run popup can wait 0.5 s. Everything before that wait runs
	/// before the first Update, which relies on the behaviours looked up here.
	/// </summary>
	public virtual IEnumerator Start()
	{
		GameGlobal.gameScore = 0;
		GameGlobal.speed = 6;
		GameGlobal.scoreMultiply = 1f;
		Messenger.instance.Listen("HighScore", this);
		Messenger.instance.Listen("booster", this);
		Messenger.instance.Listen("network", this);
		gameOverBehaviour = (Behaviour)FindObjectOfType(typeof(GameOverScript));
		gamePauseBehaviour = (Behaviour)FindObjectOfType(typeof(GamePauseScript));
		popupBehaviour = (Behaviour)FindObjectOfType(typeof(PopUpScript));
		optionBehaviour = (Behaviour)FindObjectOfType(typeof(OptionScript));
		pauseScript = (GamePauseScript)FindObjectOfType(typeof(GamePauseScript));
		bonusScoreScript = (ScoreTextScript) bonusScoreText.GetComponent("ScoreTextScript");
		gameScoreScript = (GameScoreScript) gameScore.GetComponent("GameScoreScript");
		comboScript = (GameComboScript) comboObject.GetComponent("GameComboScript");
		comboBonusTextScript = (ComboBonusTextScript) comboBonusText.GetComponent("ComboBonusTextScript");
		charaObjectScript = (RocketControlScript)FindObjectOfType(typeof(RocketControlScript));
		obstacleCreateScript = (CreateObstacle)FindObjectOfType(typeof(CreateObstacle));
		lifeRecoveryVal = charaObjectScript.property.lifeRecoveryValue;
		rankTextScript = (RankTextScript) rankTextObject.GetComponent("RankTextScript");
		// Builds the popup pool once, parented to this object, so hits reuse popups instead of
		// instantiating new ones.
		obstacleScoreObject = new Transform[10];
		obstacleScoreScript = new ObstacleScoreScript[10];
		for (int i = 0; i < 10; i++)
		{
			obstacleScoreObject[i] = (Transform) Instantiate(obstacleScorePrefab, this.transform.position, Quaternion.identity);
			obstacleScoreScript[i] = (ObstacleScoreScript) obstacleScoreObject[i].GetComponent(typeof(ObstacleScoreScript));
			obstacleScoreObject[i].transform.parent = this.transform;
		}
		readyText.SendMessage("Set");
		// Rank requests are allowed only when networking is enabled in Config.
		_NetworkStateChange();
		if (networkState)
                {
                        activateRank = true;
                }
                if (Config.firstRun)
                {
                        yield return new WaitForSeconds(0.5f);
                        new MessageSetPopup("FIRST_RUN", string.Empty);
                }
                // Read after the wait, so on a first run recordedHighScore is 0 for half a second
                // and Update skips the high-score check during that time.
                recordedHighScore = Config.score.scoreArray[0];
	}
	
	
	public virtual void _NetworkStateChange()
	{
		networkState = Config.enableNetwork;
	}
	
	
	/// <summary>
	/// Losing focus mid-game opens the pause menu, unless the game is over or already paused.
	/// </summary>
	public virtual void OnApplicationFocus(bool focus)
	{
               if (!focus && !bGameOver && !gamePauseBehaviour.enabled)
                        pauseScript.SetEnable(true);
	}

	
	
	/// <summary>
	/// Pausing the app freezes time at once. On resume the pause menu is opened, and Update keeps
	/// time at 0 while it is enabled.
	/// </summary>
	public virtual void OnApplicationPause(bool pause)
	{
        	if (pause)
                       	Time.timeScale = 0;
               	if (!pause && !bGameOver && !gamePauseBehaviour.enabled)
                        pauseScript.SetEnable(true);
	}
	
	
	/// <summary>
	/// Allocates 1024 arrays of 1024 bytes (1 MiB in total), drops them all and forces a full
	/// garbage collection.
	/// </summary>
	public virtual void InitGarbageSpace()
	{
		object[] array = new object[1024];
		for (int i = 0; i < 1024; i++)
		{
			array[i] = new byte[1024];
		}
		array = null;
		System.GC.Collect();
	}
	
	
	/// <summary>
	/// Once set, Update skips all score, rank, gauge and combo work, and the focus and pause
	/// handlers no longer open the pause menu.
	/// </summary>
	public virtual void SetGameOver()
	{
		bGameOver = true;
	}
	
	
	/// <summary>
	/// Called every 5 s from Update. It recomputes activateRank from networkState and turns the
	/// rank readout on only when a list is held and networking is on.
	/// </summary>
	public virtual void CheckNetworkState()
	{
		if (bContactSucess)
		{
			activateRank = networkState;
		}
		else
		{
			if (networkState)
			{
                        	activateRank = true;
                	}
                	else
                	{
                        	activateRank = false;
                	}
        	}
		if (bContactSucess && activateRank)
		{
			rankTextScript.SetActivateRank(true);
		}
		else
		{
			rankTextScript.SetActivateRank(false);
		}
	}
	
	
	public virtual void Update()
	{
		// Any open overlay freezes game time. Only when none is open does the game logic below
		// run.
		if (gameOverBehaviour.enabled || gamePauseBehaviour.enabled || popupBehaviour.enabled || optionBehaviour.enabled)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
			if (!bGameOver)
			{
				if (Input.GetButtonDown("Fire1") || Input.GetKeyDown("escape"))
				{
					// Fire1 counts as a pause only if it lands on the pause button; escape always
					// pauses. ResetInputAxes zeroes all input for one frame, so the same press is
					// not seen by other input checks.
					if (pauseButtonObject.HitTest(Input.mousePosition) || Input.GetKeyDown("escape"))
					{
						Input.ResetInputAxes();
						pauseButtonObject.texture = pauseButtonTexture_d;
						this.audio.clip = pauseSound;
						this.audio.Play();
                        			new MessageGamePause();
					}
                		}
                		else
                		{
                        		// The pressed texture therefore stays up only on frames where
                        		// Fire1 or escape is held down.
                        		pauseButtonObject.texture = pauseButtonTexture_n;
                		}
                		scoreUpdateTime += Time.deltaTime;
                		// Distance adds GameGlobal.speed points per second to the target.
                		nextScore += GameGlobal.speed * Time.deltaTime;
                		GameGlobal.levelUpGameScorePerStep += GameGlobal.speed * Time.deltaTime;
                		// The shown score catches up with the target in steps sized by the gap:
                		// +10 per frame for a gap of 100 or more, +5 for 50 to 99, otherwise +1.
                		// Example: nextScore 230 and score 100 give a gap of 130, so score becomes
                		// 110.
                		if (nextScore > score && scoreUpdateTime > 0.0001f)
                		{
                        		scoreUpdateTime = 0;
                        		if (nextScore - score >= 50)
                        		{
                                		if (nextScore - score >= 100)
                                		{
                                        		score += 10;
                                		}
                                		else
                                		{
                                        		score += 5;
                                		}
                        		}
                        		else
                        		{
                                		score++;
                        		}
                		}
                		if (score > 0)
                		{
                        		tempScore = score;
                        		// The global score and the digit display change only when the
                        		// value changes, so SetScore is not called every frame.
                        		if (GameGlobal.gameScore != tempScore)
                        		{
                                		GameGlobal.gameScore = tempScore;
                                		gameScoreScript.SetScore();
                        		}
                        		// Checked every 0.5 s and at most once per run. The first time the
                        		// score passes the stored best, it clears obstacles (with a sound
                        		// only if DestroyAllObstacle returns true). It turns spawning back
                        		// on unless the booster is running, in which case UpdateGage does
                        		// that when the booster ends.
                        		if (!bHighScore && recordedHighScore > 0)
                        		{
                                		highScoreCheckTime += Time.deltaTime;
                                		if (highScoreCheckTime > 0.5f)
                                		{
                                        		highScoreCheckTime = 0;
                                        		if (score > recordedHighScore)
                                        		{
                                                		bHighScore = true;
                                                		if (obstacleCreateScript.DestroyAllObstacle())
                                                		{
                                                        		this.audio.PlayOneShot(boosterStartSound);
                                                		}
                                                		if (!charaObjectScript.GetBoosterState())
                                                		{
                                                        		obstacleCreateScript.EnableObstacle();
                                                		}
                                                		highScoreTextObject.SendMessage("StartEffect");
                                        		}
                                		}
                        		}
                		}
                		activateRankCoolTime += Time.deltaTime;
                		if (activateRankCoolTime > 5)
                		{
                        		activateRankCoolTime = 0;
                        		CheckNetworkState();
                		}
                		if (activateRank)
                		{
                        		if (bContactSucess)
                        		{
                                		netWorkRankShowCoolTime += Time.deltaTime;
                                		if (netWorkRankShowCoolTime > 0.5f)
                                		{
                                        		netWorkRankShowCoolTime = 0;
                                        		// Walks the list from the last entry toward index 0.
                                        		// An entry whose score the player has reached, and
                                        		// whose rank is not worse than myRank, becomes
                                        		// myRank. The first entry still above the player
                                        		// ends the walk and gives nextRankScore. Example:
                                        		// ranks [3,4,5], scores [300,200,100], score 250
                                        		// gives myRank 4 and next score 300.
                                        		for (int i = recordsCount - 1; i >= 0; i--)
                                        		{
                                                		if (curScore[i] <= score && (curRank[i] <= myRank || myRank == 0))
                                                		{
                                                        		myRank = curRank[i];
                                                        		// Reaching index 0 means the whole list has been
                                                        		// passed. The readout is hidden and a new list is
                                                        		// requested around the current score.
                                                        		if (i == 0)
                                                        		{
                                                                		rankTextScript.SetActivateRank(false);
                                                                		StartCoroutine(GetRank());
                                                        		}
                                                		}
                                                		if (curScore[i] > score)
                                                		{
                                                        		nextRankScore = curScore[i];
                                                        		break;
                                                		}
                                        		}
                                        		if (myRank > 0)
                                        		{
                                                		rankTextScript.SetRank(myRank);
                                                		rankTextScript.SetNextRankScore(nextRankScore);
                                        		}
                                        		else if (recordsCount > 0 && curRank[recordsCount - 1] < 9998)
                                        		{
                                                		rankTextScript.SetRank(curRank[recordsCount - 1] + 1);
                                                		rankTextScript.SetNextRankScore(nextRankScore);
                                        		}
                                		}
                        		}
                        		else
                        		{
                                		// While no list is held, GetRank is retried every 10 s.
                                		rankContactRequestTime -= Time.deltaTime;
                                		if (rankContactRequestTime < 0)
                                		{
                                        		rankContactRequestTime = 10;
                                        		StartCoroutine(GetRank());
                                		}
                        		}
                		}
                		UpdateGage();
                		ComboUpdate();
			}
		}
	}
	
	/// <summary>
	/// Adds to the booster gauge unless it is already exactly full. An overshoot is clamped to the
	/// maximum and plays boosterFull at volume scale 2.
	/// </summary>
	public virtual void AddGage(float val)
	{
		if (GameGlobal.boosterGage == GameGlobal.maxBoosterGage)
			return;
		GameGlobal.boosterGage += val;
                if (GameGlobal.boosterGage > GameGlobal.maxBoosterGage)
                {
                        GameGlobal.boosterGage = GameGlobal.maxBoosterGage;
	                audio.PlayOneShot(boosterFull, 2f);
                }
	}

	
	/// <summary>
	/// While the booster runs, the gauge drains 7 per second, so a gauge of 70 lasts 10 s. At zero
	/// the booster ends: obstacles return and the rocket slows, undoing _BoosterStart.
	/// </summary>
	public virtual void UpdateGage()
	{
		if (this.gageEnable)
		{
			GameGlobal.boosterGage -= Time.deltaTime * 7;
                        if (GameGlobal.boosterGage <= 0)
                        {
				this.gageEnable = false;
                                GameGlobal.boosterGage = 0;
				this.obstacleCreateScript.EnableObstacle();
				this.charaObjectScript.ReduceSpeed();
			}
		}
	}
	
		
	/// <summary>
	/// Settles a combo once the 1 s window after the last item runs out. Above comboStartCount, 20
	/// or more items earn the perfect sound, emotion 3 and 10 points per item; fewer earn 5 points
	/// per item. From 10 items, life grows by comboCount × lifeRecoveryVal. Example: 12 items at
	/// multiplier 1 give a bonus of 60 and emotion 1. At or below the threshold, the combo ends
	/// with no reward.
	/// </summary>
	public virtual void ComboUpdate()
	{
		if (comboEnable)
		{
			comboTime -= Time.deltaTime;
                	if (comboTime < 0)
                	{
                        	if (comboCount > comboStartCount)
                        	{
                                	if (comboCount >= 20)
                                	{
                                        	this.audio.pitch = 1;
                                        	this.audio.PlayOneShot(comboPerfect);
                                        	bDoubleComboCount = true;
                                	}
                                	else
                                	{
                                        	this.audio.pitch = 1;
                                        	this.audio.PlayOneShot(comboNormal);
                                	}
                                	if (comboCount >= 20)
                                	{
                                        	charaObjectScript.SetEmotion(3);
                                	}
                                	else if (comboCount >= 10)
                                	{
                                        	charaObjectScript.SetEmotion(1);
                                	}
                                	if (bDoubleComboCount)
                                	{
                                        	comboBonusTextScript.SetBonus((int)(comboCount * 10 * GameGlobal.scoreMultiply));
                                        	AddScore(comboCount * 10 * GameGlobal.scoreMultiply);
                                        	bDoubleComboCount = false;
                                	}
                                	else
                                	{
                                        	comboBonusTextScript.SetBonus((int)(comboCount * 5 * GameGlobal.scoreMultiply));
                                        	AddScore(comboCount * 5 * GameGlobal.scoreMultiply);
                                	}
                                	if (comboCount >= 10)
                                	{
                                        	charaObjectScript.AddLife((comboCount * lifeRecoveryVal));
                                	}
                        	}
                        	comboTime = 0;
                        	comboCount = 0;
                        	comboEnable = false;
                	}
		}
		// While the combo is large enough, the count is shown and the clear timer is held at 1.5
		// s. After that the count stays for 1.5 s, then InitCombo runs on every frame until a new
		// combo starts.
		if (comboCount > comboStartCount)
		{
			comboCountTextLocalTime = 1.5f;
			comboScript.SetCombo(comboCount);
		}
		else
		{
			comboCountTextLocalTime -= Time.deltaTime;
			if (comboCountTextLocalTime < 0)
			{
				comboScript.InitCombo();
			}
		}
	}
	
	/// <summary>
	/// Moves the point 1 unit right, converts it to screen pixels and divides by the screen size to
	/// get 0–1 GUIText coordinates, then nudges it 0.05 left and up. Example: screen point
	/// (400,300) on 800×600 becomes (0.45, 0.55).
	/// </summary>
	public virtual void  BonusScoreEnable(Vector3 pos, int score)
	{
		pos.x = pos.x + 1;
		Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);
		bonusScoreText.transform.position = new Vector3(screenPos.x / Screen.width - 0.05f, screenPos.y / Screen.height + 0.05f, 0);
		bonusScoreScript.StartEffect(score);
	}
	
	/// <summary>
	/// The gauge fills only while the booster is off. Each item adds to the combo and reopens its 1
	/// s window.
	/// </summary>
	public virtual void GetItem()
	{
		if (!gageEnable)
		{
			AddGage(GameGlobal.addBoosterGageStep);
		}
		AddScore(GameGlobal.scorePerItem * GameGlobal.scoreMultiply);
		comboCount++;
		comboTime = 1f;
		comboEnable = true;
	}
	
	/// <summary>
	/// Gauge gain, score and combo growth are all multiplied by scoreMultiplyWithBigCandy. The
	/// combo total is truncated to an int.
	/// </summary>
	public virtual void GetBigCandy()
	{
		if (!gageEnable)
		{
			AddGage(GameGlobal.addBoosterGageStep * GameGlobal.scoreMultiplyWithBigCandy);
		}
		AddScore(GameGlobal.scorePerItem * GameGlobal.scoreMultiply * GameGlobal.scoreMultiplyWithBigCandy);
		comboCount = (int)(comboCount + GameGlobal.scoreMultiplyWithBigCandy);
		comboTime = 1f;
		comboEnable = true;
	}

	/// <summary>
	/// Breaks the combo with no reward. Zeroing the text timer makes ComboUpdate clear the count on
	/// the next frame.
	/// </summary>
	public virtual void GetDamage()
	{
		comboCountTextLocalTime = 0;
		comboCount = 0;
		comboEnable = false;
	}
	
	/// <summary>
	/// While gageEnable is true, UpdateGage drains the gauge and ends the booster at zero.
	/// </summary>
	public virtual void _BoosterStart()
	{
		gageEnable = true;
		obstacleCreateScript.DestroyAllObstacle();
		charaObjectScript.SetEmotion(8);
		charaObjectScript.AddSpeed();
		audio.PlayOneShot(boosterStartSound);
	}
	
	public virtual void ChangeObstacleToCarrot()
	{
		obstacleCreateScript.ChangeCarrot();
		audio.PlayOneShot(boosterStartSound);
	}
	
	public virtual void RespawnBigCandy()
	{
		obstacleCreateScript.RespawnBigCandy();
	}
	
	/// <summary>
	/// Adds to the target, not to the shown score; Update counts the shown score up over the next
	/// frames.
	/// </summary>
	public virtual void AddScore(float val)
	{
		nextScore += val;
		GameGlobal.levelUpGameScorePerStep += val;
	}
	
	/// <summary>
	/// Requests the rank list around the current score. "&lt;br&gt;" and "&amp;" both split lines:
	/// the first line is the entry count, and each following line is "rank score". A transport
	/// error, or text containing "error", leaves bContactSucess false so Update retries.
	/// </summary>
	public virtual IEnumerator GetRank()
	{
		bContactSucess = false;
		string url = url_GetRank + "?Gamename=RocketFly" + "&score=" + score;
		WWW www = new WWW(url);
		yield return www;
               	if (www.error == null && www.text.IndexOf("error") == -1)
                {
			string text = www.text;
			text = text.Replace("<br>", "&");
			string[] lines = text.Split('&');
			int count = int.Parse(lines[0]);
			// The count must fit in the lines after the first, or the response is dropped and the
			// stored list is kept.
			if (count < 0 || count > lines.Length - 1)
			{
				yield break;
			}
			int[] ranks = new int[count];
			int[] scores = new int[count];
			// Fills the arrays in reverse, from lines[count] down to lines[1]. Example: "2&1 500&2
			// 300" gives ranks [2,1] and scores [300,500]. A line with fewer than two words aborts
			// the parse.
			for (int idx = 0, i = count; i > 0; idx++, i--)
                        {
                                string[] words = lines[i].Split(' ');
                                if (words.Length < 2)
                                {
                                        yield break;
                                }
                                ranks[idx] = int.Parse(words[0]);
                                scores[idx] = int.Parse(words[1]);
			}
			// Stored only after every line has parsed, so a rejected response keeps the old
			// arrays.
			records = lines;
			recordsCount = count;
			curRank = ranks;
			curScore = scores;
			bContactSucess = true;
			netWorkRankShowCoolTime = 100;
                	if (networkState)
                	{
                        	rankTextScript.SetActivateRank(true);
			}
		}
	}
	
	/// <summary>
	/// Uses the first idle popup in the pool, with x capped at 10.6. If all 10 are busy, the score
	/// popup is dropped.
	/// </summary>
	public virtual void SetObstacleScore(int val, Vector3 pos)
	{
		for (int i = 0; i < 10; i++)
		{
			if (!obstacleScoreScript[i].bEnable)
			{
				if (pos.x > 10.6f)
				{
					pos.x = 10.6f;
				}
				obstacleScoreScript[i].SetScore(val, pos);
				break;
			}
		}
	}
}
