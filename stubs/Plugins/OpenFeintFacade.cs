// Stands in for OpenFeintFacade, the OpenFeint bridge (sign-in, achievements, leaderboards): no user
// ever logs in and no dashboard opens; what it is sent is only logged.
using UnityEngine;

public class OpenFeintFacade
{
	public bool isUserLoggedIn()
	{
		return false;
	}

	public bool isInitialized()
	{
		return false;
	}

	public void Init(string appName, string key, string secret, string id, int option)
	{
		Debug.Log("OpenFeint: Init " + appName + " (no user logs in)");
	}

	public void UnlockAchievement(int id)
	{
		Debug.Log("OpenFeint: UnlockAchievement " + id);
	}

	public void SubmitHighScore(long score, string displayText, string leaderboardId, bool silent)
	{
		Debug.Log("OpenFeint: SubmitHighScore " + score + " to " + leaderboardId);
	}

	public void OpenDashboard()
	{
		Debug.Log("OpenFeint: OpenDashboard (no dashboard opens)");
	}

	public bool IsAchievementUnlocked(string id)
	{
		return false;
	}
}
