/*
 * Decides when and which pooled enemies to spawn during a run. It takes instances from the
 * clEnemyFactory pool through SpawnEnemy and places most of them with StartEnemy 280 units ahead
 * of the camera. Init must run before StartHeuristicMode or StartNextWave, because it caches the
 * factory and creates the allowed-type list that LoadDifficultyIndex fills. Process is the
 * per-tick entry point: it does a one-time obstacle setup, answers placement requests raised
 * through clOceanManager.newEnemyRequestFlag, and in the active state runs the timed spawn and the
 * difficulty timer. The static counters are shared by every instance and Init does not reset them.
 */
using UnityEngine;
using System.Collections.Generic;

public class clEnemyDispenser : MonoBehaviour {

	
	public const int 			STATE_IDLE=0;
	public const int 			STATE_ACTIVE=1;
	public const int 			STATE_ACTIVE_BOSS=2;
	public const int 			STATE_GAME_OVER=3;
	public const int 			STATE_WAVE_HALT = 4;

	public const int 			MODE_HEURISTIC=0;
	

	/// <summary>
	/// Countdown in seconds to the next timed spawn; it is reset to the minimum plus a random part
	/// of the range, or to 0.5 while starFestCount is positive.
	/// </summary>
	public float				timeToNextEnemy;
	public int 					enemyCount;
	public int 					maxEnemyCount;

	public List<int> 			enemyTypesAllowed;

	public float 				elapsedBossTime;
	public int 					bossAppearCount;

	public float 				minTimeToNextEnemy;
	public float 				rangeTimeToNextEnemy;

	public int 					currentDifficultyIndex;
	/// <summary>
	/// Seconds left on the current difficulty level; EvaluateDifficultyChange counts it down.
	/// </summary>
	public float				elapsedDifficultyLevelTimeToLive;
	public int 					currentDifficultyWaveCount;

	public bool 				allowBoss;
	

	public int 					currentState;
	public int 					subState;

	public int 					mode;

	public bool 				waveIsCleared;

	public float 				starFestElapsedTime;
	public int					starFestCount;


	/// <summary>
	/// Last type chosen from PlaceNewEnemy's distance table; -1 matches no special case, so the
	/// first choice never suppresses a placement.
	/// </summary>
	public static int 		lastEnemyType = -1;
	/// <summary>
	/// Placement requests left before a land patch; it only counts down once camera z is past 500
	/// and the jumper's skipCounter is above 1.
	/// </summary>
	public static int 		landPatchSkipCounter=6;



	bool 						initialObstaclesLoaded;
			
	clEnemyFactory 			enemyFactory;

	
	/// <summary>
	/// Copies level idx from clLevelDefs.Levels into the timers and limits and rebuilds
	/// enemyTypesAllowed; idx must be a valid index into Levels.
	/// </summary>
	void LoadDifficultyIndex(int idx)
	{
		currentDifficultyIndex = idx;
		elapsedDifficultyLevelTimeToLive = clLevelDefs.Levels[idx].difficultyLevelTimeToLive;
		currentDifficultyWaveCount = clLevelDefs.Levels[idx].waveEnemyCount;

		minTimeToNextEnemy = clLevelDefs.Levels[idx].minTimeToNewEnemy;
		rangeTimeToNextEnemy = clLevelDefs.Levels[idx].rangeTimeToNewEnemy;

		timeToNextEnemy = minTimeToNextEnemy + Random.Range(0.0f, rangeTimeToNextEnemy);

		maxEnemyCount = clLevelDefs.Levels[idx].maxEnemyCount;

		allowBoss = clLevelDefs.Levels[idx].allowBoss;
		elapsedBossTime = clLevelDefs.Levels[idx].bossTimeInterval;
		bossAppearCount = 0;


		enemyTypesAllowed.Clear();

		// Keeps each prefab index whose enemyDifficultyLevel lies within the level's inclusive
		// range; for example, min 2 and max 3 keep only levels 2 and 3.
		for(int i=0; i<enemyFactory.enemyPrefabs.Length; ++i)
		{
			if(enemyFactory.enemyPrefabs[i].enemyDifficultyLevel >= clLevelDefs.Levels[idx].minEnemyLevelAllowed && enemyFactory.enemyPrefabs[i].enemyDifficultyLevel <= clLevelDefs.Levels[idx].maxEnemyLevelAllowed)
				enemyTypesAllowed.Add(i);
		}

		// Sets the shared scroll factor; EvaluateDumpNextEnemy holds timed spawns while it is
		// under 3.
		clEngine.scrollFactor = clLevelDefs.Levels[idx].defaultScrollFactor;

		waveIsCleared = false;

		
	}

	void ResetTimeToNextEnemy()
	{
		if(starFestCount <= 0)
			timeToNextEnemy = minTimeToNextEnemy + Random.Range(0.0f, rangeTimeToNextEnemy);
		else
			timeToNextEnemy = 0.5f;
	}

	public void Init()
	{
		currentState = STATE_IDLE;

		enemyFactory = clGameRefs.pEngine.pScript.enemyFactory;

		enemyCount = 0;

		enemyTypesAllowed = new List<int>();

		starFestCount = 0;
		starFestElapsedTime = 0.0f;


	}

	public void Finish()
	{
		currentState = STATE_GAME_OVER;
	}

	public void StartHeuristicMode()
	{
		currentState = STATE_ACTIVE;
		mode = MODE_HEURISTIC;

		LoadDifficultyIndex(0);
	}

	/// <summary>
	/// Each of six slots has a 1 in 4 chance of staying empty, because Random.Range(0,4) returns 0
	/// to 3; the rest get an obstacle at z 150, 250 and so on up to 650.
	/// </summary>
	void PlaceInitialObstacles()
	{

		// Zeroed so that the first PlaceNewEnemy call taking the obstacle branch drops it to -1
		// and places an obstacle at once.
		obstacleSkipCounter = 0;

		for(int k=0; k<6; k++)
		{
			if(Random.Range(0, 4) == 3)
				continue;

			int enemyIdx = SpawnEnemy(clEnemyFactory.cENEMY_OBSTACLE);
			if(enemyIdx != -1)
				enemyFactory.enemyArray[enemyIdx].StartEnemy(150 + k*100, 0);
				
		}
	}

	public void Process()
	{



		// Runs only on the first Process call; the flag is set even when the A/B test declines, so
		// the check never repeats.
		if(initialObstaclesLoaded == false)
		{
			if(clAbTests.InitialObstacles())
			{
				PlaceInitialObstacles();
			}

			initialObstaclesLoaded = true;
		}

		if(clOceanManager.newEnemyRequestFlag == true)
		{
			// Cleared before the jumper check, so a request that arrives while the jumper is
			// missing or not FLYING is dropped, not deferred.
			clOceanManager.newEnemyRequestFlag = false;

			if(clGameRefs.pEngine.pScript.jumper != null)
			{
				if(clGameRefs.pEngine.pScript.jumper.currentState == clJumper.ePlayerState.FLYING)
				{
					PlaceNewEnemy();
				}

			}

			
		}


		switch(currentState)
		{
			case STATE_IDLE:
			break;
			case STATE_ACTIVE:
			
			EvaluateDumpNextEnemy();
			if(!clEngine.tutorialModeActive)
			{
				EvaluateDifficultyChange();
			}

			break;
			case STATE_ACTIVE_BOSS:
			break;
			case STATE_GAME_OVER:
			break;
			// No spawning happens here; waveIsCleared becomes true once every spawned enemy has
			// been reported killed.
			case STATE_WAVE_HALT:

				if(enemyCount == 0)
					waveIsCleared = true;

			break;
		}
	}

	/// <summary>
	/// Moves to the next level, or reloads the last one when already at the end, which restarts its
	/// timers and wave count; then resumes active spawning.
	/// </summary>
	public void StartNextWave()
	{
		if(currentDifficultyIndex < clLevelDefs.Levels.Length - 1){
			currentDifficultyIndex++;
			Debug.Log("ENEMY DISPENSER: difficulty++");
			LoadDifficultyIndex(currentDifficultyIndex);
		}else{
			Debug.Log("ENEMY DISPENSER: Max difficulty!");
			LoadDifficultyIndex(currentDifficultyIndex);
		}
		currentState = STATE_ACTIVE;

	}

	/// <summary>
	/// While no burst is running, this counts seconds; after more than 10 it arms a burst of
	/// maxEnemyCount + 3 (8 for a max of 5), during which ResetTimeToNextEnemy uses 0.5 second
	/// gaps.
	/// </summary>
	void 	EvaluateStarFest()
	{
		if(starFestCount > 0)
			return;

		starFestElapsedTime += Time.deltaTime;
		if(starFestElapsedTime > 10.0f)
		{
			starFestElapsedTime = 0.0f;
			starFestCount = maxEnemyCount + 3;
		}



	}


	void 	EvaluateDumpNextEnemy()
	{
		// The timer keeps running down while a low scroll factor holds spawns, so a spawn can
		// follow at once when scrolling reaches 3.
		timeToNextEnemy -= Time.deltaTime;

		if (clEngine.scrollFactor < 3.0f)
			return;

		if (timeToNextEnemy > 0.0f)
			return;

		if (enemyCount >= maxEnemyCount)
			return;


		// Timed spawns always take pool type 1 and only call Init, never StartEnemy.
		int t = 1;

		int idx = enemyFactory.GetEnemyOfTypeIndex(t);
		if (idx != -1)
		{
			enemyFactory.enemyArray[idx].Init();
			enemyCount++;
			currentDifficultyWaveCount--;

			


			// The timer is reset only after a successful spawn; if the type 1 pool is empty, the
			// check repeats every tick.
			ResetTimeToNextEnemy();
		}
				

		
	}


	/// <summary>
	/// Returns the pool slot of a free instance of requestedType after Init, or -1 if that type's
	/// pool is empty; callers position the result themselves with StartEnemy.
	/// </summary>
	public int SpawnEnemy(int requestedType)
	{
		int idx = enemyFactory.GetEnemyOfTypeIndex(requestedType);

		if(idx != -1)
		{
			enemyFactory.enemyArray[idx].Init();
			enemyCount++;
			currentDifficultyWaveCount--;

			return idx;
		}

		return -1;
	}

	
	void EvaluateActivateBoss()
	{
		if(allowBoss == false)
			return;
	}


	void	EvaluateDifficultyChange()
	{
		elapsedDifficultyLevelTimeToLive -= Time.deltaTime;
		if(elapsedDifficultyLevelTimeToLive <= 0.0f)
		{
			// active next level
			if(currentDifficultyIndex < clLevelDefs.Levels.Length - 1){
				currentDifficultyIndex++;
				Debug.Log("ENEMY DISPENSER: difficulty++");
				LoadDifficultyIndex(currentDifficultyIndex);
			}else{
				// At the last level the timer is pushed far out, so this branch and its log do not
				// fire every tick.
				elapsedDifficultyLevelTimeToLive = 9999999.0f;
				Debug.Log("ENEMY DISPENSER: Max difficulty!");
			}
		}
	}

	/// <summary>
	/// The only place enemyCount goes down; the timed spawn limit and the wave-halt clear check
	/// both depend on it.
	/// </summary>
	public void NotifyEnemyHasBeenKilled(int enemyIndex)
	{
		enemyCount--;
	}

	public void Halt()
	{
		currentState = STATE_WAVE_HALT;
	}

	/// <summary>
	/// Calls GoUnder on every pool entry that is not available, that is, each one currently handed
	/// out.
	/// </summary>
	public void SendEnemiesUnder()
	{
		for(int i=0; i<enemyFactory.enemyArray.Length; ++i)
		{
			if(!enemyFactory.enemyArray[i].IsAvailable())
				enemyFactory.enemyArray[i].GoUnder();
		}
	}

	/// <summary>
	/// Calls left before the next distance-based placement; the distance table below resets it.
	/// </summary>
	public static int 					skipPlacementCounter = 0;
	/// <summary>
	/// When positive, each call lowers it, and placement continues only on the call that brings it
	/// to zero.
	/// </summary>
	public static int					enemyTransitionSkipCounter=0;
	public static int					obstacleSkipCounter=0;
	public void PlaceNewEnemy()
	{
		float cameraZ = clGameRefs.pMainCamera.pTransform.position.z;

		int jumpCount = clGameRefs.pEngine.pScript.jumper.skipCounter;
		

		if(cameraZ > 500 && jumpCount > 1)
			landPatchSkipCounter--;


		// A land patch is due: the next 4 requests skip obstacles, and under the
		// BigAndMoreObstacles test half of the patches become big obstacles.
		if(landPatchSkipCounter <= 0)
		{
			obstacleSkipCounter=4;


			// The next patch comes after 15 to 24 counted requests, because the int Random.Range
			// excludes 10.
			landPatchSkipCounter = 15 + Random.Range(0, 10);

			int enemyType = clEnemyFactory.cENEMY_LAND_PATCH;


			if(clAbTests.BigAndMoreObstacles() && Random.Range(0,2) == 0)
				enemyType = clEnemyFactory.cENEMY_BIG_OBSTACLE;

				
				
			int enemyIdx = SpawnEnemy(enemyType);
			if(enemyIdx != -1)
				enemyFactory.enemyArray[enemyIdx].StartEnemy((int)(cameraZ + 280), 0);

		}
		else
		{
			obstacleSkipCounter--;

			if(obstacleSkipCounter <= 0)
			{
				// The next obstacle comes after 1 to 3 requests; it is placed only when the
				// jumper's skipCounter is above 1, and under the JumpBoost test 1 in 5 becomes a
				// jump boost.
				obstacleSkipCounter = 1 + Random.Range(0, 3);

				if(jumpCount > 1)
				{
					int enemyType = clEnemyFactory.cENEMY_OBSTACLE;

					if(clAbTests.JumpBoost() && Random.Range(0,5) == 0)
						enemyType = clEnemyFactory.cENEMY_JUMP_BOOST;

					int enemyIdx = SpawnEnemy(enemyType);
					if(enemyIdx != -1)
						enemyFactory.enemyArray[enemyIdx].StartEnemy((int)(cameraZ + 280), 0);
				}				
			}
			
		}

		if(enemyTransitionSkipCounter > 0)
		{
			enemyTransitionSkipCounter--;

			if(enemyTransitionSkipCounter > 0)
				return;
		}

		// Starts at 0, so the first call drops it to -1 and places. Below camera z 100 it is never
		// reset and placement happens on every call.
		skipPlacementCounter--;
			
		if(skipPlacementCounter > 0)
			return;


			
		
		// Each passed threshold overrides the one before, so the highest wins: camera z 850 passes
		// 100 through 700 and ends with type 5 and a wait of 3 calls. Type 14 is left out of this
		// table and spawned separately below.
		int searchIdx = 1;


		if(cameraZ > 100)
		{
			searchIdx = 2;
			skipPlacementCounter = 2;
		}

		if(cameraZ > 300)
		{
			searchIdx = 3;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 500)
		{
			searchIdx = 4;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 700)
		{
			searchIdx = 5;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 900)
		{
			searchIdx = 6;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 1100)
		{
			searchIdx = 7;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 1300)
		{
			searchIdx = 8;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 1500)
		{
			searchIdx = 9;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 1700)
		{
			searchIdx = 10;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 1900)
		{
			searchIdx = 11;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 2100)
		{
			searchIdx = 12;
			skipPlacementCounter = 2;
		}

		if(cameraZ > 2300)
		{
			searchIdx = 13;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 2500)
		{
			searchIdx = 15;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 2700)
		{
			searchIdx = 16;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 2900)
		{
			searchIdx = 17;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 3100)
		{
			searchIdx = 18;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 3300)
		{
			searchIdx = 19;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 3500)
		{
			searchIdx = 20;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 3700)
		{
			searchIdx = 21;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 3900)
		{
			searchIdx = 22;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 4100)
		{
			searchIdx = 23;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 4300)
		{
			searchIdx = 24;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 4500)
		{
			searchIdx = 25;
			skipPlacementCounter = 3;
		}

		if(cameraZ > 4700)
		{
			searchIdx = 26;
			skipPlacementCounter = 3;
		}

		// Past 5000 the type is drawn evenly from the 22 listed cases, since Random.Range(0,22)
		// yields 0 to 21, and the wait becomes 4.
		if(cameraZ > 5000)
		{
			switch(Random.Range(0, 22))
			{
				case 0: 	searchIdx = 4; break;
				case 1: 	searchIdx = 5; break;
				case 2: 	searchIdx = 6; break;
				case 3: 	searchIdx = 7; break;
				case 4: 	searchIdx = 8; break;
				case 5: 	searchIdx = 9; break;
				case 6: 	searchIdx = 10; break;
				case 7: 	searchIdx = 11; break;
				case 8: 	searchIdx = 12; break;
				case 9: 	searchIdx = 13; break;
				case 10: 	searchIdx = 15; break;
				case 11: 	searchIdx = 16; break;
				case 12: 	searchIdx = 17; break;
				case 13: 	searchIdx = 18; break;
				case 14: 	searchIdx = 19; break;
				case 15: 	searchIdx = 20; break;
				case 16: 	searchIdx = 21; break;
				case 17: 	searchIdx = 22; break;
				case 18: 	searchIdx = 23; break;
				case 19: 	searchIdx = 24; break;
				case 20: 	searchIdx = 25; break;
				case 21: 	searchIdx = 26; break;
				default: 	searchIdx = 3; break;
			}

			skipPlacementCounter = 4;
		}

		// On a type change, the new type is recorded; if the previous type was 9, 19, 20 or 23,
		// this call places nothing.
		if(searchIdx != lastEnemyType)
		{
				int previousType = lastEnemyType;
				lastEnemyType = searchIdx;

				switch(previousType)
				{
					case 19:
					case 20:
					case 23:
					case 9:

					enemyTransitionSkipCounter = 0;
					return;

				}
		}		


		

		// The chosen type and one type 14 enemy are both placed 280 ahead of the camera; each is
		// skipped if its pool is empty.
		int idx = SpawnEnemy(searchIdx);
		if(idx != -1)
			enemyFactory.enemyArray[idx].StartEnemy((int)(cameraZ + 280), 0);
		int idxExtra = SpawnEnemy(14);
		if(idxExtra != -1)
			enemyFactory.enemyArray[idxExtra].StartEnemy((int)(cameraZ + 280), 0);
	}



	
}
