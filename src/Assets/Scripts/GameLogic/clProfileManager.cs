/*
 * Holds the player's profile in memory and stores it as a binary file in the application save
 * path. At Awake it loads that file, or writes the defaults if there is none. Load and save walk
 * the same fixed field order, and loading branches on the stored version number so older files
 * fill newer fields with defaults. Language changes, rating choices and rate-prompt counting write
 * the file at once; every other setter changes memory only until the next mSaveData. Shop queries
 * compare the first 52 product metadata entries with the owned flags and with the token or
 * jump-point balance.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Registers itself in clGameRefs.pProfileManager during Awake, so that reference is unset until
/// this component has awoken.
/// </summary>
public class clProfileManager : MonoBehaviour 
{
	//---------- CONSTS ----------
	private const int cRATE_AT_RUN_A		= 10;
	private const int cRATE_AT_RUN_B		= 20;


	//---------- VARIABLES ----------
	private string pFilePath;
	/// <summary>
	/// Starts from clData defaults. pRate.pActive and pScore.pNewBest are never written or read, so
	/// they hold their defaults again each session.
	/// </summary>
	private clProfileManagerDefs.clData pData;
	/// <summary>
	/// Records only whether the file existed when the component started, and is not updated after a
	/// later save creates it.
	/// </summary>
	[HideInInspector] public bool pDataExists;


	//---------- FUNCTIONS ----------
	/*
	============
	Awake
	============
	*/
	private void Awake()
	{
		clGameRefs.pProfileManager = this;

		pData = new clProfileManagerDefs.clData ();

		// The filename is concatenated without a separator, so the returned save path must already
		// end with one.
		pFilePath = clAuxFunctions.mGetApplicationSavePath() + clProfileManagerDefs.cDATA_FILENAME;

		// Must come after pFilePath is assigned, because mInitiate reads or writes that path.
		mInitiate();
	}


	/*
	============
	mInitiate
	============
	*/
	private void mInitiate()
	{
		pDataExists = File.Exists(pFilePath);

		if (pDataExists) {
			mLoadData();
		}
		else {
			// With no file, the defaults are written at once, so the next launch finds a file at
			// the current version.
			mSaveData();
		}
	}


	/*
	============
	mLoadData
	============
	*/
	public bool mLoadData()
	{
		// Becomes true only after every field is read. If a short or unreadable file throws, pData
		// keeps whatever was read before the exception and false is returned.
		bool status = false;
		FileStream FS = null;
		try {
			FS = new FileStream(pFilePath, FileMode.Open);
			BinaryReader BR = new BinaryReader(FS);
			if(BR != null) {
				// Update data version
				pData.pVersion = BR.ReadInt32();
				bool updateData = false;
				// A file from another version is read through the branches below and then marked
				// current, so the next save writes the full current layout.
				if (pData.pVersion != clProfileManagerDefs.cDATA_VERSION) {
					Debug.Log("Updating profiles from v" + pData.pVersion + " to v" + clProfileManagerDefs.cDATA_VERSION);
					updateData = true;
				}

				// Tutorial
				pData.pTutorial 				= BR.ReadBoolean();
				// Each version check skips a field that older files lack and substitutes a
				// default, keeping the byte positions of later fields aligned. Example: a version
				// 3 file reads the skip-tap flag but defaults the steer flag to true, because
				// steer needs version 5.
				if(pData.pVersion == 1){pData.pTutorialSkipTap = true;}
				else{pData.pTutorialSkipTap    = BR.ReadBoolean();}
				if(pData.pVersion < 5){pData.pTutorialSteer    = true;}
				else{pData.pTutorialSteer    = BR.ReadBoolean();}
				
				// Preferences
				pData.pPrefs.pLanguage			= BR.ReadInt32();
				if(pData.pVersion == 1){pData.pPrefs.pVibration = true;}
				else{pData.pPrefs.pVibration = BR.ReadBoolean();}
				
				// Score
				pData.pScore.pPrevious			= BR.ReadInt32();
				pData.pScore.pCurrent			= BR.ReadInt32();
				pData.pScore.pBest				= BR.ReadInt32();
				
				// Shop
				pData.pShop.pTokens				= BR.ReadInt64();
				// Versions 1 and 2 have no jump-point field, so the balance starts at 0 and the
				// next Int32 read is the shop index.
				if(pData.pVersion == 1 || pData.pVersion == 2) {pData.pShop.pJumpPoints = 0;}
				else {pData.pShop.pJumpPoints = BR.ReadInt32();}
				pData.pShop.pIndex				= BR.ReadInt32();

				// Older files stored fewer product flags: 38 for versions 1 and 2, and 42 for
				// version 3. The remaining flags up to cNUMBER_PRODUCTS are set unowned. Example:
				// a version 3 file fills flags 0 to 41 and clears flags 42 to cNUMBER_PRODUCTS -
				// 1.
				switch(pData.pVersion) {
					case 1:
					case 2:
						for(int i = 0; i < 38; i++) {pData.pShop.pProduct[i] = BR.ReadBoolean();}
						for(int i = 38; i < clGameDefs.cNUMBER_PRODUCTS; i++) {pData.pShop.pProduct[i] = false;}
						break;
					case 3:
						for(int i = 0; i < 42; i++) {pData.pShop.pProduct[i] = BR.ReadBoolean();}
						for(int i = 42; i < clGameDefs.cNUMBER_PRODUCTS; i++) {pData.pShop.pProduct[i] = false;}
						break;
					default:
						for(int i = 0; i < clGameDefs.cNUMBER_PRODUCTS; i++) {pData.pShop.pProduct[i] = BR.ReadBoolean();}
						break;
				}

				// AdManager
				pData.pStore.pNoAds				= BR.ReadBoolean();
				
				// Rate
				pData.pRate.pEnabled			= BR.ReadBoolean();
				pData.pRate.pReview				= BR.ReadBoolean();
				pData.pRate.pCount				= BR.ReadInt32();
	
				pData.pIdleData.strengthLevel 	= BR.ReadInt32();
				pData.pIdleData.speedLevel 		= BR.ReadInt32();
				pData.pIdleData.skippingLevel	= BR.ReadInt32();
				pData.pIdleData.offlineLevel 	= BR.ReadInt32();
				pData.pIdleData.targetLevel 	= BR.ReadInt32();
				// Rebuilt from the tick count that mSaveData writes. The DateTimeKind is not
				// stored, so the result has Unspecified kind.
				pData.pIdleData.lastSession		= new DateTime(BR.ReadInt64());

				// Stats - new in version 6
				if(pData.pVersion < 6) {pData.pStatsData.gamesPlayed = 0;}
				else {pData.pStatsData.gamesPlayed = BR.ReadInt64();}

				status = true;

				// The version is raised only in memory; the file keeps its old layout until
				// mSaveData runs.
				if(updateData){
					Debug.Log("Finished updating profile version.");
					pData.pVersion = clProfileManagerDefs.cDATA_VERSION;
				}
			}
			BR.Close();
			FS.Close();
		} catch(Exception ex) {
			Debug.Log("clSoundManager::mLoadData -> Exception: " + ex.ToString());
		} finally {
			// Closes the stream even when reading threw; closing an already closed stream has no
			// further effect.
			if(FS != null) {FS.Close();}
		}
		return status;
	}


	/*
	============
	mSaveData
	============
	*/
	public bool mSaveData()
	{
		bool status = false;
		FileStream FS = null;
		try {
			// FileMode.Create replaces any existing file, and each call rewrites the whole record.
			FS = new FileStream(pFilePath, FileMode.Create);
			// Write order must match mLoadData's read order for the current version; a new field
			// needs a higher cDATA_VERSION and a matching version branch in mLoadData.
			BinaryWriter BW = new BinaryWriter(FS);
			// Data version
			BW.Write(pData.pVersion);

			// Tutorial
			BW.Write(pData.pTutorial);
			BW.Write(pData.pTutorialSkipTap);
			BW.Write(pData.pTutorialSteer);

			// Preferences
			BW.Write(pData.pPrefs.pLanguage);
			BW.Write(pData.pPrefs.pVibration);

			// Score
			BW.Write(pData.pScore.pPrevious);
			BW.Write(pData.pScore.pCurrent);
			BW.Write(pData.pScore.pBest);

			// Shop
			BW.Write(pData.pShop.pTokens);
			BW.Write(pData.pShop.pJumpPoints);
			BW.Write(pData.pShop.pIndex);
			// Always writes cNUMBER_PRODUCTS flags, the count that mLoadData's default branch
			// reads back.
			for(int i = 0; i < clGameDefs.cNUMBER_PRODUCTS; i++) {BW.Write(pData.pShop.pProduct[i]);}

			// AdManager
			BW.Write(pData.pStore.pNoAds);

			// Rate
			BW.Write(pData.pRate.pEnabled);
			BW.Write(pData.pRate.pReview);
			BW.Write(pData.pRate.pCount);

			BW.Write(pData.pIdleData.strengthLevel);
			BW.Write(pData.pIdleData.speedLevel);
			BW.Write(pData.pIdleData.skippingLevel);
			BW.Write(pData.pIdleData.offlineLevel);
			BW.Write(pData.pIdleData.targetLevel);
			BW.Write(pData.pIdleData.lastSession.Ticks);

			// Written last; mLoadData reads it only from version 6 files onward and uses 0 for
			// older ones.
			BW.Write(pData.pStatsData.gamesPlayed);

			BW.Close();
			FS.Close();
			status = true;
		} catch(Exception ex) {
			Debug.Log("clProfiles::mSaveData -> Exception: " + ex.ToString());
		} finally {
			if(FS != null) {FS.Close();}
		}
		return status;
	}


	/*
	============
	mSetTutorial
	============
	*/
	public void mSetTutorial(bool aEnabled)
	{
		// Changes memory only; the value reaches the file with the next mSaveData.
		pData.pTutorial = aEnabled;
	}


	/*
	============
	mGetTutorial
	============
	*/
	public bool mGetTutorial()
	{
		return pData.pTutorial;
	}


	/*
	============
	mSetSkipTapTutorial
	============
	*/
	public void mSetSkipTapTutorial(bool aEnabled)
	{
		pData.pTutorialSkipTap = aEnabled;
	}


	/*
	============
	mGetSkipTapTutorial
	============
	*/
	public bool mGetSkipTapTutorial()
	{
		return pData.pTutorialSkipTap;
	}


	/*
	============
	mSetSteerTutorial
	============
	*/
	public void mSetSteerTutorial(bool aEnabled)
	{
		pData.pTutorialSteer = aEnabled;
	}


	/*
	============
	mGetTutorialSteer
	============
	*/
	public bool mGetTutorialSteer()
	{
		return pData.pTutorialSteer;
	}


	/*
	============
	mSetPrefsLanguage
	============
	*/
	public void mSetPrefsLanguage(int aIdx)
	{
		pData.pPrefs.pLanguage = aIdx;
		// Saved immediately, unlike the tutorial flags.
		mSaveData();
	}


	/*
	============
	mGetPrefsLanguage
	============
	*/
	public int mGetPrefsLanguage()
	{
		return pData.pPrefs.pLanguage;
	}


	/*
	============
	mGetScore
	============
	*/
	public void mGetScore(ref int aPrevious, ref int aCurrent, ref int aBest, ref bool aNewBest)
	{
		aPrevious 	= 	pData.pScore.pPrevious;
		aCurrent 	= 	pData.pScore.pCurrent;
		aBest 		= 	pData.pScore.pBest;
		// pNewBest is not persisted, so after a restart it reads false until mSetScore runs.
		aNewBest	= 	pData.pScore.pNewBest;
	}

	/*
	============
	mGetScoreCurrent
	============
	*/
	public int mGetScoreCurrent()
	{
		return pData.pScore.pCurrent;
	}

	/*
	============
	mGetScoreBest
	============
	*/
	public int mGetScoreBest()
	{
		return pData.pScore.pBest;
	}

	/*
	============
	mSetScore
	============
	*/
	public void mSetScore(int aValue)
	{
		// Example: with best 120, a call with 150 sets previous 120, best 150 and newBest true. A
		// later call with 90 sets current to 90 and clears newBest, leaving previous and best
		// unchanged.
		pData.pScore.pNewBest = false;
		// save current
		pData.pScore.pCurrent = aValue;

		// check for new best
		if(aValue > pData.pScore.pBest) 
		{
			// set old best to previous
			pData.pScore.pPrevious	= pData.pScore.pBest;
			pData.pScore.pBest 	= aValue;
			pData.pScore.pNewBest = true;			
		}
	}


	/*
	============
	mGetShopData
	============
	*/
	public clProfileManagerDefs.stShop mGetShopData()
	{
		// stShop is a struct, but pProduct is an array reference. Writing into the returned copy's
		// array changes the profile's owned flags; changing its balances or index does not.
		return pData.pShop;
	}
	/*
	===================================
	mGetProductsAvailableForPurchase
	===================================
	*/
	public bool mGetProductsAvailableForPurchase(int metaCategory)
	{
		// Categories 1 and 3 are paid with tokens and jump points respectively, so only unowned
		// items the balance covers count. If none qualify, control falls through to the switch,
		// which does not list 1 or 3, and false is returned.
		if(metaCategory == 1 || metaCategory == 3)
		{
			long money_avail = 0;
			if(metaCategory == 1) {money_avail = mGetShopTokens();}
			if(metaCategory == 3) {money_avail = mGetShopJumpPoints();}
			// check for cheaper
			for(int i=0;i<52;++i)
			{
				if(clSubShop.cProductMetaData[ i ].category != metaCategory)
					continue;

				if (!pData.pShop.pProduct [i] && clSubShop.cProductMetaData [i].cost <= money_avail) 
				{
					return true;
				}
			}
		}

		// in all other cases just simply check for not purchased ones
		switch(metaCategory)
		{
			// These categories ignore cost and return true for any unowned item; any category
			// value not handled here returns false.
			case 0:
			case 2:
			case 4:
			case 5:
			case 6:
				for (int i = 0; i < 52; i++) {
					if (clSubShop.cProductMetaData [i].category == metaCategory && !pData.pShop.pProduct [i]) {
						return true;
					}
				}
				break;
		}
		return false;
	}

	/*
	===========================================
	mGetNextProductAvailableForPurchase
		gets the first product for a category which isn't owned yet
	===========================================
	*/
	public int mGetNextProductAvailableForPurchase(int metaCategory)
	{
			// Returns the lowest unowned index in the category regardless of cost, or -1 when
			// every item in it is owned.
			for (int i = 0; i < 52; i++) {
				if (clSubShop.cProductMetaData [i].category == metaCategory && !pData.pShop.pProduct [i]) {
					return  i;
				}
			}

		return -1;
	}

	/*
	===========================================
	mGetRandomProductForPurchase
		gets a random product for a category which isn't owned yet
	===========================================
	*/
	public int mGetRandomProductForPurchase(int metaCategory, bool ignoreBudget)
	{
		List<int> availableProducts = new List<int>();
		// Unless ignoreBudget is true, categories 1 and 3 collect only affordable unowned items.
		// Categories 0, 2, 4, 5 and 6 collect every unowned item, and any other category yields an
		// empty list.
		if(metaCategory == 1 || metaCategory == 3)
		{
			long money_avail = 0;
			if(metaCategory == 1) {money_avail = mGetShopTokens();}
			if(metaCategory == 3) {money_avail = mGetShopJumpPoints();}
			// check for cheaper
			for(int i=0;i<52;++i)
			{
				if(!ignoreBudget)
				{
					if (clSubShop.cProductMetaData [i].category == metaCategory && !pData.pShop.pProduct [i] && clSubShop.cProductMetaData [i].cost <= money_avail) 
					{
						availableProducts.Add(i);
					}
				}
				else
				{
					if (clSubShop.cProductMetaData [i].category == metaCategory && !pData.pShop.pProduct [i])
					{
						availableProducts.Add(i);
					}
				}
			}
		}

		// in all other cases just simply check for not purchased ones
		switch(metaCategory)
		{
			case 0:
			case 2:
			case 4:
			case 5:
			case 6:
				for (int i = 0; i < 52; i++) 
				{
					if (clSubShop.cProductMetaData [i].category == metaCategory && !pData.pShop.pProduct [i]) {
						availableProducts.Add(i);
					}
				}
				break;
		}

		if(availableProducts.Count > 0)
		{
			// Random.Range with int arguments excludes the upper bound, so index lies between 0
			// and Count - 1.
			int index 		= (int) UnityEngine.Random.Range (0, availableProducts.Count);
			int retVal 		= availableProducts[ index ];

			availableProducts = null;
			return retVal;
		}
		// With no candidate it returns 0, the same value as product index 0.
		return 0;
	}

	/*
	===========================================
	mGetCheapestProductForPurchase
		gets the cheapest product for a category which isn't owned yet
	===========================================
	*/
	public int mGetCheapestProductForPurchase(int metaCategory, bool ignoreBudget)
	{
		// These categories are refused with a log message and a return of 0, so only categories 1
		// and 3 reach the cost comparison.
		switch(metaCategory)
		{
			case 0:
			case 2:
			case 4:
			case 5:
			case 6:
				Debug.Log("ERROR: Getcheapest does not make sense for supplied category: " + metaCategory);
				return 0;
		}

		List<int> availableProducts = new List<int>();
		if(metaCategory == 1 || metaCategory == 3)
		{
			
			long money_avail = 0;
			if(metaCategory == 1) {money_avail = mGetShopTokens();}
			if(metaCategory == 3) {money_avail = mGetShopJumpPoints();}
			// check for cheaper
			for(int i = 0;i<52;++i)
			{
				if(!ignoreBudget)
				{
					if (clSubShop.cProductMetaData [i].category == metaCategory && !pData.pShop.pProduct [i] && clSubShop.cProductMetaData [i].cost <= money_avail) 
					{
						availableProducts.Add(i);
					}
				}
				else
				{
					if (clSubShop.cProductMetaData [i].category == metaCategory && !pData.pShop.pProduct [i])
					{
						availableProducts.Add(i);
					}
				}
			}
		}

		if(availableProducts.Count > 0)
		{
			int index 		= 0;
			// Finds the minimum cost in a linear scan; the strict comparison keeps the earliest
			// candidate on ties. Example: candidates 5 (cost 300), 9 (cost 200) and 12 (cost 200)
			// give 9.
			int curr_cost	= clSubShop.cProductMetaData [availableProducts[index]].cost;
			int new_cost;
			for(int i=1;i<availableProducts.Count;++i)
			{
				new_cost = clSubShop.cProductMetaData[ availableProducts[i]].cost;
				if(new_cost < curr_cost) // < so first one is saved
				{
					curr_cost = new_cost;
					index = i;
				}
					
			}
			int retVal = availableProducts[ index ];
			availableProducts = null;
			return retVal;
		}
		// Also reached for category values outside 0 to 6, since their list stays empty.
		return 0;
	}


	/*
	============
	mSetShopData
	============
	*/
	public void mSetShopData(clProfileManagerDefs.stShop aData)
	{
		pData.pShop.pTokens 		= 	aData.pTokens;
		pData.pShop.pJumpPoints 	= 	aData.pJumpPoints;
		pData.pShop.pIndex			=	aData.pIndex;
		// Copies element by element into the profile's own array, so later changes to
		// aData.pProduct do not affect the profile; aData.pProduct must hold at least
		// cNUMBER_PRODUCTS entries.
		for(int i = 0; i < clGameDefs.cNUMBER_PRODUCTS; i++) {pData.pShop.pProduct[i] = aData.pProduct[i];}
	}


	/*
	============
	mGetShopPurchaseState
	============
	*/
	public bool mGetShopPurchaseState(int aID)
	{
		// aID must lie between 0 and cNUMBER_PRODUCTS - 1, or the array access throws.
		return pData.pShop.pProduct[aID];
	}

	/*
	============
	mSetShopPurchaseState
	============
	*/
	public void mSetShopPurchaseState(int aID, bool value)
	{
		pData.pShop.pProduct[aID] = value;
	}


	/*
	============
	mGetShopIndex
	============
	*/
	public int mGetShopIndex()
	{
		return pData.pShop.pIndex;
	}

	/*
	============
	mSetShopIndex
	============
	*/
	public void mSetShopIndex(int aValue)
	{
		pData.pShop.pIndex = aValue;
	}


	/*
	============
	mGetShopTokens
	============
	*/
	public long mGetShopTokens()
	{
		return pData.pShop.pTokens;
	}

	/*
	============
	mAddShopTokens
	============
	*/
	public void mAddShopTokens(long aValue)
	{
		pData.pShop.pTokens += aValue;
	}

	/*
	============
	mSetShopTokens
	============
	*/
	public void mSetShopTokens(long aValue)
	{
		pData.pShop.pTokens = aValue;
	}

	/*
	============
	mDecShopTokens
	============
	*/
	public void mDecShopTokens(long aValue)
	{
		pData.pShop.pTokens -= aValue;
		// Clamps at zero, so spending more than the balance empties it rather than making it
		// negative.
		if(pData.pShop.pTokens < 0)
		{
			pData.pShop.pTokens = 0;
		}
	}


	/*
	============
	mGetShopJumpPoints
	============
	*/
	public int mGetShopJumpPoints()
	{
		return pData.pShop.pJumpPoints;
	}

	/*
	============
	mDecShopJumpPoints
	============
	*/
	public void mDecShopJumpPoints(int aValue)
	{
		pData.pShop.pJumpPoints -= aValue;
		// Same zero clamp as for tokens.
		if(pData.pShop.pJumpPoints < 0)
		{
			pData.pShop.pJumpPoints = 0;
		}
	}

	/*
	============
	mAddShopJumpPoints
	============
	*/
	public void mAddShopJumpPoints(int aValue)
	{
		pData.pShop.pJumpPoints += aValue;
	}


	/*
	============
	mGetRateEnabled
	============
	*/
	public bool mGetRateEnabled()
	{
		return pData.pRate.pEnabled;
	}

	/*
	============
	mSetRate
	============
	*/
	public void mSetRate(int aAction)
	{
		// Action 1 disables prompts and records a review, action 2 only disables them, and 0 or
		// any other value changes nothing; the file is saved in every case.
		switch(aAction)
		{
		case 0:	{break;}
		case 1:	{pData.pRate.pEnabled = false; pData.pRate.pReview = true; break;}
		case 2:	{pData.pRate.pEnabled = false; break;}
		}
		mSaveData();
	}

	/*
	============
	mGetRate
	============
	*/
	public bool mGetRate()
	{
		// Counts one run per call while prompting is enabled and active, saving each increment.
		// When the count reaches 10 or 20 the method returns true and clears pActive, so later
		// calls count nothing until pActive returns to its default on restart. A count above 20
		// disables prompting for good.
		if(pData.pRate.pEnabled)
		{
			if(pData.pRate.pActive)
			{
				pData.pRate.pCount++;
				mSaveData();
				if(pData.pRate.pCount == cRATE_AT_RUN_A || pData.pRate.pCount == cRATE_AT_RUN_B)
				{
					pData.pRate.pActive = false;
					return true;
				}else
				if(pData.pRate.pCount > cRATE_AT_RUN_B)
				{
					pData.pRate.pEnabled = false;
					mSaveData();
				}
			}
		}
		return false;
	}

	/*
	============
	mGetRateReview
	============
	*/
	public bool mGetRateReview()
	{
		return pData.pRate.pReview;
	}


	/*
	============
	mSetNoAds
	============
	*/
	public void mSetNoAds()
	{
		// Sets the flag in memory only; it is persisted with the next mSaveData.
		pData.pStore.pNoAds = true;
	}


	/*
	============
	mGetNoAds
	============
	*/
	public bool mGetNoAds()
	{
		return pData.pStore.pNoAds;
	}


	/*
	============
	mGetIdleData
	============
	*/
	public clProfileManagerDefs.stIdleData mGetIdleData()
	{
		return pData.pIdleData;
	}

	/*
	============
	mSetIdleData
	============
	*/
	public void mSetIdleData(clProfileManagerDefs.stIdleData aData)
	{
		// Every field is a value type, so the profile shares no state with aData after the copy.
		pData.pIdleData.strengthLevel 	= aData.strengthLevel;
		pData.pIdleData.speedLevel    	= aData.speedLevel;
		pData.pIdleData.skippingLevel 	= aData.skippingLevel;
		pData.pIdleData.offlineLevel  	= aData.offlineLevel;
		pData.pIdleData.targetLevel   	= aData.targetLevel;
		pData.pIdleData.lastSession     = aData.lastSession;
	}

	/*
	============
	mIncGamesPlayed
	============
	*/
	public void mIncGamesPlayed()
	{
		// Memory only; the count reaches the file with the next mSaveData.
		pData.pStatsData.gamesPlayed += 1;
	}


	/*
	============
	mGetGamesPlayed
	============
	*/
	public long mGetGamesPlayed()
	{
		return pData.pStatsData.gamesPlayed;
	}
	
	
}
