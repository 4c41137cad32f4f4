/*
 * Builds and owns a fixed pool of enemy instances, with one contiguous block of slots per prefab,
 * and hands out free slots by type. Init must run before GetEnemyOfTypeIndex, Process or Finish,
 * because it creates enemyArray and enemyTypeStartingIndexes. Entries are reused rather than
 * destroyed: a slot is handed out when its isAvailable flag is true, and Process ticks only
 * entries that are not in STATE_LIMBO.
 */
using UnityEngine;
using System.Linq;

public class clEnemyFactory : MonoBehaviour {

	/// <summary>
	/// Parking position that enemies return to in Start and KillFX.
	/// </summary>
	public static readonly Vector3 	cDEFAULT_ENEMY_POSITION = new Vector3(30.0f, .0f, -5000.0f);

	public const int cENEMY_COIN 			=  0;
	public const int cENEMY_A 				=  1;
	public const int cENEMY_B 				=  2;
	public const int cENEMY_C 				=  3;
	public const int cENEMY_D 				=  4;
	public const int cENEMY_E 				=  5;
	public const int cENEMY_F 				=  6;
	public const int cENEMY_G 				=  7;
	public const int cENEMY_H 				=  8;
	public const int cENEMY_I 				=  9;
	public const int cENEMY_J 				=  10;
	public const int cENEMY_K 				=  11;
	public const int cENEMY_L 				=  12;
	public const int cENEMY_M 				=  13;
	public const int cENEMY_N 				=  14;
	public const int cENEMY_O 				=  15;
	public const int cENEMY_P 				=  16;
	public const int cENEMY_Q 				=  17;
	public const int cENEMY_R 				=  18;
	public const int cENEMY_S 				=  19;
	public const int cENEMY_T 				=  20;
	public const int cENEMY_U 				=  21;
	public const int cENEMY_V 				=  22;
	public const int cENEMY_W 				=  23;
	public const int cENEMY_X 				=  24;
	public const int cENEMY_Y 				=  25;
	public const int cENEMY_Z 				=  26;
	public const int cENEMY_OBSTACLE 		=  27;
	public const int cENEMY_LAND_PATCH 		=  28;

	public const int cENEMY_BIG_OBSTACLE 	=  29;

	public const int cENEMY_JUMP_BOOST 		=  30;



	public clEnemyBase[] 			enemyPrefabs;
	/// <summary>
	/// Number of pooled copies per prefab, indexed like enemyPrefabs; it needs at least as many
	/// entries as enemyPrefabs.
	/// </summary>
	public int[]					enemyTypeCacheCount;

	public clEnemyBase[]			enemyArray;

	int 							ENEMY_COUNT;

	public int[]					enemyTypeStartingIndexes;

	
	public int 						GUID_Generator;
	
	// Use this for initialization

	public void Init()
	{
		// Example: cache counts {2, 3} give a pool of 5 with starting indexes {0, 2}, so type 1
		// owns slots 2 to 4.
		int totalEnemies = 0;
		for(int i=0; i<enemyTypeCacheCount.Count(); ++i)
		{
			totalEnemies += enemyTypeCacheCount[i]; 
		}

		enemyArray = new clEnemyBase[totalEnemies];
		
		enemyTypeStartingIndexes = new int[enemyTypeCacheCount.Count()];

		int startingIndex = 0;

		for(int i=0; i<enemyPrefabs.Count(); ++i)
		{
			enemyTypeStartingIndexes[i] = startingIndex;

			for(int j=0; j<enemyTypeCacheCount[i]; ++j)
			{
				GameObject m = Instantiate(enemyPrefabs[i].gameObject);
				m.name = enemyPrefabs[i].name + j.ToString();
				m.transform.parent = gameObject.transform;
				// Sets x to 30 and keeps the z the prefab was instantiated with.
				m.transform.localPosition = new Vector3(30.0f, 0.0f, m.transform.localPosition.z);
				
				clEnemyBase enemyRef = m.GetComponent<clEnemyBase>();
				if(enemyRef == true)
				{
					enemyArray[startingIndex] = enemyRef;
					// Each entry records its own pool slot and prefab type index, and starts
					// parked in STATE_LIMBO.
					enemyArray[startingIndex].id = startingIndex;
					enemyArray[startingIndex].currentState = clEnemyBase.STATE_LIMBO;
					enemyArray[startingIndex].factoryType = i;
					startingIndex++;

				}
				else
				{
					Debug.Log("ERROR: Unable to create enemy Type with index: " + i);
					break;
				}


				
			}
		}

		ENEMY_COUNT = enemyArray.Length;
	}
	
	public void Process()
	{
		for(int i=0; i<ENEMY_COUNT; ++i)
		{

			if(enemyArray[i].currentState != clEnemyBase.STATE_LIMBO)
				enemyArray[i].Process();

		}
	}

	
	
	public int GetEnemyOfTypeIndex(int typeIndex)
	{
		int i;
		// Linear scan of just this type's block; it returns the first free slot.
		for(i=enemyTypeStartingIndexes[typeIndex]; i<(enemyTypeStartingIndexes[typeIndex] + enemyTypeCacheCount[typeIndex]); ++i)
		{
			if(enemyArray[i].isAvailable == true)
				return i;
		}

		Debug.Log("WARNING: Out of enemy cache for enemy index type " + typeIndex);

		return -1;
	}
	
	/// <summary>
	/// Pre-increments, so starting from 0 the first id handed out is 1.
	/// </summary>
	public int GetNewGUID()
	{
		GUID_Generator++;
		return(GUID_Generator);
	}
	
	public void Finish()
	{
		for(int i=0; i<enemyArray.Length; ++i)
		{
			enemyArray[i].Finish();
		}

		
	}
}
