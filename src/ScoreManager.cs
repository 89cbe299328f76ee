using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Keeps the best score of each level and saves them under per-profile keys. Scores are indexed
/// from 0, one below the overall level ID. Lives on the persistent manager object with the other
/// managers; the scores exist once Load or Reset has called Init.
/// </summary>
public class ScoreManager : MonoBehaviour
{
	private static string LEVEL_SCORE = "SCORE_";
	
	/// <summary>
	/// Points per fuel can. WinPopup counts the collectables up 1000 points a step, one step per
	/// can.
	/// </summary>
	private const int COLLECTABLE_SCORE = 1000;
	
	/// <summary>
	/// The time score starts at BaseScoreTime and loses PointPerSeconds for each whole second spent
	/// in the level. LevelEngine shows the time popup once it reaches 0: with 15000 and 100, after
	/// 150 seconds.
	/// </summary>
	public int BaseScoreTime = 15000;
	public int PointPerSeconds = 100;
	
	private int[] mScore;
	private int mOldScore;
	
	private static ScoreManager instance;
	
	public static ScoreManager Instance
	{
		get{ return instance; }
	}
	
	void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	private void Init()
	{
		mScore = new int[ProgressionManager.LEVEL_COUNT];
		mOldScore = 0;
	}
	
	/// <summary>
	/// time is the whole seconds spent in the level, or with autoCollect false (the pinata) the time
	/// score itself. Each collectable adds COLLECTABLE_SCORE, and the fashion multiplier raises the
	/// time score only. LevelEngine.mTimeScore gets the time score before the bonus, which WinPopup
	/// shows ahead of the "+N%" line. The level keeps its best score; the return is this run's
	/// score, the total the popup counts up to.
	/// </summary>
	public int SetScore(int level, int time, int collectables, bool autoCollect, float multiplier)
	{
		int timeScore = time;
		if(autoCollect)
		{
			timeScore = BaseScoreTime - time * PointPerSeconds;
			if(timeScore < 0)
				timeScore = 0;
		}
		LevelEngine.Instance.mTimeScore = timeScore;
		
		int score = collectables * COLLECTABLE_SCORE + Mathf.RoundToInt(timeScore * multiplier);
		if(score > mScore[level])
			mScore[level] = score;
		
		return score;
	}
	
	public int GetScore(int level)
	{
		return mScore[level];
	}
	
	public int CheckTotalScore()
	{
		int total = 0;
		for(int i = 0; i < mScore.Length; i++)
			total += mScore[i];
		return total;
	}
	
	/// <summary>
	/// The total last shown on the world map, which counts up from it to CheckTotalScore. Not
	/// saved: Load sets it to the loaded total.
	/// </summary>
	public int OldScore
	{
		get{ return mOldScore; }
		set{ mOldScore = value; }
	}
	
	public int getCollectableScore()
	{
		return COLLECTABLE_SCORE;
	}
	
	public void Save(string baseProfileKey)
	{
		for(int i = 0; i < mScore.Length; i++)
			PlayerPrefs.SetInt(baseProfileKey + LEVEL_SCORE + i.ToString(), mScore[i]);
	}
	
	public void Load(string baseProfileKey)
	{
		Init();
		
		for(int i = 0; i < mScore.Length; i++)
			mScore[i] = PlayerPrefs.GetInt(baseProfileKey + LEVEL_SCORE + i.ToString());
		
		mOldScore = CheckTotalScore();
	}
	
	public void Delete(string baseProfileKey, bool autoFlush)
	{
		for(int i = 0; i < ProgressionManager.LEVEL_COUNT; i++)
			PlayerPrefs.DeleteKey(baseProfileKey + LEVEL_SCORE + i.ToString());
		
		if(autoFlush)
			PlayerPrefs.Flush();
	}
	
	/// <summary>
	/// Only resets memory; ProfileManager.Reset saves right after.
	/// </summary>
	public void Reset()
	{
		Init();
	}
}
