using UnityEngine;

public class clShopAssets : MonoBehaviour
{
	public static clShopAssets instance;

	// The StonesExport prefab of each shop product, by product id
	public string[] gameStones;

	private void Awake()
	{
		instance = this;
	}

	public static void UnlockAllStones()
	{
		for (int i = 0; i < clGameDefs.cNUMBER_PRODUCTS; i++)
		{
			clGameRefs.pProfileManager.mSetShopPurchaseState(i, true);
		}

		clGameRefs.pProfileManager.mSaveData();
	}
}
