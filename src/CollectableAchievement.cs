/*
 * Unlocks once a reported collectable count reaches the quantity given to Specify, and reads
 * progress from ProgressionManager's count; all saving goes through the base class unchanged.
 */
using UnityEngine;

public class CollectableAchievement : AbstractAchievement {
	private int quantity;
	
	public override void Init(string _id, string _title, string _info, int _reward, bool _hidden, int OF_ID)
	{
		base.Init(_id, _title, _info, _reward, _hidden, OF_ID);
		type = Achievement.Type.COLLECTABLE;
	}
	
	public void Specify(int _quantity) {
		quantity = _quantity;
	}

	/// <summary>
	/// Any count at or above quantity unlocks; modified and displayed are set only on the first
	/// unlock, but true is returned each time the count qualifies.
	/// </summary>
	public bool Validate(int _quantity) {
		if (_quantity >= quantity) {
			
			if (!unlocked) {
				modified = true;
				displayed = true;
			}
			unlocked = true;
			return true;
		}
		return false;
	}
	
	public override int GetCompletionPercent()
	{
		if(unlocked){
			return 100;
		} else {
			// The division is on integers, so the result is truncated before RoundToInt: 7 of 30
			// gives 700/30 = 23.
			return Mathf.RoundToInt((ProgressionManager.Instance.GetCollectableCountWithoutBought() * 100)/quantity);
		}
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
