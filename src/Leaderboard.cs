/*
 * Names the online leaderboards, with one gamer-score board plus eight boards for each of three
 * level groups, and maps a level number to its board name. getLevelLeaderboard covers levels 1 to
 * 24 in order, eight per group, and any other number gets a fallback name. The Type enum lists the
 * same boards in the same order.
 */
using UnityEngine;
using System;

public class Leaderboard : ScriptableObject {
	
	/// <summary>
	/// GAMERSCORE comes first, so each level board's enum value equals its level number:
	/// BATTLEFIELD_1 is 1, FACTORY_1 is 9, and BOMBER_8 is 24.
	/// </summary>
	public enum Type
	{
		GAMERSCORE,
		BATTLEFIELD_1,
		BATTLEFIELD_2,
		BATTLEFIELD_3,
		BATTLEFIELD_4,
		BATTLEFIELD_5,
		BATTLEFIELD_6,
		BATTLEFIELD_7,
		BATTLEFIELD_8,
		FACTORY_1,
		FACTORY_2,
		FACTORY_3,
		FACTORY_4,
		FACTORY_5,
		FACTORY_6,
		FACTORY_7,
		FACTORY_8,
		BOMBER_1,
		BOMBER_2,
		BOMBER_3,
		BOMBER_4,
		BOMBER_5,
		BOMBER_6,
		BOMBER_7,
		BOMBER_8
	}
	
	/// <summary>
	/// Static and writable, so getLevelLeaderboard returns whatever each field holds at call time.
	/// </summary>
	public static string GAMERSCORE = "GamerScore";
	public static string BATTLEFIELD_1 = "Battlefield1";
	public static string BATTLEFIELD_2 = "Battlefield2";
	public static string BATTLEFIELD_3 = "Battlefield3";
	public static string BATTLEFIELD_4 = "Battlefield4";
	public static string BATTLEFIELD_5 = "Battlefield5";
	public static string BATTLEFIELD_6 = "Battlefield6";
	public static string BATTLEFIELD_7 = "Battlefield7";
	public static string BATTLEFIELD_8 = "Battlefield8";
	
	public static string FACTORY_1 = "Factory1";
	public static string FACTORY_2 = "Factory2";
	public static string FACTORY_3 = "Factory3";
	public static string FACTORY_4 = "Factory4";
	public static string FACTORY_5 = "Factory5";
	public static string FACTORY_6 = "Factory6";
	public static string FACTORY_7 = "Factory7";
	public static string FACTORY_8 = "Factory8";
	
	public static string BOMBER_1 = "Bomber1";
	public static string BOMBER_2 = "Bomber2";
	public static string BOMBER_3 = "Bomber3";
	public static string BOMBER_4 = "Bomber4";
	public static string BOMBER_5 = "Bomber5";
	public static string BOMBER_6 = "Bomber6";
	public static string BOMBER_7 = "Bomber7";
	public static string BOMBER_8 = "Bomber8";
	
	/// <summary>
	/// Levels run in blocks of eight: a level n from 9 to 16 maps to factory board n-8, so 13 gives
	/// Factory5; a level from 17 to 24 maps to bomber board n-16, so 20 gives Bomber4.
	/// </summary>
	public static string getLevelLeaderboard(int nLevel)
	{
		// Returned for 0, negative numbers and anything above 24, so callers always get a name and
		// never null.
		string returnValue = "NullBoard";
		switch(nLevel)
		{
			case 1 : returnValue = Leaderboard.BATTLEFIELD_1;	break;
			case 2 : returnValue = Leaderboard.BATTLEFIELD_2;	break;
			case 3 : returnValue = Leaderboard.BATTLEFIELD_3;	break;
			case 4 : returnValue = Leaderboard.BATTLEFIELD_4;	break;
			case 5 : returnValue = Leaderboard.BATTLEFIELD_5;	break;
			case 6 : returnValue = Leaderboard.BATTLEFIELD_6;	break;
			case 7 : returnValue = Leaderboard.BATTLEFIELD_7;	break;
			case 8 : returnValue = Leaderboard.BATTLEFIELD_8;	break;
			
			case 9 : returnValue = Leaderboard.FACTORY_1;	break;
			case 10 : returnValue = Leaderboard.FACTORY_2;	break;
			case 11 : returnValue = Leaderboard.FACTORY_3;	break;
			case 12 : returnValue = Leaderboard.FACTORY_4;	break;
			case 13 : returnValue = Leaderboard.FACTORY_5;	break;
			case 14 : returnValue = Leaderboard.FACTORY_6;	break;
			case 15 : returnValue = Leaderboard.FACTORY_7;	break;
			case 16 : returnValue = Leaderboard.FACTORY_8;	break;
			
			case 17 : returnValue = Leaderboard.BOMBER_1;	break;
			case 18 : returnValue = Leaderboard.BOMBER_2;	break;
			case 19 : returnValue = Leaderboard.BOMBER_3;	break;
			case 20 : returnValue = Leaderboard.BOMBER_4;	break;
			case 21 : returnValue = Leaderboard.BOMBER_5;	break;
			case 22 : returnValue = Leaderboard.BOMBER_6;	break;
			case 23 : returnValue = Leaderboard.BOMBER_7;	break;
			case 24 : returnValue = Leaderboard.BOMBER_8;	break;
		}
		return returnValue;
	}
}
