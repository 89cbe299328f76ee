// Stands in for GameCenterBinding, the Game Center leaderboard binding: nothing is sent and no
// dashboard opens; a reported score is only logged.
using UnityEngine;

public static class GameCenterBinding
{
	public static void reportScore(long score, string leaderboardId)
	{
		Debug.Log("GameCenter: reportScore " + score + " to " + leaderboardId);
	}
}
