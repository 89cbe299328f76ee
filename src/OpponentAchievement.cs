/*
 * Counts hits against one opponent kind and unlocks when the total reaches the limit. For each hit
 * report, AchievementManager calls Modify and then Validate. The running count is saved under its
 * own key beside the base data, so progress carries across sessions.
 */
using UnityEngine;

public class OpponentAchievement : AbstractAchievement
{	
	private int limit; //Limit of hit to unlock
	
	private int currentHit;
	
	
	public override void Init(string _id, string _title, string _info, int _reward, bool _hidden, int OF_ID)
	{
		base.Init(_id, _title, _info, _reward, _hidden, OF_ID);
		type = Achievement.Type.BIRD_KILLER;
		currentHit = 0;
	}
	
	public void Specify(int _limit,Achievement.Type _type) {
		limit = _limit;
		type = _type;
	}
	
	/// <summary>
	/// Sets modified on every hit, not only on first unlock as Validate does.
	/// </summary>
	public void Modify(int quantity){
		currentHit += quantity;
		modified = true;
	}
	
	public override int GetCompletionPercent() {
		if(unlocked){
			return 100;
		} else {
			// Integer division truncates before rounding: 7 hits of 10 gives 70, and 3 of 7 gives
			// 300/7 = 42.
			return Mathf.RoundToInt((currentHit * 100)/limit);
		}
	}
	
	public bool Validate()
	{
		if (currentHit >= limit) {
			if (!unlocked){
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
		currentHit = 0;
	}

	public override void Save(string baseProfileKey) {
		// The key is baseProfileKey + id + "hit", so id must stay the same between Save and Load;
		// Delete removes the same key.
		PreviewLabs.PlayerPrefs.SetInt(baseProfileKey+id+"hit",currentHit);
		base.Save(baseProfileKey);
	}
	
	public override void Load(string baseProfileKey) {
		currentHit = PreviewLabs.PlayerPrefs.GetInt(baseProfileKey+id+"hit");
		base.Load(baseProfileKey);
	}
	
	public override void Delete(string baseProfileKey) {
		PreviewLabs.PlayerPrefs.DeleteKey(baseProfileKey+id+"hit");
		base.Delete(baseProfileKey);
	}
}
