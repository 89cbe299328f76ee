using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws the aimed jump of the legs: while the player aims, a TrajectoryBullet round is thrown
/// every few aim steps with the impulse the jump would get, so the rounds trace its arc. Sits on
/// the same object as AimingCtrl, which drives it.
/// </summary>
public class Trajectory : MonoBehaviour
{
	/// <summary>
	/// The round prefab; it carries TrajectoryBullet and a rigidbody.
	/// </summary>
	public GameObject bulletRef;

	/// <summary>
	/// Aim steps between two rounds; the first aim step throws one at once.
	/// </summary>
	public int nBulletTimerTodo = 20;
	private int nBulletTimer = 0;

	private List<GameObject> rounds = new List<GameObject>();

	/// <summary>
	/// Called on every aim step. The angle is in degrees from the x axis, counter-clockwise, the
	/// way AimingCtrl measures the drag.
	/// </summary>
	public void setTrajectory(Transform origin, float angle, float impulse)
	{
		if (nBulletTimer++ % nBulletTimerTodo != 0)
			return;

		GameObject round = Instantiate(bulletRef, origin.position, Quaternion.identity) as GameObject;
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
