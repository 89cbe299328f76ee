/// <summary>
/// Unlocks when the map passed to Validate matches the Specify map and the time recorded by Modify
/// is at most the limit. Init sets the recorded time to -1, meaning no time yet, so Validate fails
/// until Modify runs. For example, a limit of 60 with 58.5 recorded unlocks. Only base class state
/// is saved, not the recorded time or the limit.
/// </summary>
public class LevelTimerAchievement : AbstractAchievement {
	private int iMap;
	private float timer; //time set
	private float timeDone; //real time done

	public override void Init(string _id, string _title, string _info, int _reward, bool _hidden, int OF_ID) {
		base.Init(_id, _title, _info, _reward, _hidden, OF_ID);
		type = Achievement.Type.LEVEL_TIMER;
		timeDone = -1;
	}
	
	public void Specify(int _iMap, float _time) {
		iMap = _iMap;
		timer = _time;
	}
	
	public void Modify(float _timeDone) {
		timeDone = _timeDone;
	}
	
	public bool Validate(int _iMap) {
		if (iMap == _iMap && timeDone != -1 && timeDone <= timer) {
			if(!unlocked){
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
