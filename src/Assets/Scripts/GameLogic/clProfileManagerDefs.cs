using System;
using UnityEngine;


/// <summary>
/// Holds the file constants and profile defaults. A change to the file layout needs cDATA_VERSION
/// raised and a matching version branch in mLoadData.
/// </summary>
public class clProfileManagerDefs
{
	//---------- CONSTS ----------
	public const int    cDATA_VERSION			= 6;
	public const string cDATA_FILENAME 			= "profiles.dat";


	//---------- DATA DEFS ----------
	public class clData
	{
		public int		pVersion;
		
		public bool		pTutorial;
		public bool		pTutorialSkipTap;
		public bool		pTutorialSteer;

		/// <summary>
		/// These are structs inside a class, so the profile manager edits them in place through
		/// pData, while callers get copies.
		/// </summary>
		public stPrefs	pPrefs;
		
		public stScore	pScore;
		
		public stShop	pShop;
		
		public stRate	pRate;
				
		public stStore	pStore;

		public stIdleData	pIdleData;

		public stStats pStatsData;


		//---------- FUNCTIONS ----------
		/*
		============
		clData
		============
		*/
		public clData()
		{
			// Defaults
			
			pVersion				= cDATA_VERSION;
			
			// These defaults are what a first run writes, and what any field an older file lacks
			// keeps unless the loader sets it.
			pTutorial				= true;
			pTutorialSkipTap		= true;
			pTutorialSteer			= true;

			pPrefs.pLanguage		= 0;
			pPrefs.pVibration		= true;
			
			pScore.pPrevious		= 0;
			pScore.pCurrent			= 0;
			pScore.pBest			= 0;
			pScore.pNewBest			= false;
			
			pShop.pTokens			= 0;
			pShop.pJumpPoints		= 0;
			pShop.pIndex			= 0;
			pShop.pProduct			= new bool[clGameDefs.cNUMBER_PRODUCTS];
			// Product 0 is owned from the start.
			pShop.pProduct[0]		= true;
						
			pStore.pNoAds			= false;
			
			pRate.pEnabled			= true;
			// pActive and pNewBest are never written to the file.
			pRate.pActive			= true;
			pRate.pReview			= false;
			pRate.pCount			= 0;

			pIdleData.strengthLevel	= 0;
			pIdleData.speedLevel	= 0;
			pIdleData.skippingLevel = 0;
			pIdleData.offlineLevel	= 0;
			pIdleData.targetLevel	= 0;
			pIdleData.lastSession	= DateTime.Now;

			pStatsData.gamesPlayed 	= 0;

		}
	}

	
	//---------- DATA TYPES ----------
	public struct stIdleData
	{
		public int strengthLevel;
		public int speedLevel;
		public int skippingLevel;
		public int offlineLevel;
		public int targetLevel;
		public DateTime lastSession;
	}

	public struct stPrefs
	{
		public int  pLanguage;				// L // Index of language (en, de, etc)
		public bool pVibration;				// V // Vibration enabled/disabled
	}

	public struct stStore
	{
		public bool pNoAds;
	}

	public struct stRate
	{
		public bool pEnabled;				// R
		public bool pActive;
		public bool pReview;
		public int  pCount;
	}

	public struct stScore
	{
		public int  pPrevious;				// S // Full game score
		public int  pCurrent;				// S // Full game score
		public int  pBest;					// S // Full game score
		public bool pNewBest;
	}

	public struct stShop
	{
		public long		pTokens;			// $ // Current number of tokens user has
		public int		pJumpPoints;		// $ // Current number of jump points user has
		public int		pIndex;				// # // Index of current froggy user is using
		public bool[]  	pProduct;			// ! // True/false for each product user has bought or not
	}

	public struct stStats
	{
		public long gamesPlayed;
	}
}
