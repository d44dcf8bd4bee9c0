/*
 * Spawns obstacles and treasure. Start builds a pool of ten obstacle instances and a weighted
 * pattern list, and Update releases one item at a random height whenever accumulated time passes
 * the respawn interval. SetItemArray fills the list with each pattern repeated as many times as
 * its percentage. Update also shrinks the interval toward minRespawnTime. When
 * GameGlobal.levelUpGameScorePerStep exceeds stepByScore, it applies the level's offsets and speed
 * step, rebuilds the list and increments curLevel. DestroyAllObstacle pauses spawning until
 * EnableObstacle runs.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ObstacleType
{
	public ObstaclePattern pattern;
	/// <summary>
	/// Weight in the level's pick list; a value of 30 adds 30 copies of the pattern.
	/// </summary>
	public int percentage;
}

[System.Serializable]
public class ObstacleTypePerLevel
{
	public ObstacleType[] obstacleType;
}

[System.Serializable]
public class LEVELUP
{
	/// <summary>
	/// Indexes obstacleTypePerLevel and, modulo each array's length, the step arrays below, so
	/// those arrays cycle as levels rise.
	/// </summary>
	public int curLevel = 0;
	public int stepByScore = 0;
	public float[] RespawnTimevalueArray;
	public float[] addRespawnStepvalueArray;
	public float[] addSpeedStepValueArray;
}

[System.Serializable]
public class CreateObstacle : MonoBehaviour
{
	public Transform bigCandyPrefab;
	public Transform obstaclePrefab;
	public Transform itemObject;
	
	public float respawnTime;
	public float minRespawnTime;
	public float defalutAddRespawnStep;
	private float addSpeedStepObstcle;
	public float[] addSpeedStepObstcleArray;
	public LEVELUP levelUpState;
	public int treasurePercentage;
	public bool debugLogEnable = false;
	
	
	public ObstacleTypePerLevel[] obstacleTypePerLevel;

	/****** private values ******/
	private float addRespawnStep;
	private float accumulateTime = 0.0f;	//it counts up until the accumulateTime meet respawnTime
	private float speedUpAccumulateTime = 0.0f;
	private TreasureScript treasureScript;
	private bool bPauseRespawn = false;
	
	/// <summary>
	/// The pool size is ten, and the loops below hard-code the same count.
	/// </summary>
	private Transform[] obstacleArray;
	private ObstacleScript[] obstacleScriptArray;
	
	private int curLevelIdx = 0;
	
	private int respawnTimeArrayLength = 0;
	private int addRespawnStepArrayLength = 0;
	private int addSpeedStepArrayLength = 0;
	
	private float respawnTimeOffset = 0.0f;
	private float addSpeedStepOffset = 0.0f;
	
	private float respawnTimeResult = 0.0f;
	private int randomRangeValue = 0;
	
	private float curAddRespawnStep;
	
	/// <summary>
	/// Sized once in Start from the starting level's percentage total; SetItemArray refills it in
	/// place.
	/// </summary>
	private ObstaclePattern[] obstacleTypeListArray;
	private int obstacleTypeListArrayCount = 0;
	
	public float moveValue_Max = 6.8f;
	public float moveValue_Min = -4.8f;
	/*****************************/
	
	
	public virtual void Start()
	{
		obstacleArray = new Transform[10];
		obstacleScriptArray = new ObstacleScript[10];
		for (int i = 0; i < 10; i++)
		{
			obstacleArray[i] = UnityEngine.Object.Instantiate(obstaclePrefab, transform.position, Quaternion.identity) as Transform;
			obstacleScriptArray[i] = obstacleArray[i].GetComponent(typeof(ObstacleScript)) as ObstacleScript;
			obstacleArray[i].transform.parent = transform.parent;
		}
		
		respawnTimeArrayLength = levelUpState.RespawnTimevalueArray.Length;
		addRespawnStepArrayLength = levelUpState.addRespawnStepvalueArray.Length;
		addSpeedStepArrayLength = levelUpState.addSpeedStepValueArray.Length;
		
		treasureScript = itemObject.GetComponent("TreasureScript") as TreasureScript;
		
		addRespawnStep = defalutAddRespawnStep;
		addSpeedStepObstcle = addSpeedStepObstcleArray[0];
		
		
		
		// Patterns weighted 60 and 40 give a 100-slot list.
		for (int j = 0; j < obstacleTypePerLevel[levelUpState.curLevel].obstacleType.Length; j++)
		{
			for (int h = 0; h < obstacleTypePerLevel[levelUpState.curLevel].obstacleType[j].percentage; h++)
			{
				obstacleTypeListArrayCount++;
			}
		}
		
		obstacleTypeListArray = new ObstaclePattern[obstacleTypeListArrayCount];
		
		
		
		SetItemArray();
	}
	
	public virtual void SetItemArray()
	{
		int idx = 0;
		// Past the last configured level, keeps using the final level's distribution.
		if (obstacleTypePerLevel.Length <= levelUpState.curLevel)
		{
			int lastLevelValue = obstacleTypePerLevel.Length - 1;
			for (int i = 0 ; i < obstacleTypePerLevel[lastLevelValue].obstacleType.Length ; i++)
			{
				for (int j = 0; j < obstacleTypePerLevel[lastLevelValue].obstacleType[i].percentage; j++)
				{
					obstacleTypeListArray[idx] = obstacleTypePerLevel[lastLevelValue].obstacleType[i].pattern;
					idx++;
				}
			}
		}
		else
		{
			for (int i = 0 ; i < obstacleTypePerLevel[levelUpState.curLevel].obstacleType.Length ; i++)
			{
				for (int j = 0; j < obstacleTypePerLevel[levelUpState.curLevel].obstacleType[i].percentage; j++)
				{
					obstacleTypeListArray[idx] = obstacleTypePerLevel[levelUpState.curLevel].obstacleType[i].pattern;
					idx++;
				}
			}
		}
	}
	
	public virtual void Update()
	{
		curAddRespawnStep = Time.deltaTime * addRespawnStep;
		
		// Interval used this frame is the base plus the level offset, e.g. 2.0 + 0.5 = 2.5.
		respawnTimeResult = respawnTime + respawnTimeOffset;
		
		// When the base sits at its floor, the result still loses this frame's step before its own
		// clamp.
		if (respawnTime == minRespawnTime)
		{
			respawnTimeResult -= curAddRespawnStep;
		}
		if (respawnTimeResult < minRespawnTime)
		{
			respawnTimeResult = minRespawnTime;
		}
		
		respawnTime -= curAddRespawnStep;
		if (respawnTime < minRespawnTime)
		{
			respawnTime = minRespawnTime;
		}
	
		// With three entries in an array, levels 0, 3 and 6 all read entry 0.
		if (GameGlobal.levelUpGameScorePerStep > levelUpState.stepByScore)
		{
			curLevelIdx = levelUpState.curLevel % respawnTimeArrayLength;
			respawnTimeOffset = levelUpState.RespawnTimevalueArray[curLevelIdx];
			
			curLevelIdx = levelUpState.curLevel % addRespawnStepArrayLength;
			addRespawnStep = levelUpState.addRespawnStepvalueArray[curLevelIdx];

			curLevelIdx = levelUpState.curLevel % addSpeedStepArrayLength;
			addSpeedStepOffset = levelUpState.addSpeedStepValueArray[curLevelIdx];
			
			curLevelIdx = levelUpState.curLevel % addSpeedStepObstcleArray.Length;
			// The cyclic entry grows in place each time its level comes round, capped at 9.
			addSpeedStepObstcleArray[curLevelIdx] = addSpeedStepObstcleArray[curLevelIdx] + addSpeedStepOffset;
			if(addSpeedStepObstcleArray[curLevelIdx] > 9)	addSpeedStepObstcleArray[curLevelIdx] = 9;
			
			//// set item spawn distribute
			SetItemArray();
			
			// Reads the entry just updated, so this level's speed step includes its new offset.
			addSpeedStepObstcle = addSpeedStepObstcleArray[curLevelIdx];
			GameGlobal.levelUpGameScorePerStep = 0;
			levelUpState.curLevel++;
			// Folds the old offset into the base; the next frame adds the new offset on top.
			respawnTime = respawnTimeResult;
		}
		
		// While paused, level-ups and interval shrinking continue but nothing spawns.
		if (bPauseRespawn == true) return;
		accumulateTime += Time.deltaTime;
		speedUpAccumulateTime += Time.deltaTime;
		// Every five seconds the base interval drops by another 0.01.
		if (speedUpAccumulateTime > 5.0f)
		{
			speedUpAccumulateTime = 0;
			respawnTime = respawnTime - 0.01f;
		}
		if (accumulateTime > respawnTimeResult)
		{
			float yVal = UnityEngine.Random.Range(moveValue_Max, moveValue_Min);
			Vector3 pos = this.transform.position;
			pos.y = yVal;
			this.transform.position = pos;
		

			accumulateTime = 0;
			
			// Range(0, 100) gives 0 to 99, so a treasurePercentage of 10 passes on 91 to 99, nine
			// chances in a hundred.
			randomRangeValue = UnityEngine.Random.Range(0, 100);
			if (randomRangeValue > 100 - treasurePercentage)
			{
				if (treasureScript.bEnable == false)
				{
					treasureScript.SetEnable(true);
					treasureScript.SetSpeedStep(addSpeedStepObstcle);
					float newY = this.transform.position.y;
					Vector3 newPos = itemObject.position;
					newPos.y = newY;
					itemObject.position = newPos;
				}
			}
			else
			{
				// Takes the first pool entry whose component is disabled; if all ten are busy,
				// nothing spawns.
				for (int i = 0; i < 10; i++)
				{
					if (obstacleScriptArray[i].enabled == false)
					{
						float newY = this.transform.position.y;
						Vector3 newPos = obstacleArray[i].position;
						newPos.y = newY;
						obstacleArray[i].position = newPos;
		
						// Uniform draw over the weighted list, so a pattern's chance is its share
						// of the total percentage.
						obstacleScriptArray[i].SetType((int)obstacleTypeListArray[UnityEngine.Random.Range(0, obstacleTypeListArrayCount)]);
						obstacleScriptArray[i].StartCoroutine(obstacleScriptArray[i].SetEnable(true));
						obstacleScriptArray[i].SetSpeedStep(addSpeedStepObstcle);
						break;
					}
				}
			}
		}
	}
	
	
	public virtual void FireObstacleToPlayer()
	{
		for (int i = 0; i < 10; i++)
		{
			// Finds a free entry by bEnable, unlike Update, and always uses type 3.
			if (obstacleScriptArray[i].bEnable == false)
			{
				float newY = this.transform.position.y;
				Vector3 newPos = obstacleArray[i].position;
				newPos.y = newY;
				obstacleArray[i].position = newPos;
				
				obstacleScriptArray[i].SetType(3);
				obstacleScriptArray[i].StartCoroutine(obstacleScriptArray[i].SetEnable(true));
				obstacleScriptArray[i].SetSpeedStep(addSpeedStepObstcle);
				break;
			}
		}
	}
	
	/// <summary>
	/// Explodes every active obstacle found in the scene, not only pooled ones, and reports whether
	/// any was active.
	/// </summary>
	public virtual bool DestroyAllObstacle()
	{
		bool returnVal = false;
		
		bPauseRespawn = true;
		var allObstacleScripts = UnityEngine.Object.FindObjectsOfType(typeof(ObstacleScript)) as ObstacleScript[];
		for (int i = 0; i < allObstacleScripts.Length; i++)
		{
			if (allObstacleScripts[i].bEnable == true)
			{
				allObstacleScripts[i].ExplosionObstacle();
				returnVal = true;
			}
		}
		
		return returnVal;
	}
	
	public virtual void ChangeCarrot()
	{
		var allObstacleScripts = UnityEngine.Object.FindObjectsOfType(typeof(ObstacleScript)) as ObstacleScript[];
		for (int i = 0; i < allObstacleScripts.Length; i++)
		{
			if (allObstacleScripts[i].bEnable == true)
			{
				allObstacleScripts[i].ChangeObstacleToCarrot();
			}
		}
	}
	
	public virtual void RespawnBigCandy()
	{
		// Appears at the spawner's current height, last set randomly by Update.
		UnityEngine.Object.Instantiate(bigCandyPrefab, transform.position, Quaternion.Euler(90,180,0));
	}
	
	public virtual void EnableObstacle()
	{
		bPauseRespawn = false;
	}
}
