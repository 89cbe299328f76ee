using UnityEngine;

/// <summary>
/// One section of a world (five levels), created by ProgressionManager.Init. The flags are read and
/// written by the level selector and the win popup, and saved by ProgressionManager.
/// </summary>
public class SectionData : ScriptableObject {

	public enum STATE{
		LOCK = 0,
		UNLOCK,
		COMPLETE,
		FULL_COMPLETE,
		PERFECT
	}

	string ms_name;
	string ms_state = STATE.LOCK.ToString();

	public bool IsLock = true;
	public bool SectionCompleted;
	public bool SectionFullCompleted;
	public bool SectionFullCompletedVisualyShow;
	public bool SectionPerfect;
	public bool SectionPerfectVisualyShow;
	public bool SectionUnlockVisualySHow;
	public bool WorldUnlockVisualyShow;
	public bool WorldFullCompletedVisualyShow;
	public bool WorldPerfectVisualyShow;

	/// <summary>
	/// name is "world-section", e.g. "2-3". A new section starts locked with every flag false.
	/// </summary>
	public void Init(string name){
		ms_name = name;
		ms_state = STATE.LOCK.ToString();
	}

	/// <summary>
	/// The argument order is the one ProgressionManager.Load passes. A state never saved arrives
	/// as an empty string.
	/// </summary>
	public void Load(bool ib_isLock, bool ib_completed, bool ib_fullCompleted, bool ib_fullCompletedVisualyShow, bool ib_perfect, bool ib_perfectVisualyShow, bool ib_unlockVisualyShow, bool ib_worldUnlockVisualyShow, bool ib_worldFullCompletedVisualyShow, bool ib_worldPerfectVisualyShow, string is_state){
		IsLock = ib_isLock;
		SectionCompleted = ib_completed;
		SectionFullCompleted = ib_fullCompleted;
		SectionFullCompletedVisualyShow = ib_fullCompletedVisualyShow;
		SectionPerfect = ib_perfect;
		SectionPerfectVisualyShow = ib_perfectVisualyShow;
		SectionUnlockVisualySHow = ib_unlockVisualyShow;
		WorldUnlockVisualyShow = ib_worldUnlockVisualyShow;
		WorldFullCompletedVisualyShow = ib_worldFullCompletedVisualyShow;
		WorldPerfectVisualyShow = ib_worldPerfectVisualyShow;
		ms_state = is_state;
	}

	public string Name
	{
		get {
			return ms_name;
		}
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
