/*
 * An achievement unlocked by reaching a score threshold. Specify sets the threshold. Validate
 * returns true for any score at or above it, but sets modified and displayed only on the first
 * unlock. The lifecycle overrides simply forward to the base class.
 */
using UnityEngine;

public class ScoreAchievement : AbstractAchievement {
	
	private int score;
	public ScoreAchievement () {
		
	}
	public override void Init (string _id,string _title, string _info, int _reward, bool _hidden, int OF_ID) {
		base.Init(_id,_title, _info, _reward, _hidden, OF_ID);
		type = Achievement.Type.SCORE;
		
	}
	public void Specify (int _score) {
		score = _score;
	}
	public bool Validate (int _score) {
		
		if (_score >= score) {
            if (!unlocked)
            {
                modified = true;
                displayed = true;
            }
			unlocked = true;
			return true;
		}
		return false;
	}
	public override void Reset (string baseProfileKey) {
		base.Reset (baseProfileKey);
	}
	public override void Save (string baseProfileKey) {
		base.Save (baseProfileKey);
		
	}
	public override void Load (string baseProfileKey) {
		base.Load (baseProfileKey);
	}
	 public override void Delete (string baseProfileKey) {
		base.Delete (baseProfileKey);
	}
}
