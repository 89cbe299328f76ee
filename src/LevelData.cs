/*
 * Stores one level's saved state: world, section, mi_GazNeeded, three collectable flags, lock,
 * complete and perfect flags, and a state name. Init builds a fresh entry, and Load restores the
 * saved values on top of it. The collectables round-trip as a "|"-delimited string through
 * GetCollectableString and SetCollectableList. Both Init and Load clear modified.
 */
using UnityEngine;

public class LevelData : ScriptableObject {

	/*Constants*/
    const string DELIMITER = "|";
	const int mi_collectableCount = 3;
	public enum STATE{
		LOCK = 0,
		UNLOCK,
		COMPLETE,
		FULL_COMPLETE,
		PERFECT
	}

	public int collectableCount;
	public int mi_world;
	/*int: Level*/
	public int mi_section;

	public int mi_GazNeeded;
	public bool[] collectableList;
    
	/*bool: level is lock or not*/
	public bool mb_IsLock = true;

    public bool mb_IsCheckUnlock;
    public bool mbComplete;
    public bool mb_perfect;

	public bool modified = true;
    /// <summary>
    /// The state is stored as the enum's name, such as "LOCK", not as its number.
    /// </summary>
    public string ms_state = STATE.LOCK.ToString();
	
	public void Init(int iWorld, int iSection, int iGaz){
		collectableCount = mi_collectableCount;
		collectableList = new bool[mi_collectableCount];
		SetCollectableList ("false" + DELIMITER + "false" + DELIMITER+ "false");
		modified = false;
        
		mi_world = iWorld;
		mi_section = iSection;
		mi_GazNeeded = iGaz;
        ms_state = STATE.LOCK.ToString();
		
		// Only section 0 with a zero mi_GazNeeded starts unlocked; every other level keeps the
		// default lock.
		if (mi_GazNeeded == 0 && iSection==0) {
			mb_IsLock= false;
		}
	}
	public void Load(string _collectableList, bool ib_isLock,bool ib_isCompleted, bool ib_isLockCheck, bool ib_perfect, string is_state){
		collectableCount = mi_collectableCount;
		collectableList = new bool [collectableCount];
		
		SetCollectableList (_collectableList);
        
		// For a level with a zero mi_GazNeeded the saved lock is ignored, so mi_GazNeeded must
		// already be set by Init before Load runs.
		if (mi_GazNeeded != 0) {
			mb_IsLock= ib_isLock;
		}

        ms_state = is_state;
        mb_perfect = ib_perfect;
        mbComplete = ib_isCompleted;
        mb_IsCheckUnlock = ib_isLockCheck;
		
		modified = false;
	}
	
	public string GetCollectableString(){
		string _collectable = string.Empty;
		
		for (int i = 0; i < collectableCount; i++) {
			// Concatenating a bool gives "True" or "False", and SetCollectableList compares in
			// lowercase, so [true,false,true] is written as "True|False|True" and read back the
			// same way.
			_collectable += collectableList[i];
			if(i < collectableCount-1)
				_collectable += DELIMITER;
		}
		
		return _collectable;
	}
	
	public void SetCollectableList(string _collectableList){
		string[] collectable = _collectableList.Split (DELIMITER.ToCharArray());
		
		// More than three parts throws at the array index. With fewer parts, the remaining entries
		// keep their current value. Any text other than "true" in any letter case becomes false.
		for (int i = 0; i < collectable.Length; i++) {
            collectableList[i] = false;
            if(collectable[i].ToLower() == "true")
                collectableList[i] = true;
		}
	}

	public int Count()
	{
		int nbCol = 0;
		for(int i =0;i < collectableCount;i++)
		{
			if(collectableList[i] == true)
			{
				nbCol++;
			}

		}

		return nbCol;
	}
    public string State
    {
        get {
            return ms_state;
        }
        set
        {
            ms_state = value;
        }
    }
}
