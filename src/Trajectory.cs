using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws the aimed jump of the legs: while the player aims, a TrajectoryBullet round is thrown
/// every few aim steps with the impulse the jump would get, so the rounds trace its arc. Sits on
/// the same object as AimingCtrl, which drives it and holds the round prefab (trajectoryRef, with
/// TrajectoryBullet and a rigidbody) and the aim steps between two rounds (nBulletTimerTodo).
/// </summary>
public class Trajectory : MonoBehaviour
{
	private int nBulletTimer = 0;

	private List<GameObject> rounds = new List<GameObject>();

	/// <summary>
	/// Called on every aim step. The angle is in degrees from the x axis, counter-clockwise, the
	/// way AimingCtrl measures the drag.
	/// </summary>
	public void setTrajectory(Transform origin, float angle, float impulse)
	{
		AimingCtrl aiming = GetComponent<AimingCtrl>();
		// The first aim step throws a round at once.
		if (nBulletTimer++ % (int)aiming.nBulletTimerTodo != 0)
			return;

		GameObject round = Instantiate(aiming.trajectoryRef, origin.position, Quaternion.identity) as GameObject;
		rounds.Add(round);
		round.GetComponent<TrajectoryBullet>().Throw(new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad), 0) * impulse);
	}

	/// <summary>
	/// Hiding removes the rounds still in flight and restarts the count, so the next aim draws at
	/// once. Showing needs nothing: the rounds come with setTrajectory.
	/// </summary>
	public void showTarget(bool show)
	{
		if (!show)
		{
			foreach (GameObject round in rounds)
			{
				if (round)
					Destroy(round);
			}
			rounds.Clear();
			nBulletTimer = 0;
		}
	}
}
