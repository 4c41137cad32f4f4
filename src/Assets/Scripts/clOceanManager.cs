using UnityEngine;

// The water tiles: a tile the game camera has passed moves to the front, and asks the enemy
// dispenser for a new enemy.
public class clOceanManager : MonoBehaviour
{
	public static clOceanManager instance;
	public static bool newEnemyRequestFlag;

	public Transform[] pTiles;
	public float pTileLength = 50.0f;

	private Vector3[] pDefaultPositions;

	private void Awake()
	{
		instance = this;

		pDefaultPositions = new Vector3[pTiles.Length];
		for (int i = 0; i < pTiles.Length; i++)
		{
			pDefaultPositions[i] = pTiles[i].position;
		}
	}

	public void ResetTilesToDefaultPosition()
	{
		for (int i = 0; i < pTiles.Length; i++)
		{
			pTiles[i].position = pDefaultPositions[i];
		}

		newEnemyRequestFlag = false;
	}

	private void Update()
	{
		float lCameraZ = clGameRefs.pMainCamera.pTransform.position.z;

		for (int i = 0; i < pTiles.Length; i++)
		{
			if (pTiles[i].position.z + pTileLength < lCameraZ)
			{
				pTiles[i].position += new Vector3(0.0f, 0.0f, pTiles.Length * pTileLength);
				newEnemyRequestFlag = true;
			}
		}
	}
}
