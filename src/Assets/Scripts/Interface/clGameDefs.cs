using UnityEngine;
using System;

public class clGameDefs {
	#region Game Constants
		// Aplication settings
		public const int		cAPP_ID = 0;									// Set here the Application Identification Number
		public const string		cVERSION = "1.5";								// Set here, in string format, the Game Version number
		public const string		cAPP_NAME							= "水上漂";
		public const string		cAPP_COPYRIGHT						= "";
		
		// Resolutions standards
		public const int		cSCREEN_VIRTUAL_WIDTH				= 768;
		public const int		cSCREEN_VIRTUAL_HEIGHT				= 1024;
		public const float		cASPECT_RATIO						= 0.7496617f;
		
		//
		public const int		cTARGET_FRAME_RATE					= 60;			// This game only works in "60 FPS" mode. Avoid changing these!
		
		// Game
		public const float		cGAME_SPEED_DEFAULT					= 6f;
		
		// ------------------------------------ Interface
			public const int	cNUMBER_PRODUCTS					= 52;
		
		// ------------------------------------ Social URLs
			public const string	cCALVORA_TWITTER_PAGE				= "https://twitter.com/calvora";
			public const string	cCALVORA_FACEBOOK_PAGE				= "https://www.facebook.com/calvora";
			public const string	cRATE_APP_URL_IOS					= "https://itunes.apple.com/app/idxxxxxxxxxx";
			public const string	cRATE_APP_URL_ADR					= "market://details?id=com.calvora.generic";
		
	#endregion

	#region Game Elements
		// Elements
		public const int		cGAME_ELEMENT_NULL						= -1;
		public const int		cGAME_ELEMENT_PLAYER					= 0;
		public const int		cGAME_ELEMENT_PLATFORM					= 1;
		public const int		cGAME_ELEMENT_ITEM						= 2;
		public const int		cGAME_ELEMENT_BARRIER					= 3;
		public const int		cGAME_ELEMENT_HAZARD					= 4;
		public const int		cGAME_ELEMENT_ENEMY						= 5;
		public const int		cGAME_ELEMENT_PROP						= 6;
		public const int		cGAME_ELEMENT_PROJECTILE					= 100;
		public const int		cGAME_ELEMENT_PARTICLE					= 101;
		
		// Tags
		public const string		cTAG_PLAYER								= "Player";
		public const string		cTAG_PLATFORM							= "Platform";
		public const string		cTAG_ITEM								= "Item";
		public const string		cTAG_BARRIER							= "Barrier";
		public const string		cTAG_HAZARD								= "Hazard";
		public const string		cTAG_ENEMY								= "Enemy";
		public const string		cTAG_PROP								= "Prop";
		public const string		cTAG_PROJECTILE							= "Projectile";
		public const string		cTAG_CAMERA								= "MainCamera";
		
		// Layers
		public const string		cLAYERMASK_GROUND						= "Ground";
		public const string		cLAYERMASK_SOLID						= "Solid";
		public const string		cLAYERMASK_PLAYER						= "Player";
	#endregion
		
	#region Managers
		// Playfield
		public const string		cPREFAB_PLAYFIELD_PATH					= "Playfield";
		public const string		cPREFAB_PLAYFIELD_NAME					= "Playfield";// This is the name of the playfield asset inside the pack
		
		// Display Order
		public const int		cDISPLAY_ORDER_TOP						= 255;
		
		// Menu
		public const string		cPREFAB_MENU_MAIN								= "Menus/MenuMain";
		public const string		cPREFAB_MENU_PAUSED								= "Menus/MenuPaused";
		
		public const string		cPREFAB_MANAGER_PATH					= "Managers/";
		public const string		cPREFAB_GAME_PATH						= "Game/";
		public const string		cPREFAB_GAME_PLAYERS_PATH				= "Game/Players/";
		public const string		cPREFAB_SHOP_PLAYERS_PATH				= "Game/Shop/";
		public const string		cPREFAB_MANAGER_PROFILE_NAME			= "ProfileManager";
		public const string		cPREFAB_MANAGER_ASSET_NAME				= "AssetManager";
		public const string		cPREFAB_MANAGER_PATTERN_NAME			= "PatternManager";
		public const string		cPREFAB_MANAGER_SCENE_NAME				= "SceneManager";
		public const string		cPREFAB_MANAGER_GAME_NAME				= "GameManager";
		public const string		cPREFAB_MANAGER_SOUND_NAME				= "SoundManager";
		public const string		cPREFAB_MANAGER_AD_NAME					= "AdManager";
		public const string		cPREFAB_MANAGER_IAP_NAME				= "IAPManager";
		public const string		cPREFAB_MANAGER_NEWS_NAME				= "NewsManager";
		public const string		cPREFAB_HUD_NAME						= "HUD";
		public const string		cPREFAB_ENGINE_NAME						= "Engine";
		public const string		cPREFAB_PLAYER_NAME						= "Player";
		public const string		cPREFAB_DISPENSER_NAME					= "Dispenser";
		public const string		cPREFAB_TUTORIAL_NAME					= "Tutorial";
	#endregion
	
	#region Game Music & Sounds
		// Background Musics
		public const int		cMUSIC_DEFAULT							= 0;
		public const int		cMUSIC_GAME								= 1;
		public const string		cMUSIC_NAME_DEFAULT						= "00_Default";
		public const string		cMUSIC_NAME_GAME							= "01_Game";
		
		// Sound FX
		public const int		cSOUND_CLICK_TAP							= 0;
		public const int		cSOUND_COLLECT							= 1;
		public const int		cSOUND_NEW_HIGHSCORE						= 2;
		public const int		cSOUND_SINK								= 3;
		public const int		cSOUND_SKIP								= 4;
		public const int		cSOUND_UNLOCK_CHAR						= 5;
		public const int		cSOUND_TARGET_REACHED					= 6;
		public const int		cSOUND_PERFECT_PRECISION					= 7;
		public const int		cSOUND_HYPER_THROW						= 8;
		public const int		cSOUND_THROW_1							= 9;
		public const int		cSOUND_THROW_2							= 10;
		public const int		cSOUND_THROW_3							= 11;
		public const int		cSOUND_UPGRADE							= 12;
		public const int		cSOUND_HIT								= 13;
		public const int		cSOUND_MUD								= 14;
		public const int		cSOUND_WATER_LOOP						= 15;
		public const int		cSOUND_WIND_LOOP							= 16;
		public const int		cSOUND_FIREWORKS							= 17;
		public const int		cSOUND_MISSION_COMPLETED					= 18;
		public const int		cSOUND_BUILDUP							= 19;
		public const int		cSOUND_SNAP_ECHO							= 20;
		public const int		cSOUND_HAPTIC_DBG_L						= 21;
		public const int		cSOUND_HAPTIC_DBG_M						= 22;
		public const int		cSOUND_HAPTIC_DBG_H						= 23;
		public const int		cSOUND_APLAUSE							= 24;
	#endregion
		
	#region Particles
		public const string		cPREFAB_PARTICLE_PATH					= "Particles/PAR_";
		public const string		cPARTICLE_NULL							= "";
		public const string		cPARTICLE_SPLASH							= "Splash";
		public const string		cPARTICLE_SPLASH_FINAL						= "SplashFinal";
		public const string		cPARTICLE_COLLECT_MONEY					= "CollectMoney";
		public const string		cPARTICLE_SKIP_TAP						= "SkipTap";
		public const string		cPARTICLE_SKIP_BURST						= "SkipBurst";
		public const string		cPARTICLE_PERFECT_SPEED_BURST				= "PerfectSpeedBurst";
		public const string		cPARTICLE_HIT_MUD						= "SplashMud";
		public const string		cPARTICLE_TAB_FLASH						= "TabFlash";
		public const string		cPARTICLE_PERFECT_STAGE_1				= "PerfectStage1";
		public const string		cPARTICLE_JUMP_BOOST_ACTIVATE				= "JumpBoostActivate";
	#endregion
	
	#region Structs
		public struct stElementDef {
			public int pID;
			public string pName;
			public string pAssetPath;
			
			public stElementDef( int aID, string aName, string aAssetPath )
			{
				this.pID = aID;
				this.pName = aName;
				this.pAssetPath = aAssetPath;
			}
		}
		#endregion
}
