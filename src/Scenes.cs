/*
 * Holds static navigation state shared across scenes: the current and previous scene names, the
 * selected level, and the world and section picked in level selection. Worlds are tracked twice.
 * One is the name string currentWorld ("Beach", "Desert", "Bayou"), used for level counts and
 * overall numbering. The other is the number mi_currentWorld (1 to 3), used for display names, and
 * nothing here keeps the two in step. A level inside a world becomes one running number by adding
 * the level counts of the earlier worlds from ProgressionManager. Display names are looked up in
 * Language by key.
 */
using UnityEngine;

public class Scenes
{

    /// <summary>
    /// Scene names are stored as enum member names, the form GetSceneID parses back.
    /// </summary>
    public static string currentScene = Scene.ApplicationScreen.ToString(); // current scene
    public static string previousScene = Scene.ApplicationScreen.ToString(); // previous scene
    public static int currentLevel = 0; // level selected in level selection
    // Used for level selection
    public static int mi_currentWorld = 1;
    public static int mi_currentSection = 1;
    public static int mi_currentLevel = 1;
    /// <summary>
    /// Matches the three members of Worlds and the three world names handled below.
    /// </summary>
    public static int totalWorld = 3;

    public enum Scene
    {
        ApplicationScreen = 0,
        UIScreen = 1,
        LoadingScreen = 2
    }

    /// <summary>
    /// Counts from 0, while mi_currentWorld counts from 1.
    /// </summary>
    public enum Worlds
    {
       BEACH = 0,
       DESERT = 1,
	   BAYOU = 2
    }

    /// <summary>
    /// Maps a scene name to its enum value and falls back to UIScreen for any other name. For
    /// example, "LoadingScreen" gives LoadingScreen but "Menu" gives UIScreen. IsDefined is checked
    /// first because Enum.Parse throws on names that are not members.
    /// </summary>
    public static Scene GetSceneID(string sceneID)
    {
        Scene sceneValue = Scene.UIScreen;
        if (System.Enum.IsDefined(typeof(Scene), sceneID))
        {
            sceneValue = (Scene)System.Enum.Parse(typeof(Scene), sceneID);
        }
        return sceneValue;
    }

    //current world
    public static string currentWorld = "Beach";
    /// <summary>
    /// Compares exact, case-sensitive names, so any other string gives a count of 0.
    /// </summary>
    public static int TotalLevel
    {
        get {
            if (currentWorld == "Beach")
            {
                return ProgressionManager.LEVEL_COUNT_BEACH;
            }

            if (currentWorld == "Desert")
            {
                return ProgressionManager.LEVEL_COUNT_DESERT;
            }

            if (currentWorld == "Bayou")
            {
                return ProgressionManager.LEVEL_COUNT_BAYOU;
            }
            return 0;
        }
    }

    //get current world name
    public static string GetCurrentWorldName()
    {
        // Unlike TotalLevel, an unknown name is logged as an error and yields an empty string.
        if (currentWorld == "Beach")
        {
            return Language.Get("WORLD_BEACH");
        }

        if (currentWorld == "Desert")
        {
            return Language.Get("WORLD_DESERT");
        }
		
		if (currentWorld == "Bayou")
        {
            return Language.Get("WORLD_BAYOU");
        }

        Debug.LogError("Invalid world");
        return string.Empty;
    }

    // Used for level selection's purpose, because level information is in range (1, LEVEL_COUNT_BEACH) for
    // beach, (1, LEVEL_COUNT_DESERT) for desert, (1, LEVEL_COUNT_BAYOU) for bayou. This function helps
    // linearize the level information in (1, LEVEL_COUNT) range, where LEVEL_COUNT = LEVEL_COUNT_BEACH + LEVEL_COUNT_DESERT
    // + LEVEL_COUNT_BAYOU.
    public static int GetCurrentLevel(string _currentWorld, int _levelInWorld)
    {
        if (_currentWorld == "Beach")
        {
            return _levelInWorld;
        }
        else if (_currentWorld == "Desert")
        {
            // Desert levels follow all beach levels. For example, if LEVEL_COUNT_BEACH were 20,
            // desert level 3 would become 23.
            return _levelInWorld + ProgressionManager.LEVEL_COUNT_BEACH;
        }
		else if (_currentWorld == "Bayou")
        {
            return _levelInWorld + ProgressionManager.LEVEL_COUNT_BEACH + ProgressionManager.LEVEL_COUNT_DESERT;
        }
        // Unknown world names give 0, which lies outside the 1-based range.
        return 0;
    } 

    /// <summary>
    /// Same numbering as GetCurrentLevel, applied to currentWorld and currentLevel.
    /// </summary>
    public static int CurrentLevel
    {
        get {
            if (currentWorld == "Beach")
            {
                return currentLevel;
            }
            else if (currentWorld == "Desert")
            {
                return currentLevel + ProgressionManager.LEVEL_COUNT_BEACH;
            }
			else if (currentWorld == "Bayou")
            {
                return currentLevel + ProgressionManager.LEVEL_COUNT_BEACH + ProgressionManager.LEVEL_COUNT_DESERT;
            } 
            return 0;
        }

    }

    /// <summary>
    /// Reads the numeric world, not currentWorld. Values outside 1 to 3 return the literal text
    /// WORLD without a Language lookup.
    /// </summary>
    public static string GetWorld()
    {
        if (mi_currentWorld == 1)
        {
            return Language.Get("WORLD_BEACH");
        }
        else if (mi_currentWorld == 2)
        {
            return Language.Get("WORLD_DESERT");
        }
		else if (mi_currentWorld == 3)
        {
            return Language.Get("WORLD_BAYOU");
        }
        
        return "WORLD";
    }

    /// <summary>
    /// Picks a section-name key from the section (1 to 4) and the numeric world (1 to 3). The key
    /// numbers do not follow section order, so each pair has to be checked on its own. Any other
    /// combination returns the literal text CITY.
    /// </summary>
    public static string GetCity()
    {
        if (mi_currentSection == 1)
        {
            if (mi_currentWorld == 1)
            {
                return Language.Get("LEVELSELECTION_SECTION2_NAME");
            }
            else if (mi_currentWorld == 2)
            {
                return Language.Get("LEVELSELECTION_SECTION5_NAME");
            }
			else if (mi_currentWorld == 3)
            {
                return Language.Get("LEVELSELECTION_SECTION9_NAME");
            }
        }
        else if (mi_currentSection == 2)
        {
            if (mi_currentWorld == 1)
            {
                return Language.Get("LEVELSELECTION_SECTION3_NAME");
            }
            else if (mi_currentWorld == 2)
            {
                return Language.Get("LEVELSELECTION_SECTION6_NAME");
            }
			else if (mi_currentWorld == 3)
            {
                return Language.Get("LEVELSELECTION_SECTION10_NAME");
            }
        }
        else if (mi_currentSection == 3)
        {
            if (mi_currentWorld == 1)
            {
                return Language.Get("LEVELSELECTION_SECTION4_NAME");
            }
            else if (mi_currentWorld == 2)
            {
                return Language.Get("LEVELSELECTION_SECTION7_NAME");
            }
			else if (mi_currentWorld == 3)
            {
                return Language.Get("LEVELSELECTION_SECTION11_NAME");
            }
        }
        else if (mi_currentSection == 4)
        {
            if (mi_currentWorld == 1)
            {
                return Language.Get("LEVELSELECTION_SECTION1_NAME");
            }
            else if (mi_currentWorld == 2)
            {
                return Language.Get("LEVELSELECTION_SECTION8_NAME");
            }
			else if (mi_currentWorld == 3)
            {
                return Language.Get("LEVELSELECTION_SECTION1_NAME");
            }
        }

        return "CITY";
    }
}
