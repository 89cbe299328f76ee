/*
 * Unlocks when a reported event count reaches the threshold set by Specify; AchievementManager
 * always reports 1, so a threshold of 1 unlocks on the first matching event.
 */
using UnityEngine;

public class EventAchievement : AbstractAchievement
{
	private int nEvent;
	
	public override void Init(string _id, string _title, string _info, int _reward, bool _hidden, int OF_ID)
	{
		base.Init(_id, _title, _info, _reward, _hidden, OF_ID);
		// SCORE holds only until Specify sets the real type, so every entry must be given Specify
		// after Init to answer to its own event.
		type = Achievement.Type.SCORE;
	}
	
	public void Specify(int _nEvent,Achievement.Type _Type) {
		nEvent = _nEvent;
		type = _Type;
	}
	
	public bool Validate(int _nEvent)
	{
		if (_nEvent >= nEvent) {
			if (!unlocked) {
				modified = true;
				displayed = true;
			}
			
			unlocked = true;
			
			return true;
		}
		return false;
	}
	
	public override void Reset(string baseProfileKey) {
		base.Reset(baseProfileKey);
	}
	
	public override void Save(string baseProfileKey) {
		base.Save(baseProfileKey);
	}
	
	public override void Load(string baseProfileKey) {
		base.Load(baseProfileKey);
	}

	public override void Delete(string baseProfileKey) {
		base.Delete(baseProfileKey);
	}
}
