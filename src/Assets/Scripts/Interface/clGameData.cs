using UnityEngine;

public class clGameData
{
	public enum enGameMode
	{
		Null = 0,
		Tutorial,
		Normal,
	}
	
	public struct stGame
	{
		public enGameMode pMode;
		public bool	pRunning;
		public bool	pActive;
		public bool pRated;
		public bool	pPaused;
		public float pSpeed;
	}
	
	public struct stProperties
	{
		public int pPoints;
		public int pTokens;
	}
	
	public struct stPlayer
	{
		public int		pID;
		public Vector3	pPosition;
	}
	
	public struct stLocalization
	{
		public string pCountry;
		public string pLanguage;
		public int pLanguageIdx;
	}
	
	public const string	cLANGUAGE_CODE_ENGLISH						= "en";
	public const string	cLANGUAGE_CODE_PORTUGUES					= "pt";
	public const string	cLANGUAGE_CODE_SPANISH						= "es";
	public const string	cLANGUAGE_CODE_FRENCH						= "fr";
	public const string	cLANGUAGE_CODE_GERMAN						= "de";
	public const string	cLANGUAGE_CODE_ITALIAN						= "it";
	public const string	cLANGUAGE_CODE_RUSSIAN						= "ru";
	public const string	cLANGUAGE_CODE_JAPANESE						= "jp";
	public const string	cLANGUAGE_CODE_CHINESE						= "zh";
	
	public const int	cLANGUAGE_IDX_EN							= 0;
	public const int	cLANGUAGE_IDX_PT							= 1;
	public const int	cLANGUAGE_IDX_BR							= 2;
	public const int	cLANGUAGE_IDX_ES							= 3;
	public const int	cLANGUAGE_IDX_FR							= 4;
	public const int	cLANGUAGE_IDX_DE							= 5;
	public const int	cLANGUAGE_IDX_IT							= 6;
	public const int	cLANGUAGE_IDX_RU							= 7;
	public const int	cLANGUAGE_IDX_JP							= 8;
	public const int	cLANGUAGE_IDX_CN_S							= 9;
	public const int	cLANGUAGE_IDX_CN_T							= 10;
	
	public static int	cLANGUAGE_LAST_IDX							= cLANGUAGE_IDX_CN_T;
	
	public static stProperties	pProperties;
	public static stGame		pGame;
	public static stPlayer		pPlayer;
	public static stLocalization	pLocalization;
	
	public static void mReset()
	{
		pProperties = new stProperties();
		pGame		= new stGame();
		pGame.pSpeed = clGameDefs.cGAME_SPEED_DEFAULT;
		pPlayer		= new stPlayer();
		pPlayer.pID = 0;
	}
	
	public static void mInitiate()
	{
		pLocalization.pLanguageIdx = cLANGUAGE_IDX_CN_S;
		
		if( Application.platform == RuntimePlatform.Android ) {
			pLocalization.pCountry = clIOSTools.mGetCountryCode();
			pLocalization.pLanguage = clIOSTools.mGetLanguageCode();
		}
		pLocalization.pLanguageIdx = cLANGUAGE_IDX_CN_S;
		if( pLocalization.pCountry != null && pLocalization.pCountry.Contains( "HANT" ) ) {
			pLocalization.pLanguageIdx = cLANGUAGE_IDX_CN_T;
		}
	}
}
