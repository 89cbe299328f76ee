/*
 * Base achievement asset holding its text, reward and unlock state, and storing the unlocked and
 * reported flags under keys made from a profile key plus the id. Init clears the flags,
 * IsAvailable matches an event type against achievements that are still locked, and Save writes
 * only when the modified flag is set, as Reset does.
 */
using UnityEngine;

public class AbstractAchievement : ScriptableObject
{
	public string id;
	public string title;
	public string info;
	public int reward;
	
	public bool hidden;
	public bool reported;
	public bool displayed;
	public bool unlocked;
	public bool modified;
	
	public int mOF_ID;
	
	public Achievement.Type type;
	
	public virtual void Init ( string _id, string _title, string _info, int _reward, bool _hidden, int OF_ID )
	{
		id = _id;
		title = _title;
		info = _info;
		reward = _reward;
		
		unlocked = false;
		hidden = _hidden;
		
		displayed = false;
		reported = false;
		
		mOF_ID = OF_ID;
	}
	public virtual void RestartProgress () {}
	
	public virtual bool IsAvailable ( Achievement.Type _type )
	{
		return (type == _type) && !unlocked;
	}
	
	public virtual int GetCompletionPercent ()
	{
		if (unlocked)
		{
			return 100;
		}
		return 0;
	}
	
	public virtual void Reset ( string baseProfileKey )
	{
		unlocked = false;
		reported = false;
		
		// Marks the state dirty so the next Save writes the cleared flags; without it Save would
		// skip them.
		modified = true;
	}
	public virtual void Save ( string baseProfileKey )
	{
		if (modified)
		{
			// Keys are baseProfileKey, then id, then the flag name, so profile "P1" and id "a5"
			// give "P1a5unlocked".
			PreviewLabs.PlayerPrefs.SetBool( baseProfileKey + id + "unlocked", unlocked );
			PreviewLabs.PlayerPrefs.SetBool( baseProfileKey + id + "reported", reported );
			
			modified = false;
		}
	}
	public virtual void Load ( string baseProfileKey )
	{
		unlocked = PreviewLabs.PlayerPrefs.GetBool( baseProfileKey + id + "unlocked" );
		reported = PreviewLabs.PlayerPrefs.GetBool( baseProfileKey + id + "reported" );
	}
	public virtual void Delete ( string baseProfileKey )
	{
		PreviewLabs.PlayerPrefs.DeleteKey( baseProfileKey + id + "unlocked" );
		PreviewLabs.PlayerPrefs.DeleteKey( baseProfileKey + id + "reported" );
	}
}
