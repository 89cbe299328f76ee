/// <summary>
/// Unlocks when the map number passed to Validate equals the one given to Specify. True comes back
/// on every matching call, while modified and displayed are set only on the first unlock. Save,
/// load, reset and delete forward to the base class with no extra data.
/// </summary>
public class LevelCompletionAchievement : AbstractAchievement {
	private int iMap;

	public override void Init(string _id, string _title, string _info, int _reward, bool _hidden, int OF_ID) {
		base.Init(_id, _title, _info, _reward, _hidden, OF_ID);
		type = Achievement.Type.LEVEL_COMPLETION;
	}

	public void Specify(int _iMap) {
		iMap = _iMap;
	}

	public bool Validate(int _iMap) {
		if (iMap == _iMap) {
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
