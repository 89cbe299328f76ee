/*
 * Holds the shared identifiers for achievements. The Type enum decides which validator an
 * achievement answers to. The mGCID strings are the keys matched in the report callback. The mID
 * numbers are passed to Init as OF_ID, and the name strings become each achievement's id.
 */
using UnityEngine;
using System;

public class Achievement : ScriptableObject {
	/// <summary>
	/// Each achievement holds one Type, and AchievementManager's Validate methods pass a Type to
	/// IsAvailable to pick which entries to test, so several entries may share one Type.
	/// </summary>
	public enum Type
	{
		SCORE,
		LEVEL_COMPLETION,
		LEVEL_TIMER,
		COLLECTABLE,
		DOG_KILLER,
		BIRD_KILLER,
		SPEEDRUN_COMPLETION,
		FULL_COMPLETION,
		BEACH_COMPLETION,
		BAYOU_COMPLETION,
		DESERT_COMPLETION,
		FACEBOOK_POST,
		PINATA_LUCK,
		FASHION_MODE
	}
	
	/// <summary>
	/// Keys matched by AchievementManager.OnEventReportCompletedSuccess.
	/// </summary>
	public const string mGCID_LUCKY_ZOMBIE  = "LuckyZombie";
	public const string mGCID_EXPOSURE  = "Exposure";
	public const string mGCID_FASHION_VICTIM  = "FashionVictim";
	public const string mGCID_FINAL_DESTINATION  = "FinalDestination";
	public const string mGCID_RUN_ZOMBIE_RUN  = "RunZombieRun";
	public const string mGCID_TOASTED  = "Toasted";
	public const string mGCID_SWAMP_WALKER  = "SwampWalker";
	public const string mGCID_WILD_WILD_WEST = "WildWildWest";
	public const string mGCID_CROW_SUSHI  = "CrowSushi";
	public const string mGCID_DOGGY_BAG  = "DoggyBag";
	
	/// <summary>
	/// Passed as the last Init argument and later sent to ReportAchievement and IsAchievementUnlock
	/// as mOF_ID.
	/// </summary>
	public static int mID_LUCKY_ZOMBIE  = 1461342;
	public static int mID_EXPOSURE  = 1461332;
	public static int mID_FASHION_VICTIM  = 1461322;
	public static int mID_RUN_ZOMBIE_RUN  = 1461312;
	public static int mID_DOGGY_BAG  = 1461302;
	public static int mID_CROW_SUSHI  = 1461292;
	public static int mID_WILD_WILD_WEST = 1461282;
	public static int mID_SWAMP_WALKER  = 1461272;
	public static int mID_TOASTED  = 1461262;
	public static int mID_FINAL_DESTINATION  = 1461252;

	/// <summary>
	/// Used as the first Init argument, which becomes the achievement's id and part of its save
	/// keys (OpponentAchievement builds baseProfileKey+id+"hit"), so renaming one moves its saved
	/// values to new keys.
	/// </summary>
	public static string FULL_COMPLETION = "Final Destination";
	public static string BEACH_COMPLETION  =  "Toasted Award";
	public static string BAYOU_COMPLETION  =  "Swamp Walker";
	public static string DESERT_COMPLETION  =  "Wild Wild West";
	public static string CROW_KILLER  =   "Crow Sushi";
	public static string DOG_KILLER  =  "Doggy Bag";
	public static string FAST_ZOMBIE   =  "Run Zombie Run";
	public static string FASHION_ZOMBIE   =  "Fashion Victim";
	public static string FACEBOOK  =  "Exposure";
	public static string FULL_PINATA  =  "Lucky Zombie";
}
